namespace raldelio.data.database
{
    /// <summary>
    /// What a query does. The explicit values fix each member's number; SelectQuery and SELECT
    /// are other spellings of Select.
    /// </summary>
    public enum DbDataQueryType
    {
        Create = 0,
        Select = 1,
        SelectQuery = Select,
        SELECT = Select,
        Update = 2,
        Delete = 3,
        Insert = 4,
        Duplicate = 5,
        Drop = 6
    }
}
