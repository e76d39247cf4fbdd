/*
 * Pairs a field with its sort direction. A query sorts by these entries in the order of its
 * OrderByStatements list.
 */
using System.ComponentModel;

namespace raldelio.data.database.query
{
    public class DbDataQueryOrderByStatement
    {
        #region Method properties

        private DbField myField;
        private DbDataQuerySortingOrder mySorting;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DbField Field
        {
            get { return myField; }
            set { myField = value; }
        }

        public DbDataQuerySortingOrder Sorting
        {
            get { return mySorting; }
            set { mySorting = value; }
        }

        #endregion
    }
}
