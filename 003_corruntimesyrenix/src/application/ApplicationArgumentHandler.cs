/*
 * Parses a command-line string array against a list of known argument definitions, each with a
 * name, aliases and whether it takes a value. Callers register definitions first, then call
 * BuildValueEntries, then query results by name with HasArgument and GetValue. The definition list
 * and the parsed results are kept in two private lists, and both are matched ignoring case.
 * Arguments that match no alias are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cor_runtime_syrenix.application
{
    public class ApplicationArgumentHandler
    {
        public ApplicationArgumentHandler()
        { }

        public void ClearDictionary()
        { _Dictionary.Clear(); }

        /// <summary>
        /// No check is made for duplicates. With no aliases given, the entry can never match an
        /// argument.
        /// </summary>
        public void AddDictionaryEntry(string aName, bool aIsValueExpected, params string[] someAliases)
        { _Dictionary.Add(new ArgumentDictionaryEntry() { Name = aName, IsValueExpected = aIsValueExpected, Aliases = someAliases }); }

        public void RemoveDictionaryEntry(string aName)
        {
            if (aName == null)
            { return; }
            // Removes every entry whose name matches ignoring case, so duplicates go together.
            _Dictionary.RemoveAll(aEntry => aEntry.Name != null ? aEntry.Name.ToLower() == aName.ToLower() : false);
        }

        /// <summary>
        /// Discards any earlier results, so each call reflects only this array.
        /// </summary>
        public void BuildValueEntries(string[] someArguments)
        {
            _Values = new List<ArgumentValuedEntry>();

            for (int i = 0; i < someArguments.Length; i++)
            {
                string tArgument = someArguments[i];
                string tName = null, tValue = null;

                if (tArgument != null)
                {
                    // Only aliases are compared, never Name, and the earliest-added matching
                    // definition wins.
                    ArgumentDictionaryEntry tFound = _Dictionary.Where(aEntry => aEntry.Aliases.Any(aAlias => aAlias != null ? aAlias.ToLower() == tArgument.ToLower() : false)).FirstOrDefault();

                    if (tFound != null)
                    {
                        tName = tFound.Name;

                        if (tFound.IsValueExpected)
                        {
                            // The next element is taken as the value even if it is itself an
                            // alias: with "-o" expecting a value, ["-o","-v"] yields value "-v"
                            // and "-v" is never parsed.
                            i++;

                            // If the argument is last, the value stays null but the entry is still
                            // recorded, so HasArgument is true while GetValue returns null.
                            if (i < someArguments.Length)
                            { tValue = someArguments[i] ?? ""; }
                        }

                        _Values.Add(new ArgumentValuedEntry(tName, tValue));
                    }
                }
            }
        }

        public bool HasArgument(string aName)
        {
            if (aName == null)
            { return false; }

            return _Values.Exists(aEntry => aEntry.Name != null ? aEntry.Name.ToLower() == aName.ToLower() : false);
        }

        public string GetValue(string aName)
        {
            if (aName == null)
            { return null; }

            // If a name was given several times, the first occurrence's value is returned.
            ArgumentValuedEntry tFound = _Values.Where(aEntry => aEntry.Name != null ? aEntry.Name.ToLower() == aName.ToLower() : false).FirstOrDefault();

            if (tFound != null)
            { return tFound.Value; }

            return null;
        }

        public class ArgumentDictionaryEntry
        {
            public ArgumentDictionaryEntry()
            { }

            public string Name { get; set; }
            public string[] Aliases { get; set; }
            public bool IsValueExpected { get; set; }
        }

        public class ArgumentValuedEntry
        {
            public ArgumentValuedEntry()
            { }

            public ArgumentValuedEntry(string aName, string aValue)
            {
                Name = aName;
                Value = aValue;
            }

            public string Name { get; set; }
            public string Value { get; set; }
        }

        private List<ArgumentDictionaryEntry> _Dictionary = new List<ArgumentDictionaryEntry>();
        private List<ArgumentValuedEntry> _Values = new List<ArgumentValuedEntry>();
    }
}
