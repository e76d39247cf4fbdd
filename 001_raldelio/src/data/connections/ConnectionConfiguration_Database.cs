/*
 * Groups the settings that database connections share under the Database data source kind: the
 * database kind, the server name and the connection string. It also provides a factory for its
 * subclasses.
 */
using raldelio.data.connections.oleDb;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_Database")]
    [XmlRoot(ElementName = "connectionConfiguration_Database", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_Database : ConnectionConfiguration
    {
        /// <summary>
        /// Sets ConnectionKind to Undefined so a bare instance names no driver. Subclass
        /// constructors run after this one and replace the value, as OleDb does. ServerName and
        /// ConnectionString are left null.
        /// </summary>
        public ConnectionConfiguration_Database()
            : base(DataSourceKind.Database)
        {
            DatabaseKind = database.DatabaseKind.Undefined;
            ConnectionKind = ConnectionKind.Undefined;
        }

        [XmlElement("databaseKind")]
        public database.DatabaseKind DatabaseKind
        {
            get;
            set;
        }

        [XmlElement("serverName")]
        public string ServerName
        {
            get;
            set;
        }

        [XmlElement("connectionString")]
        public string ConnectionString
        {
            get;
            set;
        }

        /// <summary>
        /// Only the OleDb kind returns an object. Every other kind, SqlClient and SqlClientEntity
        /// included, returns null.
        /// </summary>
        public static ConnectionConfiguration_Database Create(ConnectionKind aConnectionKind)
        {
            ConnectionConfiguration_Database aResult = null;

            switch (aConnectionKind)
            {
                case ConnectionKind.OleDb:
                    aResult = new ConnectionConfiguration_OleDb();
                    break;
            }

            return aResult;
        }
    }
}
