/*
 * Numbers the basic kinds of information content, from unstructured text to table-shaped cross
 * references.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.information
{
    [Serializable]
    [XmlType(TypeName = "BasicInformationKindId", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum BasicInformationKindId
    {
        /// <summary>
        /// Zero, so a field that is never set reads as None.
        /// </summary>
        None = 0,
        Text_Unstructured = 1,
        Text_Bidimentional = 2,
        Text_Multidimentional = 3,
        DataMapping_Bidimentional = 4,
        DataMapping_Multidimentional = 5,
        CrossReferenceStatement_Table = 6,
    }
}
