/*
 * Describes one table taking part in a FROM statement: the join type, its module, table, optional
 * alias and join condition. UpdateDataTable in the advanced query builds one with JOINTURE_NONE
 * and no condition, so Condition may be null.
 */
using raldelio.system.script;
using System.ComponentModel;

namespace raldelio.data.database.query
{
    public class DbDataQueryJointureStatement
    {

        #region Method properties

        private DbDataQueryJointureType myType;
        private string myDataModule = null;
        private string myDataTable = null;
        private string myDataTableAlias = null;
        private DataExpression myCondition;

        public DbDataQueryJointureType Type
        {
            get { return myType; }
            set { myType = value; }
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

        /// <summary>
        /// Marked as content so that a designer serializes the expression's own members rather than
        /// a reference to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataExpression Condition
        {
            get { return myCondition; }
            set { myCondition = value; }
        }
        #endregion
    }
}
