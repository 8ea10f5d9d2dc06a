/*
 * Runs the whole startup through Program.Start and checks what the container resolves in each
 * installation mode: simulator, instructor post, Training Manager and replay. The input is either
 * the shipped configuration beside the test binary or a temporary copy in which Data swaps some
 * Configuration.ini lines. The outputs test also sets the InputSim device statics and the product
 * name. Helpers check the GUI's injected values and the mode's initialization-order list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using InputSim;
using InputSim.Babel;
using SimuZen.Configuration;
using SimuZen.Exceptions;
using SimuZen.HUD;
using SimuZen.Services;
using SimuZen.Services.HardwareService;
using SimuZen.Services.Infraction;
using SimuZen.Services.Replay;
using SimuZen.Services.TrainingManager;
using SimuZen.SimulatorModes;
using UnityEngine;
using UnityEngine.XR;
using Xunit;
using Zenject;

// The installers share static state: the tests stay in one class, so they run one at a time
public class InstallerTests {
  /// <summary>
  /// The test binary's folder, which is expected to hold the shipped configuration folder; every
  /// Data copy starts from it.
  /// </summary>
  private static readonly string Shipped = AppContext.BaseDirectory;

  #region Simulator
  [Fact]
  public void SimulatorInstallsItsGlobalServicesFromTheShippedFiles() {
    DiContainer container = Program.Start(Shipped, false);

    Assert.True(container.Resolve<ISimulatorModes>().IsSimulationMode());
    AssertGUI(container, "SimesCarGUIManager", "Speedometer", "Mirrors", "Steering");
    Assert.IsType<HardwareService>(container.Resolve<IHardwareService>());
    AssertOrder(container, ServicesInitializationList.GlobalInitializationOrder);
  }

  [Fact]
  public void ConfigurationReadsSectionKeysAndRefusesAbsentOrUnparsableValues() {
    Application.dataPath = Shipped;
    var configuration = new Configuration();
    configuration.Initialize();

    Assert.True(configuration.TryGetValue("Product_Root", out string root));
    Assert.Equal("SimesCar", root);
    Assert.True(configuration.TryGetValue("Configuration_VR_Resolution_Y", out int height));
    Assert.Equal(1200, height);
    // A present key whose value does not parse as an int gives false instead of throwing.
    Assert.False(configuration.TryGetValue("Configuration_VR_Device", out int _));
    // An absent key throws from the string overload, even when the caller asked for a bool.
    Assert.Contains("Product_Missing", Assert.Throws<SMKException>(() => configuration.TryGetValue("Product_Missing", out bool _)).Message);
    string kept = "1";
    Assert.Throws<SMKException>(() => configuration.TryGetValue("Product_Missing", out kept));
    Assert.Equal("1", kept);
  }
  #endregion

  #region Instructor post and Training Manager
  [Fact]
  public void InstructorPostInstallsPiDescriptorsHardwareAndSignals() {
    DiContainer container = Program.Start(Data("Root=SimesCarPI"), false);

    Assert.True(container.Resolve<ISimulatorModes>().IsInstructorMode());
    AssertGUI(container, "SimesCarGUIManager", "Speedometer", "Mirrors", "InstructorMap", "StudentCamera");
    Assert.IsType<PIHardwareService>(container.Resolve<IHardwareService>());
    Assert.Contains(typeof(PauseReplaySignal), container.Signals);
    Assert.Contains(typeof(PlayReplaySignal), container.Signals);
    AssertOrder(container, ServicesInitializationList.GlobalNetworkInitializationOrder);
  }

  [Fact]
  public void TrainingManagerInstallsItsEditorServiceAndDialog() {
    DiContainer container = Program.Start(Data("Root=TM"), false);

    AssertGUI(container, "TMGUIManager", "Speedometer", "Mirrors");
    Assert.IsType<TrainingManagerEditorGlobalService>(container.Resolve<ITrainingManagerGlobalService>());
    Assert.Equal("TMRuntimeDialog", container.Resolve<TMRuntimeDialog>().gameObject.name);
    Assert.IsType<PIHardwareService>(container.Resolve<IHardwareService>());
    Assert.DoesNotContain(typeof(PauseReplaySignal), container.Signals);
    AssertOrder(container, ServicesInitializationList.GlobalTrainingManagerInitializationOrder);
  }
  #endregion

  #region Outputs
  [Fact]
  public void OutputsAreRealOnlyWithTheDevicesAttachedAndNoOtherSimulatorRunning() {
    Application.productName = "SimesCar";
    BabelInput.initStatusCode = 0;
    SMK3DOFHandler.platformCount = 1;
    // With Babel status 0, one platform so that index 0 exists, and no other simulator running,
    // both outputs are the real ones.
    Assert.Equal((typeof(ForceFeedbackService), typeof(PlatformService)), Outputs(Program.Start(Shipped, false)));

    // Running a copy of /bin/sleep named after the first external executable gives a live process
    // with that name for 30 seconds. The host must provide /bin/sleep.
    string legacyPro = Path.Combine(Directory.CreateTempSubdirectory().FullName, ConfigurationExternalExecutables.EXECUTABLE_NAMES[0]);
    File.Copy("/bin/sleep", legacyPro);
    using (Process running = Process.Start(legacyPro, "30")) {
      try {
        // While another instance runs, both outputs are fakes, even with the devices present.
        Assert.Equal((typeof(FakeForcefeedbackService), typeof(FakePlatformService)), Outputs(Program.Start(Shipped, false)));
        // ForceSingleInstance=0 lifts that rule, so the real outputs come back while the process
        // still runs.
        Assert.Equal((typeof(ForceFeedbackService), typeof(PlatformService)),
          Outputs(Program.Start(Data("ForceSingleInstance=0"), false)));
      } finally {
        running.Kill();
      }
    }

    // A nonzero Babel status makes the board absent, and a count of 0 makes index 0 absent, so
    // both outputs fall back to fakes.
    BabelInput.initStatusCode = 41;
    SMK3DOFHandler.platformCount = 0;
    Assert.Equal((typeof(FakeForcefeedbackService), typeof(FakePlatformService)), Outputs(Program.Start(Shipped, false)));
  }
  #endregion

  #region VR
  [Fact]
  public void VrIsSetUpFromTheConfigurationOnlyWhenUsed() {
    Program.Start(Data("Uses_VR=1", "VR_Device=Oculus", "VR_Resolution_X=2880", "VR_Resolution_Y=1600"), false);
    Assert.True(XRSettings.enabled);
    Assert.Equal("Oculus", XRSettings.loadedDeviceName);
    Assert.Equal((2880, 1600), (Screen.currentResolution.width, Screen.currentResolution.height));
    Assert.Equal(1, QualitySettings.GetQualityLevel());

    // Data("Uses_VR") replaces the Uses_VR line with one holding no '=', which Initialize skips.
    // The key is then absent, and the start leaves XR off.
    Program.Start(Data("Uses_VR"), false);
    Assert.False(XRSettings.enabled);
  }
  #endregion

  #region Infractions
  [Fact]
  public void SceneInfractionsFollowTheModeAndTheConfiguration() {
    Assert.Equal("infractionServicePrefab", Infractions(Program.Start(Shipped, false)));
    // Data replaces every line keyed Enabled, in any section. With Has_DeformableMeshes also true,
    // this picks a different prefab than deformable meshes alone.
    Assert.Equal("algoryxInfractionServicePrefab", Infractions(Program.Start(Data("Enabled=true", "Has_DeformableMeshes=true"), false)));
    Assert.Equal("machineryInfractionServicePrefab", Infractions(Program.Start(Data("Has_DeformableMeshes=true"), false)));

    DiContainer instructor = Program.Start(Data("Root=SimesCarPI"), false);
    Assert.IsType<PIInfractionService>(instructor.Resolve<ISceneService>());
    Assert.Equal("emptyInfractionServicePrefab", Infractions(instructor));

    // Replay mode is switched after the global installers run, yet the scene installer still sees
    // it and binds the replay service and the empty prefab.
    DiContainer replay = Program.Start(Shipped, true);
    IFactory<Infractions> factory = replay.Resolve<IFactory<Infractions>>();
    Assert.IsType<ReplayInfractionService>(replay.Resolve<ISceneService>());
    Assert.Equal("emptyInfractionServicePrefab", factory.Create().name);
    Assert.NotSame(factory.Create(), factory.Create());

    // Only GlobalServicesInstaller runs here, into a fresh container. It relies on the static
    // modes left by the replay start above, so it gets the replay list. The test binds the
    // orchestrator itself.
    var replayServices = new DiContainer();
    replayServices.Bind<GlobalOrchestratorFromList>().AsSingle();
    Program.Install(replayServices, new GameObject("ProjectContext").AddComponent<GlobalServicesInstaller>());
    Assert.Same(ServicesInitializationList.GlobalReplayInitializationOrder,
      replayServices.Resolve<GlobalOrchestratorFromList>().globalInitializationOrder);
  }
  #endregion

  #region Helpers
  // A copy of the shipped data, its Configuration.ini lines replaced by the given ones of the same key
  private static string Data(params string[] lines) {
    string dataPath = Directory.CreateTempSubdirectory().FullName;
    foreach (string file in Directory.GetFiles(Path.Combine(Shipped, "configuration"), "*", SearchOption.AllDirectories)) {
      string copy = Path.Combine(dataPath, Path.GetRelativePath(Shipped, file));
      Directory.CreateDirectory(Path.GetDirectoryName(copy));
      File.Copy(file, copy);
    }
    string ini = Path.Combine(dataPath, "configuration", "Configuration.ini");
    // A given line replaces any line with the same text before its first '=', in every section and
    // with no trimming. Lines that match nothing stay as they are.
    File.WriteAllLines(ini, File.ReadAllLines(ini)
      .Select(line => lines.FirstOrDefault(given => given.Split('=')[0] == line.Split('=')[0]) ?? line));
    return dataPath;
  }

  private static void AssertGUI(DiContainer container, string name, params string[] descriptors) {
    var gui = (PseudoSimescarGUIService) container.Resolve<IGUIService>();
    Assert.Equal(name, gui.gameObject.name);
    Assert.Equal(descriptors, gui.descriptorsToComponents.Keys);
    Assert.Equal(new[] { "Speedometer", "Tachometer" }, gui.typeHudElements.Select(param => param.key));
  }

  // The orchestrator gets the mode's list, and the list names exactly the IGlobalService classes bound
  private static void AssertOrder(DiContainer container, List<Type> order) {
    // Same checks identity, so each mode needs its own list instance: the network and replay lists
    // hold equal types but are different objects.
    Assert.Same(order, container.Resolve<GlobalOrchestratorFromList>().globalInitializationOrder);
    // Sorting by name means only the set matters. ResolveAll builds every IGlobalService binding,
    // so a missing or extra bound class fails.
    Assert.Equal(order.OrderBy(type => type.Name),
      container.ResolveAll<IGlobalService>().Select(service => service.GetType()).OrderBy(type => type.Name));
  }

  private static (Type, Type) Outputs(DiContainer container) {
    return (container.Resolve<IForceFeedbackService>().GetType(), container.Resolve<IPlatformService>().GetType());
  }

  private static string Infractions(DiContainer container) => container.Resolve<IFactory<Infractions>>().Create().name;
  #endregion
}
