/*
 * Sets up the app-wide dependency container at startup. It closes any open BabelCalibration
 * windows, builds and initializes the configuration, derives the simulator mode from the
 * Product_Root setting, loads the HUD descriptor maps from XML, flags other running simulator
 * instances, and binds the core services. Each of these steps reads the result of the one before
 * it, so their order matters: the configuration is stored before the mode is computed, and the
 * mode is set before the descriptor map is parsed. VR setup runs as a coroutine beside the
 * remaining bindings, and several bindings and helper installers pick concrete types or prefabs by
 * mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SimuZen;
using SimuZen.Configuration;
using SimuZen.Exceptions;
using SimuZen.Factories;
using SimuZen.HUD;
using SimuZen.Services;
using SimuZen.Services.Locutions;
using SimuZen.Services.Registry;
using SimuZen.Services.RemoteFile;
using SimuZen.Services.Replay;
using SimuZen.Services.TrainingManager;
using SimuZen.SimulatorModes;
using SimuZen.Utils;
using SimuZen.ZMS;
using UnityEngine;
using UnityEngine.XR;
using Zenject;
using Debug = UnityEngine.Debug;
using Exception = System.Exception;
using Object = UnityEngine.Object;


public class GlobalInstaller : SMKMonoInstaller {
  /// <summary>
  /// Descriptor keys mapped to component names. ParseDescriptorToComponentHandler fills it from the
  /// Common section plus the section for the current mode, and it is then bound under the id
  /// descriptorsToComponents.
  /// </summary>
  private Dictionary<string, string> DescriptorToComponent;
  /// <summary>
  /// HUD parameter entries read from DefaultParameters.xml. They are bound under the id
  /// typeHudElements and injected only into IGUIService implementations.
  /// </summary>
  private List<Param> TypeHudPrefabMap;

  public SessionTimeManager SessionTimeManager;

  public LocalizationDataSetting LocalizationDataSetting;
  

  public override void InstallBindings() {    
    InitializeLog();

    #region Cerrando simulador
    // Asks each BabelCalibration process to close its main window; this only sends a close request
    // and neither waits for the process to exit nor forces it.
    Process[] processList = Process.GetProcessesByName("BabelCalibration");
    if (processList.Length > 0) {
      foreach(Process cProcess in processList) {
        cProcess.CloseMainWindow();
      }
    }
    #endregion

    #region Exercise Configuration
    // Es global así que no varia entre los 3 proyectos
    Container.Bind<IExerciseConfiguration>().To<ExerciseConfiguration>().AsTransient();
    #endregion

    #region Config y modos de inicio
    SimuZen.Configuration.Configuration configuration = new SimuZen.Configuration.Configuration();
    configuration.Initialize();

    // GetCurrentMode is static and reads this static Configuration member, so the initialized
    // instance must be stored here before the mode is computed below.
    Configuration = configuration;
    Container.BindInstance<IConfiguration>(configuration);
    // The writable view is injected only into IConfigurationSettingsWritter; other consumers can
    // resolve only the read-only IConfiguration binding above.
    Container.BindInstance<IConfigurationWritable>(configuration).WhenInjectedInto<IConfigurationSettingsWritter>();
    
    // El simulationMode debería tener estado desde el comienzo
    SimMode = new SimulatorModes();
    // InstallationMode and Mode start out equal; the descriptor parsing and the helper installers
    // branch on InstallationMode.
    SimMode.InstallationMode = SimMode.Mode = GetCurrentMode();
    Container.BindInstance<ISimulatorModes>(SimMode);


    // Must run after SimMode is set, because the parser picks the mode-specific section from
    // SimMode.InstallationMode.
    ParseDescriptorToComponentHandler(Application.dataPath + "/configuration/hud/Resources/DescriptorsToHandler.xml");
    ParseTypeHudElement(Application.dataPath + "/configuration/hud/Resources/DefaultParameters.xml");
    #endregion


    #region Detección Procesos Simulador
    string forceSingleInstance = "1";
    try {
      Configuration.TryGetValue("Configuration_ForceSingleInstance", out forceSingleInstance);
    }
    catch (SMKException) {}

    // Any value other than "0" runs the instance check; an SMKException from the lookup is
    // swallowed.
    if (!forceSingleInstance.Equals("0")) {
      Process[] localProcesses = Process.GetProcesses();
      // Process names are captured once into Configuration.validProcesses, so
      // CheckNumInstancesByProject works from this snapshot.
      ArrayList list = new ArrayList();

      for (int i = 0; i < localProcesses.Length; i++)
        try {
          // Reading ProcessName can throw, for example when the process has already exited, so
          // such entries are skipped.
          list.Add(localProcesses[i].ProcessName);
        }
        catch (Exception) {}

      Configuration.validProcesses = (string[]) list.ToArray(typeof(string));
      
      CheckNumInstancesByProject();
    }
    #endregion
    
    #region VR
    // Runs as a coroutine because enabling XR has to wait one frame after the device is loaded;
    // the bindings below continue without waiting.
    StartCoroutine(InitVR());      
    #endregion

    #region Servicio TranslatableString (LocalizationService) - Código Global - Localizations.txt
    // Esto configura todo el sistema de localizaciones que hay actualmente en el simulador
    
    Container.BindAllInterfaces<LocalizationService>().To<LocalizationService>().AsSingle();
    // The inspector-assigned setting is injected only into LocalizationService.
    Container.BindInstance<LocalizationDataSetting>(LocalizationDataSetting).WhenInjectedInto<LocalizationService>();
    #endregion      

    Container.Bind<IEventHUB>().To<EventHUB>().AsSingle();

    Container.Bind<IStudent>().To<BaseStudent>().AsSingle();
    Container.Bind<IInstructor>().To<BaseInstructor>().AsSingle();

    // The service type is the same either way and only the prefab differs: TMGUIManager in
    // Training Manager mode, SimesCarGUIManager otherwise.
    if (SimMode.IsTrainingManagerMode()) {
      Container.BindAllInterfaces<PseudoSimescarGUIService>().To<PseudoSimescarGUIService>()
        .FromPrefabResource("TMGUIManager").AsSingle();
    }
    else {
      Container.BindAllInterfaces<PseudoSimescarGUIService>().To<PseudoSimescarGUIService>()
        .FromPrefabResource("SimesCarGUIManager").AsSingle();
    }

    #region Diccionarios y Listas
    Container.BindInstance(DescriptorToComponent).WithId("descriptorsToComponents");
    Container.BindInstance(TypeHudPrefabMap).WithId("typeHudElements").WhenInjectedInto<IGUIService>();
    #endregion
    
    // Zenject gives AsSingle bindings of one concrete type a single shared instance. The
    // IDisposable binding therefore reaches this same POFactory, which lets the container dispose
    // it.
    Container.Bind<IPOFactory>().To<POFactory>().AsSingle();
    Container.Bind<IDisposable>().To<POFactory>().AsSingle();

    Container.Bind<FsmFactory>().AsSingle();

    #region SimuZen.Session Time Manager
    // El gestor del tiempo de sesión es un prefab que no depende de la escena para funcionar
    Container.Bind<SessionTimeManager>().FromPrefab(SessionTimeManager).AsSingle().NonLazy();
    #endregion
    
    InstallNet();
    InstallRemoteFile();
    InstallRegistry();

    InstallSignals();

    // Receives the globalInitializationOrder type list that GlobalServicesInstaller binds for the
    // current mode.
    Container.Bind<GlobalOrchestratorFromList>().AsSingle();
    
    InstallTrainingManager();
    
    InstallLocutions();

  }

  /// <summary>
  /// Maps Product_Root to a mode. "TM", matched case-insensitively, gives TrainingManager; any
  /// value containing "PI" (case-sensitive) gives Instructor; anything else gives Simulation. For
  /// example, "tm" gives TrainingManager, "SIMPI" gives Instructor and "pi" gives Simulation.
  /// </summary>
  private static Mode GetCurrentMode() {
    Configuration.TryGetValue("Product_Root", out string product);
    if(product.Equals("TM", StringComparison.OrdinalIgnoreCase)) return Mode.TrainingManager;
    if (product.Contains("PI")) return Mode.Instructor;
    return Mode.Simulation;
  }
  
  #region Installing functions
  private void InstallTrainingManager() {
    // Training Manager mode installs its editor service and runtime dialog; every other mode gets
    // TrainingManagerGlobalService under both IGlobalService and ITrainingManagerGlobalService.
    if (SimMode.InstallationMode == Mode.TrainingManager) {
      Container.BindAllInterfacesAndSelf<TrainingManagerEditorGlobalService>().To<TrainingManagerEditorGlobalService>().AsSingle();
      Container.Bind<TMRuntimeDialog>().To<TMRuntimeDialog>().FromPrefabResource("TMRuntimeDialog").AsSingle();
    } else {
      Container.Bind<IGlobalService>().To<TrainingManagerGlobalService>().AsSingle();  
      Container.Bind<ITrainingManagerGlobalService>().To<TrainingManagerGlobalService>().AsSingle();  
    }
  }

  private void InstallLocutions() {
    // Both bindings use the same prefab: one adds the service to the IGlobalService bindings and
    // one serves direct IGlobalLocutionService lookups.
    Container.Bind<IGlobalService>().To<GlobalLocutionService>().FromPrefabResource("GlobalLocutionService").AsSingle();
    Container.Bind<IGlobalLocutionService>().To<GlobalLocutionService>().FromPrefabResource("GlobalLocutionService").AsSingle();
  }
  
  private void InstallSignals() {
    SignalExtensions.BindSignal<ExitGUIControlSignal>(Container);
    SignalExtensions.BindSignal<ErrorGUIControlSignal>(Container);
    
    // The replay pause and play signals are declared only in Instructor mode.
    if (SimMode.InstallationMode == Mode.Instructor) {
      SignalExtensions.BindSignal<PauseReplaySignal>(Container);
      SignalExtensions.BindSignal<PlayReplaySignal>(Container);
    }
    
    SignalExtensions.BindSignal<StartSpawnSignal>(Container);
    SignalExtensions.BindSignal<EndSpawnSignal>(Container);

    SignalExtensions.BindSignal<VehicleEnterInZone>(Container);    
  }

  private void InstallNet() {
    Container.BindAllInterfaces<SimNetworkManager>().To<SimNetworkManager>().FromPrefabResource("NetworkManager")
      .AsSingle();
    Container.BindAllInterfaces<NetworkMessageService>().To<NetworkMessageService>()
      .FromPrefabResource("NetworkMessages").AsSingle();
  }
  
  private void InstallRemoteFile() {
    #region ReplayFileManager
    Container.Bind<ReplayFileManager>().To<ReplayFileManager>().AsSingle();
    #endregion

    #region Servicio de Remote File
    // NonLazy makes the manager instantiate when the container is built rather than on first
    // request.
    Container.Bind<RemoteFileManager>().To<RemoteFileManager>().AsSingle().NonLazy();
    Container.BindAllInterfaces<RemoteFileService>().To<RemoteFileService>().AsSingle();
    #endregion
  }
  
  private void InstallRegistry() {
    #region Registry
    Container.Bind<IGlobalService>().To<RegistryService>().FromPrefabResource("RegistryService").AsSingle();
    Container.Bind<IRegistryService>().To<RegistryService>().FromPrefabResource("RegistryService").AsSingle();
    #endregion
  }
  #endregion

  #region Debugging and Installation messages
  private void InitializeLog() {
    string logTag = typeof(GlobalInstaller).ToString();

    Debug.Log($"{logTag} ---- Starting Simulator at {DateTime.Now:yyyy/MM/dd hh:mm:ss}");
    Debug.Log($"{logTag} Initializing Installer ");
  }

  #endregion

  /// <summary>
  /// Decrypts and parses the XML and always adds the Common entries. It then adds the Simulation
  /// entries in Simulation mode or the Pi entries in Instructor mode, while other modes return
  /// early with Common only. Dictionary.Add throws on a repeated key, so keys must be unique across
  /// Common and the chosen section.
  /// </summary>
  protected void ParseDescriptorToComponentHandler(string file)
  {
    DescriptorsToHandler message = XMLUtils.ParseMessageFromEncryptedFile<DescriptorsToHandler>(file);
    DescriptorToComponent = new Dictionary<string, string>();
    foreach (BaseParam baseParam in message.Common)
      DescriptorToComponent.Add(baseParam.key, baseParam.value);
    if (SimMode.InstallationMode == Mode.Simulation)
    {
      foreach (BaseParam baseParam in message.Simulation)
        DescriptorToComponent.Add(baseParam.key, baseParam.value);
    }
    else
    {
      if (SimMode.InstallationMode != Mode.Instructor)
        return;
      foreach (BaseParam baseParam in message.Pi)
        DescriptorToComponent.Add(baseParam.key, baseParam.value);
    }
  }

  protected void ParseTypeHudElement(string file)
  {
    // Only the values of the loaded map are kept, as a list in the map's enumeration order.
    TypeHudPrefabMap = ParamUtils.LoadParamFile(file, "map").Values.ToList();
  }
  
  /// <summary>
  /// Sets IsOtherSimulatorInstanceRunning when more than one process carries this product's name,
  /// meaning this one plus another. Failing that, it sets the flag when any name in
  /// EXECUTABLE_NAMES matches an entry of the validProcesses snapshot exactly, with case-sensitive
  /// comparison. For example, with two processes named after the product, the flag is true and the
  /// external list is never checked.
  /// </summary>
  private void CheckNumInstancesByProject()
  {
    if (Process.GetProcessesByName(Application.productName).Length > 1)
    {
      Configuration.IsOtherSimulatorInstanceRunning = true;
    }
    else
    {
      Configuration.IsOtherSimulatorInstanceRunning = false;
      foreach (string executableName in ConfigurationExternalExecutables.EXECUTABLE_NAMES)
      {
        if (Configuration.validProcesses.Contains(executableName))
        {
          Configuration.IsOtherSimulatorInstanceRunning = true;
          break;
        }
      }
    }
  }

  private IEnumerator InitVR() {
    // With VR off, XR is disabled right away and the coroutine ends.
    if (!UsesVR()) {
      XRSettings.enabled = false;
      yield break;
    }
    
    XRSettings.LoadDeviceByName(GetVRDevice());
    // The device loaded by name takes effect on the next frame, so XR is enabled only after one
    // frame has passed.
    yield return null;
    XRSettings.enabled = true;
    SetVRResolution();
    // Uses quality level 0 when a headset is present and 1 otherwise; the true argument applies
    // expensive changes immediately.
    QualitySettings.SetQualityLevel(XRDevice.isPresent ? 0 : 1, true);
  }
  
  private bool UsesVR() {
    var usesVr = false;
    try {
      // Any nonzero integer enables VR; a missing key or an exception leaves it off.
      if (Configuration.TryGetValue("Configuration_Uses_VR", out int usesVrValue)) {
        usesVr = usesVrValue != 0;
      }
    } catch (Exception) {
      usesVr = false;
    }

    return usesVr;
  }
  

  private string GetVRDevice() {
    var VRDevice = "OpenVR";

    try {
      // Falls back to "OpenVR" when the lookup throws.
      Configuration.TryGetValue("Configuration_VR_Device", out VRDevice);
    }
    catch (Exception) {
      VRDevice = "OpenVR";
    }

    return VRDevice;
  }


  private void SetVRResolution() {
    // Each axis is overridden on its own, starting from the current resolution. For example, X set
    // to 2160 with no Y entry gives a width of 2160 and the current height. An exception restores
    // both values, and the current fullscreen state is kept.
    var resolution = Screen.currentResolution;
    try {
      if (Configuration.TryGetValue("Configuration_VR_Resolution_X", out int resolutionX)) {
        resolution.width = resolutionX;
      }
      if (Configuration.TryGetValue("Configuration_VR_Resolution_Y", out int resolutionY)) {
        resolution.height = resolutionY;
      }
    }
    catch (Exception) {
      resolution = Screen.currentResolution;
    }
    
    Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
  }
}
