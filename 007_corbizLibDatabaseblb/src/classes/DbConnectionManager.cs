using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using raldelio.data;
using raldelio.data.database;
using raldelio.system.script;
using raldelio.system.tracking;

namespace cor_bizLibDatabase_blb.classes
{
    /// <summary>
    /// Holds one OLE DB connection, opened for a data module instance or a connection string, and
    /// runs the queries of the data model on it through the query builder. Every call returns a
    /// task log with its errors, also added to the log it is given (when not null).
    /// </summary>
    public class DbConnectionManager
    {
        private const string cModuleName = "cor_bizLibDatabase_blb";

        protected ScriptInterpreter myScriptInterpreter;
        protected List<DataModuleInstance> myDataModuleInstances;
        protected DbQueryBuilder myDbQueryBuilder;

        private OleDbConnection myOleDbConnection;
        private string myDataModuleName;

        /// <summary>
        /// The open connection, or null.
        /// </summary>
        internal OleDbConnection OleDbConnection
        {
            get { return myOleDbConnection; }
        }

        public TaskLog ExecuteDbDataNonQuery(DbDataQuery aDbDataQuery, TaskLog aTaskLog)
        {
            return Execute(aDbDataQuery, aTaskLog, tOleDbCommand => tOleDbCommand.ExecuteNonQuery());
        }

        /// <summary>
        /// The reader keeps the connection busy until it is closed.
        /// </summary>
        public TaskLog ExecuteDbDataQuery(DbDataQuery aDbDataQuery, out OleDbDataReader aOleDbDataReader, TaskLog aTaskLog)
        {
            OleDbDataReader tOleDbDataReader = null;
            TaskLog tTaskLog = Execute(aDbDataQuery, aTaskLog, tOleDbCommand => tOleDbDataReader = tOleDbCommand.ExecuteReader());
            aOleDbDataReader = tOleDbDataReader;
            return tTaskLog;
        }

        public TaskLog ExecuteDbDataQuery(DbDataQuery aDbDataQuery, out DataSet aDataSet, TaskLog aTaskLog)
        {
            DataSet tDataSet = null;
            TaskLog tTaskLog = Execute(aDbDataQuery, aTaskLog, tOleDbCommand =>
            {
                DataSet tFilledDataSet = new DataSet();
                new OleDbDataAdapter(tOleDbCommand).Fill(tFilledDataSet);
                tDataSet = tFilledDataSet;
            });
            aDataSet = tDataSet;
            return tTaskLog;
        }

        /// <summary>
        /// Opens the OLE DB connection string of the data module instance with that name.
        /// </summary>
        public TaskLog OpenOleDbConnection_WithDataModule(string aDataModuleName, TaskLog aTaskLog)
        {
            TaskLog tTaskLog = new TaskLog();
            DataModuleInstance tDataModuleInstance = GetDataModuleInstance(aDataModuleName, myDataModuleInstances);
            if (tDataModuleInstance == null)
            {
                tTaskLog.AddTaskError("Unknown data module.", TaskResult.TaskResultCriticality.Error, cModuleName, "No data module instance is named '" + aDataModuleName + "'.");
            }
            else
            {
                tTaskLog.AddTaskResults(OpenOleDbConnection_WithConnectionString(tDataModuleInstance.GetConnectionStringWithName(DataModuleInstance.ConnectionStringKind.OleDb), null));
                if (!tTaskLog.HasTaskErrors())
                {
                    myDataModuleName = aDataModuleName;
                }
            }
            return Report(tTaskLog, aTaskLog);
        }

        /// <summary>
        /// Closes the connection held so far, then opens this one.
        /// </summary>
        public TaskLog OpenOleDbConnection_WithConnectionString(string aConnectionString, TaskLog aTaskLog)
        {
            TaskLog tTaskLog = CloseConnection(null);
            try
            {
                myOleDbConnection = new OleDbConnection(aConnectionString);
                myOleDbConnection.Open();
            }
            catch (Exception ex)
            {
                myOleDbConnection = null;
                tTaskLog.AddTaskError("The connection could not be opened.", TaskResult.TaskResultCriticality.Error, cModuleName, ex.Message);
            }
            return Report(tTaskLog, aTaskLog);
        }

