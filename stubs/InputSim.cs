// Stand-in for the InputSim drivers of the Babel board and the 3DOF motion platform (devices).
// They start from BABEL_INIT_STATUS (0 is a board found) and SMK3DOF_PLATFORMS (how many platforms);
// with none set, nothing is attached.
using System;

namespace InputSim.Babel {
  public static class BabelInput {
    public static int initStatusCode =
      int.TryParse(Environment.GetEnvironmentVariable("BABEL_INIT_STATUS"), out int code) ? code : -1;

    public static bool Exists() => initStatusCode == 0;
  }
}

namespace InputSim {
  public static class SMK3DOFHandler {
    public static int platformCount =
      int.TryParse(Environment.GetEnvironmentVariable("SMK3DOF_PLATFORMS"), out int count) ? count : 0;

    public static bool Exists(int index) => index < platformCount;
  }
}
