/*
 * Builds a select query for the ECM reference database that fetches at most one DESIGNWORKFLOW row
 * whose NAME equals a given text; the query is returned as a description for a caller to run.
 */
using System;
using System.Linq;

using raldelio.system.script;

namespace pbl_bizLibSession_blb.dataqueries
{
    public class DataQueryDefinition_ecm_standard
    {
        public DataQueryDefinition_ecm_standard()
        {

        }

        /// <summary>
        /// The name is placed verbatim between the quotes of the #SqlText argument of the where
        /// expression, so a null name throws on ToString before any query object exists.
        /// </summary>
        public static raldelio.data.database.DbDataQueryAdvanced GetDbDataQuery_SelectDesignWorkflowWithName(string aDesignWorkflowName, long aUserId)
        {
            return new raldelio.data.database.DbDataQueryAdvanced
            {
                Name = "GetDbDataQuery_SelectDesignWorkflowWithName",
                DataModule = "ECM_REFERENCE_DB",

                Type = raldelio.data.database.DbDataQueryType.Select,
                Top = 1,

                Fields = {  
                    new raldelio.data.database.DbDataField()
                    {
                        // IsAll selects every column of DESIGNWORKFLOW, and the Top of 1 above
                        // keeps only the first matching row.
                        DataTable = "DESIGNWORKFLOW",
                        IsAll = true
                    }
                },
                FromClause = {  
                    new raldelio.data.database.DbDataQueryFromStatement()
                    {
                        JointureStatements = { 
                            new raldelio.data.database.DbDataQueryJointureStatement()  { 
                                Type = raldelio.data.database.DbDataQueryJointureType.LeftOuter,
                                DataTable = "DESIGNWORKFLOW"
                            }
                        }
                    }
                },

                WhereClause = new DataExpression(null, "#SqlEqual(%SqlTable(\"DESIGNWORKFLOW\")->%SqlField(\"NAME\"), #SqlText(\"" + aDesignWorkflowName.ToString() + "\") )")
            };
        }
    }
}
