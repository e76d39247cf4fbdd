/*
 * Marks whether a piece of information can be passed on, was received by inheritance, or neither.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.information
{
    [Serializable]
    [XmlType(TypeName = "InformationInheritanceLevel", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum InformationInheritanceLevel
    {
        None = 0,
        Heritable = 1,
        Inherited = 2,
    }
}
