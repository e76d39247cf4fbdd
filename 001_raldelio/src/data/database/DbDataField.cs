using raldelio.data.objects;
using raldelio.system.script;

namespace raldelio.data.database
{
    /// <summary>
    /// A field of a query: the column name, the alias it is bound under, its table, its key role,
    /// its value type and, for a computed field, the expression of its value. IsAll stands for
    /// every column of the table.
    /// </summary>
    public class DbDataField
    {
        public DbDataField()
        {
        }

        public DbDataField(string aName, ObjectAttributeValueType aValueType)
        {
            Name = aName;
            ValueType = aValueType;
        }

        public string Name { get; set; }

        public string Alias { get; set; }

        public string DataTable { get; set; }

        public bool IsAll { get; set; }

        public bool IsKey { get; set; }

        public bool IsForeignKey { get; set; }

        public ObjectAttributeValueType ValueType { get; set; }

        public DataExpression Value { get; set; }

        /// <summary>
        /// The name the field is bound under: its alias, else its name.
        /// </summary>
        public string GetName()
        {
            return string.IsNullOrEmpty(Alias) ? Name : Alias;
        }
    }
}
