/*
 * Holds the business tasks and task groups of one business library, tagged with that library's id
 * and name, as an XML-serializable document. The id and name become attributes of the root
 * element, and each list becomes a wrapper element with one child per item. ToXml turns the whole
 * object into an XML string using its runtime type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.business.tasks;

namespace raldelio.business.dictionaries
{
  [XmlRoot(ElementName = "businessTaskDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  [XmlType(TypeName = "BusinessTaskDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class BusinessTaskDictionary : raldelio.data.objects.BaseObject
  {
    private string myBusinessLibraryId = "";
    private string myBusinessLibraryName = "";
    protected List<BusinessTask> myBusinessTasks = new List<BusinessTask>();
    private List<BusinessTaskGroup> myBusinessTaskGroups = new List<BusinessTaskGroup>();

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
    /// The property has no setter, so XmlSerializer fills it when reading by calling the getter and
    /// adding items; the null check keeps the getter from ever returning null.
    /// </summary>
    [XmlArrayItem("task")]
    [XmlArray("tasks")]
    public List<BusinessTask> Tasks
    {
      get
      {
        if (this.myBusinessTasks == null)
          this.myBusinessTasks = new List<BusinessTask>();
        return this.myBusinessTasks;
      }
    }

    [XmlArray("taskGroups")]
    [XmlArrayItem("taskGroup")]
    public List<BusinessTaskGroup> TaskGroups
    {
      get
      {
        if (this.myBusinessTaskGroups == null)
          this.myBusinessTaskGroups = new List<BusinessTaskGroup>();
        return this.myBusinessTaskGroups;
      }
    }

    /// <summary>
    /// The serializer is built from GetType(), so a subclass's extra public members are written
    /// too; if serializing throws, the exception is dropped and an empty string is returned.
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
