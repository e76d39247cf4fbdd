/*
 * Serves as the common base for document templates and operation rules, giving them a runtime
 * kind, a validity check hook and XML round-tripping. XmlInclude lets a serializer for the base
 * write and read the two derived types. Derived classes load by calling the protected
 * LoadFromXmlString with their own type, and ToXml serializes with the runtime type.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.system.tracking;

namespace raldelio.data.templates
{ /// <summary>
  /// Base class of the data templates.
  /// </summary>
  [Serializable]
  [XmlInclude(typeof(DocumentTemplate))]
  [XmlInclude(typeof(OperationRule))]
  [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd")]
  [XmlRoot(Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false, ElementName = "baseDataTemplate")]
  public class BaseDataTemplate : BaseObject
  {
    #region Information carrier specification
    public enum BaseDataTemplateKind
    {
      None,                ///<summary>None specified</summary>
      Any,                 ///<summary>Any information carrier kind</summary>
      DocumentTemplate,    ///<summary>Information carrier is a DocumentTemplate class</summary>
      OperationRule,       ///<summary>Information carrier is a OperationRule class</summary>
    }
    /// <summary>
    /// Gets the template kind
    /// </summary>
    [XmlIgnore()]
    public BaseDataTemplateKind TemplateKind
    {
      // Chosen from the runtime type: DocumentTemplate or OperationRule for those classes and None
      // for a plain base instance; this getter never returns Any.
      get
      { 
        if (this as DocumentTemplate != null)
        {
          return BaseDataTemplateKind.DocumentTemplate;
        }
        if (this as OperationRule != null)
        {
          return BaseDataTemplateKind.OperationRule;
        }
        return BaseDataTemplateKind.None;
      }
    }
    #endregion
    #region Constructor
    public BaseDataTemplate()
    {
    }
    #endregion
    #region Interfaces
    #region Methods
    /// <summary>
    /// Returns a new empty log; derived classes can override it to add their own checks.
    /// </summary>
    virtual public TaskLog CheckValidity()
    { return new TaskLog(); // Nothing to check
    }
    protected static BaseDataTemplate LoadFromXmlString(string aXmlString, Type aObjectType)
    {
      BaseDataTemplate vBaseDataTemplate = null;
      try
      { XDocument xDocument = XDocument.Parse(aXmlString);
        // The type the caller passes decides the root element and the members. Any exception,
        // malformed text included, leaves the result null, and so does a deserialized object that
        // is not a BaseDataTemplate, because the cast then throws inside the try.
        XmlSerializer xmlSerializer = new XmlSerializer(aObjectType);
        StringReader stringReader = new StringReader(aXmlString);
        vBaseDataTemplate = (BaseDataTemplate)xmlSerializer.Deserialize(XmlReader.Create(stringReader));
      }
      catch
      {
      }
      return vBaseDataTemplate;
    }
    public string ToXml()
    {
      string vXmlString = "";
      StringWriter vStringWriter = null;
      try
      { 
        XmlSerializer vXmlSerializer = new XmlSerializer(this.GetType());
        vStringWriter = new StringWriter();
        vXmlSerializer.Serialize(vStringWriter, this);
        vXmlString = vStringWriter.ToString();
      }
      catch
      {
      }
      finally
      { if (vStringWriter != null)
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
