/*
 * Names the supported database engines; None is the zero default.
 */
namespace raldelio.data.database
{
    public enum DatabaseKind
    {

        None = 0,

        Undefined = None,

        MSSqlServer = 1,

        Oracle = 2,

        MySQL = 3,

        PostgreSQL = 4
    }
}
