/*
 * Models a single-table query: a distinct flag, a row count, identifying fields, FROM statements
 * and ordering, on top of DbDataQuery. UpdateDataTable only retargets the inherited module and
 * table and leaves FromClause alone, unlike the advanced query. GetIdFieldWithBoundFieldName finds
 * an id field by alias or name, ignoring case.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace raldelio.data.database.query
{
    public class DbDataQuerySimple : DbDataQuery
    {

        #region Method properties

        private bool myIsDistinct = false;
        /// <summary>
        /// Starts at -1 until a caller sets a count.
        /// </summary>
        private int myTop = -1;
        private List<DbField> myIdFields = new List<DbField>();
        private List<DbDataQueryFromStatement> myFromClause = new List<DbDataQueryFromStatement>();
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
        public List<DbField> IdFields
        {
            get { return myIdFields; }
            set { myIdFields = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DbDataQueryFromStatement> FromClause
        {
            get { return myFromClause; }
            set { myFromClause = value; }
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
        public DbDataQuerySimple()
            : base()
        {

        }

        /// <summary>
        /// Creates a data query object with the assigned type, data module and data table.
        /// </summary>
        public DbDataQuerySimple(DbDataQueryType aType, string aDataModule, string aDataTable)
            : base()
        {
            Type = aType;
            DataModule = aDataModule;
            DataTable = aDataTable;
        }


        /// <summary>
        /// Get boundfield element using the field name which is pointing to
        /// to this field.
        /// </summary>
        /// <param name="aBoundFieldName">boundfield name which is binded to this field</param>
        /// <returns>reference to this field if the field is bounded</returns>
        public DbField GetIdFieldWithBoundFieldName(string aBoundFieldName)
        {

            // A null name or a null id list gives null rather than an exception.
            if (aBoundFieldName != null && myIdFields != null)
            {
                foreach (DbField myDataField in myIdFields)
                {
                    // Each field's alias is tested before its name, and the first field in list
                    // order that matches either wins: with [ {Name "ID", Alias "CUST_ID"}, {Name
                    // "CUST_ID"} ], a lookup of "cust_id" returns the first field.
                    if (myDataField.Alias != null && myDataField.Alias.ToUpper().Equals(aBoundFieldName.ToUpper()))
                    {
                        return myDataField;
                    }
                    else
                    {
                        if (myDataField.Name != null && myDataField.Name.ToUpper().Equals(aBoundFieldName.ToUpper()))
                        {
                            return myDataField;
                        }
                    }
                }
            }
            return null;
        }

        #endregion


        /// <summary>
        /// Changes only DataModule and DataTable; the existing FROM statements keep their old
        /// tables.
        /// </summary>
        public override void UpdateDataTable(string aDataModule, string aDataTable)
        {
            DataModule = aDataModule;
            DataTable = aDataTable;
        }
    }
}
