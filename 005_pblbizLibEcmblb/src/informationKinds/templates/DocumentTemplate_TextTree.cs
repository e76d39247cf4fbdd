/*
 * Declares a serializable document template subtype that adds no members to DocumentTemplate; what
 * it adds is the XML root and type names it is written and read under. LoadFromXmlString turns
 * stored XML back into an instance.
 */
using System;
using System.Xml.Serialization;

using cor_bizLibDatabase_blb.classes;

using raldelio;
using raldelio.data;
using raldelio.data.information;
using raldelio.data.@global;
using raldelio.data.objects;
using raldelio.data.database;
using raldelio.data.templates;

using raldelio.system;
using raldelio.system.script;

using pbl_bizLibBpm_blb.classes;

using pbl_bizLibEcm_blb.classes.crossReferences;
using pbl_bizLibEcm_blb.context;

namespace pbl_bizLibEcm_blb.informationKinds.templates
{
    [Serializable]
    [XmlRoot(ElementName = "documentTemplate_TextTree", IsNullable = false, Namespace = "http://www.w3.org/2001/galdevio.xsd")]
    [XmlType("DocumentTemplate_TextTree", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
    public class DocumentTemplate_TextTree : DocumentTemplate
    {
        /* Constructors. */
        public DocumentTemplate_TextTree()
        {
        }

        /* Methods. */
        static public BaseDataTemplate LoadFromXmlString(string aXmlString)
        {
            // Passing this type makes the shared loader build this subtype, which is returned
            // typed as the base class.
            return (BaseDataTemplate.LoadFromXmlString(aXmlString, typeof(DocumentTemplate_TextTree)));
        }
    }
}
