/*
 * Describes a document organization rule: a kind taken from Modify, MoveTo, CopyTo and Delete,
 * plus input and output document specifications. It extends DocumentTemplate and is serialized
 * through the XML attributes on its properties. Refresh asks each specification to rebuild its
 * root collections from a data context.
 */
using System;
using System.Xml.Serialization;

using raldelio;
using raldelio.data.information;
using raldelio.data.@global;
using raldelio.data.objects;
using raldelio.data.templates;

using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes;

using pbl_bizLibEcm_blb.classes.documents;
using pbl_bizLibEcm_blb.context;

namespace pbl_bizLibEcm_blb.informationKinds.templates
{
 	[Serializable]
 	public class OperationRule_OrganizationRule : DocumentTemplate
	{
        public enum OrganizationRuleKind
        {
            Modify,
            MoveTo,
            CopyTo,
            Delete,
        }

        /* Variables. */
        private OrganizationRuleKind aoKind = OrganizationRuleKind.Modify;
        /// <summary>
        /// Both specifications start out non-null. The parameterized constructor keeps that by
        /// replacing null arguments with new specifications, although the setters accept null.
        /// </summary>
        private DocumentSpecification aoInputSpecification = new DocumentSpecification();
        private DocumentSpecification aoOutputSpecification = new DocumentSpecification();

        /* Constructors. */
        public OperationRule_OrganizationRule()
        {
        }

        public OperationRule_OrganizationRule(OrganizationRuleKind aKind, DocumentSpecification aInputSpecification = null, DocumentSpecification aOutputSpecification = null)
        {
            this.aoKind = aKind;
            this.aoInputSpecification = aInputSpecification ?? new DocumentSpecification();
            this.aoOutputSpecification = aOutputSpecification ?? new DocumentSpecification();
        }

        /* Properties. */
        [XmlElement("kind")]
        public OrganizationRuleKind Kind
        {
            get
            {
                return (aoKind);
            }
            set
            {
                aoKind = value;
            }
        }

        [XmlElement("inputSpecification")]
        public DocumentSpecification InputSpecification
        {
            get
            {
                return (this.aoInputSpecification);
            }
            set
            {
                this.aoInputSpecification = value;
            }
        }

        [XmlElement("outputSpecification")]
        public DocumentSpecification OutputSpecification
        {
            get
            {
                return (this.aoOutputSpecification);
            }
            set
            {
                this.aoOutputSpecification = value;
            }
        }

        /* Methods. */
        public void Refresh(DataContext_ecm_standard aDataContext = null)
        {
            // These checks cover specifications set to null through the setters. aDataContext,
            // which defaults to null, is passed unchanged to both.
            if (this.aoInputSpecification != null)
            {
                this.aoInputSpecification.BuildRootCollections(aDataContext);
            }
            if (this.aoOutputSpecification != null)
            {
                this.aoOutputSpecification.BuildRootCollections(aDataContext);
            }
        }
	}
}
