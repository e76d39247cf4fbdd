using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.data.global;
using raldelio.data.objects;

namespace raldelio.system.script
{
    /// <summary>
    /// Definition of a script word as a library's script dictionary holds it: its name with its
    /// marker ("%" for code, "#" for rules), the static method that evaluates it, its parameters
    /// and the words that may follow it after "->".
    /// </summary>
    [XmlType("ScriptWord", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class ScriptWord
    {
        public enum ScriptWordKind
        {
            FACT,
            RULE,
            CODE
        }

        private List<ObjectAttribute> myParameters = new List<ObjectAttribute>();
        private List<ScriptWord> mySubScriptWords = new List<ScriptWord>();

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("uniqueName")]
        public string UniqueName { get; set; }

        [XmlAttribute("methodName")]
        public string MethodName { get; set; }

        [XmlAttribute("referenceMethodName")]
        public string ReferenceMethodName { get; set; }

        [XmlAttribute("businessLibraryName")]
        public string BusinessLibraryName { get; set; }

        [XmlElement("creationDate")]
        public string CreationDate { get; set; }

        [XmlElement("lastUpdateDate")]
        public string LastUpdateDate { get; set; }

        [XmlElement("description")]
        public GlobalObjectAttribute Description { get; set; }

        [XmlAttribute("kind")]
        public ScriptWordKind Kind { get; set; }

        [XmlAttribute("isDynamic")]
        public bool IsDynamic { get; set; }

        [XmlAttribute("isRepeatedParameters")]
        public bool IsRepeatedParameters { get; set; }

        [XmlAttribute("repeatedParameterName")]
        public string RepeatedParameterName { get; set; }

        [XmlAttribute("repeatedParameterValueType")]
        public ObjectAttributeValueType RepeatedParameterValueType { get; set; }

        /// <summary>
        /// -1 means no limit.
        /// </summary>
        [XmlAttribute("maxParameterNumber")]
        public int MaxParameterNumber { get; set; } = -1;

        [XmlAttribute("minParameterNumber")]
        public int MinParameterNumber { get; set; } = -1;

        [XmlArray("parameters"), XmlArrayItem("parameter")]
        public List<ObjectAttribute> Parameters
        {
            get { if (myParameters == null) myParameters = new List<ObjectAttribute>(); return myParameters; }
            set { myParameters = value; }
        }

        [XmlArray("subScriptWords"), XmlArrayItem("scriptWord")]
        public List<ScriptWord> SubScriptWords
        {
            get { if (mySubScriptWords == null) mySubScriptWords = new List<ScriptWord>(); return mySubScriptWords; }
            set { mySubScriptWords = value; }
        }

        /// <summary>
        /// The value of the word on the left of "->", read by the definition methods through the
        /// parent word.
        /// </summary>
        [XmlIgnore]
        public object VariableValue { get; set; }

        /// <summary>
        /// A copy of the definition; the parameter and sub-word lists are new lists of the same
        /// items.
        /// </summary>
        public ScriptWord Clone()
        {
            ScriptWord tScriptWord = (ScriptWord)MemberwiseClone();
            tScriptWord.Parameters = new List<ObjectAttribute>(Parameters);
            tScriptWord.SubScriptWords = new List<ScriptWord>(SubScriptWords);
            return tScriptWord;
        }
    }
}
