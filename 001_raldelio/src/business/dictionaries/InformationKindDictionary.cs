/*
 * Holds the information kinds of one business library, tagged with that library's id and name, as
 * an XML-serializable document. The id and name are written as attributes, and the kinds go inside
 * an informationKinds element with one informationKind child each. ToXml turns the object into an
 * XML string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.data.information;

namespace raldelio.business.dictionaries
{
  [XmlRoot(ElementName = "informationKindDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  [XmlType(TypeName = "InformationKindDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class InformationKindDictionary : raldelio.data.objects.BaseObject
  {
    private string myBusinessLibraryId = "";
    private string myBusinessLibraryName = "";
    protected List<InformationKind> myInformationKinds = new List<InformationKind>();

    [XmlAttribute("businessLibraryId")]
    public string BusinessLibraryId
    {
      get => this.myBusinessLibraryId;
      set => this.myBusinessLibraryId = value;
    }

    [XmlAttribute("businessLibraryName")]
    public string BusinessLibraryName
    {
      get => this.myBusinessLibraryName;
      set => this.myBusinessLibraryName = value;
    }

    /// <summary>
    /// With no setter, deserialization adds kinds to this list through the getter; the null check
    /// guarantees a list is always returned.
    /// </summary>
    [XmlArrayItem("informationKind")]
    [XmlArray("informationKinds")]
    public List<InformationKind> InformationKinds
    {
      get
      {
        if (this.myInformationKinds == null)
          this.myInformationKinds = new List<InformationKind>();
        return this.myInformationKinds;
      }
    }

    /// <summary>
    /// Serializes the runtime type, so subclass members are included; any exception during
    /// serialization leaves the result as an empty string.
    /// </summary>
    public string ToXml()
    {
      string str = "";
      StringWriter output = null;
      try
      {
        XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
        output = new StringWriter();
        xmlSerializer.Serialize(output, this);
        str = output.ToString();
      }
      catch (Exception ex)
      {
      }
      finally
      {
        output?.Close();
      }
      return str;
    }
  }
}
