/*
 * Marks whether queries are combined by union; None is the zero default.
 */
namespace raldelio.data.database
{
    public enum DbDataQueryUnionType
    {

        None = 0,

        Union = 1,
    }
}
