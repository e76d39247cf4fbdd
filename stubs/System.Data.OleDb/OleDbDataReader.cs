// Stub of System.Data.OleDb.OleDbDataReader: reads the rows of an Npgsql reader.
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbDataReader
    {
        private NpgsqlDataReader myNpgsqlDataReader;

        internal OleDbDataReader(NpgsqlDataReader aNpgsqlDataReader)
        {
            myNpgsqlDataReader = aNpgsqlDataReader;
        }

        public object this[string aName]
        {
            get { return ToOleDbValue(myNpgsqlDataReader[aName]); }
        }

        public bool Read()
        {
            return myNpgsqlDataReader.Read();
        }

        public void Close()
        {
            myNpgsqlDataReader.Close();
        }

        /// <summary>
        /// OLE DB gives a time as TimeSpan and a date as DateTime, where Npgsql gives TimeOnly and DateOnly.
        /// </summary>
        internal static object ToOleDbValue(object aValue)
        {
            if (aValue is TimeOnly) return ((TimeOnly)aValue).ToTimeSpan();
            if (aValue is DateOnly) return ((DateOnly)aValue).ToDateTime(TimeOnly.MinValue);
            return aValue;
        }
    }
}
