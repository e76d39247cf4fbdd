/*
 * Holds the host, login, password and port for an SFTP connection of the File data source kind.
 * Clone copies all of them into a new object.
 */
using raldelio.data.objects;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections.sftp
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_SFtp")]
    [XmlRoot(ElementName = "connectionConfiguration_SFtp", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_SFtp : ConnectionConfiguration
    {
        /// <summary>
        /// The standard SSH port. The constructor sets 22, and XML with no port element keeps it,
        /// because the serializer overwrites only the elements it reads.
        /// </summary>
        private const int DefaultPort = 22;

        public ConnectionConfiguration_SFtp()
            : base(DataSourceKind.File)
        {
            ConnectionKind = ConnectionKind.SFtp;

            Host = string.Empty;
            Login = string.Empty;
            Password = string.Empty;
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

        /// <summary>
        /// Copies the kind, the three strings and the port. For example, a source set to port 2222
        /// clones with 2222. IsEditable comes from the constructor.
        /// </summary>
        public override BaseObject Clone()
        {
            var aResult = new ConnectionConfiguration_SFtp()
            {
                ConnectionKind = ConnectionKind,
                Host = Host,
                Login = Login,
                Password = Password,
                Port = Port
            };

            return aResult;
        }
    }
}
