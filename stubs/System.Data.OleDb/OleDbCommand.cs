// Stub of System.Data.OleDb.OleDbCommand: runs its SQL, with "?" placeholders bound by position, through Npgsql.
using System.Text;
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        private string myCommandText;
        private OleDbConnection myConnection;
        private OleDbParameterCollection myParameters = new OleDbParameterCollection();

        public OleDbCommand(string aCommandText, OleDbConnection aConnection)
        {
            myCommandText = aCommandText;
            myConnection = aConnection;
        }

        public string CommandText
        {
            get { return myCommandText; }
            set { myCommandText = value; }
        }

        public OleDbConnection Connection
        {
            get { return myConnection; }
            set { myConnection = value; }
        }

        public OleDbParameterCollection Parameters
        {
            get { return myParameters; }
        }

        public int ExecuteNonQuery()
        {
            return CreateNpgsqlCommand().ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(CreateNpgsqlCommand().ExecuteReader());
        }

        /// <summary>
        /// OLE DB parameters are positional: the n-th "?" outside quotes becomes @pn, bound to the
        /// n-th parameter.
        /// </summary>
        internal NpgsqlCommand CreateNpgsqlCommand()
        {
            StringBuilder tText = new StringBuilder();
            char tQuote = '\0';
            int tIndex = 0;
            foreach (char tChar in myCommandText)
            {
                if (tQuote != '\0')
                {
                    if (tChar == tQuote) tQuote = '\0';
                }
                else if (tChar == '\'' || tChar == '"')
                {
                    tQuote = tChar;
                }
                else if (tChar == '?')
                {
                    tText.Append("@p" + (++tIndex));
                    continue;
                }
                tText.Append(tChar);
            }
            NpgsqlCommand tCommand = new NpgsqlCommand(tText.ToString(), myConnection.NpgsqlConnection);
            for (int i = 0; i < myParameters.Count; i++)
            {
                tCommand.Parameters.Add(myParameters[i].ToNpgsqlParameter("p" + (i + 1)));
            }
            return tCommand;
        }
    }
}
