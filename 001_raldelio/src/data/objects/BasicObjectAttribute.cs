using System.Collections.Generic;
using System.Xml.Serialization;

namespace raldelio.data.objects
{
    /// <summary>
    /// A named attribute whose values are plain strings, as the task result details hold them.
    /// </summary>
    [XmlType("BasicObjectAttribute", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class BasicObjectAttribute
    {
        private List<string> myValues = new List<string>();

        public BasicObjectAttribute()
        {
        }

        public BasicObjectAttribute(string aName, string aValue)
        {
            Name = aName;
            SetValue(aValue);
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlArray("values"), XmlArrayItem("add.value")]
        public List<string> Values
        {
            get { if (myValues == null) myValues = new List<string>(); return myValues; }
            set { myValues = value; }
        }

        /// <summary>
        /// The first value, or an empty string when there is none.
        /// </summary>
        public string GetValue()
        {
            return Values.Count > 0 ? Values[0] : "";
        }

        public void SetValue(string aValue)
        {
            Values = new List<string>() { aValue };
        }

        public void SetValues(List<string> someValues)
        {
            Values = new List<string>(someValues);
        }

        /// <summary>
        /// One line for the name, then one line per value, as ObjectAttribute writes its dump.
        /// </summary>
        public string GetTextNode(string aNodeName, string aIndent)
        {
            string text = aIndent + aNodeName + "\n";
            text += "\t" + aIndent + aNodeName + ":name=\"" + Name + "\"\n";
            text += "\t" + aIndent + aNodeName + ":values" + "\n";
            foreach (string stringValue in Values)
            {
                text += "\t\t" + aIndent + aNodeName + ":values:value=\"" + stringValue + "\"\n";
            }
            return text;
        }

        public BasicObjectAttribute Clone()
        {
            return new BasicObjectAttribute() { Name = Name, Values = new List<string>(Values) };
        }
    }
}
