/*
 * Lists the three delivery states a message send request can be in, written to XML by their names
 * in the same namespace as the settings types.
 */
namespace pbl_bizLibMessages_blb.classes.senders
{
  [System.Xml.Serialization.XmlType("BasicMessageSendRequestDeliveryStatus", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public enum BasicMessageSendRequestDeliveryStatus
  {
    Queueing,
    Error,
    Done
  }
}
