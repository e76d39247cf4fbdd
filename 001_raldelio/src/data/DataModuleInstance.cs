/*
 * Holds one named data module, either a repository reached through a directory path or a database
 * reached through connection strings, and derives an instance name and a database name from it.
 * Both constructors and every change to the connection strings call ParseConnectionInfo, so
 * GetInstanceName and GetDatabaseName always reflect the current path or OLEDB connection string.
 * Connection strings live in a Hashtable keyed by the upper-cased name of their
 * ConnectionStringKind, so there is at most one string per kind.
 */
namespace raldelio.data {
    using System;
    using System.Collections;
    
    
    /// <summary>
    /// Represents an instance of a DkmDataModule class which can be declared within DataInformation projects. Those instances product information about raldelio.data.database where they are located, which connectionstrings can be used, etc. For device based low-level configuration topics are also DkmDataModules available, which have to be declared within DataInformationCarriers of the kind DkmDataModule.
    /// </summary>
    public class DataModuleInstance {
        
        private string dataModuleName = "";
        
        /// <summary>
        /// Set by ParseConnectionInfo from the host part of a UNC repository path or the Data
        /// Source of the OLEDB string, and otherwise from the upper-cased machine name, so it is
        /// never empty once constructed.
        /// </summary>
        private string instanceName = "";
        
        /// <summary>
        /// Set by ParseConnectionInfo; stays empty for repositories and for providers other than
        /// SQLOLEDB or PostgreSQL.
        /// </summary>
        private string databaseName = "";
        
        private string path = "";
        
        private DataModuleKind kind;
        
        /// <summary>
        /// Keyed by the upper-cased ConnectionStringKind name, so OleDb is stored as "OLEDB", the
        /// only key ParseConnectionInfo reads.
        /// </summary>
        private Hashtable connectionStrings;
        
        /// <summary>
        /// aPath must be non-null and non-empty because its last character is read; a missing
        /// trailing backslash is appended, so C:\data is stored as C:\data\.
        /// </summary>
        public DataModuleInstance(string aDataModuleName, string aPath) {
            this.dataModuleName = aDataModuleName;
            if ((aPath.Substring((aPath.Length - 1), 1) == "\\")) {
                this.path = aPath;
            }
            else {
                this.path = (aPath + "\\");
            }
            this.kind = DataModuleInstance.DataModuleKind.Repository;
            connectionStrings = new Hashtable();
            this.ParseConnectionInfo();
        }
        
        public DataModuleInstance(string aDataModuleName) {
            this.dataModuleName = aDataModuleName;
            this.kind = DataModuleInstance.DataModuleKind.DataBase;
            // Must exist before ParseConnectionInfo runs, because the DataBase branch reads its
            // Count; with no strings yet, the instance name falls back to the machine name.
            connectionStrings = new Hashtable();
            this.ParseConnectionInfo();
        }
        
        public string Path {
            get {
                return path;
            }
        }
        
        public DataModuleKind Kind {
            get {
                return kind;
            }
        }
        
        public string DataModuleName {
            get {
                return dataModuleName;
            }
        }
        
        public void AddConnectionString(ConnectionStringKind aKind, string aConnectionString) {
            // Hashtable.Add throws on an existing key, so a second string of the same kind
            // replaces the first through RemoveConnectionString.
            if ((connectionStrings.Contains(aKind.ToString().ToUpper()) == false)) {
                connectionStrings.Add(aKind.ToString().ToUpper(), aConnectionString);
            }
            else {
                this.RemoveConnectionString(aKind);
                connectionStrings.Add(aKind.ToString().ToUpper(), aConnectionString);
            }
            this.ParseConnectionInfo();
        }
        
        public void RemoveConnectionString(ConnectionStringKind aKind) {
            if (connectionStrings.Contains(aKind.ToString().ToUpper())) {
                connectionStrings.Remove(aKind.ToString().ToUpper());
            }
            this.ParseConnectionInfo();
        }
        
