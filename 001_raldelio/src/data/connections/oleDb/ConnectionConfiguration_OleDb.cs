/*
 * The OLE DB form of the database settings. It inherits the database kind, server name and
 * connection string from the shared database type and adds only its own kind and a clone.
 */
using raldelio.data.objects;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections.oleDb
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_OleDb")]
    [XmlRoot(ElementName = "connectionConfiguration_OleDb", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration_OleDb : ConnectionConfiguration_Database
    {
        /// <summary>
        /// The base constructor runs first and sets ConnectionKind to Undefined. This one then
        /// replaces it with OleDb, and ServerName and ConnectionString stay null.
        /// </summary>
        public ConnectionConfiguration_OleDb()
            : base()
        {
            ConnectionKind = ConnectionKind.OleDb;
            DatabaseKind = database.DatabaseKind.Undefined;
        }

        /// <summary>
        /// Copies the kind and the three inherited database settings. IsEditable comes from the
        /// constructor.
        /// </summary>
        public override BaseObject Clone()
        {
            var aResult = new ConnectionConfiguration_OleDb()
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
