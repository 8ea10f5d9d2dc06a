/*
 * A replay file manager type and two signal types, all memberless.
 */
namespace SimuZen.Services.Replay {
  public class ReplayFileManager {}

  public class PauseReplaySignal {}
  public class PlayReplaySignal {}
}
