// The start: does only what Unity and Zenject would do. ProjectContext runs the four global installers into one
// container, the scene's SceneContext then runs InfractionInstaller; it prints what they bound.
using System;
using System.Linq;
using SimuZen;
using SimuZen.Configuration;
using SimuZen.HUD;
using SimuZen.Services;
using SimuZen.Services.HardwareService;
using SimuZen.Services.Infraction;
using SimuZen.Services.TrainingManager;
using SimuZen.SimulatorModes;
using UnityEngine;
using UnityEngine.XR;
using Zenject;

public static class Program {
  public static void Main(string[] args) {
    // The first argument is the data folder, "src" when absent. A second argument of exactly
    // "replay" starts in replay mode.
    DiContainer container = Start(args.Length > 0 ? args[0] : "src", args.Length > 1 && args[1] == "replay");

    ISimulatorModes modes = container.Resolve<ISimulatorModes>();
    // The cast to the concrete class reaches its injected fields. It throws InvalidCastException
    // if IGUIService is bound to any other class.
    var gui = (PseudoSimescarGUIService) container.Resolve<IGUIService>();
    Console.WriteLine($"Mode: {modes.Mode}, InstallationMode: {modes.InstallationMode}");
    Console.WriteLine($"GUI: {gui.gameObject.name}, descriptors: {gui.descriptorsToComponents.Count}, HUD elements: {gui.typeHudElements.Count}");
    Console.WriteLine($"Hardware: {Name<IHardwareService>(container)}, force feedback: {Name<IForceFeedbackService>(container)}, " +
                      $"platform: {Name<IPlatformService>(container)}");
    Console.WriteLine($"Other simulator instance running: {((Configuration) container.Resolve<IConfiguration>()).IsOtherSimulatorInstanceRunning}");
    Console.WriteLine($"XR enabled: {XRSettings.enabled}, device: {XRSettings.loadedDeviceName}, " +
                      $"screen: {Screen.currentResolution.width}x{Screen.currentResolution.height}, quality level: {QualitySettings.GetQualityLevel()}");
    Console.WriteLine($"Training manager: {Name<ITrainingManagerGlobalService>(container)}" +
                      (modes.InstallationMode == Mode.TrainingManager ? $", dialog: {container.Resolve<TMRuntimeDialog>().gameObject.name}" : ""));
    Console.WriteLine($"Initialization order: {string.Join(", ", container.Resolve<GlobalOrchestratorFromList>().globalInitializationOrder.Select(type => type.Name))}");
    // Each Create gives a new copy of the bound infractions object, named after the prefab field
    // it came from.
    Console.WriteLine($"Scene service: {Name<ISceneService>(container)}, infractions: {container.Resolve<IFactory<Infractions>>().Create().name}");
    Console.WriteLine($"Signals: {string.Join(", ", container.Signals.Select(type => type.Name))}");
  }

  // Lo que Unity y Zenject hacen al arrancar: el inspector rellena los campos, luego cada contexto instala
  public static DiContainer Start(string dataPath, bool replay) {
    // Must be set before installing, because Configuration.Initialize reads
    // configuration/Configuration.ini under this folder.
    Application.dataPath = dataPath;
    var container = new DiContainer();
    var projectContext = new GameObject("ProjectContext");
    var globalInstaller = projectContext.AddComponent<GlobalInstaller>();
    // Fields an installer reads must be filled before Install calls InstallBindings.
    globalInstaller.SessionTimeManager = new GameObject("SessionTimeManager").AddComponent<SessionTimeManager>();
    globalInstaller.LocalizationDataSetting = new LocalizationDataSetting();
    // GlobalInstaller goes first, since the installers after it depend on the static configuration
    // and modes it leaves in SMKMonoInstaller.
    Install(container, globalInstaller, projectContext.AddComponent<GlobalPriorityInstaller>(),
      projectContext.AddComponent<GlobalServicesInstaller>(), projectContext.AddComponent<GlobalOutputInstaller>());

    // El reproductor de repeticiones cambia el modo en ejecución
    if (replay) container.Resolve<ISimulatorModes>().Mode = Mode.Replay;

    // The scene installer runs after the mode switch above, so a replay start gets the replay
    // infraction bindings.
    var infractionInstaller = new GameObject("SceneContext").AddComponent<InfractionInstaller>();
    // Each prefab is a blank Infractions object named after its field, so the name of a created
    // copy shows which one was bound.
    infractionInstaller.settings = new InfractionInstaller.Settings {
      infractionServicePrefab = Prefab("infractionServicePrefab"),
      algoryxInfractionServicePrefab = Prefab("algoryxInfractionServicePrefab"),
      machineryInfractionServicePrefab = Prefab("machineryInfractionServicePrefab"),
      emptyInfractionServicePrefab = Prefab("emptyInfractionServicePrefab")
    };
    // Scene bindings go into the same container as the global ones, so one container plays both
    // contexts.
    Install(container, infractionInstaller);
    return container;
  }

  public static void Install(DiContainer container, params MonoInstaller[] installers) {
    foreach (MonoInstaller installer in installers) {
      // Container is assigned before InstallBindings, which binds into it. Installers run in
      // argument order.
      installer.Container = container;
      installer.InstallBindings();
    }
  }

  private static Infractions Prefab(string name) => new GameObject(name).AddComponent<Infractions>();

  /// <summary>
  /// Gives the class name of whatever the contract resolves to; resolving may create the object.
  /// </summary>
  private static string Name<T>(DiContainer container) => container.Resolve<T>().GetType().Name;
}
