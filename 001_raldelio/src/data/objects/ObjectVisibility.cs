/*
 * Visibility flags in which each stricter level includes the bits of the looser ones: Private 6 is
 * 2|4 and Restricted 14 is 2|4|8.
 */
using System;
using System.Xml.Serialization;
namespace raldelio.data.objects
{

    [XmlType("ObjectVisibility", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [Serializable()]
    [Flags]
    public enum ObjectVisibility
    {
        Public = 2,

        /// <summary>
        /// Because of this, HasFlag(Public) is also true for Private and Restricted values.
        /// </summary>
        Private = 6,

        Restricted = 14,
        None = 16,
        Inherited = 32
    }
}
