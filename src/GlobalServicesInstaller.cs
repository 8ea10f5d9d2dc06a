/*
 * Binds the app-wide services and tells the global orchestrator in which order to initialize them.
 * The order list is picked by mode (simulation, instructor, Training Manager or replay) and
 * injected only into GlobalOrchestratorFromList under the id globalInitializationOrder. Many
 * services are bound twice, once by their own interface and once as IGlobalService, so they also
 * appear among the global services. Prefab-based services are instantiated from inspector-assigned
 * GameObjects.
 */
using System;
using System.Collections.Generic;
using SimuZen.Exceptions;
using SimuZen.Services;
using SimuZen.Services.Audio;
using SimuZen.Services.HardwareService;
using SimuZen.Services.ProductService;
using SimuZen.Services.Telemetry;
using SimuZen.Services.VR;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using Zenject;
using Debug = UnityEngine.Debug;


public class GlobalServicesInstaller : SMKMonoInstaller {
  // Encargado de cargar e instalar los servicios del proyecto
  // Es un componente global capaz de llamar o interactuar con cualquier otro componente (servicios locales o el mismo componente global) para su estado o configuración
  // algo así como un coordinador de servicios

  public GameObject inputSystem;
  public GameObject coroutineService;
  public GameObject productService;
  public GameObject assetBundleService;
  public GameObject assetProjectService;
  public GameObject globalAudioService;
  public GameObject globalCameraService;

  #region Installing methods
  public override void InstallBindings() {
    Debug.Log("Global Services Installer  Installing GlobalPriorityInstaller");
    // If none of the four mode checks matches, no order list is bound.
    if (SimMode.IsSimulationMode()) {
      Container.BindInstance<List<Type>>(ServicesInitializationList.GlobalInitializationOrder)
        .WithId("globalInitializationOrder").WhenInjectedInto<GlobalOrchestratorFromList>();
    } else if (SimMode.IsInstructorMode()) {
      Container.BindInstance<List<Type>>(ServicesInitializationList.GlobalNetworkInitializationOrder)
        .WithId("globalInitializationOrder").WhenInjectedInto<GlobalOrchestratorFromList>();
    } else if (SimMode.IsTrainingManagerMode()) {
      Container.BindInstance<List<Type>>(ServicesInitializationList.GlobalTrainingManagerInitializationOrder)
        .WithId("globalInitializationOrder").WhenInjectedInto<GlobalOrchestratorFromList>();
    } else if (SimMode.IsReplayMode()) {
      Container.BindInstance<List<Type>>(ServicesInitializationList.GlobalReplayInitializationOrder)
        .WithId("globalInitializationOrder").WhenInjectedInto<GlobalOrchestratorFromList>();
    }
    
    Container.Bind<ErrorResolver>().AsSingle();
    Container.Bind<IErrorHandler>().To<ErrorHandler>().AsSingle();

    Container.BindAllInterfaces<SimFleetService>().To<SimFleetService>().AsSingle();
    Container.BindAllInterfaces<NitgenFingerprintService>().To<NitgenFingerprintService>().AsSingle();
    Container.BindAllInterfaces<LegacyProInteropService>().To<LegacyProInteropService>().AsSingle();
    
    // CoroutineService is instantiated from its prefab and exposed under every interface it
    // implements.
    Container.BindAllInterfaces<CoroutineService>().To<CoroutineService>().FromPrefab(coroutineService).AsSingle();
    Container.BindAllInterfaces<ContextService>().To<ContextService>().AsSingle();
    Container.BindAllInterfaces<GlobalAudioService>().To<GlobalAudioService>().FromPrefab(globalAudioService).AsSingle();

    //Cuando se integre puede ser global
    if (SimMode.IsSimulationMode()) {
      // Only Simulation mode gets HardwareService; instructor, Training Manager and replay modes
      // all get PIHardwareService.
      Container.Bind<IHardwareService>().To<HardwareService>().AsSingle();
      Container.Bind<IGlobalService>().To<HardwareService>().AsSingle();
    } else {
      Container.Bind<IHardwareService>().To<PIHardwareService>().AsSingle();
      Container.Bind<IGlobalService>().To<PIHardwareService>().AsSingle();
    }

    //Cuando se integre puede ser global
    Container.Bind<IGlobalTelemetryService>().To<GlobalTelemetryService>().AsSingle();
    Container.Bind<IGlobalService>().To<GlobalTelemetryService>().AsSingle();

    Container.Bind<IGlobalCameraService>().To<GlobalCameraService>().FromPrefab(globalCameraService).AsSingle();
    Container.Bind<IGlobalService>().To<GlobalCameraService>().FromPrefab(globalCameraService).AsSingle();

    // TrackedDevicesRoot is loaded from Resources and instantiated once, and can be resolved as a
    // GameObject under the id TrackedDevices.
    Container.Bind<GameObject>().WithId("TrackedDevices").FromPrefab(Resources.Load<GameObject>("TrackedDevicesRoot")).AsSingle();
    Container.Bind<IGlobalVRService>().To<GlobalVRService>().AsSingle();
    Container.Bind<IGlobalService>().To<GlobalVRService>().AsSingle();

    Container.Bind<IProductService>().To<ProductService>().FromPrefab(productService).AsSingle();
    Container.Bind<IGlobalService>().To<ProductService>().FromPrefab(productService).AsSingle();

    InstallAssetLoader();
  }
  #endregion

  #region Installation methods
  private void InstallAssetLoader() {
    // The field is reset to Bundle before the check, so AssetBundleService is always bound from
    // its prefab, whatever value the inspector holds.
    loadAssetsFrom = LoadFromSource.Bundle;
    if (loadAssetsFrom == LoadFromSource.Bundle) {
      Container.BindAllInterfaces<AssetBundleService>().To<AssetBundleService>().FromPrefab(assetBundleService)
        .AsSingle();
    }
  }
  #endregion
  
  #region Installer properties
  //Legacy
  public LoadFromSource loadAssetsFrom = LoadFromSource.Bundle;
  #endregion
}
