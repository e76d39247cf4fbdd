/*
 * Abstract base for data queries: a name, a target module and table, a query type, a field list
 * and an optional execution condition. Lookup helpers search Fields by bound name, alias or name,
 * or filter it by key flags. UpdateDataTable is a no-op here, and each subclass overrides it to
 * retarget the query its own way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace raldelio.data.database.query
{
    public abstract class DbDataQuery
    {

        #region Method properties

        private bool myIsTrackingEnabled = false;
        /// <summary>
        /// Each instance gets a default name built from the local time at construction, down to
        /// milliseconds.
        /// </summary>
        private string myName = "dataquery_" + DateTime.Now.ToString("yyyyMMddhhmmssfff");
        private string myDataModule = null;
        private string myDataTable = null;
        private string myDataTableAlias = null;
        /// <summary>
        /// A new query is an Update until Type is set.
        /// </summary>
        private DbDataQueryType myType = DbDataQueryType.Update;
        private List<DbField> myFields = new List<DbField>();
        private system.script.DataExpression myExecutionCondition = null;

        public bool IsTrackingEnabled
        {
            get { return myIsTrackingEnabled; }
            set { myIsTrackingEnabled = value; }
        }

        public string Name
        {
            get { return myName; }
            set { myName = value; }
        }

        public string DataModule
        {
            get { return myDataModule; }
            set { myDataModule = value; }
        }

        public string DataTable
        {
            get { return myDataTable; }
            set { myDataTable = value; }
        }

        public string DataTableAlias
        {
            get { return myDataTableAlias; }
            set { myDataTableAlias = value; }
        }

        public DbDataQueryType Type
        {
            get { return myType; }
            set { myType = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DbField> Fields
        {
            get { return myFields; }
            // Stores a copy of the assigned list, so assigning null throws and later edits to the
            // source list are not seen.
            set { myFields = new List<DbField>(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public system.script.DataExpression ExecutionCondition
        {
            get { return myExecutionCondition; }
            set { myExecutionCondition = value; }
        }

        #endregion


        #region Dictionary accessors 

        /// <summary>
        /// Get boundfield element using the field name which is pointing to
        /// to this field.
        /// </summary>
        /// <param name="aBoundFieldName">boundfield name which is binded to this field</param>
        /// <returns>reference to this field if the field is bounded</returns>
        public DbField GetFieldWithBoundFieldName(string aBoundFieldName)
        {

            // Compares the result of DbField.GetName with the argument, ignoring case; a null
            // argument or a null field list gives null.
            if (aBoundFieldName != null && myFields != null)
            {
                foreach (DbField myDataField in myFields)
                {
                    if (myDataField.GetName().ToUpper().Equals(aBoundFieldName.ToUpper()))
                    {
                        return myDataField;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the other lookups, this has no null checks: aName and each visited field's Alias
        /// and Name must be non-null, because ToUpper is called on them directly. For each field
        /// the alias is tested before the name.
        /// </summary>
        public DbField GetDataFieldWithName(string aName)
        {
            foreach (DbField myField in myFields)
            {
                if (myField.Alias.ToUpper().Equals(aName.ToUpper()))
                {
                    return myField;
                }
                if (myField.Name.ToUpper().Equals(aName.ToUpper()))
                {
                    return myField;
                }
            }
            return null;
        }

        /// <summary>
        /// Fields flagged as both key and foreign key are added once, and list order is kept. Each
        /// call returns a new list, so changing it does not change Fields.
        /// </summary>
        public List<DbField> GetKeyDataFields()
        {
            List<DbField> myKeyFields = new List<DbField>();
            foreach (DbField myField in myFields)
            {
                if (myField.IsKey || myField.IsForeignKey)
                {
                    myKeyFields.Add(myField);
                }
            }
            return myKeyFields;
        }

        public List<DbField> GetPrimaryKeyDataFields()
        {
            List<DbField> myKeyFields = new List<DbField>();
            foreach (DbField myField in myFields)
            {
                if (myField.IsKey)
                {
                    myKeyFields.Add(myField);
                }
            }
            return myKeyFields;
        }

        public List<DbField> GetForeignKeyDataFields()
        {
            List<DbField> myKeyFields = new List<DbField>();
            foreach (DbField myField in myFields)
            {
                if (myField.IsForeignKey)
                {
                    myKeyFields.Add(myField);
                }
            }
            return myKeyFields;
        }

        #endregion


        /// <summary>
        /// The explicit values fix each member's number, so reordering the members does not change
        /// stored numbers.
        /// </summary>
        public enum DbDataQueryType
        {
            Create = 0,
            Select = 1,
            Update = 2,
            Delete = 3,
            Insert = 4,
            Duplicate = 5,
            Drop = 6
        }

        /// <summary>
        /// Retargets the query; this base version does nothing, so a subclass that does not
        /// override it ignores the call.
        /// </summary>
        public virtual void UpdateDataTable(string aDataModule, string aDataTable)
        {

        }
    }
}
