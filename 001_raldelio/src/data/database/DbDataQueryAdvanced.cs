/*
 * Describes a query as a tree of clause objects: the query holds distinct and top settings, a list
 * of from statements, a where expression, optional group-by and having parts, and an ordered list
 * of order-by statements. Each from statement carries a union part and a list of jointures, each
 * jointure naming a data module, table, alias and join condition. The classes only hold values;
 * UpdateDataTable is the one method that builds part of the tree, rebuilding the from clause
 * around a single table.
 */
using System;
using System.Collections.Generic;
using raldelio.system.script;

namespace raldelio.data.database
{
    /// <summary>
    /// Adds the clause parts on top of the base query, which keeps the table, alias, type, field
    /// list and execution condition.
    /// </summary>
    public class DbDataQueryAdvanced : DbDataQuery
    {
        private bool myIsDistinct;
        /// <summary>
        /// Starts at -1, so a query built by either constructor carries -1 until Top is set.
        /// </summary>
        private int myTop = -1;
        private List<DbDataQueryFromStatement> myFromClause = new List<DbDataQueryFromStatement>();
        private DataExpression myWhereClause;
        private DbDataQueryGroupByStatement myGroupByClause;
        private DbDataQueryHavingStatement myHavingClause;
        private List<DbDataQueryOrderByStatement> myOrderByStatements = new List<DbDataQueryOrderByStatement>();

        public DbDataQueryAdvanced()
        {
        }

        /// <summary>
        /// Fills only the base properties; the from clause stays an empty list, so UpdateDataTable
        /// or FromClause must be used to give the query a source table.
        /// </summary>
        public DbDataQueryAdvanced(DbDataQueryType aType, string aDataModule, string aDataTable)
        {
            Type = aType;
            DataModule = aDataModule;
            DataTable = aDataTable;
        }

        public bool IsDistinct
        {
            set
            {
                myIsDistinct = value;
            }
            get
            {
                return myIsDistinct;
            }
        }
        
        public int Top
        {
            set
            {
                myTop = value;
            }
            get
            {
                return myTop;
            }
        }

