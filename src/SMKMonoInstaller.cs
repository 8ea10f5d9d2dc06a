using SimuZen.SimulatorModes;
using Zenject;


// Base de los installers: GlobalInstaller fija la configuración y los modos que leen los demás
public abstract class SMKMonoInstaller : MonoInstaller {
  /// <summary>
  /// These are static, so every installer and every start in one process shares them, and each
  /// later start overwrites them.
  /// </summary>
  protected static SimuZen.Configuration.Configuration Configuration;
  protected static ISimulatorModes SimMode;
}
