/*
 * Holds the script words of one business library, tagged with that library's id and name, as an
 * XML-serializable document. The id and name are attributes of the root element, and the words go
 * inside a scriptWords element with one scriptWord child each. ToXml produces the XML text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.system.script;

namespace raldelio.business.dictionaries
{
  [XmlRoot(ElementName = "scriptDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  [XmlType(TypeName = "ScriptDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class ScriptDictionary : raldelio.data.objects.BaseObject
  {
    private string myBusinessLibraryId = "";
    private string myBusinessLibraryName = "";
    protected List<ScriptWord> myScriptWords = new List<ScriptWord>();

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
    /// XmlSerializer fills this get-only list by adding to what the getter returns, which the null
    /// check keeps non-null.
    /// </summary>
    [XmlArray("scriptWords")]
    [XmlArrayItem("scriptWord")]
    public List<ScriptWord> ScriptWords
    {
      get
      {
        if (this.myScriptWords == null)
          this.myScriptWords = new List<ScriptWord>();
        return this.myScriptWords;
      }
    }

    /// <summary>
    /// The serializer uses the runtime type; when serialization throws, the caller gets an empty
    /// string instead of an exception.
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
        ex.ToString();
      }
      finally
      {
        output?.Close();
      }
      return str;
    }
  }
}
