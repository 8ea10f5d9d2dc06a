using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SimuZen.HUD;

namespace SimuZen.Utils {
  public static class ParamUtils {
    // Cada elemento <tag key=".." value=".."/> es un Param, por su key
    public static Dictionary<string, Param> LoadParamFile(string file, string tag) {
      // A missing attribute casts to null. A null key makes ToDictionary throw
      // ArgumentNullException, and a duplicate key makes it throw ArgumentException.
      return XDocument.Load(file).Descendants(tag)
        .Select(element => new Param { key = (string) element.Attribute("key"), value = (string) element.Attribute("value") })
        .ToDictionary(param => param.key);
    }
  }
}
