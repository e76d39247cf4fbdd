// Stub of System.Data.OleDb.OleDbDataAdapter: holds the commands of a table adapter and fills a DataSet through Npgsql.
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand aSelectCommand)
        {
            SelectCommand = aSelectCommand;
        }

        public OleDbCommand SelectCommand { get; set; }

        public OleDbCommand InsertCommand { get; set; }

        public OleDbCommand UpdateCommand { get; set; }

        /// <summary>
        /// Adds the rows of the select as the table "Table", its values typed as OLE DB gives them.
        /// </summary>
        public int Fill(DataSet aDataSet)
        {
            DataTable tTable = new DataTable("Table");
            using (NpgsqlDataReader tReader = SelectCommand.CreateNpgsqlCommand().ExecuteReader())
            {
                for (int i = 0; i < tReader.FieldCount; i++)
                {
                    Type tType = tReader.GetFieldType(i);
                    tTable.Columns.Add(tReader.GetName(i), tType == typeof(TimeOnly) ? typeof(TimeSpan) : tType == typeof(DateOnly) ? typeof(DateTime) : tType);
                }
                object[] tValues = new object[tReader.FieldCount];
                while (tReader.Read())
                {
                    tReader.GetValues(tValues);
                    tTable.Rows.Add(Array.ConvertAll(tValues, OleDbDataReader.ToOleDbValue));
                }
            }
            aDataSet.Tables.Add(tTable);
            return tTable.Rows.Count;
        }
    }
}
