/*
 * Holds one settings case as it appears in the cases list: its id, which is used for lookup, a
 * default language, a list of business library names and the message it carries.
 */
#region References

using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

namespace pbl_bizLibMessages_blb.classes.settings
{

  [XmlType("BasicMessageSettingsCase", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  [XmlRoot(ElementName = "basicMessageSettingsCase", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  public class BasicMessageSettingsCase
  {

    private string myId;

    [XmlAttribute("id")]
    public string Id
    {
      get { return myId; }
      set { myId = value; }
    }

    private string myDefaultLanguage;

    [XmlAttribute("defaultLanguage")]
    public string DefaultLanguage
    {
      get { return myDefaultLanguage; }
      set { myDefaultLanguage = value; }
    }

    [XmlArrayItem("businessLibraryName")]
    [XmlArray("businessLibraryNames")]
    public List<string> BusinessLibraryNames
    {
      get { return myBusinessLibraryNames; }
      set { myBusinessLibraryNames = value; }
    }
    private List<string> myBusinessLibraryNames;

    [XmlElement("message")]
    public BasicMessage Message
    {
      get { return myMessage; }
      set { myMessage = value; }
    }

    /// <summary>
    /// Starts as a new BasicMessage, so a case built in code or deserialized from XML with no
    /// message element still has a non-null Message.
    /// </summary>
    private BasicMessage myMessage = new BasicMessage();

  }
}
