/*
 * Four memberless signal classes.
 */
namespace SimuZen {
  public class ExitGUIControlSignal {}
  public class ErrorGUIControlSignal {}
  public class StartSpawnSignal {}
  public class EndSpawnSignal {}
}
