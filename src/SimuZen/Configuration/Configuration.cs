/*
 * Loads Configuration.ini from Application.dataPath into a flat dictionary keyed Section_Key, then
 * reads values back as strings, ints or bools. Initialize must run first, or every TryGetValue
 * finds nothing and throws. The int and bool overloads go through the string overload, so an
 * absent key throws there too, while a present but unparsable value gives false.
 */
using System.Collections.Generic;
using System.IO;
using SimuZen.Exceptions;
using UnityEngine;

namespace SimuZen.Configuration {
  public interface IConfiguration {}
  public interface IConfigurationWritable {}
  public interface IConfigurationSettingsWritter {}

  public class Configuration : IConfiguration, IConfigurationWritable {
    public string[] validProcesses;
    public bool IsOtherSimulatorInstanceRunning;

    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    // Configuration.ini: cada Key=Value de una [Section] se guarda como Section_Key
    public void Initialize() {
      string section = "";
      foreach (string rawLine in File.ReadAllLines(Application.dataPath + "/configuration/Configuration.ini")) {
        string line = rawLine.Trim();
        int equals = line.IndexOf('=');
        if (line.StartsWith("[") && line.EndsWith("]")) {
          section = line.Substring(1, line.Length - 2).Trim();
        } else if (equals > 0) {
          // Example: under [Configuration], "VR_Resolution_Y = 1200" is stored as
          // Configuration_VR_Resolution_Y with value "1200". A key before any section gets a
          // leading underscore, and a repeated key keeps its last value.
          values[$"{section}_{line.Substring(0, equals).Trim()}"] = line.Substring(equals + 1).Trim();
        }
      }
    }

    #region TryGetValue
    // Una clave ausente lanza SMKException; los que llaman la capturan y se quedan con su valor por defecto
    public bool TryGetValue(string key, out string value) {
      if (!values.TryGetValue(key, out string text))
        throw new SMKException(10, 2, $"Configuration key {key} not found");
      value = text;
      return true;
    }

    public bool TryGetValue(string key, out int value) {
      TryGetValue(key, out string text);
      return int.TryParse(text, out value);
    }

    public bool TryGetValue(string key, out bool value) {
      TryGetValue(key, out string text);
      return bool.TryParse(text, out value);
    }
    #endregion
  }
}
