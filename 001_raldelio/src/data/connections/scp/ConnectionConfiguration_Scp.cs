/*
 * Holds the host, login, password, port and key file path for an SCP connection of the File data
 * source kind. The constructor fills each with a non-null default, and Clone copies all of them
 * along with the kind.
 */
using raldelio.data.objects;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections.scp
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_Scp")]
    [XmlRoot(ElementName = "connectionConfiguration_Scp", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_Scp : ConnectionConfiguration
    {
        /// <summary>
        /// The standard SSH port. It applies to new objects and to XML read without a port element,
        /// because XmlSerializer assigns only the elements it finds.
        /// </summary>
        private const int DefaultPort = 22;

        public ConnectionConfiguration_Scp()
            : base(DataSourceKind.File)
        {
            ConnectionKind = ConnectionKind.SCp;

            Host = string.Empty;
            Login = string.Empty;
            Password = string.Empty;
            // The key file path starts empty like the credential strings, so it is never null
            // until it is set to null explicitly.
            KeyFilePath = string.Empty;
            Port = DefaultPort;
        }

        [XmlElement("host")]
        public string Host
        {
            get;
            set;
        }

        [XmlElement("login")]
        public string Login
        {
            get;
            set;
        }

        [XmlElement("password")]
        public string Password
        {
            get;
            set;
        }

        [XmlElement("port")]
        public int Port
        {
            get;
            set;
        }

        [XmlElement("keyFilePath")]
        public string KeyFilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Copies the kind, the three strings, the port and the key file path. IsEditable is not in
        /// the initializer and comes from the constructor.
        /// </summary>
        public override BaseObject Clone()
        {
            var aResult = new ConnectionConfiguration_Scp()
            {
                ConnectionKind = ConnectionKind,
                Host = Host,
                Login = Login,
                Password = Password,
                Port = Port,
                KeyFilePath = KeyFilePath
            };

            return aResult;
        }
    }
}
