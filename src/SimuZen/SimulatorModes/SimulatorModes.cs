namespace SimuZen.SimulatorModes {
  public enum Mode { Simulation, Instructor, TrainingManager, Replay }

  public interface ISimulatorModes {
    Mode Mode { get; set; }
    Mode InstallationMode { get; set; }
    bool IsSimulationMode();
    bool IsInstructorMode();
    bool IsTrainingManagerMode();
    bool IsReplayMode();
  }

  // Mode cambia en ejecución (Replay); InstallationMode se queda con el modo con el que se instaló
  public class SimulatorModes : ISimulatorModes {
    public Mode Mode { get; set; }
    public Mode InstallationMode { get; set; }

    /// <summary>
    /// The Is* checks read Mode, not InstallationMode, so after a switch to Replay IsSimulationMode
    /// is false.
    /// </summary>
    public bool IsSimulationMode() => Mode == Mode.Simulation;
    public bool IsInstructorMode() => Mode == Mode.Instructor;
    public bool IsTrainingManagerMode() => Mode == Mode.TrainingManager;
    public bool IsReplayMode() => Mode == Mode.Replay;
  }
}
