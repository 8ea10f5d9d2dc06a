/*
 * XML-serializable key/value parameters, with both read as attributes, and a holder of three
 * parameter lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SimuZen.HUD {
  public class BaseParam {
    [XmlAttribute] public string key, value;
  }

  public class Param : BaseParam {}

  public class DescriptorsToHandler {
    public List<BaseParam> Common, Simulation, Pi;
  }
}
