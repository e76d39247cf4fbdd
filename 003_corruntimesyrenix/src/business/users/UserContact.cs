using System.Xml.Serialization;

namespace cor_runtime_syrenix.business.users
{
  /// <summary>
  /// A person a message goes to: display name and e-mail address.
  /// </summary>
  [XmlType("UserContact", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class UserContact
  {
    private string myName;

    [XmlAttribute("name")]
    public string Name
    {
      get { return myName; }
      set { myName = value; }
    }

    private string myEmailAddress;

    [XmlAttribute("emailAddress")]
    public string EmailAddress
    {
      get { return myEmailAddress; }
      set { myEmailAddress = value; }
    }
  }
}
