/*
 * Holds the settings for the entity-based SQL client connection under the Database data source
 * kind. It derives straight from the base configuration and declares its own database kind, server
 * name and connection string, so it is not a ConnectionConfiguration_Database.
 */
using raldelio.data.objects;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections.SqlClientEntity
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_SqlClient_Entity")]
    [XmlRoot(ElementName = "connectionConfiguration_SqlClient_Entity", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_SqlClient_Entity : ConnectionConfiguration
    {
        /// <summary>
        /// Starts with an undefined database kind and empty strings, so a new object, or one read
        /// from XML that lacks these elements, holds empty text rather than null.
        /// </summary>
        public ConnectionConfiguration_SqlClient_Entity()
            : base(DataSourceKind.Database)
        {
            ConnectionKind = ConnectionKind.SqlClientEntity;
            DatabaseKind = database.DatabaseKind.Undefined;

            ServerName = string.Empty;
            ConnectionString = string.Empty;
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
        /// Builds a new object through the constructor and copies the kind and the three database
        /// settings onto it. Properties not set in the initializer, such as IsEditable, keep the
        /// values the constructor gives them.
        /// </summary>
        public override BaseObject Clone()
        {
            var aResult = new ConnectionConfiguration_SqlClient_Entity()
            {
                ConnectionKind = ConnectionKind,
                DatabaseKind = DatabaseKind,
                ServerName = ServerName,
                ConnectionString = ConnectionString
            };

            return aResult;
        }
    }
}
