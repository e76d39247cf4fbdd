/*
 * Lists every place an InformationReference can take its data from. XmlSerializer writes each
 * value by its member name, so renaming a member breaks XML that was already saved.
 */
using System;
using System.Xml.Serialization;
namespace raldelio.data.references
{

    [XmlType("informationReferenceSourceKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [Serializable()]
    public enum InformationReferenceSourceKind
    {

        /// <summary>
        /// None is zero. It is what a new reference holds and what Reset restores, and Check
        /// reports nothing for it.
        /// </summary>
        None = 0,
        DkMScript = 1,
        DynamicDataContext = 2,
        XmlFile = 3,
        XmlFileReferenceInDatabase = 4,
        TextFile = 5,
        TextFileReferenceInDatabase = 6,
        Database = 7,
        XmlString = 8,
        TextString = 9,
        EmbedResource = 10,
        WebService = 11,
        ReferenceSourceId = 12,
        SourceId = 13,
    }
}
