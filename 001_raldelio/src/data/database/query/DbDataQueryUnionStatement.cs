/*
 * Joins a FROM statement to another advanced query by a union type. That query has its own FROM
 * clause, so unions can nest to any depth.
 */
namespace raldelio.data.database.query
{
    public class DbDataQueryUnionStatement
    {

        #region Method properties

        private DbDataQueryUnionType myType;
        private DbDataQueryAdvanced myDataQuery;

        public DbDataQueryUnionType Type
        {
            get { return myType; }
            set { myType = value; }
        }

        public DbDataQueryAdvanced DataQuery
        {
            get { return myDataQuery; }
            set { myDataQuery = value; }
        }

        #endregion
    }
}
