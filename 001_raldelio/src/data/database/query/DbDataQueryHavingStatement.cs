/*
 * Wraps the single expression used as a query's HAVING condition; it is null until one is
 * assigned.
 */
using raldelio.system.script;

namespace raldelio.data.database.query
{
    public class DbDataQueryHavingStatement
    {

        #region Method properties

        private DataExpression myDataExpression;

        public DataExpression DataExpression
        {
            get { return myDataExpression; }
            set { myDataExpression = value; }
        }

        #endregion
    }
}
