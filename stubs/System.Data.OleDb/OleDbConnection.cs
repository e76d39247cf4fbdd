// Stub of System.Data.OleDb.OleDbConnection: opens a PostgreSQL OLE DB provider connection string through Npgsql.
using System.Data.Common;
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private string myConnectionString;
        private NpgsqlConnection myNpgsqlConnection;

        public OleDbConnection(string aConnectionString)
        {
            myConnectionString = aConnectionString;
        }

        public string ConnectionString
        {
            get { return myConnectionString; }
        }

        public ConnectionState State
        {
            get { return myNpgsqlConnection == null ? ConnectionState.Closed : myNpgsqlConnection.State; }
        }

        internal NpgsqlConnection NpgsqlConnection
        {
            get { return myNpgsqlConnection; }
        }

        /// <summary>
        /// Reads Provider, Data Source (host), Location (database), User ID, Password and Port; only a
        /// PostgreSQL provider can be served here.
        /// </summary>
        public void Open()
        {
            DbConnectionStringBuilder tOleDb = new DbConnectionStringBuilder() { ConnectionString = myConnectionString };
            object tProvider;
            if (!tOleDb.TryGetValue("provider", out tProvider) || !tProvider.ToString().ToUpper().Contains("POSTGRESQL"))
            {
                throw new NotSupportedException("The OLE DB provider '" + tProvider + "' is not available: only a PostgreSQL provider is served.");
            }
            NpgsqlConnectionStringBuilder tNpgsql = new NpgsqlConnectionStringBuilder();
            object tValue;
            if (tOleDb.TryGetValue("data source", out tValue)) tNpgsql.Host = tValue.ToString();
            if (tOleDb.TryGetValue("location", out tValue)) tNpgsql.Database = tValue.ToString();
            if (tOleDb.TryGetValue("user id", out tValue)) tNpgsql.Username = tValue.ToString();
            if (tOleDb.TryGetValue("password", out tValue)) tNpgsql.Password = tValue.ToString();
            if (tOleDb.TryGetValue("port", out tValue)) tNpgsql.Port = int.Parse(tValue.ToString());
            myNpgsqlConnection = new NpgsqlConnection(tNpgsql.ConnectionString);
            myNpgsqlConnection.Open();
        }

        public void Close()
        {
            if (myNpgsqlConnection != null)
            {
                myNpgsqlConnection.Close();
            }
        }
    }
}
