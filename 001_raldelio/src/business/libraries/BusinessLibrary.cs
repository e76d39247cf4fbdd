/*
 * Describes one business library for XML storage: the assembly, file name and visibility, with
 * BaseObject supplying the rest. ToXml serializes the runtime type to a string, and the nested
 * BusinessObjectKind enum names the kinds of objects a library can hold. CentralBusinessDictionary
 * keeps a list of these objects and finds them by Name.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using raldelio.business.dictionaries;
using raldelio.business.entities;
using raldelio.business.objects;
using raldelio.business.tasks;
using raldelio.data.information;
using raldelio.data.objects;

namespace raldelio.business.libraries
{
  [XmlRoot(ElementName = "businessLibrary", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  [XmlType(TypeName = "BusinessLibrary", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class BusinessLibrary : raldelio.data.objects.BaseObject
  {
    private string myAssembly = "";
    private string myFileName = "";
    /// <summary>
    /// New libraries are Local unless a setter or the XML says otherwise.
    /// </summary>
    private BusinessObjectVisibility myVisibility = BusinessObjectVisibility.Local;

    public BusinessLibrary()
    {
    }

    [XmlElement("assembly")]
    public string Assembly
    {
      get => this.myAssembly;
      set => this.myAssembly = value;
    }

    [XmlElement("fileName")]
    public string FileName
    {
      get => this.myFileName;
      set => this.myFileName = value;
    }

    [XmlElement("visibility")]
    public BusinessObjectVisibility Visibility
    {
      get => this.myVisibility;
      set => this.myVisibility = value;
    }

    /// <summary>
    /// An exception during serialization is dropped and an empty string is returned.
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

    /// <summary>
    /// Several members are aliases sharing one value: SCRIPT equals ScriptWord (2), TASK and
    /// BusinessManager equal BusinessTask (3), DATAQUERY equals DataQuery (4), INFORMATION_TEMPLATE
    /// and InformationManager equal InformationKind (5), and INFORMATION_SETTING equals
    /// InformationFormat (6). So Enum.Parse of "TASK" yields the same value as BusinessTask, and
    /// comparisons cannot tell aliases apart.
    /// </summary>
    [XmlType(TypeName = "BusinessObjectKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [Serializable]
    public enum BusinessObjectKind
    {
      Any,
      None,
      ScriptWord,
      SCRIPT = ScriptWord,
      BusinessTask,
      TASK = BusinessTask,
      BusinessManager = BusinessTask,
      DataQuery,
      DATAQUERY = DataQuery,
      InformationKind,
      INFORMATION_TEMPLATE = InformationKind,
      InformationManager = InformationKind,
      InformationFormat,
      INFORMATION_SETTING = InformationFormat,
    }
  }
}
