/*
 * Lists the fields a query groups by. Unlike the other query lists, it starts as null, so a caller
 * must assign a list before adding to it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace raldelio.data.database.query
{
    public class DbDataQueryGroupByStatement
    {

        #region Method properties

        private List<DbField> myInformationBoundFields;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DbField> Fields
        {
            get { return myInformationBoundFields; }
            set { myInformationBoundFields = value; }
        }

        #endregion
    }
}