        /// <summary>
        /// The setter copies the given list, so adding to or removing from the caller's list
        /// afterwards does not change this query, though the statement objects themselves are
        /// shared; a null value throws from the List constructor.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<DbDataQueryFromStatement> FromClause
        {
            set
            {
                myFromClause = new List<DbDataQueryFromStatement>(value);
            }
            get
            {
                return myFromClause;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DataExpression WhereClause
        {
            set
            {
                myWhereClause = value;
            }
            get
            {
                return myWhereClause;
            }
        }

        /// <summary>
        /// Unlike FromClause and OrderByStatements, this part is null until a statement is
        /// assigned.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DbDataQueryGroupByStatement GroupByClause
        {
            set
            {
                myGroupByClause = value;
            }
            get
            {
                return myGroupByClause;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DbDataQueryHavingStatement HavingClause
        {
            set
            {
                myHavingClause = value;
            }
            get
            {
                return myHavingClause;
            }
        }

        /// <summary>
        /// The setter keeps the caller's list itself rather than a copy, so later edits to that
        /// list show up in this query.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<DbDataQueryOrderByStatement> OrderByStatements
        {
            set
            {
                myOrderByStatements = value;
            }
            get
            {
                return myOrderByStatements;
            }
        }

        /// <summary>
        /// Only the data module, table and from clause change; the where, group-by, having,
        /// order-by and field settings are kept as they were.
        /// </summary>
        public override void UpdateDataTable(string aDataModule, string aDataTable)
        {
            // On renseigne le data module et la table de la requête
            DataModule = aDataModule;
            DataTable = aDataTable;

            // On ajuste la from clause de la requête
            var aFromClause = new List<DbDataQueryFromStatement>();

            // Every from statement held before this call is dropped. For example,
            // UpdateDataTable("sales", "orders") leaves one from statement whose union part is
            // null and whose single jointure is an inner jointure on module "sales", table
            // "orders", with no alias and no condition.
            var wFromStatement = new DbDataQueryFromStatement();
            wFromStatement.JointureStatements = new List<DbDataQueryJointureStatement>();

            // No condition is set, as the jointure is the only table in this from statement.
            var wJointureStatement = new DbDataQueryJointureStatement();
            wJointureStatement.Type = DbDataQueryJointureType.InnerJointure;
            wJointureStatement.DataModule = aDataModule;
            wJointureStatement.DataTable = aDataTable;

            wFromStatement.JointureStatements.Add(wJointureStatement);

            aFromClause.Add(wFromStatement);

            // Goes through the setter, so the query ends up holding a copy of this one-element
            // list.
            FromClause = aFromClause;
        }
    }

    /// <summary>
    /// Groups the jointures that make up one source of the from clause, along with an optional
    /// union part.
    /// </summary>
    public class DbDataQueryFromStatement
    {
        private DbDataQueryUnionStatement myUnionStatement;
        private List<DbDataQueryJointureStatement> myJointureStatements = new List<DbDataQueryJointureStatement>();

        public DbDataQueryFromStatement()
        {
        }

        public DbDataQueryUnionStatement UnionStatement
        {
            set
            {
                myUnionStatement = value;
            }
            get
            {
                return myUnionStatement;
            }
        }

        /// <summary>
        /// The setter copies the list, as FromClause does, so the caller's list can be reused
        /// without affecting this statement.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<DbDataQueryJointureStatement> JointureStatements
        {
            set
            {
                myJointureStatements = new List<DbDataQueryJointureStatement>(value);
            }
            get
            {
                return myJointureStatements;
            }
        }
    }

    public class DbDataQueryGroupByStatement
    {
        /// <summary>
        /// Has no initializer, so Fields returns null until it is assigned.
        /// </summary>
        private List<DbDataField> myFields;

        public DbDataQueryGroupByStatement()
        {
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<DbDataField> Fields
        {
            set
            {
                myFields = value;
            }
            get
            {
                return myFields;
            }
        }
    }

    public class DbDataQueryHavingStatement
    {
        private DataExpression myDataExpression;

        public DbDataQueryHavingStatement()
        {
        }

        public DataExpression DataExpression
        {
            set
            {
                myDataExpression = value;
            }
            get
            {
                return myDataExpression;
            }
        }
    }

    /// <summary>
    /// Names one table taking part in a from statement, with its join type and an optional
    /// condition and alias.
    /// </summary>
    public class DbDataQueryJointureStatement
    {
        /// <summary>
        /// Holds the enum's default value until Type is set; UpdateDataTable sets it to
        /// InnerJointure explicitly.
        /// </summary>
        private DbDataQueryJointureType myType;
        private string myDataModule;
        private string myDataTable;
        private string myDataTableAlias;
        private DataExpression myCondition;

        public DbDataQueryJointureStatement()
        {
        }

        public DbDataQueryJointureType Type
        {
            set
            {
                myType = value;
            }
            get
            {
                return myType;
            }
        }

        public string DataModule
        {
            set
            {
                myDataModule = value;
            }
            get
            {
                return myDataModule;
            }
        }

        public string DataTable
        {
            set
            {
                myDataTable = value;
            }
            get
            {
                return myDataTable;
            }
        }

        public string DataTableAlias
        {
            set
            {
                myDataTableAlias = value;
            }
            get
            {
                return myDataTableAlias;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DataExpression Condition
        {
            set
            {
                myCondition = value;
            }
            get
            {
                return myCondition;
            }
        }
    }

    /// <summary>
    /// Pairs one field with a sort direction; the order of these statements in the query's list is
    /// the order in which they are kept.
    /// </summary>
    public class DbDataQueryOrderByStatement
    {
        private DbDataField myField;
        private DbDataQuerySortingOrder myOrder;

        public DbDataQueryOrderByStatement()
        {
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DbDataField Field
        {
            set
            {
                myField = value;
            }
            get
            {
                return myField;
            }
        }

        /// <summary>
        /// Reads and writes the myOrder field.
        /// </summary>
        public DbDataQuerySortingOrder Sorting
        {
            set
            {
                myOrder = value;
            }
            get
            {
                return myOrder;
            }
        }
    }
}
