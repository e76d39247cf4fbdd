using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.Text;
using raldelio.data;
using raldelio.data.database;
using raldelio.data.objects;
using raldelio.system.script;
using raldelio.system.tracking;

namespace cor_bizLibDatabase_blb.classes
{
    /// <summary>
    /// Turns a query of the data model into an OLE DB command on its manager's connection, in the
    /// SQL of the data module's provider (SQL Server, else PostgreSQL). Expressions (computed
    /// fields, where, having, join conditions) are SQL text, scripts run through the interpreter;
    /// the values written or matched (insert and update fields, id fields, top) go as "?"
    /// parameters.
    /// </summary>
    public class DbQueryBuilder
    {
        private DbConnectionManager myDbConnectionManager;
        private ScriptInterpreter myScriptInterpreter;

        public DbQueryBuilder(DbConnectionManager aDbConnectionManager, ScriptInterpreter aScriptInterpreter, List<DataModuleInstance> someDataModuleInstances)
        {
            myDbConnectionManager = aDbConnectionManager;
            myScriptInterpreter = aScriptInterpreter;
        }

        /// <summary>
        /// The provider is the open connection's: the manager has opened the query's data module.
        /// </summary>
        public TaskLog BuildOleDbCommand(DbDataQuery aDbDataQuery, out OleDbCommand aOleDbCommand)
        {
            aOleDbCommand = null;
            TaskLog tTaskLog = new TaskLog();
            OleDbConnection tOleDbConnection = myDbConnectionManager.OleDbConnection;
            DbProvider tDbProvider = new DbProvider(tOleDbConnection.ConnectionString);
            List<object> tValues = new List<object>();
            try
            {
                string tSql = GetSql(aDbDataQuery, tDbProvider.DatabaseKind == DatabaseKind.MSSqlServer, tValues, ref tTaskLog);
                aOleDbCommand = new OleDbCommand(tSql, tOleDbConnection);
                for (int i = 0; i < tValues.Count; i++)
                {
                    aOleDbCommand.Parameters.Add(new OleDbParameter("p" + i, tValues[i]));
                }
            }
            catch (Exception ex)
            {
                aOleDbCommand = null;
                tTaskLog.AddTaskError("The query " + aDbDataQuery.Name + " could not be built.", TaskResult.TaskResultCriticality.Error, "cor_bizLibDatabase_blb", ex.Message);
            }
            return tTaskLog;
        }

