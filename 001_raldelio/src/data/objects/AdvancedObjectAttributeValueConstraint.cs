/*
 * Describes an advanced constraint on object attribute values as plain serializable data: an
 * explanation, a criticity level, a list of validation queries and an output message. Nothing here
 * runs the queries; each one only stores its script, a flag and an explanation.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.data.information;

namespace raldelio.data.objects
{
    [Serializable]
    [XmlRoot(ElementName="advancedObjectAttributeValueConstraint", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable=false)]
    [XmlType("AdvancedObjectAttributeValueConstraint", Namespace="http://www.w3.org/2001/dkm.xsd")]
    public class AdvancedObjectAttributeValueConstraint
    {
        #region Variables

        private String explanation = "";
        /// <summary>
        /// Written under the element name requirementLevel, so XML files use that name rather than
        /// criticity.
        /// </summary>
        private ObjectAttributeValueConstraintStatement.InformationCriticity criticity;
        /// <summary>
        /// Starts as an empty list, so a new constraint can take queries without a null check; the
        /// setter can still replace it with null.
        /// </summary>
        private List<ValidationQuery> validationQueries = new List<ValidationQuery>() { };
        private String outputMessage = "";

        #endregion

        #region Constructor

        public AdvancedObjectAttributeValueConstraint() { }

        #endregion

        #region Properties

        [XmlElement("explanation")]
        public String Explanation
        {
            get
            {
                return explanation;
            }
            set
            {
                explanation = value;
            }
        }

        [XmlElement("requirementLevel")]
        public ObjectAttributeValueConstraintStatement.InformationCriticity Criticity
        {
            get
            {
                return criticity;
            }
            set
            {
                criticity = value;
            }
        }

        /// <summary>
        /// Because XmlElement is applied to a list, each query is written as its own repeated
        /// validationQueries element with no wrapping element.
        /// </summary>
        [XmlElement("validationQueries")]
        public List<ValidationQuery> ValidationQueries
        {
            get
            {
                return validationQueries;
            }
            set
            {
                validationQueries = value;
            }
        }

        [XmlElement("outputMessage")]
        public String OutputMessage
        {
            get
            {
                return outputMessage;
            }
            set
            {
                outputMessage = value;
            }
        }

        #endregion

        #region Components

        /// <summary>
        /// A value type, so reading an item from the list yields a copy, and changes to its fields
        /// must be written back to the list. XmlSerializer writes its public fields as child
        /// elements.
        /// </summary>
        public struct ValidationQuery {
            public String Script;
            public Boolean IsReturnResult;
            public String Explanation;
        }

        #endregion
    }
}
