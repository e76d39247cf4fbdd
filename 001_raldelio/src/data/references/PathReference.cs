/*
 * Wraps one path string in a type that serializes as a PathReference element with a single value
 * child. The parameterless constructor, used by XmlSerializer, leaves Value null.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.references
{
    [Serializable()]
    [XmlRoot("PathReference", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    [XmlType("PathReference", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class PathReference
    {
        public PathReference()
        {
        }

        public PathReference(string aValue)
        {
            Value = aValue;
        }

        [XmlElement("value")]
        public string Value { get; set; }
    }
}