        public TaskLog CloseConnection(TaskLog aTaskLog)
        {
            TaskLog tTaskLog = new TaskLog();
            try
            {
                if (myOleDbConnection != null)
                {
                    myOleDbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                tTaskLog.AddTaskError("The connection could not be closed.", TaskResult.TaskResultCriticality.Error, cModuleName, ex.Message);
            }
            myOleDbConnection = null;
            myDataModuleName = null;
            return Report(tTaskLog, aTaskLog);
        }

        /// <summary>
        /// The provider of the data module instance with that name, or null when there is none.
        /// </summary>
        public static DbProvider GetDatabaseProviderOfDataModule(string aDataModuleName, List<DataModuleInstance> someDataModuleInstances)
        {
            DataModuleInstance tDataModuleInstance = GetDataModuleInstance(aDataModuleName, someDataModuleInstances);
            return tDataModuleInstance == null ? null : new DbProvider(tDataModuleInstance.GetConnectionStringWithName(DataModuleInstance.ConnectionStringKind.OleDb));
        }

        private static DataModuleInstance GetDataModuleInstance(string aDataModuleName, List<DataModuleInstance> someDataModuleInstances)
        {
            if (someDataModuleInstances != null)
            {
                foreach (DataModuleInstance tDataModuleInstance in someDataModuleInstances)
                {
                    if (string.Equals(tDataModuleInstance.DataModuleName, aDataModuleName, StringComparison.OrdinalIgnoreCase))
                    {
                        return tDataModuleInstance;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the query's data module when another one (or none) is open, then builds the command.
        /// A query without data module runs on the connection already open.
        /// </summary>
        private TaskLog GetOleDbCommand(DbDataQuery aDbDataQuery, out OleDbCommand aOleDbCommand)
        {
            aOleDbCommand = null;
            TaskLog tTaskLog = new TaskLog();
            if (!string.IsNullOrEmpty(aDbDataQuery.DataModule)
                && (myOleDbConnection == null || !string.Equals(aDbDataQuery.DataModule, myDataModuleName, StringComparison.OrdinalIgnoreCase)))
            {
                tTaskLog.AddTaskResults(OpenOleDbConnection_WithDataModule(aDbDataQuery.DataModule, null));
            }
            if (myOleDbConnection == null)
            {
                if (!tTaskLog.HasTaskErrors())
                {
                    tTaskLog.AddTaskError("No open connection.", TaskResult.TaskResultCriticality.Error, cModuleName, "The query " + aDbDataQuery.Name + " names no data module and no connection is open.");
                }
                return tTaskLog;
            }
            tTaskLog.AddTaskResults(myDbQueryBuilder.BuildOleDbCommand(aDbDataQuery, out aOleDbCommand));
            return tTaskLog;
        }

        /// <summary>
        /// Builds the query's command and runs it, logging its failure.
        /// </summary>
        private TaskLog Execute(DbDataQuery aDbDataQuery, TaskLog aTaskLog, Action<OleDbCommand> aRun)
        {
            OleDbCommand tOleDbCommand;
            TaskLog tTaskLog = GetOleDbCommand(aDbDataQuery, out tOleDbCommand);
            if (tOleDbCommand != null)
            {
                try
                {
                    aRun(tOleDbCommand);
                }
                catch (Exception ex)
                {
                    tTaskLog.AddTaskError("The query " + aDbDataQuery.Name + " failed.", TaskResult.TaskResultCriticality.Error, cModuleName, ex.Message);
                }
            }
            return Report(tTaskLog, aTaskLog);
        }

        private static TaskLog Report(TaskLog aResultTaskLog, TaskLog aTaskLog)
        {
            if (aTaskLog != null)
            {
                aTaskLog.AddTaskResults(aResultTaskLog);
            }
            return aResultTaskLog;
        }
    }
}
