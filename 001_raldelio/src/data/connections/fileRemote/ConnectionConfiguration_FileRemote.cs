/*
 * Holds the host, login and password for a remote file connection of the File data source kind. It
 * copies all three into a new object in Clone.
 */
using raldelio.data.objects;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections.fileRemote
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_FileRemote")]
    [XmlRoot(ElementName = "connectionConfiguration_FileRemote", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_FileRemote : ConnectionConfiguration
    {
        /// <summary>
        /// Empty strings replace the null defaults. XmlSerializer assigns only the elements it
        /// finds, so XML without a host, login or password element still leaves these empty.
        /// </summary>
        public ConnectionConfiguration_FileRemote()
            : base(DataSourceKind.File)
        {
            ConnectionKind = ConnectionKind.FileRemote;

            Host = string.Empty;
            Login = string.Empty;
            Password = string.Empty;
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

        /// <summary>
        /// Copies the kind and the three strings. Because strings are immutable, sharing them is
        /// enough. IsEditable is not in the initializer and comes from the constructor.
        /// </summary>
        public override BaseObject Clone()
        {
            var aResult = new ConnectionConfiguration_FileRemote()
            {
                ConnectionKind = ConnectionKind,
                Host = Host,
                Login = Login,
                Password = Password
            };

            return aResult;
        }
    }
}
