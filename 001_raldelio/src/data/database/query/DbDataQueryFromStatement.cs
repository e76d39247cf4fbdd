/*
 * Holds one FROM entry: the tables joined in it, in list order, plus an optional union with
 * another advanced query.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace raldelio.data.database.query
{
    public class DbDataQueryFromStatement
    {
        #region Method properties

        private DbDataQueryUnionStatement myUnionStatement;
        private List<DbDataQueryJointureStatement> myJointureStatements = new List<DbDataQueryJointureStatement>();

        public DbDataQueryUnionStatement UnionStatement
        {
            get { return myUnionStatement; }
            set { myUnionStatement = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DbDataQueryJointureStatement> JointureStatements
        {
            get { return myJointureStatements; }
            // Copies the assigned list, so null throws ArgumentNullException and the caller's list
            // stays separate.
            set { myJointureStatements = new List<DbDataQueryJointureStatement>(value); }
        }

        #endregion
    }
}