        private string GetSql(DbDataQuery aDbDataQuery, bool aIsSqlServer, List<object> someValues, ref TaskLog aTaskLog)
        {
            DbDataQuerySimple tSimple = aDbDataQuery as DbDataQuerySimple;
            DbDataQueryAdvanced tAdvanced = aDbDataQuery as DbDataQueryAdvanced;
            List<DbDataQueryFromStatement> tFromClause = tSimple != null ? tSimple.FromClause : tAdvanced.FromClause;
            StringBuilder tSql = new StringBuilder();
            switch (aDbDataQuery.Type)
            {
                case DbDataQueryType.Select:
                    bool tIsDistinct = tSimple != null ? tSimple.IsDistinct : tAdvanced.IsDistinct;
                    int tTop = tSimple != null ? tSimple.Top : tAdvanced.Top;
                    tSql.Append("SELECT ");
                    if (tIsDistinct) tSql.Append("DISTINCT ");
                    if (tTop >= 0 && aIsSqlServer) tSql.Append("TOP (" + Parameter(tTop, someValues) + ") ");
                    List<string> tFields = new List<string>();
                    foreach (DbDataField tField in aDbDataQuery.Fields)
                    {
                        tFields.Add(SelectField(tField, aIsSqlServer, ref aTaskLog));
                    }
                    tSql.Append(tFields.Count == 0 ? "*" : string.Join(", ", tFields));
                    tSql.Append(" FROM " + From(aDbDataQuery, tFromClause, aIsSqlServer, ref aTaskLog));
                    tSql.Append(Where(aDbDataQuery, aIsSqlServer, someValues, ref aTaskLog));
                    if (tAdvanced != null && tAdvanced.GroupByClause != null && tAdvanced.GroupByClause.Fields != null && tAdvanced.GroupByClause.Fields.Count > 0)
                    {
                        tSql.Append(" GROUP BY " + string.Join(", ", tAdvanced.GroupByClause.Fields.ConvertAll(f => FieldName(f, aIsSqlServer))));
                    }
                    if (tAdvanced != null && tAdvanced.HavingClause != null && tAdvanced.HavingClause.DataExpression != null)
                    {
                        tSql.Append(" HAVING " + Expression(tAdvanced.HavingClause.DataExpression, ref aTaskLog));
                    }
                    List<DbDataQueryOrderByStatement> tOrderBy = tSimple != null ? tSimple.OrderByStatements : tAdvanced.OrderByStatements;
                    if (tOrderBy != null && tOrderBy.Count > 0)
                    {
                        tSql.Append(" ORDER BY " + string.Join(", ", tOrderBy.ConvertAll(o =>
                            o.Sorting == DbDataQuerySortingOrder.Random ? (aIsSqlServer ? "NEWID()" : "random()")
                            : FieldName(o.Field, aIsSqlServer) + (o.Sorting == DbDataQuerySortingOrder.Descending ? " DESC" : " ASC"))));
                    }
                    if (tTop >= 0 && !aIsSqlServer) tSql.Append(" LIMIT " + Parameter(tTop, someValues));
                    break;
                case DbDataQueryType.Insert:
                    List<string> tColumns = new List<string>();
                    List<string> tPlaceholders = new List<string>();
                    foreach (DbDataField tField in aDbDataQuery.Fields)
                    {
                        tColumns.Add(Name(tField.Name, aIsSqlServer));
                        tPlaceholders.Add(Parameter(FieldValue(tField, ref aTaskLog), someValues));
                    }
                    tSql.Append("INSERT INTO " + Name(aDbDataQuery.DataTable, aIsSqlServer) + " (" + string.Join(", ", tColumns) + ") VALUES (" + string.Join(", ", tPlaceholders) + ")");
                    break;
                case DbDataQueryType.Update:
                    List<string> tAssignments = new List<string>();
                    foreach (DbDataField tField in aDbDataQuery.Fields)
                    {
                        tAssignments.Add(Name(tField.Name, aIsSqlServer) + " = " + Parameter(FieldValue(tField, ref aTaskLog), someValues));
                    }
                    tSql.Append("UPDATE " + Name(aDbDataQuery.DataTable, aIsSqlServer) + " SET " + string.Join(", ", tAssignments));
                    tSql.Append(Where(aDbDataQuery, aIsSqlServer, someValues, ref aTaskLog));
                    break;
                case DbDataQueryType.Delete:
                    tSql.Append("DELETE FROM " + Name(aDbDataQuery.DataTable, aIsSqlServer));
                    tSql.Append(Where(aDbDataQuery, aIsSqlServer, someValues, ref aTaskLog));
                    break;
                default:
                    throw new NotSupportedException("Queries of type " + aDbDataQuery.Type + " are not built.");
            }
            return tSql.ToString();
        }

        /// <summary>
        /// The from statements, comma separated; in each, the first table is joined with the next
        /// ones by their type and condition. Without from clause, the query's own table.
        /// </summary>
        private string From(DbDataQuery aDbDataQuery, List<DbDataQueryFromStatement> someFromStatements, bool aIsSqlServer, ref TaskLog aTaskLog)
        {
            if (someFromStatements == null || someFromStatements.Count == 0)
            {
                return Table(aDbDataQuery.DataTable, aDbDataQuery.DataTableAlias, aIsSqlServer);
            }
            List<string> tSources = new List<string>();
            foreach (DbDataQueryFromStatement tFromStatement in someFromStatements)
            {
                StringBuilder tSource = new StringBuilder();
                foreach (DbDataQueryJointureStatement tJointure in tFromStatement.JointureStatements)
                {
                    string tTable = Table(tJointure.DataTable, tJointure.DataTableAlias, aIsSqlServer);
                    if (tSource.Length == 0)
                    {
                        tSource.Append(tTable);
                    }
                    else if (tJointure.Condition == null)
                    {
                        tSource.Append(" CROSS JOIN " + tTable);
                    }
                    else
                    {
                        string tJoin = tJointure.Type == DbDataQueryJointureType.Left ? " LEFT OUTER JOIN "
                            : tJointure.Type == DbDataQueryJointureType.Right ? " RIGHT OUTER JOIN " : " INNER JOIN ";
                        tSource.Append(tJoin + tTable + " ON " + Expression(tJointure.Condition, ref aTaskLog));
                    }
                }
                tSources.Add(tSource.ToString());
            }
            return string.Join(", ", tSources);
        }

