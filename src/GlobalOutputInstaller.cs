/*
 * Binds the output side of the simulator: an OutputService instantiated from the
 * inspector-assigned prefab, plus force-feedback and motion-platform services that are either real
 * or fake. Instructor mode, or the IsOtherSimulatorInstanceRunning flag set by GlobalInstaller's
 * instance check, forces fakes for both. Otherwise the Babel and 3DOF outputs are each decided
 * separately by whether their device exists, and a missing device only logs a warning before the
 * fake is installed.
 */
using System;
using InputSim;
using InputSim.Babel;
using SimuZen;
using SimuZen.Exceptions;
using SimuZen.Services;
using SimuZen.Services.HardwareService;
using SimuZen.SimulatorModes;
using SimuZen.Utils;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;


public class GlobalOutputInstaller : SMKMonoInstaller {
  // Encargado de cargar e instalar los métodos correspondientes a la salida
  #region Installing methods
  public override void InstallBindings() {
    Debug.Log($"{logTag} Installing Global Output Installer");
    TryInstallBabelAnd3DOF();
  }


  private void TryInstallBabelAnd3DOF() {
    Container.Bind<IGlobalService>().To<OutputService>().FromPrefab(outputSystem).AsSingle();
    Container.Bind<IOutputService>().To<OutputService>().FromPrefab(outputSystem).AsSingle();
    Container.Bind<IDisposable>().To<OutputService>().FromPrefab(outputSystem).AsSingle();

    if (SimMode.InstallationMode == Mode.Instructor || Configuration.IsOtherSimulatorInstanceRunning) {
      InstallFakeBabelOutput();
      InstallFakePlatformOutput();
    } else {
      if (BabelInput.Exists())
        InstallBabelOutput();
      else
        InstallBabelError();

      if (SMK3DOFHandler.Exists(0))
        Install3DOFOutput();
      else
        Install3DOFError();
    }
  }


  private void InstallBabelOutput() {
    Container.Bind<IForceFeedbackService>().To<ForceFeedbackService>().AsSingle();
    string statusStr = $"Babel Found. Status {BabelInput.initStatusCode}. Installing Output for Babel.";

    Debug.Log($"{logTag} {statusStr}");
  }


  private void Install3DOFOutput() {
    Configuration.TryGetValue("Product_Platform_Controller", out string platformController);
    // The class name comes from Product_Platform_Controller. Type.GetType resolves a name that is
    // not assembly-qualified only from the calling assembly and the core library.
    Type platformControllerType = Type.GetType(platformController);
    Container.Bind<IPlatformService>().To(platformControllerType).AsSingle();

    string statusStr = $"Babel Found. Status {BabelInput.initStatusCode}. Installing Output for 3DOF. " +
                       $"Platform Controller: {platformControllerType.Name}";
    Debug.Log($"{logTag} {statusStr}");
  }


  private void InstallBabelError() {
    var statusStr = $"BABEL error {BabelInput.initStatusCode}. Installing Output for Editor";
    // The exception is created only to format the warning message and is never thrown, so
    // installation continues with the fake output.
    var smkException = new SMKException(41, 3, statusStr);
    Debug.LogWarning($"{logTag} {smkException.Message}");

    InstallFakeBabelOutput();
  }


  private void Install3DOFError() {
    Debug.LogWarning($"{logTag} Platform Not Found. Installing Output for Editor");
    InstallFakePlatformOutput();
  }


  private void InstallFakeBabelOutput() {
    Container.Bind<IForceFeedbackService>().To<FakeForcefeedbackService>().AsSingle();
    Debug.Log($"{logTag} Output Editor Installer. Babel Output will be fake");
  }


  private void InstallFakePlatformOutput() {
    Container.Bind<IPlatformService>().To<FakePlatformService>().AsSingle();
    Debug.Log($"{logTag} Output Editor Installer. Platform Output will be fake");
  }
  #endregion

  #region Debugging and Installation messages
  private readonly string logTag = "Output Installer";
  #endregion
  
  #region Installer properties
  /// <summary>
  /// The prefab instantiated for all three OutputService bindings.
  /// </summary>
  [SerializeField] private GameObject outputSystem;
  #endregion
}
