/*
 * Holds the settings for an IMAP mail connection of the Data source kind: server address and port,
 * an SSL switch, a timeout, and either default credentials or an explicit login and password.
 * Unlike the file connections, its constructor sets only the connection kind. Host, Login and
 * Password therefore start null, Port and Timeout start at 0, and both flags start false until
 * they are set or read from XML. Clone copies every one of these settings.
 */
using System.Xml.Serialization;

namespace raldelio.data.connections.imap
{
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_Imap")]
    [XmlRoot(ElementName = "connectionConfiguration_Imap", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_Imap : ConnectionConfiguration
    {
        private string myHost;
        private int myPort;
        private bool myIsSslEnabled;
        private int myTimeout;
        /// <summary>
        /// This flag is stored next to Login and Password. Nothing here chooses between them, so
        /// all three are kept and cloned exactly as given.
        /// </summary>
        private bool myIsDefaultCredentialsUsed;
        private string myLogin;
        private string myPassword;

        public ConnectionConfiguration_Imap()
            : base(DataSourceKind.Data)
        {
            ConnectionKind = ConnectionKind.Imap;
        }

        [XmlElement("host")]
        public string Host
        {
            get { return myHost; }
            set { myHost = value; }
        }

        [XmlElement("port")]
        public int Port
        {
            get { return myPort; }
            set { myPort = value; }
        }


        [XmlElement("isSslEnabled")]
        public bool IsSslEnabled
        {
            get { return myIsSslEnabled; }
            set { myIsSslEnabled = value; }
        }

        [XmlElement("timeout")]
        public int Timeout
        {
            get { return myTimeout; }
            set { myTimeout = value; }
        }

        [XmlElement("isDefaultCredentialsUsed")]
        public bool IsDefaultCredentialsUsed
        {
            get { return myIsDefaultCredentialsUsed; }
            set { myIsDefaultCredentialsUsed = value; }
        }

        [XmlElement("login")]
        public string Login
        {
            get { return myLogin; }
            set { myLogin = value; }
        }

        [XmlElement("password")]
        public string Password
        {
            get { return myPassword; }
            set { myPassword = value; }
        }

        /// <summary>
        /// Builds the copy through the constructor, so DataSourceKind is Data again. IsEditable is
        /// not listed and takes the constructor default instead of the source's value.
        /// </summary>
        public override objects.BaseObject Clone()
        {
            return new ConnectionConfiguration_Imap() { ConnectionKind = ConnectionKind, Host = Host, Port = Port, IsSslEnabled = IsSslEnabled, Timeout = Timeout,
                IsDefaultCredentialsUsed = IsDefaultCredentialsUsed, Login = Login, Password = Password };
        }
    }
}
