/*
 * Lists the stages at which information is specified, plus status values such as Rejected and
 * Updatable, in one numbered set.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.information
{
    [Serializable]
    [XmlType(TypeName = "InformationSpecificationLevel", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum InformationSpecificationLevel
    {
        None = 0,
        Design = 1,
        /// <summary>
        /// Alias of Design; both are 1.
        /// </summary>
        Definition = Design,
        Configuration = 2,
        Runtime = 3,
        All = 4,
        Specified = 5,
        Rejected = 6,
        Updatable = 7,
    }
}
