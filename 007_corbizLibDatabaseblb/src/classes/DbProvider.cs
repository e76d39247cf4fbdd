using System.Text.RegularExpressions;
using raldelio.data.database;

namespace cor_bizLibDatabase_blb.classes
{
    /// <summary>
    /// The database engine behind an OLE DB connection string of a data module instance, told by
    /// its Provider key (SQLOLEDB or a PostgreSQL provider, as DataModuleInstance reads them).
    /// </summary>
    public class DbProvider
    {
        private DatabaseKind myDatabaseKind = DatabaseKind.None;

        public DbProvider(string aConnectionString)
        {
            string tProvider = Regex.Match(aConnectionString ?? "", @"provider\s*=\s*([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.ToUpper();
            if (tProvider.Contains("SQLOLEDB"))
            {
                myDatabaseKind = DatabaseKind.MSSqlServer;
            }
            else if (tProvider.Contains("POSTGRESQL"))
            {
                myDatabaseKind = DatabaseKind.PostgreSQL;
            }
        }

        public DatabaseKind DatabaseKind
        {
            get { return myDatabaseKind; }
        }
    }
}
