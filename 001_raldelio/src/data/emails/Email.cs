namespace raldelio.data.emails {
    using System.IO;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using raldelio.data.information;
    using raldelio.system.tracking;
    
    
    /// <summary>
    /// Base implementation of a message element. This class is for E-Mail messages.
    /// </summary>
    [XmlRoot(ElementName="email", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable=false)]
    [XmlType("Email", Namespace="http://www.w3.org/2001/dkm.xsd")]
    public class Email : InformationCarrier {
        
        /// <summary>
        /// The date is stored as a plain string and is neither parsed nor checked.
        /// </summary>
        private string date;
        
        private string title;
        
        /// <summary>
        /// Starts with an empty settings object, but it is set to whatever deserialization
        /// produces, and that may be null.
        /// </summary>
        private EmailAccountSettings accountSettings = new EmailAccountSettings();
        
        public Email() : 
                base(InformationCarrierKind.Email) {
        }
        
        [XmlElement("date")]
        public string Date {
            get {
                return date;
            }
            set {
                date = value;
            }
        }
        
        [XmlElement("title")]
        public string Title {
            get {
                return title;
            }
            set {
                title = value;
            }
        }
        
        [XmlElement("accountSettings")]
        public EmailAccountSettings AccountSettings {
            get {
                return accountSettings;
            }
            set {
                accountSettings = value;
            }
        }
        
        /// <summary>
        /// Creates and returns an instance of an InformationCarrier from an XML input string. Returns null if loading fails.
        /// </summary>
        /// <param name="aXmlString">XML string as source for the returning instance.</param>
        /// <returns></returns>
        public static InformationCarrier LoadFromXmlString(string aXmlString) {
            Email email = null;
            try {
                // Parsing first makes text that is not well-formed fail before deserialization;
                // the document itself is not used.
                XDocument xDocument = XDocument.Parse(aXmlString);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Email));
                StringReader stringReader = new StringReader(aXmlString);
                email = ((Email)(xmlSerializer.Deserialize(XmlReader.Create(stringReader))));
            }
            catch {
            }
            return email;
        }
    }
}