        public string GetConnectionStringWithName(ConnectionStringKind aKind) {
            if (connectionStrings.Contains(aKind.ToString().ToUpper())) {
                return ((string)(connectionStrings[aKind.ToString().ToUpper()]));
            }
            // A missing kind is reported as the text "<NONE>" rather than null, so callers must
            // compare against that text.
            return "<NONE>";
        }
        
        public string GetDatabaseName() {
            return this.databaseName;
        }
        
        public string GetInstanceName() {
            return this.instanceName;
        }
        
        private void ParseConnectionInfo() {
            string database_name = "";
            string instance_name = "";
            if ((this.kind == DataModuleInstance.DataModuleKind.Repository)) {
                // Only UNC-style paths yield an instance name: for \\SRV01\share\ the text between
                // index 2 and the next backslash gives SRV01.
                if ((this.path.Contains("\\\\"))) {
                    if ((this.path.IndexOf('\\', 2) > -1)) {
                        instance_name = this.path.Substring(2, (this.path.IndexOf('\\', 2) - 2));
                    }
                }
            }
            else {
                if ((this.kind == DataModuleInstance.DataModuleKind.DataBase)) {
                    // Only the OleDb string is read; SqlClient strings do not change the derived
                    // names.
                    if (((connectionStrings.Count > 0) 
                                && connectionStrings.Contains("OLEDB"))) {
                        string provider = "";
                        int ic = -1;
                        // The appended semicolon ends the last pair, so IndexOf(';', ic) finds an
                        // end. Keys are searched in an upper-cased copy, and because ToUpper keeps
                        // the length, the same index cuts the value from the original text with
                        // its case intact.
                        string line = (((string)(connectionStrings["OLEDB"])) + ";");
                        if ((line.ToUpper().IndexOf("PROVIDER=") > -1)) {
                            ic = (line.ToUpper().IndexOf("PROVIDER=") + "PROVIDER=".Length);
                            provider = line.Substring(ic, (line.IndexOf(';', ic) - ic));
                        }
                        if ((line.ToUpper().IndexOf("DATA SOURCE=") > -1)) {
                            ic = (line.ToUpper().IndexOf("DATA SOURCE=") + "DATA SOURCE=".Length);
                            instance_name = line.Substring(ic, (line.IndexOf(';', ic) - ic));
                        }
                        // Example: Provider=SQLOLEDB.1;Data Source=DBHOST\INST;Initial
                        // Catalog=Sales gives instance DBHOST\INST and database Sales; a
                        // PostgreSQL provider reads the database from Location= instead.
                        if (provider.ToUpper().Contains("SQLOLEDB")) {
                            if ((line.ToUpper().IndexOf("INITIAL CATALOG=") > -1)) {
                                ic = (line.ToUpper().IndexOf("INITIAL CATALOG=") + "INITIAL CATALOG=".Length);
                                database_name = line.Substring(ic, (line.IndexOf(';', ic) - ic));
                            }
                        }
                        else {
                            if ((provider.ToUpper().Contains("POSTGRESQL") 
                                        && (line.ToUpper().IndexOf("LOCATION=") > -1))) {
                                ic = (line.ToUpper().IndexOf("LOCATION=") + "LOCATION=".Length);
                                database_name = line.Substring(ic, (line.IndexOf(';', ic) - ic));
                            }
                        }
                    }
                }
            }
            // An empty result, including Data Source= with no value, falls back to the upper-cased
            // machine name.
            if ((instance_name == "")) {
                instance_name = Environment.MachineName.ToUpper();
            }
            this.instanceName = instance_name;
            this.databaseName = database_name;
        }
        
        public enum ConnectionStringKind {
            
            None = 0,
            
            OleDb = 1,
            
            SqlClient = 2,
            
            SqlClient_Entity = 3,
        }
        
        public enum DataModuleKind {
            
            DataBase,
            
            Repository,
        }
    }
}
