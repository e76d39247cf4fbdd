#region References

using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.data.global;
using cor_runtime_syrenix.business.users;

#endregion

namespace pbl_bizLibMessages_blb.classes
{
  /// <summary>
  /// A message as the settings carry it: priority, subject and body labels (one per language), recipients.
  /// </summary>
  [XmlType("BasicMessage", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class BasicMessage
  {

    private BasicMessagePriority myPriority = BasicMessagePriority.Normal;

    [XmlElement("priority")]
    public BasicMessagePriority Priority
    {
      get { return myPriority; }
      set { myPriority = value; }
    }

    private GlobalObjectAttribute mySubject;

    [XmlElement("subject")]
    public GlobalObjectAttribute Subject
    {
      get { return mySubject; }
      set { mySubject = value; }
    }

    private GlobalObjectAttribute myBody;

    [XmlElement("body")]
    public GlobalObjectAttribute Body
    {
      get { return myBody; }
      set { myBody = value; }
    }

    private List<UserContact> myRecipients = new List<UserContact>();

    [XmlArrayItem("recipient")]
    [XmlArray("recipients")]
    public List<UserContact> Recipients
    {
      get { return myRecipients; }
      set { myRecipients = value; }
    }

  }
}
