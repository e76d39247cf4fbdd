using System;

namespace raldelio.system.script
{
    /// <summary>
    /// Helpers to walk script and parameter strings.
    /// </summary>
    public static class StringParser
    {
        /// <summary>
        /// Index of the next aFind at or after aStartIndex on the current level: quoted text and
        /// nested "( … )" are passed over, and a search for "," also stops at the ")" that closes
        /// the current level. Not found gives an index at or past the end of the string.
        /// </summary>
        public static int GetIndexOfNextString(string aString, string aFind, int aStartIndex)
        {
            int tLevel = 0;
            bool tIsQuoted = false;
            for (int i = Math.Max(aStartIndex, 0); i < aString.Length; i++)
            {
                char tChar = aString[i];
                if (!tIsQuoted && tLevel == 0 && (string.CompareOrdinal(aString, i, aFind, 0, aFind.Length) == 0 || (aFind == "," && tChar == ')')))
                    return i;
                if (tChar == '"') tIsQuoted = !tIsQuoted;
                else if (!tIsQuoted && tChar == '(') tLevel++;
                else if (!tIsQuoted && tChar == ')') tLevel--;
            }
            return aString.Length;
        }

        /// <summary>
        /// Value of the parameter aName in a "name1=value1;name2=value2" string, or null when the
        /// string does not hold it.
        /// </summary>
        public static string GetParameterValue(string aString, string aName, bool aIsCaseSensitive = false)
        {
            if (aString == null || aName == null)
                return null;
            foreach (string tParameter in aString.Split(';'))
            {
                int tEqualIndex = tParameter.IndexOf('=');
                if (tEqualIndex > 0 && string.Equals(tParameter.Substring(0, tEqualIndex).Trim(), aName, aIsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                    return tParameter.Substring(tEqualIndex + 1).Trim();
            }
            return null;
        }
    }
}
