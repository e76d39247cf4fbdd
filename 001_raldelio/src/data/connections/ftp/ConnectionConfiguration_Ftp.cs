/*
 * Holds the host, login, password and port for an FTP connection of the File data source kind.
 * Clone copies all of them into a new object.
 */
using raldelio.data.objects;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections.ftp
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_Ftp")]
    [XmlRoot(ElementName = "connectionConfiguration_Ftp", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_Ftp : ConnectionConfiguration
    {
        /// <summary>
        /// The constructor applies this port. Because XmlSerializer sets only the elements present,
        /// XML with no port element also keeps 21.
        /// </summary>
        private const int DefaultPort = 21;

        public ConnectionConfiguration_Ftp()
            : base(DataSourceKind.File)
        {
            ConnectionKind = ConnectionKind.Ftp;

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
        /// Copies the kind, the three strings and the port. For example, a source read with port
        /// 2121 produces a clone with 2121, not the default 21.
        /// </summary>
        public override BaseObject Clone()
        {
            var aResult = new ConnectionConfiguration_Ftp()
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
