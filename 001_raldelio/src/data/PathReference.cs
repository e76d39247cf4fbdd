/*
 * Wraps a single string so XmlSerializer can read and write it as a PathReference root holding one
 * value element.
 */
using System.Xml.Serialization;

namespace raldelio.data
{
    [XmlRoot("PathReference", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    [XmlType(TypeName = "PathReference", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class PathReference
    {
        private string _value;

        [XmlElement("value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the object before it sets
        /// Value.
        /// </summary>
        public PathReference()
        {
        }

        public PathReference(string aValue)
        {
            Value = aValue;
        }
    }
}
