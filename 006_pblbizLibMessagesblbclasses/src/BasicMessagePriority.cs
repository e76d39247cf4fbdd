/*
 * Defines the three priority levels a basic message can have, written to XML by their names.
 */
#region References

using System.Xml.Serialization;

#endregion

namespace pbl_bizLibMessages_blb.classes
{
  [XmlType("BasicMessagePriority", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public enum BasicMessagePriority
  {
    Low,
    Normal,
    High
  }

}
