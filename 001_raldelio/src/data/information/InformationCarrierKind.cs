using System;
using System.Xml.Serialization;

namespace raldelio.data.information
{
    [Serializable]
    [XmlType(TypeName = "InformationCarrierKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum InformationCarrierKind
    {
        /// <summary>
        /// Zero is the default, so an unset carrier reads as None.
        /// </summary>
        None = 0,
        Value = 1,
        RepositoryFile = 2,
        RepositoryFolder = 3,
        DatabaseTable = 4,
        Email = 5,
        Custom = 6,
    }
}
