/*
 * Join kinds for combining query sources, plus Union; None is zero.
 */
namespace raldelio.data.database
{
    public enum DbDataQueryJointureType
    {

        None = 0,

        Inner = 1,

        InnerJointure = Inner,

        Left = 2,

        Right = 3,

        Union = 4,
    }
}
