using System;
using System.Xml.Serialization;

namespace raldelio.data.global
{
    /// <summary>
    /// One label of a GlobalObjectAttribute under its variant key ("*" is the default variant).
    /// </summary>
    [Serializable]
    [XmlType("GlobalObjectAttributeValue", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
    public class GlobalObjectAttributeValue
    {
        public GlobalObjectAttributeValue()
        {
        }

        public GlobalObjectAttributeValue(string aKey, string aLabel)
        {
            Key = aKey;
            Label = aLabel;
        }

        [XmlAttribute("key")]
        public string Key { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        public GlobalObjectAttributeValue Clone()
        {
            return new GlobalObjectAttributeValue(Key, Label);
        }

        /// <summary>
        /// One line for the key and one for the label, in the plain text dump.
        /// </summary>
        public string GetTextNode(string aNodeName, string aIndent)
        {
            return aIndent + aNodeName + ":key=\"" + Key + "\"\n" + aIndent + aNodeName + ":label=\"" + Label + "\"\n";
        }
    }
}
