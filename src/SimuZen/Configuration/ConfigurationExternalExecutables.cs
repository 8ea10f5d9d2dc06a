namespace SimuZen.Configuration {
  public static class ConfigurationExternalExecutables {
    // Simuladores externos que usan el mismo hardware (el Pro heredado, al que habla LegacyProInteropService)
    public static readonly string[] EXECUTABLE_NAMES = { "SimesCarPro" };
  }
}
