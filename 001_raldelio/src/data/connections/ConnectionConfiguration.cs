/*
 * Defines the base type for every connection settings object and two factories that build a blank
 * settings object for a chosen kind. Each subclass passes its data source kind through the
 * protected constructor and sets its own ConnectionKind in its constructor, so a new object
 * already records what it connects to. The XmlInclude list lets XmlSerializer write and read any
 * listed subclass wherever the base type is declared, marking the stored subclass with an xsi:type
 * attribute. The repository factory maps its own kind onto a connection kind and then reuses the
 * first factory.
 */
using raldelio.data.connections.fileLocal;
using raldelio.data.connections.fileRemote;
using raldelio.data.connections.ftp;
using raldelio.data.connections.imap;
using raldelio.data.connections.oleDb;
using raldelio.data.connections.pop3;
using raldelio.data.connections.scp;
using raldelio.data.connections.sftp;
using raldelio.data.connections.smtp;
using raldelio.data.connections.sqlClient;
using raldelio.data.connections.SqlClientEntity;
using raldelio.data.objects;
using raldelio.data.repository.connection;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections
{
    [Serializable()]
    [XmlInclude(typeof(ConnectionConfiguration_OleDb))]
    [XmlInclude(typeof(ConnectionConfiguration_FileLocal))]
    [XmlInclude(typeof(ConnectionConfiguration_FileRemote))]
    [XmlInclude(typeof(ConnectionConfiguration_Ftp))]
    [XmlInclude(typeof(ConnectionConfiguration_SFtp))]
    [XmlInclude(typeof(ConnectionConfiguration_Scp))]
    [XmlInclude(typeof(ConnectionConfiguration_Pop3))]
    [XmlInclude(typeof(ConnectionConfiguration_Smtp))]
    [XmlInclude(typeof(ConnectionConfiguration_Imap))]
    [XmlInclude(typeof(ConnectionConfiguration_SqlClient))]
    [XmlInclude(typeof(ConnectionConfiguration_SqlClient_Entity))]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration")]
    [XmlRoot(ElementName = "connectionConfiguration", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ConnectionConfiguration : BaseObject
    {
        /// <summary>
        /// Both constructors here start IsEditable from this value. It is protected so subclasses
        /// can read it.
        /// </summary>
        protected const bool IsEditableDefault = true;

        private bool myIsEditable;
        /// <summary>
        /// With the public constructor this stays at the enum's zero value until a subclass
        /// constructor, the setter or the dataSourceKind XML element assigns it.
        /// </summary>
        private DataSourceKind myDataSourceKind;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object before it
        /// fills properties from XML. This one sets neither a data source kind nor a connection
        /// kind.
        /// </summary>
        public ConnectionConfiguration()
        {
            myIsEditable = IsEditableDefault;
        }

        /// <summary>
        /// Subclasses use this to fix their data source kind at construction. XML read afterwards
        /// can still overwrite it through the setter.
        /// </summary>
        protected ConnectionConfiguration(DataSourceKind aDataSourceKind)
        {
            myIsEditable = IsEditableDefault;

            myDataSourceKind = aDataSourceKind;
        }

        [XmlElement("dataSourceKind")]
        public DataSourceKind DataSourceKind
        {
            get { return myDataSourceKind; }
            set { myDataSourceKind = value; }
        }

        /// <summary>
        /// The base type gives this no default of its own. Each subclass constructor sets its kind,
        /// and a plain base instance reads the enum's zero value.
        /// </summary>
        [XmlElement("connectionKind")]
        public ConnectionKind ConnectionKind
        {
            get;
            set;
        }

        [XmlElement("isEditable")]
        public bool IsEditable
        {
            get { return myIsEditable; }
            set { myIsEditable = value; }
        }

        /// <summary>
        /// Returns a new object of the subclass that matches the kind, holding that subclass's
        /// constructor defaults. For example, Ftp gives an empty host, login and password and port
        /// 21. A kind with no case, such as Undefined, returns null, so callers must check the
        /// result.
        /// </summary>
        public static ConnectionConfiguration Create(ConnectionKind aConnectionKind)
        {
            ConnectionConfiguration aResult = null;

            switch (aConnectionKind)
            {
                case ConnectionKind.FileLocal:
                    aResult = new ConnectionConfiguration_FileLocal();
                    break;
                case ConnectionKind.FileRemote:
                    aResult = new ConnectionConfiguration_FileRemote();
                    break;
                case ConnectionKind.Ftp:
                    aResult = new ConnectionConfiguration_Ftp();
                    break;
                case ConnectionKind.SFtp:
                    aResult = new ConnectionConfiguration_SFtp();
                    break;
                case ConnectionKind.SCp:
                    aResult = new ConnectionConfiguration_Scp();
                    break;
                case ConnectionKind.Imap:
                    aResult = new ConnectionConfiguration_Imap();
                    break;
                case ConnectionKind.Pop3:
                    aResult = new ConnectionConfiguration_Pop3();
                    break;
                case ConnectionKind.Smtp:
                    aResult = new ConnectionConfiguration_Smtp();
                    break;
                case ConnectionKind.OleDb:
                    aResult = new ConnectionConfiguration_OleDb();
                    break;
                case ConnectionKind.SqlClient:
                    aResult = new ConnectionConfiguration_SqlClient();
                    break;
                case ConnectionKind.SqlClientEntity:
                    aResult = new ConnectionConfiguration_SqlClient_Entity();
                    break;
            }

            return aResult;
        }

        /// <summary>
        /// The configuration of a repository connection kind: Local and Remote are the local and
        /// remote file kinds, the others keep their names.
        /// </summary>
        public static ConnectionConfiguration Create(RepositoryConnectionKind aRepositoryConnectionKind)
        {
            // Any repository kind outside these five cases returns null.
            switch (aRepositoryConnectionKind)
            {
                case RepositoryConnectionKind.Local: return Create(ConnectionKind.FileLocal);
                case RepositoryConnectionKind.Remote: return Create(ConnectionKind.FileRemote);
                case RepositoryConnectionKind.Ftp: return Create(ConnectionKind.Ftp);
                case RepositoryConnectionKind.SFtp: return Create(ConnectionKind.SFtp);
                case RepositoryConnectionKind.Scp: return Create(ConnectionKind.Scp);
            }
            return null;
        }
    }
}
