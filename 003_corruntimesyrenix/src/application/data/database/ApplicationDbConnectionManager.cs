/*
 * Passes database query, connection-open and close calls on to the base connection manager, adding
 * the task log taken from the application manager to each call. Each wrapper returns whatever task
 * log the base call gives back.
 */
using System.Data;
using System.Data.OleDb;
using raldelio.data.database;
using raldelio.system.tracking;
using cor_bizLibDatabase_blb.classes;

namespace cor_runtime_syrenix.application.data.database
{
   public class ApplicationDbConnectionManager : DbConnectionManager
   {
      /// <summary>
      /// Null when built with the parameterless constructor or a null application manager, and then
      /// each wrapper passes null to the base.
      /// </summary>
      private TaskLog myTaskLog;

      /// <summary>
      /// Leaves the task log and query builder unset.
      /// </summary>
      public ApplicationDbConnectionManager()
      {
      }

      public ApplicationDbConnectionManager(ApplicationManager aApplicationManager)
      {
         if (aApplicationManager != null)
         {
            myTaskLog = aApplicationManager.TaskLog;
            myScriptInterpreter = aApplicationManager.ScriptInterpreter;

            myDataModuleInstances = aApplicationManager.GetDataModuleInstances();
         }

         // Runs even when the application manager is null, so the builder then gets whatever
         // interpreter and module instances were already set.
         myDbQueryBuilder = new DbQueryBuilder(this, myScriptInterpreter, myDataModuleInstances);
      }

      public TaskLog ExecuteDbDataNonQuery(DbDataQuery aDbDataQuery)
      {
         return base.ExecuteDbDataNonQuery(aDbDataQuery, myTaskLog);
      }

      public TaskLog ExecuteDbDataQuery(DbDataQuery aDbDataQuery, out OleDbDataReader aOleDbDataReader)
      {
         return base.ExecuteDbDataQuery(aDbDataQuery, out aOleDbDataReader, myTaskLog);
      }

      public TaskLog ExecuteDbDataQuery(DbDataQuery aDbDataQuery, out DataSet aDataSet)
      {
         return base.ExecuteDbDataQuery(aDbDataQuery, out aDataSet, myTaskLog);
      }

      public TaskLog OpenOleDbConnection_WithDataModule(string aDataModuleName)
      {
         return base.OpenOleDbConnection_WithDataModule(aDataModuleName, myTaskLog);
      }

      public TaskLog OpenOleDbConnection_WithConnectionString(string aConnectionString)
      {
         return base.OpenOleDbConnection_WithConnectionString(aConnectionString, myTaskLog);
      }

      public TaskLog CloseConnection()
      {
         return base.CloseConnection(myTaskLog);
      }

      /// <summary>
      /// Hides the inherited member of the same signature and looks the provider up in the module
      /// instances taken at construction.
      /// </summary>
      new public DbProvider GetDatabaseProviderOfDataModule(string aDataModuleName)
      {
         return DbConnectionManager.GetDatabaseProviderOfDataModule(aDataModuleName, myDataModuleInstances);
      }

   }
}
