// Stub of System.Data.OleDb.OleDbParameter, OleDbParameterCollection and OleDbType: a value and its type, handed to Npgsql.
using System.Collections.Generic;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        Boolean = 11,
        BigInt = 20,
        DBTime = 134,
        DBTimeStamp = 135,
        VarWChar = 202,
        LongVarWChar = 203
    }

    public class OleDbParameter
    {
        private string myParameterName;
        private OleDbType? myOleDbType;
        private object myValue;

        public OleDbParameter(string aParameterName, OleDbType aOleDbType)
        {
            myParameterName = aParameterName;
            myOleDbType = aOleDbType;
        }

        /// <summary>
        /// The type is then taken from the value.
        /// </summary>
        public OleDbParameter(string aParameterName, object aValue)
        {
            myParameterName = aParameterName;
            myValue = aValue;
        }

        public object Value
        {
            get { return myValue; }
            set { myValue = value; }
        }

        internal NpgsqlParameter ToNpgsqlParameter(string aName)
        {
            NpgsqlParameter tParameter = new NpgsqlParameter(aName, myValue ?? DBNull.Value);
            if (myOleDbType.HasValue)
            {
                switch (myOleDbType.Value)
                {
                    case OleDbType.Integer: tParameter.NpgsqlDbType = NpgsqlDbType.Integer; break;
                    case OleDbType.Boolean: tParameter.NpgsqlDbType = NpgsqlDbType.Boolean; break;
                    case OleDbType.BigInt: tParameter.NpgsqlDbType = NpgsqlDbType.Bigint; break;
                    case OleDbType.DBTime: tParameter.NpgsqlDbType = NpgsqlDbType.Time; break;
                    case OleDbType.DBTimeStamp: tParameter.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
                    case OleDbType.VarWChar: tParameter.NpgsqlDbType = NpgsqlDbType.Varchar; break;
                    default: tParameter.NpgsqlDbType = NpgsqlDbType.Text; break;
                }
            }
            return tParameter;
        }
    }

    public class OleDbParameterCollection
    {
        private List<OleDbParameter> myParameters = new List<OleDbParameter>();

        public OleDbParameter this[int aIndex]
        {
            get { return myParameters[aIndex]; }
        }

        public int Count
        {
            get { return myParameters.Count; }
        }

        public OleDbParameter Add(OleDbParameter aParameter)
        {
            myParameters.Add(aParameter);
            return aParameter;
        }
    }
}
