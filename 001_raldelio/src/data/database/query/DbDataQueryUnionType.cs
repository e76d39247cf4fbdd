/*
 * Marks whether queries are combined by union; None is the zero default.
 */
namespace raldelio.data.database.query
{
    public enum DbDataQueryUnionType
    {

        None = 0,

        Union = 1,
    }
}
