/*
 * Names the kinds of carrier that can hold a piece of information, with several alias members
 * sharing one numeric value.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.information
{
    [Serializable]
    [XmlType(TypeName = "InformationCarrierKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum InformationCarrierKind
    {
        None = 0,
        Value = 1,
        Simple = Value,
        RepositoryFile = 2,
        File = RepositoryFile,
        RepositoryFolder = 3,
        Folder = RepositoryFolder,
        DatabaseTable = 4,
        Table = DatabaseTable,
        /// <summary>
        /// Task shares 4 with DatabaseTable and Table, so these three can't be told apart once
        /// stored.
        /// </summary>
        Task = DatabaseTable,
        Email = 5,
        Custom = 6,
    }
}
