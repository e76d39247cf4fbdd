/*
 * Holds a user's room settings as a plain XML-serializable object, with the id written as an
 * attribute and the theme, culture and instance name written as named elements.
 */
using System.Xml;
using System.Xml.Serialization;

namespace cor_runtime_syrenix.application
{
  public class UserRoom
  {
    private string _id = "";
    private string _theme = "";
    private string _defaultUICulture = "";
    private long _accountDomainId = -1;
    private long _sphereId = -1;
    private long _bindDomainId = -1;
    private string _applicationInstanceName = null;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor. Every field keeps its initial value:
    /// empty strings, -1 ids and a null instance name.
    /// </summary>
    public UserRoom()
    {
    }

    /// <summary>
    /// Sets only the three strings, so the three ids stay -1 and the instance name stays null until
    /// they are assigned.
    /// </summary>
    public UserRoom(string aID, string aTheme, string aDefaultUICulture)
    {
      _id = aID;
      _theme = aTheme;
      _defaultUICulture = aDefaultUICulture;
    }

    [XmlAttribute("id")]
    public string Id
    {
      get { return _id; }
      set { _id = value; }
    }

    [XmlElement("theme")]
    public string Theme
    {
      get { return _theme; }
      set { _theme = value; }
    }

    [XmlElement("defaultUICulture")]
    public string DefaultUICulture
    {
      get { return _defaultUICulture; }
      set { _defaultUICulture = value; }
    }

    /// <summary>
    /// This public read/write property has no Xml attribute, so XmlSerializer still writes it as an
    /// element named after the property, and the next two are handled the same way.
    /// </summary>
    public long AccountDomainId
    {
      get { return _accountDomainId; }
      set { _accountDomainId = value; }
    }

    public long SphereId
    {
      get { return _sphereId; }
      set { _sphereId = value; }
    }

    public long BindDomainId
    {
      get { return _bindDomainId; }
      set { _bindDomainId = value; }
    }

    [XmlElement("applicationInstanceName")]
    public string ApplicationInstanceName
    {
      get { return _applicationInstanceName; }
      set { _applicationInstanceName = value; }
    }
  }
}
