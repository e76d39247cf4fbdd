/*
 * Sort directions for query results; Ascending is zero, so it is the default value.
 */
using System;
namespace raldelio.data.database
{

    public enum DbDataQuerySortingOrder
    {

        Ascending = 0,

        Descending = 1,

        Random = 2,
    }
}
