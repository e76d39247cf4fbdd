using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using cor_runtime_syrenix.application;
using cor_runtime_syrenix.application.data;
using cor_runtime_syrenix.application.data.database;
using cor_runtime_syrenix.application.data.PlatformLocalDatasetTableAdapters;
using raldelio.data;
using raldelio.data.database;
using raldelio.data.objects;
using raldelio.system.script;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.cor_runtime_syrenix
{
    /// <summary>
    /// Against the PostgreSQL test database named by BACKEND_TEST_DB (set by .ci/run; the default is
    /// the same local one).
    /// </summary>
    public class DatabaseTests
    {
        private static readonly string TestDb = Environment.GetEnvironmentVariable("BACKEND_TEST_DB")
            ?? "Provider=PostgreSQL OLE DB Provider;Data Source=localhost;Location=backend_test;User ID=backend;Password=backend";

        private static ApplicationDbConnectionManager NewManager(out ApplicationManager application)
        {
            DataModuleInstance module = new DataModuleInstance("TST_DB");
            module.AddConnectionString(DataModuleInstance.ConnectionStringKind.OleDb, TestDb);
            application = new ApplicationManager(null, new List<DataModuleInstance>() { module });
            return new ApplicationDbConnectionManager(application);
        }

        private static void Run(string sql)
        {
            OleDbConnection connection = new OleDbConnection(TestDb);
            connection.Open();
            new OleDbCommand(sql, connection).ExecuteNonQuery();
            connection.Close();
        }

        private static DbDataField Field(string name, ObjectAttributeValueType type, string value)
        {
            return new DbDataField(name, type) { Value = new DataExpression(value) };
        }

        [Fact]
        public void SimpleQueriesInsertUpdateAndSelectRows()
        {
            Run("DROP TABLE IF EXISTS tst_simple; CREATE TABLE tst_simple (id integer, name varchar(40), amount numeric)");
            ApplicationManager application;
            ApplicationDbConnectionManager manager = NewManager(out application);
            foreach (string[] row in new[] { new[] { "1", "pen", "2.5" }, new[] { "2", "ink", "4" } })
            {
                manager.ExecuteDbDataNonQuery(new DbDataQuerySimple(DbDataQueryType.Insert, "TST_DB", "tst_simple")
                {
                    Fields = { Field("id", ObjectAttributeValueType.Integer, row[0]), Field("name", ObjectAttributeValueType.Text, row[1]), Field("amount", ObjectAttributeValueType.Number, row[2]) }
                });
            }
            manager.ExecuteDbDataNonQuery(new DbDataQuerySimple(DbDataQueryType.Update, "TST_DB", "tst_simple")
            {
                Fields = { Field("amount", ObjectAttributeValueType.Number, "3") },
                IdFields = { Field("id", ObjectAttributeValueType.Integer, "2") }
            });

            DataSet result;
            manager.ExecuteDbDataQuery(new DbDataQuerySimple(DbDataQueryType.Select, "TST_DB", "tst_simple")
            {
                Fields = { new DbDataField("name", ObjectAttributeValueType.Text), new DbDataField("amount", ObjectAttributeValueType.Number) },
                OrderByStatements = { new DbDataQueryOrderByStatement() { Field = new DbDataField("id", ObjectAttributeValueType.Integer), Sorting = DbDataQuerySortingOrder.Descending } }
            }, out result);
            manager.CloseConnection();

            Assert.False(application.TaskLog.HasTaskErrors());
            DataRowCollection rows = result.Tables[0].Rows;
            Assert.Equal(new object[] { "ink", 3m, "pen", 2.5m }, new[] { rows[0]["name"], rows[0]["amount"], rows[1]["name"], rows[1]["amount"] });
        }

        [Fact]
        public void AdvancedQueryJoinsFiltersGroupsOrdersAndLimits()
        {
            Run("DROP TABLE IF EXISTS tst_customer, tst_order; CREATE TABLE tst_customer (id integer, name varchar(40)); CREATE TABLE tst_order (customer_id integer, total integer);"
                + "INSERT INTO tst_customer VALUES (1, 'Ann'), (2, 'Bob'), (3, 'Cid'), (4, 'Dan'), (5, 'Eve');"
                + "INSERT INTO tst_order VALUES (1, 10), (1, 5), (2, 7), (3, 1), (4, 3), (5, 9)");
            ApplicationManager application;
            ApplicationDbConnectionManager manager = NewManager(out application);
            DbDataField customerName = new DbDataField("name", ObjectAttributeValueType.Text) { DataTable = "c" };
            DbDataQueryAdvanced query = new DbDataQueryAdvanced(DbDataQueryType.Select, "TST_DB", null)
            {
                Top = 2,
                Fields = { customerName, new DbDataField() { Alias = "amount", Value = new DataExpression("SUM(o.total)") } },
                FromClause = { new DbDataQueryFromStatement() { JointureStatements = {
                    new DbDataQueryJointureStatement() { DataTable = "tst_customer", DataTableAlias = "c" },
                    new DbDataQueryJointureStatement() { Type = DbDataQueryJointureType.Inner, DataTable = "tst_order", DataTableAlias = "o", Condition = new DataExpression("o.customer_id = c.id") } } } },
                WhereClause = new DataExpression("o.total > 1"),
                GroupByClause = new DbDataQueryGroupByStatement() { Fields = new List<DbDataField>() { customerName } },
                HavingClause = new DbDataQueryHavingStatement() { DataExpression = new DataExpression("SUM(o.total) > 6") },
                OrderByStatements = { new DbDataQueryOrderByStatement() { Field = new DbDataField("amount", ObjectAttributeValueType.Integer), Sorting = DbDataQuerySortingOrder.Descending } }
            };

            OleDbDataReader reader;
            manager.ExecuteDbDataQuery(query, out reader);
            List<object> rows = new List<object>();
            while (reader.Read())
            {
                rows.Add(reader["name"] + "=" + reader["amount"]);
            }
            reader.Close();
            manager.CloseConnection();

            Assert.False(application.TaskLog.HasTaskErrors());
            Assert.Equal(new object[] { "Ann=15", "Eve=9" }, rows);
        }

        [Fact]
        public void FailuresAreLoggedInTheApplicationTaskLog()
        {
            ApplicationManager application;
            ApplicationDbConnectionManager manager = NewManager(out application);

            Assert.True(manager.OpenOleDbConnection_WithConnectionString(TestDb + ";Location=no_such_database").HasTaskErrors());
            Assert.True(manager.ExecuteDbDataNonQuery(new DbDataQuerySimple(DbDataQueryType.Delete, "NO_SUCH_MODULE", "tst_simple")).HasTaskErrors());
            DataSet result;
            Assert.True(manager.ExecuteDbDataQuery(new DbDataQuerySimple(DbDataQueryType.Select, "TST_DB", "no_such_table"), out result).HasTaskErrors());
            manager.CloseConnection();

            Assert.Null(result);
            Assert.Equal(3, application.TaskLog.TaskErrors.Count);
        }

        /// <summary>
        /// Each method parameter must land in the column of its name, through Insert and then the
        /// short Update (which calls the full one with Original_ID as ID).
        /// </summary>
        [Fact]
        public void ScheduledTaskAdapterWritesEachValueIntoItsColumn()
        {
            Run(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sql", "PlatformLocalDataset.sql")));
            BPMSCHEDULEDTASKTableAdapter adapter = new BPMSCHEDULEDTASKTableAdapter() { Connection = new OleDbConnection(TestDb) };
            string run = Guid.NewGuid().ToString("N");
            MethodInfo insert = typeof(BPMSCHEDULEDTASKTableAdapter).GetMethod("Insert");
            MethodInfo update = Array.Find(typeof(BPMSCHEDULEDTASKTableAdapter).GetMethods(), m => m.Name == "Update" && m.GetParameters().Length == 74);
            Dictionary<string, object> inserted = Values(insert, run, 0);
            Dictionary<string, object> updated = Values(insert, run, 1);

            Assert.Equal(1, insert.Invoke(adapter, Array.ConvertAll(insert.GetParameters(), p => inserted[p.Name])));
            long id = AssertRow(inserted);
            List<object> updateArguments = new List<object>();
            foreach (ParameterInfo parameter in update.GetParameters())
            {
                string name = parameter.Name.Replace("Original_", "");
                updateArguments.Add(name == "ID" ? id : parameter.Name.StartsWith("Original_") ? inserted[name] : updated[name]);
            }
            Assert.Equal(1, update.Invoke(adapter, updateArguments.ToArray()));
            Assert.Equal(id, AssertRow(updated));
        }

        /// <summary>
        /// Distinct values for the parameters, by their types, in their order.
        /// </summary>
        private static Dictionary<string, object> Values(MethodInfo method, string run, int round)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (ParameterInfo parameter in method.GetParameters())
            {
                int k = values.Count + 100 * round;
                Type type = Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType;
                values[parameter.Name] = type == typeof(long) ? (object)(long)k : type == typeof(int) ? k : type == typeof(bool) ? (k + round) % 2 == 0
                    : type == typeof(DateTime) ? new DateTime(2024, 1, 1).AddDays(k) : type == typeof(TimeSpan) ? TimeSpan.FromMinutes(k) : (object)(k + "-" + run);
            }
            return values;
        }

        private static long AssertRow(Dictionary<string, object> values)
        {
            ApplicationManager application;
            ApplicationDbConnectionManager manager = NewManager(out application);
            DataSet result;
            manager.ExecuteDbDataQuery(new DbDataQuerySimple(DbDataQueryType.Select, "TST_DB", "BPMSCHEDULEDTASK") { IdFields = { Field("NAME", ObjectAttributeValueType.Text, (string)values["NAME"]) } }, out result);
            manager.CloseConnection();
            DataRow row = Assert.Single(result.Tables[0].Select());
            foreach (string name in values.Keys)
            {
                Assert.Equal(values[name], row[name]);
            }
            return (long)row["ID"];
        }
    }
}
