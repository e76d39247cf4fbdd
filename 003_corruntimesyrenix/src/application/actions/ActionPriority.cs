using System.Xml.Serialization;

namespace cor_runtime_syrenix.application.actions
{
  /// <summary>
  /// The priority an action runs at.
  /// </summary>
  [XmlType("ActionPriority", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public enum ActionPriority
  {
    Low,
    Normal
  }
}
