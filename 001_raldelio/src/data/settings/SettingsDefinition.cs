/*
 * Serves as the base type for settings whose values are read by name through reflection and that
 * round-trip through XML. GetSettingString and GetSettingObject look up a public instance property
 * case-insensitively on the runtime type, so derived settings classes expose their own properties
 * with no extra code. ToXml serializes with the runtime type, and LoadFromXmlString
 * deserializes as the settings class named like the root element. Both return an empty result instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Reflection;
using raldelio.system.tracking;

namespace raldelio.data.settings 
{ /// <summary>
  /// The main general definition.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class SettingsDefinition
  {
    #region Constructor
    public SettingsDefinition()
    {
    }
    #endregion

    #region Interfaces
    #region Methods
    /// <summary>
    /// Get the string representation of a setting.
    /// </summary>
    /// <param name="aName">The settings's name</param>
    /// <returns>The string representation</returns>
    public string GetSettingString(string aName)
    {
      string vParameterString = "";
      // GetType gives the runtime type, so properties of a derived class are found; IgnoreCase
      // lets a name such as path match a property named Path.
      PropertyInfo vPropertyInfo = this.GetType().GetProperty(aName, BindingFlags.Public
                                                                      | BindingFlags.IgnoreCase
                                                                      | BindingFlags.Instance);
      if (vPropertyInfo != null)
      { Object vValue = vPropertyInfo.GetValue(this, null);
        if (vValue != null)
        { vParameterString = vValue.ToString();
        }
      }
      // Returns an empty string both when no property matches and when the property holds null, so
      // callers cannot tell those two cases apart.
      return vParameterString;
    }
    /// <summary>
    /// Get an setting object.
    /// </summary>
    /// <param name="aName">The settings's name</param>
    /// <returns>The setting object</returns>
    public object GetSettingObject(string aName)
    {
      // Starts as an empty string, so a missing property returns that string, while an existing
      // property that holds null returns null.
      object vObject = "";
      PropertyInfo vPropertyInfo = this.GetType().GetProperty(aName, BindingFlags.Public
                                                                      | BindingFlags.IgnoreCase 
                                                                      | BindingFlags.Instance);
      if (vPropertyInfo != null)
      { vObject = vPropertyInfo.GetValue(this, null);
      }
      return vObject;     
    }
    /// <summary>
    /// Check and repair the settings definition validity.
    /// </summary>
    /// <returns></returns>
    virtual public TaskLog CheckValidity()
    { return new TaskLog(); // Nothing to check
    }
    /// <summary>
    /// Load a settings from a string containing its xml representation
    /// </summary>
    /// <param name="aXmlString">The string to be used for initialization</param>
    /// <returns>The loaded instance if success, else null</returns>
    public static SettingsDefinition LoadFromXmlString(string aXmlString)
    {
      SettingsDefinition vSettingsResource = null;
      try
      { XDocument xDocument = XDocument.Parse(aXmlString);
        // The serializer is built for the loaded settings class named like the root element, else
        // for SettingsDefinition itself. Any exception, including malformed text that
        // XDocument.Parse rejects, leaves the result null.
        Type vType = typeof(SettingsDefinition);
        foreach (Assembly vAssembly in AppDomain.CurrentDomain.GetAssemblies())
        { try
          { vType = Array.Find(vAssembly.GetTypes(), t => t.IsSubclassOf(typeof(SettingsDefinition)) && t.Name.Equals(xDocument.Root.Name.LocalName, StringComparison.OrdinalIgnoreCase)) ?? vType;
          }
          catch
          {
          }
        }
        XmlSerializer xmlSerializer = new XmlSerializer(vType);
        StringReader stringReader = new StringReader(aXmlString);
        vSettingsResource = (SettingsDefinition)xmlSerializer.Deserialize(XmlReader.Create(stringReader));
      }
      catch
      {
      }
      return vSettingsResource;
    }
    /// <summary>
    /// Transforms this instance into its xml representation.
    /// </summary>
    /// <returns></returns>
    public string ToXml()
    {
      string vXmlString = "";
      StringWriter vStringWriter = null;
      try
      {
        // Using the runtime type writes derived properties too; any failure leaves an empty
        // string, and the finally block closes the writer in every case.
        XmlSerializer vXmlSerializer = new XmlSerializer(this.GetType());
        vStringWriter = new StringWriter();
        vXmlSerializer.Serialize(vStringWriter, this);
        vXmlString = vStringWriter.ToString();
      }
      catch
      {
      }
      finally
      {
        if (vStringWriter != null)
        {
          vStringWriter.Close();
        }
      }
      return vXmlString;
    }
    #endregion
    #endregion
  }
}
