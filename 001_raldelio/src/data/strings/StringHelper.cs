namespace raldelio.data.strings
{
    /// <summary>
    /// Plain searches in the lines of text files; unlike the script parser, they do not pass over
    /// quotes or parentheses.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Index of the next aFind at or after aStartIndex, or -1.
        /// </summary>
        public static int GetIndexOfNextString(string aString, string aFind, int aStartIndex = 0)
        {
            return aString.IndexOf(aFind, aStartIndex, System.StringComparison.Ordinal);
        }

        /// <summary>
        /// How often aChar stands in aString; 0 for a null string.
        /// </summary>
        public static int CountOccurencesOfChar(string aString, char aChar)
        {
            int tCount = 0;
            foreach (char tChar in aString ?? "")
            {
                if (tChar == aChar) tCount++;
            }
            return tCount;
        }
    }
}
