/*
 * Holds the settings for a POP3 mail connection of the Data source kind: host, port, SSL use, a
 * timeout, a default-credentials flag, and a login and password. Its constructor assigns only the
 * connection kind. The strings therefore stay null, the numbers stay 0 and the flags stay false
 * until a setter or XmlSerializer fills them. Clone copies the kind and all seven settings.
 */
using raldelio.data.objects;
using System.Xml.Serialization;

namespace raldelio.data.connections.pop3
{
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_Pop3")]
    [XmlRoot(ElementName = "connectionConfiguration_Pop3", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_Pop3 : ConnectionConfiguration
    {
        private string myHost;
        private int myPort;
        private bool myIsSslEnabled;
        private int myTimeout;
        /// <summary>
        /// Stored beside Login and Password. Nothing in this type picks one over the other, so both
        /// kinds of credentials are kept and copied as given.
        /// </summary>
        private bool myIsDefaultCredentialsUsed;
        private string myLogin;
        private string myPassword;

        public ConnectionConfiguration_Pop3()
            : base(DataSourceKind.Data)
        {
            ConnectionKind = ConnectionKind.Pop3;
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
        /// The copy is built through the constructor, so DataSourceKind is Data again. IsEditable
        /// is not listed and takes the constructor default rather than the source's value.
        /// </summary>
        public override BaseObject Clone()
        {
            return new ConnectionConfiguration_Pop3() { ConnectionKind = ConnectionKind, Host = Host, Port = Port, IsSslEnabled = IsSslEnabled, Timeout = Timeout,
                IsDefaultCredentialsUsed = IsDefaultCredentialsUsed, Login = Login, Password = Password };
        }
    }
}