        /// <summary>
        /// An advanced query's where clause; for a simple query, each id field with a value equals
        /// that value.
        /// </summary>
        private string Where(DbDataQuery aDbDataQuery, bool aIsSqlServer, List<object> someValues, ref TaskLog aTaskLog)
        {
            DbDataQueryAdvanced tAdvanced = aDbDataQuery as DbDataQueryAdvanced;
            if (tAdvanced != null)
            {
                return tAdvanced.WhereClause == null ? "" : " WHERE " + Expression(tAdvanced.WhereClause, ref aTaskLog);
            }
            List<string> tConditions = new List<string>();
            foreach (DbDataField tIdField in ((DbDataQuerySimple)aDbDataQuery).IdFields ?? new List<DbDataField>())
            {
                if (tIdField.Value != null)
                {
                    tConditions.Add(FieldName(tIdField, aIsSqlServer) + " = " + Parameter(FieldValue(tIdField, ref aTaskLog), someValues));
                }
            }
            return tConditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", tConditions);
        }

        private string SelectField(DbDataField aField, bool aIsSqlServer, ref TaskLog aTaskLog)
        {
            if (aField.IsAll)
            {
                return string.IsNullOrEmpty(aField.DataTable) ? "*" : Name(aField.DataTable, aIsSqlServer) + ".*";
            }
            string tField = aField.Value != null ? Expression(aField.Value, ref aTaskLog) : FieldName(aField, aIsSqlServer);
            bool tIsAliased = !string.IsNullOrEmpty(aField.Alias) && (aField.Value != null || aField.Alias != aField.Name);
            return tIsAliased ? tField + " AS " + Name(aField.Alias, aIsSqlServer) : tField;
        }

        private string FieldName(DbDataField aField, bool aIsSqlServer)
        {
            return (string.IsNullOrEmpty(aField.DataTable) ? "" : Name(aField.DataTable, aIsSqlServer) + ".") + Name(aField.Name, aIsSqlServer);
        }

        private string Table(string aDataTable, string aAlias, bool aIsSqlServer)
        {
            return Name(aDataTable, aIsSqlServer) + (string.IsNullOrEmpty(aAlias) ? "" : " " + Name(aAlias, aIsSqlServer));
        }

        /// <summary>
        /// SQL Server names are bracketed; PostgreSQL names stay bare, so they fold like the
        /// unquoted names of its tables.
        /// </summary>
        private static string Name(string aName, bool aIsSqlServer)
        {
            return aIsSqlServer ? "[" + aName.Replace("]", "]]") + "]" : aName;
        }

        private string Expression(DataExpression aDataExpression, ref TaskLog aTaskLog)
        {
            return aDataExpression.GetValue(DataExpressionKind.Literal, myScriptInterpreter, ref aTaskLog, null);
        }

        /// <summary>
        /// The field's value read as its value type; no value is NULL.
        /// </summary>
        private object FieldValue(DbDataField aField, ref TaskLog aTaskLog)
        {
            if (aField.Value == null)
            {
                return DBNull.Value;
            }
            string tValue = Expression(aField.Value, ref aTaskLog);
            switch (aField.ValueType)
            {
                case ObjectAttributeValueType.Boolean: return bool.Parse(tValue);
                case ObjectAttributeValueType.Date: return DateTime.Parse(tValue, CultureInfo.InvariantCulture);
                case ObjectAttributeValueType.Time: return TimeSpan.Parse(tValue, CultureInfo.InvariantCulture);
                case ObjectAttributeValueType.Integer: return long.Parse(tValue, CultureInfo.InvariantCulture);
                case ObjectAttributeValueType.Number: return decimal.Parse(tValue, CultureInfo.InvariantCulture);
                default: return tValue;
            }
        }

        private static string Parameter(object aValue, List<object> someValues)
        {
            someValues.Add(aValue);
            return "?";
        }
    }
}
