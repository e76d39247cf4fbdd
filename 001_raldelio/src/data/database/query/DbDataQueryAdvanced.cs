/*
 * Models a full structured query on top of DbDataQuery: a distinct flag, a row count, FROM
 * statements with joins and unions, a WHERE expression, GROUP BY, HAVING and ORDER BY. The target
 * table lives in the FROM clause rather than in the inherited DataTable, which is why
 * UpdateDataTable rebuilds that clause.
 */
using raldelio.system.script;
using System.Collections.Generic;
using System.ComponentModel;

namespace raldelio.data.database.query
{
    public class DbDataQueryAdvanced : DbDataQuery
    {

        #region Method properties

        private bool myIsDistinct = false;
        /// <summary>
        /// Starts at -1 until a caller sets a count.
        /// </summary>
        private int myTop = -1;
        private List<DbDataQueryFromStatement> myFromClause = new List<DbDataQueryFromStatement>();
        private DataExpression myWhereClause = null;
        private DbDataQueryGroupByStatement myGroupByClause = null;
        private DbDataQueryHavingStatement myHavingClause = null;
        private List<DbDataQueryOrderByStatement> myOrderByStatements = new List<DbDataQueryOrderByStatement>();
        
        public bool IsDistinct
        {
            get { return myIsDistinct; }
            set { myIsDistinct = value; }
        }

        public int Top
        {
            get { return myTop; }
            set { myTop = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DbDataQueryFromStatement> FromClause
        {
            get { return myFromClause; }
            // Stores a copy, so later edits to the caller's list do not reach the query; assigning
            // null throws ArgumentNullException from the List constructor. OrderByStatements, by
            // contrast, keeps the caller's list itself.
            set { myFromClause = new List<DbDataQueryFromStatement>(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataExpression WhereClause
        {
            get { return myWhereClause; }
            set { myWhereClause = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DbDataQueryGroupByStatement GroupByClause
        {
            get { return myGroupByClause; }
            set { myGroupByClause = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DbDataQueryHavingStatement HavingClause
        {
            get { return myHavingClause; }
            set { myHavingClause = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DbDataQueryOrderByStatement> OrderByStatements
        {
            get { return myOrderByStatements; }
            set { myOrderByStatements = value; }
        }

        #endregion


        #region Administration

        /// <summary>
        /// Creates an empty data query object.
        /// </summary>
        public DbDataQueryAdvanced()
            : base()
        {

        }

        /// <summary>
        /// Creates a data query object with the assigned type, data module and data table.
        /// </summary>
        public DbDataQueryAdvanced(DbDataQueryType aType, string aDataModule, string aDataTable)
            : base()
        {
            // These set only the inherited properties; FromClause stays empty until
            // UpdateDataTable fills it.
            Type = aType;
            DataModule = aDataModule;
            DataTable = aDataTable;
        }
        #endregion


        /// <summary>
        /// Replaces any existing joins and unions with one FROM statement that holds one
        /// JOINTURE_NONE entry. For ("sales", "ORDERS") the result is FromClause = [ { Jointures =
        /// [ { NONE, sales, ORDERS } ], no union } ], and the inherited DataTable is set to the table.
        /// </summary>
        public override void UpdateDataTable(string aDataModule, string aDataTable)
        {
            DataModule = aDataModule;
            DataTable = aDataTable;
            myFromClause = new List<DbDataQueryFromStatement>()
            {
                new DbDataQueryFromStatement()
                {
                    JointureStatements = new List<DbDataQueryJointureStatement>()
                    {
                        new DbDataQueryJointureStatement()
                        {
                            Type = DbDataQueryJointureType.JOINTURE_NONE,
                            DataModule=aDataModule,
                            DataTable = aDataTable
                        }
                    }
                }
            };
        }
    }
}
