/*
 * Grades how strongly a piece of information is required, with alternate names sharing values.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.information
{
    [Serializable]
    [XmlType(TypeName = "InformationRequirementLevel", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum InformationRequirementLevel
    {
        None = 0,
        NotPossible = 1,
        Forbidden = NotPossible,
        Possible = 2,
        Optional = Possible,
        /// <summary>
        /// A spelling alias: Optionnal, Optional and Possible are all the value 2.
        /// </summary>
        Optionnal = Possible,
        Required = 3,
        Mandatory = Required,
        Recommended = 4,
    }
}
