/*
 * Ranks how long information is kept, from persistent through session to temporary, each level
 * paired with an alias.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.information
{
    [Serializable]
    [XmlType(TypeName = "InformationPersistenceKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum InformationPersistenceLevel
    {
        /// <summary>
        /// At 0, so an unset field defaults to Persistent and not to a none value.
        /// </summary>
        Persistent = 0,
        DomainContext = Persistent,
        SessionPersistent = 1,
        JobInformation = SessionPersistent,
        Temporary = 2,
        LocalInformation = Temporary,
    }
}
