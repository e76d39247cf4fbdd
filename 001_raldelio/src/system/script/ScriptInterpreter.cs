using System;
using System.Collections.Generic;
using System.Linq;
using raldelio.data.context;
using raldelio.system.script;
using System.Reflection;
using raldelio.data.objects;
using System.Collections;
using raldelio.system.tracking;
using raldelio.business;
using raldelio.business.dictionaries;

namespace raldelio.system.script
{
    /// <summary>
    /// Fields hold only the data context, the business dictionary, the loaded word table and the
    /// library names; each Interpret call creates its own TaskLog and stores nothing in these
    /// fields.
    /// </summary>
    public class ScriptInterpreter
    {
        #region Private Members

        /// <summary>
        /// Single-character tokens that GetScriptElement labels SYNTAXELEMENT. GetScriptElements
        /// merges neighbouring elements of one kind, so ')', '-' and '&gt;' written together come
        /// out as one ')-&gt;' element, and '),' likewise becomes one element.
        /// </summary>
        private string[] mySyntaxScriptElements = { "-", ">", "(", ")", "," };
        /// <summary>
        /// Passed unchanged as the first argument of every method invoked by
        /// InterpretOneScriptWord.
        /// </summary>
        private DataContext myDataContext;
        /// <summary>
        /// Top-level words that call names are matched against when no parent definition is given.
        /// Matching scans the keys by name without regard to case, so several entries sharing a
        /// name act as overloads tried in enumeration order. It starts empty and is replaced
        /// wholesale by LoadScriptWords.
        /// </summary>
        private Dictionary<DynamicScriptWordKey, DynamicScriptWord> myScriptWords = new Dictionary<DynamicScriptWordKey, DynamicScriptWord>();
        /// <summary>
        /// Source of the word table and of the class type whose methods carry out each word, looked
        /// up per business library name.
        /// </summary>
        private DynamicBusinessDictionary myDynamicBusinessDictionary;
        /// <summary>
        /// Kept only to be handed back by GetBusinessLibraryNames; after LoadScriptWords it is the
        /// caller's own list object, not a copy.
        /// </summary>
        private List<string> myBusinessLibraryNames = new List<string>();

        #endregion

        #region Public Members

        /// <summary>
        /// Stores its arguments only; no words are loaded until LoadScriptWords runs.
        /// </summary>
        public ScriptInterpreter(DynamicBusinessDictionary aLoadedBusinessDictionary, DataContext aDataContext)
        {
            myDynamicBusinessDictionary = aLoadedBusinessDictionary;
            myDataContext = aDataContext;
        }

        /// <summary>
        /// Returns the field's array itself, so a change made through it also changes which single
        /// characters GetScriptElement accepts as syntax elements.
        /// </summary>
        public string[] SyntaxScriptElements
        {
            get
            {
                return mySyntaxScriptElements;
            }
        }

        /// <summary>
        /// Replaces the word table and the name list rather than adding to them; calling it again
        /// with other libraries drops the words loaded before.
        /// </summary>
        public void LoadScriptWords(List<string> someBusinessLibraryNames)
        {
            myBusinessLibraryNames = someBusinessLibraryNames;
            myScriptWords = myDynamicBusinessDictionary.GetScriptWords(someBusinessLibraryNames, false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Scans backwards from aStartIndex for the nearest character equal to anOpeningString,
        /// jumping over quoted text and whole parenthesised groups by calling itself to find the
        /// quote or '(' that opens them. It compares single characters, so anOpeningString only
        /// matches when it is one character long, and aStartIndex must lie inside the script. It
        /// returns the match position, or a negative value when nothing is found: -1 normally, -2
        /// when a skipped group runs off the start, because one more is subtracted. In 'f(a b) c' a
        /// search for ' ' from index 5 steps over '(a b)' and returns -1, while from index 7 it
        /// returns 6.
        /// </summary>
        private int GetLastClosingForOpening(string aScript, string anOpeningString, int aStartIndex)
        {
            int myIndex = aStartIndex;
            while (myIndex >= 0)
            {
                // A quote closes a quoted run, so the search finds the quote that opens it and
                // resumes one character before that one; quotes pair with the nearest earlier
                // quote.
                if ((aScript.Substring(myIndex, 1) == "\"") && (anOpeningString != "\""))
                {
                    myIndex = GetLastClosingForOpening(aScript, "\"", myIndex - 1) - 1;
                }
                else if ((aScript.Substring(myIndex, 1) == ")") && (anOpeningString != ")"))
                {
                    // A ')' closes a group, which is skipped to one before its '('; nested groups
                    // work because the inner search meets their ')' in turn and recurses again.
                    myIndex= GetLastClosingForOpening(aScript, "(", myIndex - 1) - 1;
                }
                else if (aScript.Substring(myIndex,1)==anOpeningString)
                {
                    // Found: myIndex is the position of the matching character.
                    break;
                }
                else if((aScript.Substring(myIndex,1)==")")&&(anOpeningString==","))
                {
                    break;
                }
                else
                {
                    myIndex -= 1;
                }

            }
            
            return myIndex;
        }

        /// <summary>
        /// Turns a quoted script literal into its raw text: doubled quotes become single quotes,
        /// then one pair of enclosing quotes is stripped. For '"a""b"' the replacement gives
        /// '"a"b"' and stripping gives 'a"b'; text shorter than two characters is only subject to
        /// the replacement.
        /// </summary>
        private string GetRawStringValue(string aValue)
        {
            // Checked before the replacement, which would otherwise shrink the empty literal to a
            // single quote that the length test then leaves in place.
            if(aValue == "\"\"")
            {
                return "";
            }
            aValue = aValue.Replace("\"\"", "\"");
            if (aValue.Length > 1)
            {
                if ((aValue.Substring(0, 1) == "\"") && (aValue.Substring(aValue.Length - 1, 1) == "\""))
                {
                    aValue = aValue.Substring(1, aValue.Length - 2);
                }
            }
            return aValue;
        }

        /// <summary>
        /// Counts non-overlapping occurrences by restarting each search just past the previous
        /// match; for "aaaa" and "aa" the matches at 0 and 2 give 2.
        /// </summary>
        private static int StringCount(string aString, string aCounterString)
        {
            int myCount = 0;

            int myIndex = 0;
            while ((myIndex = aString.IndexOf(aCounterString, myIndex)) != -1)
            {
                myIndex += aCounterString.Length;
                myCount++;
            }

            return myCount;
        }

        /// <summary>
        /// Finds the next '#' or '%' call at or after aStartIndex, parses it and returns it as a
        /// DynamicScriptWord bound to its dictionary definition, or null when no call is left or an
        /// error was logged. Arguments are interpreted first through InterpretScriptWords and their
        /// text in aScript is replaced by the results, so aScript comes back rewritten. On success
        /// aStartIndex is left on the call's closing ')', or on the last ')' of a '-&gt;' chain,
        /// which InterpretScriptWords uses as the end of the text to replace. aScriptWordDefinition
        /// chooses where the name is looked up, null meaning the top-level table, and
        /// aScriptBlockIndex is added to every reported position so errors inside arguments point
        /// into the outer script.
        /// </summary>
        private DynamicScriptWord GetFirstScriptWordAndInterpret(DynamicScriptWord aScriptWordDefinition, DynamicScriptWord aParentScriptWord,
            ref string aScript, ref int aStartIndex, int aScriptBlockIndex, TaskLog aTaskLog, bool aIsDoEvaluate, 
            Hashtable someInterpretationVariables)
        {
            DynamicScriptWord myScriptWord=null;
            // FACT doubles as the no-call result: it survives only when the whole script is one
            // quoted literal or no marker remains, and then the method returns null.
            ScriptWord.ScriptWordKind myKind=ScriptWord.ScriptWordKind.FACT;
            // Quoted text is passed over; a marker that is not found gives -1.
            int myNextKeywordPos = StringParser.GetIndexOfNextString(aScript, "#", aStartIndex);
            int myNextInterpretationPos = StringParser.GetIndexOfNextString(aScript, "%", aStartIndex);
            // Positions at or past the end are folded into -1 so the comparisons below only have
            // to test for -1.
            if (myNextKeywordPos >= aScript.Length) myNextKeywordPos = -1;
            if (myNextInterpretationPos >= aScript.Length) myNextInterpretationPos = -1;
            // A script whose trimmed text begins and ends with a quote is taken as one literal and
            // not scanned; this is what ends the recursion for quoted arguments such as "abc".
            // Only the first and last characters are tested.
            if (aScript.Trim().StartsWith("\"") && aScript.Trim().EndsWith("\""))
            {
                aStartIndex = aScript.Length;
                myKind = ScriptWord.ScriptWordKind.FACT;
            }
            else if ((myNextKeywordPos > -1) && ((myNextInterpretationPos == -1) || (myNextKeywordPos < myNextInterpretationPos)))
            {
                // A '#' before any '%' makes a RULE word; the name is later cut from this
                // position, so it keeps its '#'.
                aStartIndex = myNextKeywordPos;
                myKind = ScriptWord.ScriptWordKind.RULE;
            }
            else if ((myNextInterpretationPos > -1) && ((myNextKeywordPos == -1) || (myNextInterpretationPos < myNextKeywordPos)))
            {
                // A '%' first makes a CODE word; only CODE words may be followed by a '->' chain.
                aStartIndex = myNextInterpretationPos;
                myKind = ScriptWord.ScriptWordKind.CODE;
            }
            else
            {
                // Neither marker remains, so jumping to the end stops the caller's loop.
                aStartIndex = aScript.Length;
            }

            if (myKind != ScriptWord.ScriptWordKind.FACT)
            {
                // The '(' after the marker ends the word's name; without one the word cannot be
                // parsed and a fatal error is logged.
                int myInterPretationParenthesisPos = StringParser.GetIndexOfNextString(aScript, "(", aStartIndex);

                if (myInterPretationParenthesisPos >= aScript.Length)
                {
                    TaskResult myTaskResult = aTaskLog.AddTaskError("Syntax Error: Character '(' needed for function has not been found. Position " + (aStartIndex + aScriptBlockIndex) + ".", TaskResult.TaskResultCriticality.FATAL_ERROR, "", "", "SCRIPT_SYNTAXERROR");
                    myTaskResult.Detail.AddAttribute("Position", (aStartIndex + aScriptBlockIndex).ToString());
                    return null;
                }
                
                myScriptWord = new DynamicScriptWord();
                myScriptWord.Kind = myKind;
                // The name runs from the marker up to '(' and is trimmed, so '%Sum (' gives
                // '%Sum'; it keeps the marker and is compared with dictionary names in that form.
                string myFunctionName = aScript.Substring(aStartIndex, (myInterPretationParenthesisPos)-aStartIndex).Trim();
           
                // From here aStartIndex tracks the separator that opens the current argument:
                // first the '(' and later each ','.
                aStartIndex = myInterPretationParenthesisPos;

                int myIndex = 0;
                // Each pass reads one argument; the loop ends once the separator position lands on
                // ')'. A call with no arguments, such as '%f()', ends after one pass that reads an
                // empty argument.
                while ((myInterPretationParenthesisPos < aScript.Length) && (aScript.Substring(myInterPretationParenthesisPos, 1) != ")"))
                {
                    // A result at or past the end means the argument list is never closed, which
                    // is a fatal error.
                    myInterPretationParenthesisPos = StringParser.GetIndexOfNextString(aScript, ",", myInterPretationParenthesisPos + 1);
                    if (myInterPretationParenthesisPos >= aScript.Length)
                    {
                        TaskResult myTaskResult = aTaskLog.AddTaskError("Syntax Error: Character ')' not found for function. Position " + (aStartIndex + aScriptBlockIndex) + ".", TaskResult.TaskResultCriticality.FATAL_ERROR, "", "", "SCRIPT_SYNTAXERROR");
                        myTaskResult.Detail.AddAttribute("Position", (aStartIndex + aScriptBlockIndex).ToString());
                        return null;
                    }
                    // The argument is the trimmed text strictly between the opening separator and
                    // the one just found.
                    string myParameter = aScript.Substring(aStartIndex + 1, (myInterPretationParenthesisPos - aStartIndex - 1)).Trim();
                    if (myParameter != "")
                    {
                        string myParameterNextFunctionValue = "";
                        int myParameterStartIndex = 0;
                        // Nested calls in the argument are interpreted with the same evaluation
                        // mode and variables; the block index passed is the argument's absolute
                        // offset, so their error positions refer to the outer script.
                        // InterpretScriptWords resets the start index itself.
                        InterpretScriptWords(myParameter, out myParameterNextFunctionValue, ref myParameterStartIndex,
                            aScriptBlockIndex + aStartIndex + 1, aIsDoEvaluate, aTaskLog, someInterpretationVariables);

                        myParameterNextFunctionValue = myParameterNextFunctionValue.Trim();
                        // The raw argument text, surrounding spaces included, is swapped for the
                        // trimmed result. For '%f( "a" ,"b")' aScript becomes '%f("a","b")' and
                        // both indexes then sit on the comma at position 6.
                        aScript = aScript.Remove(aStartIndex + 1, (myInterPretationParenthesisPos - aStartIndex - 1));
                        aScript = aScript.Insert(aStartIndex + 1, myParameterNextFunctionValue);
                        myInterPretationParenthesisPos = aStartIndex + 1 + myParameterNextFunctionValue.Length;
                        aStartIndex = myInterPretationParenthesisPos;

                        // Arguments are numbered among the non-empty ones only, so '%f(a,,b)'
                        // yields Parameter0 = a and Parameter1 = b; each keeps its interpreted
                        // text as an Expression value.
                        ObjectAttribute myParameterAttribute = new ObjectAttribute("Parameter" + myIndex.ToString(), myParameterNextFunctionValue, ObjectAttributeValueType.Expression);
                        myScriptWord.Parameters.Add(myParameterAttribute);
                        myIndex += 1;
                    }
                    else
                    {
                        // An empty or blank argument is not recorded; both indexes move one
                        // character past the separator and the next pass searches on from there.
                        myInterPretationParenthesisPos = aStartIndex + 1;
                        aStartIndex = myInterPretationParenthesisPos;
                    }
                }

                myScriptWord.Name = myFunctionName;
                // Names are matched without regard to case among the sub words of
                // aScriptWordDefinition, or among the top-level table when it is null.
                List<DynamicScriptWord> myPossibleDictionaryFunctions = GetScriptWordsFromFunctionWithEqualName(aScriptWordDefinition, myScriptWord.Name);
                if (myPossibleDictionaryFunctions.Count == 0)
                {
                    
                    // The message names a parent only when this word is a link of a chain, the one
                    // case where a definition is passed in.
                    if(aScriptWordDefinition==null)
                    {
                        TaskResult myTaskResult = aTaskLog.AddTaskError("Syntax error: Function named '" + myScriptWord.Name + "' not defined. Position " + (aStartIndex + aScriptBlockIndex) + ".", TaskResult.TaskResultCriticality.FATAL_ERROR, "", "", "SCRIPT_NOTEXISTINGWORD");
                        myTaskResult.Detail.AddAttribute("Position", (aStartIndex + aScriptBlockIndex).ToString());
                    }
                    else
                    {
                        TaskResult myTaskResult = aTaskLog.AddTaskError("Syntax error: Function named '" + myScriptWord.Name +
                                                "' not defined for parent function '" + aParentScriptWord.Name + "'. Position " + (aStartIndex + aScriptBlockIndex) + ".", TaskResult.TaskResultCriticality.FATAL_ERROR, "", "", "SCRIPT_NOTEXISTINGWORD");
                        myTaskResult.Detail.AddAttribute("Position", (aStartIndex + aScriptBlockIndex).ToString());
                    }
                    return null;
                }

                DynamicScriptWord myDictionaryScriptWord = null;

                // Candidates are tried in enumeration order and the first whose parameters fit
                // wins, so with overloads the order of the table decides.
                foreach (DynamicScriptWord myPossibleDictionaryFunction in myPossibleDictionaryFunctions)
                {
                    if (IsPossibleFunction(myScriptWord, myPossibleDictionaryFunction))
                    {
                        myDictionaryScriptWord = myPossibleDictionaryFunction;
                        break;
                    }
                }

                if (myDictionaryScriptWord == null)
                {
                    TaskResult myTaskResult = aTaskLog.AddTaskError("Invalid arguments: Function called '" + myScriptWord.Name + "' has invalid parameters. Either the number of parameters does not match or their value types. Position " + (aStartIndex + aScriptBlockIndex) + ".", TaskResult.TaskResultCriticality.FATAL_ERROR, "", "", "SCRIPT_INVALIDARGUMENT");
                    myTaskResult.Detail.AddAttribute("Position", (aStartIndex + aScriptBlockIndex).ToString());

                    return null;
                }
                else
                {
                    // A definition without a method name could not be invoked later, so it is
                    // rejected here instead of at evaluation.
                    if (myDictionaryScriptWord.MethodName == null)
                    {
                        TaskResult myTaskResult = aTaskLog.AddTaskError("Invalid definition: Method not definied for function called '" + myScriptWord.Name + "'. Position " + (aStartIndex + aScriptBlockIndex) + ".", TaskResult.TaskResultCriticality.FATAL_ERROR, "", "", "SCRIPT_DEFINITION");
                        myTaskResult.Detail.AddAttribute("Position", (aStartIndex + aScriptBlockIndex).ToString());
                        
                        return null;
                    }
                    // The parsed word takes the method name and the repeated-parameter flag from
                    // its definition, because InterpretOneScriptWord reads both from the parsed
                    // word.
                    myScriptWord.DictionaryScriptWord = myDictionaryScriptWord;
                    myScriptWord.MethodName = myDictionaryScriptWord.MethodName;
                    myScriptWord.IsRepeatedParameters = myDictionaryScriptWord.IsRepeatedParameters;
                    myScriptWord.ParentScriptWord = aParentScriptWord;
                }
                // Only a CODE word followed directly after its ')' by '->' and at least one more
                // character starts a chain; in '%a(x)->%b(y)' the ')' is at 4 and '->' at 5.
                if ((myKind == ScriptWord.ScriptWordKind.CODE)
                      && (myInterPretationParenthesisPos + 2 < aScript.Length) && (aScript.Substring(myInterPretationParenthesisPos + 1, 2) == "->"))
                {
                    // The current word is evaluated now, before the next word is parsed, and its
                    // value is kept in VariableValue; this happens even if the chained part later
                    // fails. In non-evaluating mode the stored value is the success placeholder.
                    myScriptWord.VariableValue = InterpretOneScriptWord(myScriptWord, aStartIndex, aTaskLog, aIsDoEvaluate, someInterpretationVariables);
                    // Skips ')->' so the next search starts at the chained word's marker, position
                    // 7 in the example above.
                    myInterPretationParenthesisPos += 3;

                    // The chained word is looked up among the sub words of this word's definition
                    // and records this word as its parent; the method returns the last word of the
                    // chain, or null if any link fails.
                    myScriptWord = GetFirstScriptWordAndInterpret(myDictionaryScriptWord, myScriptWord,
                        ref aScript, ref myInterPretationParenthesisPos, aScriptBlockIndex, aTaskLog, aIsDoEvaluate, someInterpretationVariables);
                    if (myScriptWord != null)
                    {
                        // Moving aStartIndex to the chained word's ')' lets the caller replace the
                        // whole chain with the final result.
                        aStartIndex = myInterPretationParenthesisPos;
                    }
                }
            }
            
            return myScriptWord;
        }

        /// <summary>
        /// Runs one parsed word by calling a method on the class that the dictionary gives for the
        /// definition's business library, and returns whatever that method returns. With
        /// aIsDoEvaluate false nothing is invoked and a success placeholder is returned, which lets
        /// Interpret check a script's syntax and definitions without invoking any method. Each
        /// failure is logged with aScriptWordIndex as its position and answered with the error
        /// placeholder, so the caller still has text to splice in.
        /// </summary>
        private object InterpretOneScriptWord(DynamicScriptWord aScriptWord, int aScriptWordIndex, TaskLog aTaskLog, bool aIsDoEvaluate, Hashtable someInterpretationVariables)
        {
            // Text returned instead of a result when evaluation fails; InterpretScriptWords
            // splices it into the script like any other result.
            string myParsingErrorString = "<Evaluation_Error />";
            if (aIsDoEvaluate == false)
            {
                return "<Evaluation_Ok />";
            }
            else
            {
                try
                {
                    object[] myParameters;
                    Type[] myParameterTypes;

                    bool myIsRepeatedParameters =aScriptWord.IsRepeatedParameters;

                    // A repeated-parameter word passes all argument values in one string array as
                    // the fourth argument, so three arguments give the signature (DataContext,
                    // Hashtable, DynamicScriptWord, string[]).
                    if (myIsRepeatedParameters)
                    {
                        myParameters = new object[4];
                        myParameters[0] = myDataContext;
                        myParameters[1] = someInterpretationVariables;
                        myParameters[2] = aScriptWord;
                        string[] myParameterValues = new string[aScriptWord.Parameters.Count];
                        for (int i = 0; i < aScriptWord.Parameters.Count; i++)
                        {
                            myParameterValues[i] = aScriptWord.Parameters[i].GetStringValue(DataExpressionKind.EVALUATION,null,null);
                        }
                        myParameters[3] = myParameterValues;

                        myParameterTypes = new Type[4];
                        myParameterTypes[0] = typeof(DataContext);
                        myParameterTypes[1] = typeof(Hashtable);
                        myParameterTypes[2] = typeof(DynamicScriptWord);
                        myParameterTypes[3] = typeof(string[]);
                    }
                    else
                    {
                        // Otherwise each argument value is a separate string argument, so two
                        // arguments give a five-argument signature ending in two strings.
                        myParameters = new object[aScriptWord.Parameters.Count + 3];
                        myParameters[0] = myDataContext;
                        myParameters[1] = someInterpretationVariables;
                        myParameters[2] = aScriptWord;

                        myParameterTypes = new Type[aScriptWord.Parameters.Count + 3];
                        myParameterTypes[0] = typeof(DataContext);
                        myParameterTypes[1] = typeof(Hashtable);
                        myParameterTypes[2] = typeof(DynamicScriptWord);
                        for (int i = 0; i < aScriptWord.Parameters.Count; i++)
                        {
                            myParameters[i + 3] = aScriptWord.Parameters[i].GetStringValue(DataExpressionKind.EVALUATION,null,null);
                            myParameterTypes[i + 3] = typeof(string);
                        }
                    }

                    // The business library is taken from the dictionary definition the word was
                    // bound to, not from the parsed word.
                    Type myScriptWordDefinitinonClassType = myDynamicBusinessDictionary.GetScriptWordDefinitinonClassType(aScriptWord.DictionaryScriptWord.BusinessLibraryName);

                    if(myScriptWordDefinitinonClassType == null)
                    {
                        TaskResult myTaskResult = aTaskLog.AddTaskError("Script definition class not present in the specified business library name '" + aScriptWord.DictionaryScriptWord.BusinessLibraryName + "' as defined in dictionary.",
                           TaskResult.TaskResultCriticality.FATAL_ERROR, "",
                           "Script definition class not present in the specified business library name '" + aScriptWord.DictionaryScriptWord.BusinessLibraryName +
                                "' as defined in dictionary. (Name='" + aScriptWord.Name + "';BusinessLibraryName='" + aScriptWord.BusinessLibraryName + "'). Position " + aScriptWordIndex + ".",
                           "SCRIPT_METHODNOTDEFINED");
                        myTaskResult.Detail.AddAttribute("Position", aScriptWordIndex.ToString());
                        return myParsingErrorString;
                    }

                    // GetMethod with a type array finds a public method whose parameter types
                    // match these exactly, so the target must declare the signature built above.
                    MethodInfo myMethodInfo = myScriptWordDefinitinonClassType.GetMethod(aScriptWord.MethodName,myParameterTypes);

                    if (myMethodInfo == null)
                    {
                        TaskResult myTaskResult = aTaskLog.AddTaskError("Method '" + aScriptWord.MethodName + "' with such parameters not defined.",
                           TaskResult.TaskResultCriticality.FATAL_ERROR, "",
                           "Method '" + aScriptWord.MethodName + "' with such parameters not defined for function (Name='" + aScriptWord.Name + "';BusinessLibraryName='" + aScriptWord.BusinessLibraryName + "'). Position " + aScriptWordIndex + ".",
                           "SCRIPT_METHODNOTDEFINED");
                        myTaskResult.Detail.AddAttribute("Position", aScriptWordIndex.ToString());
                        return myParsingErrorString;
                    }

                    // Invoke with a null target works only for static methods; an instance method
                    // throws and lands in the catch below. A null result becomes empty text in
                    // InterpretScriptWords.
                    return myMethodInfo.Invoke(null, myParameters);
                }
                catch (Exception e)
                {
                    // Exceptions thrown inside the invoked method arrive wrapped by reflection,
                    // and e.ToString keeps the inner exception's text in the log.
                    TaskResult myTaskResult = aTaskLog.AddTaskError("Raised the following exception: " + e.ToString(),
                        TaskResult.TaskResultCriticality.FATAL_ERROR, "",
                        "Evaluation Error: Error when tempting to evaluate function (Name='" + aScriptWord.Name + "';BusinessLibraryName='" + aScriptWord.BusinessLibraryName + "'). Position " + aScriptWordIndex + ".",
                        "SCRIPT_EVALUATION");
                    myTaskResult.Detail.AddAttribute("Position", aScriptWordIndex.ToString());
                    
                }
            }
            // Reached only after an exception was logged.
            return myParsingErrorString;
        }

        /// <summary>
        /// Interprets every call in aScript from left to right and returns the rewritten text in
        /// aResultScript, with each call or chain replaced by the string form of its result. For
        /// 'Sum: %Add("1","2").' where the method bound to %Add returns 3, the call spanning
        /// positions 5 to 17 is removed and '3' inserted, giving 'Sum: 3.'. Text outside calls is
        /// copied unchanged, and inserted results are not scanned again.
        /// </summary>
        private void InterpretScriptWords(string aScript, out string aResultScript, ref int aIndex, int aBlockIndex, bool aIsDoEvaluate,
            TaskLog aTaskLog, Hashtable someInterpretationVariables)
        {
            aResultScript = aScript;
            if (aResultScript == null)
            {
                aResultScript = "";
            }
            // A null script yields an empty result and logs nothing.
            if (aScript == null)
            {
                return;
            }

            // The incoming value of aIndex is ignored; scanning always starts at 0.
            aIndex = 0;
            while (aIndex < aResultScript.Length)
            {
                // Remembers where this search began; the call's first character is looked for from
                // here.
                int myIndex = aIndex;
                // May rewrite aResultScript, since arguments are replaced by their results, and
                // moves aIndex to the closing ')' of the call or chain.
                DynamicScriptWord myScriptWord = GetFirstScriptWordAndInterpret(null, null, ref aResultScript, ref aIndex, aBlockIndex, aTaskLog, aIsDoEvaluate, someInterpretationVariables);
                if (myScriptWord != null)
                {
                    string myResult = "";
                    object myResultObject = InterpretOneScriptWord(myScriptWord, aIndex+aBlockIndex, aTaskLog, aIsDoEvaluate, someInterpretationVariables);
                    if ( myResultObject!=null)
                    {
                        myResult = myResultObject.ToString();
                    }
                    ScriptWord myRootScriptWord = myScriptWord.GetRootScriptWord();
                    if (myRootScriptWord!=null)
                    {
                        // The call's start is found by searching for the name of the word
                        // GetRootScriptWord returns, beginning at the scan start; when that word
                        // is null, the replacement begins at the scan start itself.
                        myIndex = aResultScript.IndexOf(myRootScriptWord.Name, myIndex);
                    }
                    // Only this call's text is replaced by its result.
                    aResultScript = aResultScript.Remove(myIndex, aIndex - myIndex + 1).Insert(myIndex, myResult);
                    // Leaves aIndex on the last character of the inserted result, so the increment
                    // below resumes just after it; an empty result resumes at the call's former
                    // start.
                    aIndex = myIndex + myResult.Length - 1;
                }
                // Also runs after a null word, so scanning continues one past wherever parsing
                // stopped and later calls are still tried.
                aIndex = aIndex + 1;
            }

        }

        /// <summary>
        /// Classifies one piece of script text, trimmed first, by its shape: a leading quote gives
        /// FACT, '%name(' gives CODE or LITERALISEDSCRIPTDATA, '#name(' gives RULE, and text equal
        /// to one of the syntax elements gives SYNTAXELEMENT. Anything else stays ERROR with the
        /// whole trimmed text as its name. For '%Sum(' the result is CODE named '%Sum', with the
        /// '(' dropped but the marker kept.
        /// </summary>
        private ScriptElement GetScriptElement(string aScript, int anIndex)
        {
            aScript = aScript.Trim();

            ScriptElement myScriptElement = new ScriptElement(ScriptElement.ScriptElementKind.ERROR, aScript, anIndex, null);

            if ((aScript.Length >= 1) && (aScript[0] == '"'))
            {
                myScriptElement.Index = anIndex;
                myScriptElement.Kind = ScriptElement.ScriptElementKind.FACT;
                myScriptElement.Name = aScript;
            }
            else if ((aScript.Length >= 2) && (aScript[0] == '%') && (aScript[aScript.Length - 1] == '('))
            {
                bool myIsMatch = false;
                // The part between the marker and '(' must be non-empty and hold only letters,
                // digits and underscores; for '%(' the loop never runs, myIsMatch stays false and
                // the element stays ERROR.
                string myScriptBlock = aScript.Substring(1, aScript.Length - 2);
                int n;
                for (n = 0; n < myScriptBlock.Length; n += 1)
                {
                    char myChar = myScriptBlock[n];
                    myIsMatch = Char.IsLetter(myChar) || Char.IsNumber(myChar)||(myChar=='_');
                    if (myIsMatch != true)
                    {
                        break;
                    }
                }
                if (myIsMatch != true)
                {
                    return myScriptElement;
                }
                myScriptElement.Index = anIndex;
                myScriptElement.Name = aScript.Substring(0, aScript.Length - 1);
                // The prefix test is made on the upper-cased name, so '%Literal_Cr' also counts as
                // literalised data.
                if(myScriptElement.Name.ToUpper().StartsWith("%LITERAL_", StringComparison.Ordinal))
                {
                    myScriptElement.Kind = ScriptElement.ScriptElementKind.LITERALISEDSCRIPTDATA;
                }
                else
                {
                    myScriptElement.Kind = ScriptElement.ScriptElementKind.CODE;
                }
            }
            else if ((aScript.Length >= 2) && (aScript[0] == '#') && (aScript[aScript.Length - 1] == '('))
            {
                bool myIsMatch = false;
                string myScriptBlock = aScript.Substring(1, aScript.Length - 2);
                int n;
                for (n = 0; n < myScriptBlock.Length; n += 1)
                {
                    char myChar = myScriptBlock[n];
                    myIsMatch = Char.IsLetter(myChar) || Char.IsNumber(myChar) || (myChar == '_');
                    if (myIsMatch != true)
                    {
                        break;
                    }
                }
                if (myIsMatch != true)
                {
                    return myScriptElement;
                }
                myScriptElement.Index = anIndex;
                myScriptElement.Kind = ScriptElement.ScriptElementKind.RULE;
                myScriptElement.Name = aScript.Substring(0, aScript.Length - 1);
            }
            else if ((new List<string>(SyntaxScriptElements)).Contains(aScript))
            {
                myScriptElement.Index = anIndex;
                myScriptElement.Kind = ScriptElement.ScriptElementKind.SYNTAXELEMENT;
                myScriptElement.Name = aScript;
            }
            return myScriptElement;
        }

        /// <summary>
        /// Inserts a newline followed by aTabCount tabs at anInsertIndex. Both tracked indexes are
        /// shifted if they lie at or after the insertion, so the caller's positions remain valid.
        /// </summary>
        private void AddLinebreakAndInterpretationTabs(ref string aScript, int anInsertIndex, ref int aFirstTrackedIndex, ref int aSecondTrackedIndex, int aTabCount)
        {
            // A depth of 2 inserts a line feed and two tabs, three characters; a tracked index
            // equal to the insertion point moves from 5 to 8 so it still points at the same
            // character.
            string myLineBreak = "\n";
            for (int i = 0; i < aTabCount; i+=1)
            {
                myLineBreak = myLineBreak + "\t";
            }
            aScript = aScript.Insert(anInsertIndex, myLineBreak);
            if(aFirstTrackedIndex>=anInsertIndex)
            {
                aFirstTrackedIndex = aFirstTrackedIndex + myLineBreak.Length;
            }
            if(aSecondTrackedIndex>=anInsertIndex)
            {
                aSecondTrackedIndex = aSecondTrackedIndex + myLineBreak.Length;
            }
        }

        /// <summary>
        /// Lays a one-line script out over several lines: a call with more than one argument, or
        /// whose single argument holds a nested call, gets each argument on its own line indented
        /// by tabs one level deeper, and its closing ')' on a line of its own back at the outer
        /// depth. Arguments are laid out by calling the method again on their text with the current
        /// depth, which produces the deeper nesting. For '%f("a","b")' the result is '%f(', then
        /// '"a",' and '"b"' each on a line indented by one tab, then ')'.
        /// aScriptInterpretationBlocIndex is the current tab depth.
        /// </summary>
        private string GetScriptAsTextAlignedString(string aScript, int aScriptInterpretationBlocIndex)
        {
            string aResultScript = aScript;

            int myScriptWordBeginIndex = -1;
            int myScriptWordParameterEndIndex = -1;
            int myChainLevelCount = 0;

            while (myScriptWordBeginIndex < aResultScript.Length)
            {
                // Each pass handles the next call's argument list; the loop ends when no '('
                // remains before the end.
                myScriptWordBeginIndex = StringParser.GetIndexOfNextString(aResultScript, "(", myScriptWordBeginIndex + 1);
                if(myScriptWordBeginIndex>=aResultScript.Length)
                {
                    break;
                }
                myScriptWordParameterEndIndex = myScriptWordBeginIndex + 1;
                bool myIsFormatedFunction = false;
                // Walks the separators of this argument list up to its closing ')'; the separator
                // search has to stop at ')' as well as at ',' for this loop to end on it.
                while ((myScriptWordParameterEndIndex < aResultScript.Length) && (aResultScript.Substring(myScriptWordParameterEndIndex, 1) != ")"))
                {
                    myScriptWordParameterEndIndex = StringParser.GetIndexOfNextString(aResultScript, ",", myScriptWordParameterEndIndex);
                    if(myScriptWordParameterEndIndex < aResultScript.Length)
                    {                         
                        // The character at the begin index is '(' only for the first argument,
                        // since later the begin index sits past a separator, so the choice to
                        // break this call's layout is made once per call.
                        if (aResultScript[myScriptWordBeginIndex] == '(')
                        {
                            // A comma after the first argument means several arguments, so a line
                            // break goes right after '(' one level deeper.
                            if (aResultScript[myScriptWordParameterEndIndex] == ',')
                            {
                                aScriptInterpretationBlocIndex += 1;
                                AddLinebreakAndInterpretationTabs(ref aResultScript, myScriptWordBeginIndex + 1, ref myScriptWordBeginIndex, ref myScriptWordParameterEndIndex, aScriptInterpretationBlocIndex);
                                myScriptWordBeginIndex += 1 + aScriptInterpretationBlocIndex;
                            }
                            else
                            {
                                string myParameter = aResultScript.Substring(myScriptWordBeginIndex + 1, myScriptWordParameterEndIndex - myScriptWordBeginIndex - 1);

                                // A single argument is moved to its own line only when it looks
                                // like a nested call, holding '%' or '#' together with '(';
                                // '%f("a")' stays on one line.
                                if((myParameter.Contains("%")||myParameter.Contains("#"))&&myParameter.Contains("("))
                                {
                                    aScriptInterpretationBlocIndex += 1;
                                    AddLinebreakAndInterpretationTabs(ref aResultScript, myScriptWordBeginIndex + 1, ref myScriptWordBeginIndex, ref myScriptWordParameterEndIndex, aScriptInterpretationBlocIndex);
                                    myScriptWordBeginIndex += 1 + aScriptInterpretationBlocIndex;
                                    myIsFormatedFunction = true;
                                }
                            }
                        }

                        // The argument is re-read after any insertion and laid out recursively at
                        // the current depth before being put back.
                        string myNewParameter = aResultScript.Substring(myScriptWordBeginIndex + 1, myScriptWordParameterEndIndex - myScriptWordBeginIndex - 1);

                        string myRecursiveNestedParameter = GetScriptAsTextAlignedString(myNewParameter.Trim(), aScriptInterpretationBlocIndex);

                        aResultScript = aResultScript.Remove(myScriptWordBeginIndex + 1, myNewParameter.Length);
                        aResultScript = aResultScript.Insert(myScriptWordBeginIndex + 1, myRecursiveNestedParameter);
                        // Puts the end index on the separator that follows the laid-out argument.
                        myScriptWordParameterEndIndex = myScriptWordBeginIndex + myRecursiveNestedParameter.Length + 1;
                        // After a comma the next argument starts on a new line at the same depth.
                        if(aResultScript[myScriptWordParameterEndIndex]==',')
                        {
                            AddLinebreakAndInterpretationTabs(ref aResultScript, myScriptWordParameterEndIndex + 1, ref myScriptWordParameterEndIndex, ref myScriptWordBeginIndex, aScriptInterpretationBlocIndex);
                            myScriptWordParameterEndIndex += aScriptInterpretationBlocIndex;
                            myIsFormatedFunction = true;
                        }
                        else if((myScriptWordParameterEndIndex <= aResultScript.Length - ")->%".Length)&&(aResultScript.Substring(myScriptWordParameterEndIndex,")->%".Length)==")->%"))
                        {
                            // A ')->%' chain continues on a new line one level deeper, starting at
                            // the '%'; the level is counted so that the closing dedent can undo
                            // it.
                            myScriptWordParameterEndIndex += 3;
                            aScriptInterpretationBlocIndex += 1;
                            AddLinebreakAndInterpretationTabs(ref aResultScript, myScriptWordParameterEndIndex, ref myScriptWordBeginIndex, ref myScriptWordParameterEndIndex, aScriptInterpretationBlocIndex);
                            myScriptWordParameterEndIndex = myScriptWordParameterEndIndex - 1;
                            myChainLevelCount += 1;
                        }
                        else if (aResultScript[myScriptWordParameterEndIndex] == ')' && myIsFormatedFunction)
                        {
                            // The closing ')' of a broken call goes on its own line, dedented by
                            // one level plus every chain level opened since the last dedent.
                            aScriptInterpretationBlocIndex = aScriptInterpretationBlocIndex - 1 - myChainLevelCount;
                            AddLinebreakAndInterpretationTabs(ref aResultScript, myScriptWordParameterEndIndex, ref myScriptWordBeginIndex, ref myScriptWordParameterEndIndex, aScriptInterpretationBlocIndex);
                            myChainLevelCount = 0;
                        }
                            
                        // The next argument is read from just past the separator.
                        myScriptWordBeginIndex = myScriptWordParameterEndIndex + 1;
                        myScriptWordParameterEndIndex = myScriptWordBeginIndex;
                    }
                }
            }
            return aResultScript;
        }

        /// <summary>
        /// Replaces carriage returns, line feeds and tabs with spaces, so an already laid-out
        /// script is flattened before GetScriptAsTextAlignedString inserts its own breaks.
        /// </summary>
        private string AlignString(string aScript)
        {
            aScript = aScript.Replace(Convert.ToChar(13), (char)32);
            aScript = aScript.Replace(Convert.ToChar(10), (char)32);
            aScript = aScript.Replace(Convert.ToChar(9), (char)32);
            return aScript;
        }

        /// <summary>
        /// Returns the list given to LoadScriptWords, or an empty list before it runs; the list
        /// object is shared with the caller, not copied.
        /// </summary>
        public List<string> GetBusinessLibraryNames()
        {
            return myBusinessLibraryNames;
        }
        #endregion

        /// <summary>
        /// Decides whether a parsed call fits a dictionary definition by argument presence, count
        /// and value type. For definitions without repeated parameters the counts must match
        /// exactly and each argument is checked against the definition parameter at the same
        /// position. For repeated-parameter definitions the count is not compared and only the
        /// Expression rule is applied, to as many arguments as the definition lists. Expression
        /// arguments must be quoted literals; other non-literal arguments must pass two value-type
        /// checks.
        /// </summary>
        private bool IsPossibleFunction(ScriptWord aScriptWordToInterpret, ScriptWord aPossibleFunction)
        {
            // Without repeated parameters, the call and the definition must either both have a
            // parameter list or both lack one.
            if ((aPossibleFunction.IsRepeatedParameters == false)
                && (((aScriptWordToInterpret.Parameters == null) && (aPossibleFunction.Parameters != null))
                || ((aPossibleFunction.Parameters == null) && (aScriptWordToInterpret.Parameters != null))))
            {
                return false;
            }

            // A call without a parameter list fits when the definition also lists none, whether or
            // not it takes repeated parameters.
            if ((aScriptWordToInterpret.Parameters == null)
                && ((aPossibleFunction.IsRepeatedParameters == false)
                || (aPossibleFunction.Parameters == null)))
            {
                return true;
            }

            // Since equal counts are enforced here, the limit tests below can only reject when the
            // definition's own count lies outside its limits; -1 means no limit.
            if ((aPossibleFunction.IsRepeatedParameters == false)
              && (aScriptWordToInterpret.Parameters.Count != aPossibleFunction.Parameters.Count))
            {
                return false;
            }

            if ((aPossibleFunction.IsRepeatedParameters == false)
              && (aPossibleFunction.MaxParameterNumber != -1)
              && (aScriptWordToInterpret.Parameters== null? 0: aScriptWordToInterpret.Parameters.Count) > aPossibleFunction.MaxParameterNumber)
            {
                return false;
            }

            if ((aPossibleFunction.IsRepeatedParameters == false)
              && (aPossibleFunction.MinParameterNumber != -1)
              && (aScriptWordToInterpret.Parameters == null ? 0 : aScriptWordToInterpret.Parameters.Count) < aPossibleFunction.MinParameterNumber)
            {
                return false;
            }

            // i pairs each definition parameter with the call argument at the same position.
            int i = 0;
            foreach (ObjectAttribute myPossibleFunctionParameterAttribute in aPossibleFunction.Parameters)
            {
                // A repeated-parameter call may hold fewer arguments than the definition lists.
                if (i >= aScriptWordToInterpret.Parameters.Count) break;
                ObjectAttribute myParameterObjectAttribute = aScriptWordToInterpret.Parameters[i];
                i += 1;

                // The Expression rule covers every checked argument of a repeated-parameter
                // definition whose repeated type is Expression, and each position whose definition
                // parameter is Expression.
                if ((aPossibleFunction.IsRepeatedParameters)
                    && (aPossibleFunction.RepeatedParameterValueType == ObjectAttributeValueType.Expression)
                    || ((aPossibleFunction.IsRepeatedParameters == false)
                    && (myPossibleFunctionParameterAttribute.ValueType == ObjectAttributeValueType.Expression)))
                {
                    // An Expression argument must trim to at least two characters and start and
                    // end with a quote; '"a"' passes, while 'a' or a lone quote fails.
                    if (myParameterObjectAttribute.GetStringValue(DataExpressionKind.EVALUATION,null,null).Trim().Length<2)
                    {
                        return false;
                    }
                    else if((myParameterObjectAttribute.GetStringValue(DataExpressionKind.EVALUATION, null, null).Trim().StartsWith("\"")) 
                        && (myParameterObjectAttribute.GetStringValue(DataExpressionKind.EVALUATION, null, null).Trim().EndsWith("\"")))
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }

                Object myParameterObjectAttributeValueObject;
                string myParameterObjectAttributeValue;

                // Only definitions without repeated parameters check non-literal, non-Expression
                // arguments; a Literal parameter accepts any argument.
                if ((aPossibleFunction.IsRepeatedParameters == false)
                    && (myPossibleFunctionParameterAttribute.ValueType != ObjectAttributeValueType.Literal))
                {
                    myParameterObjectAttributeValueObject = myParameterObjectAttribute.GetValue(DataExpressionKind.EVALUATION, null, null);
                    myParameterObjectAttributeValue = myParameterObjectAttributeValueObject.ToString();

                    // The argument's value must suit the definition parameter's type, and must
                    // also be valid for its own declared type.
                    if (!myPossibleFunctionParameterAttribute.CheckStringValueType(myParameterObjectAttributeValue))
                    {
                        return false;
                    }
                    if (!myParameterObjectAttribute.CheckStringValueType())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #region Public Methods       


        /// <summary>
        /// Interprets with evaluation switched on.
        /// </summary>
        public TaskLog Interpret(string aScript,out string aResultScript, Hashtable someInterpretationVariables)
        {
            return Interpret(aScript, out aResultScript, true, someInterpretationVariables);
        }

        /// <summary>
        /// Returns a new log with the errors found; aResultScript is filled even on failure, with
        /// the error placeholder where evaluation failed. With aIsDoEvaluate false each call is
        /// replaced by the success placeholder, so the result marks where calls were and the log
        /// holds parsing and lookup problems without any method being invoked.
        /// </summary>
        public TaskLog Interpret(string aScript, out string aResultScript, bool aIsDoEvaluate, Hashtable someInterpretationVariables)
        {
            TaskLog aTaskLog = new TaskLog(TaskLog.LogMode.NODETAIL);

            int i = 0;
            this.InterpretScriptWords(aScript, out aResultScript, ref i, 0, aIsDoEvaluate, aTaskLog, someInterpretationVariables);
            // A summary error quoting both the input and the rewritten script is added after the
            // detailed ones.
            if (aTaskLog.HasTaskErrorsOrExceptions())
            {
                aTaskLog.AddTaskError("Error occured while interpreting script.",
                    TaskResult.TaskResultCriticality.ERROR, "", "Interpret following script: '" + aScript + "'. Result of interpretation: '" + aResultScript + "'.", "SCRIPTINTERPRETATIONERROR");
            }
            return aTaskLog;
        }

        /// <summary>
        /// Splits a script into elements for display, each with its kind, text and position. Quoted
        /// literals become FACT, '%name' and '#name' heads become CODE, LITERALISEDSCRIPTDATA or
        /// RULE, single syntax characters become SYNTAXELEMENT, and any other text, whitespace
        /// included, is gathered into ERROR elements. An element of the same kind as the previous
        /// one is appended to that one's name instead of being added, so '%f("a")-&gt;%g()' yields
        /// CODE '%f', SYNTAXELEMENT '(', FACT '"a"', SYNTAXELEMENT ')-&gt;', CODE '%g' and
        /// SYNTAXELEMENT '()'.
        /// </summary>
        public List<ScriptElement> GetScriptElements(string aScript)
        {
            List<ScriptElement> myScriptElements = new List<ScriptElement>();
            ScriptElement myElement = null;
            int myIndex = 0;
            int myStartIndex = myIndex;
            while (myIndex < aScript.Length)
            {
                int myClosingIndex = -1;
                string myCurrentScriptElement = aScript.Substring(myIndex, 1);

                // Text gathered since the last element is flushed first, joined onto a preceding
                // ERROR element when there is one.
                if (myCurrentScriptElement == "\"")
                {
                    string myOtherScriptElement = "";

                    if (myStartIndex != myIndex)
                    {
                        myOtherScriptElement = aScript.Substring(myStartIndex, (myIndex - myStartIndex));
                        if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == ScriptElement.ScriptElementKind.ERROR))
                        {
                            myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myOtherScriptElement;
                        }
                        else
                        {
                            myScriptElements.Add(new ScriptElement(ScriptElement.ScriptElementKind.ERROR, myOtherScriptElement, myIndex, null));
                        }
                    }

                    myClosingIndex = StringParser.GetIndexOfNextString(aScript, "\"", myIndex + 1);
                    // An unterminated quote, as while typing, runs to the end of the script.
                    myOtherScriptElement = aScript.Substring(myIndex, Math.Min(myClosingIndex + 1, aScript.Length) - myIndex);

                    myElement = GetScriptElement(myOtherScriptElement, myIndex);
                    // Adjacent literals such as '"a""b"' merge into one FACT element.
                    if ((myScriptElements.Count > 0) && ((myScriptElements[myScriptElements.Count - 1].Kind == myElement.Kind)))
                    {
                        myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myOtherScriptElement;
                    }
                    else
                    {
                        myScriptElements.Add(myElement);
                    }
                    // Scanning resumes after the closing quote; for an unterminated quote the
                    // position is at or past the end and the loop stops.
                    myIndex = myClosingIndex + 1;
                    myStartIndex = myIndex;
                }
                else if (myCurrentScriptElement == "%")
                {
                    string myOtherScriptElement = "";

                    // The head runs from '%' to the next '(' inclusive, or to the end of the
                    // script when there is none, and GetScriptElement decides whether it is a
                    // valid call head.
                    myClosingIndex = StringParser.GetIndexOfNextString(aScript, "(", myIndex);
                    myOtherScriptElement = aScript.Substring(myIndex, Math.Min(myClosingIndex + 1, aScript.Length) - myIndex);

                    myElement = GetScriptElement(myOtherScriptElement, myIndex);
                    if (myElement.Kind == ScriptElement.ScriptElementKind.CODE)
                    {
                        if (myStartIndex != myIndex)
                        {
                            myOtherScriptElement = aScript.Substring(myStartIndex, (myIndex - myStartIndex));
                            if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == ScriptElement.ScriptElementKind.ERROR))
                            {
                                myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myOtherScriptElement;
                            }
                            else
                            {
                                myScriptElements.Add(new ScriptElement(ScriptElement.ScriptElementKind.ERROR, myOtherScriptElement, myIndex, null));
                            }
                        }

                        if ((myScriptElements.Count > 0) && ((myScriptElements[myScriptElements.Count - 1].Kind == myElement.Kind)))
                        {
                            myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myElement.Name;
                        }
                        else
                        {
                            myScriptElements.Add(myElement);
                        }
                        // The index stops on the '(' so that it is emitted as a syntax element on
                        // the next pass.
                        myIndex = myClosingIndex;
                        myStartIndex = myIndex;
                    }
                    else if (myElement.Kind == ScriptElement.ScriptElementKind.LITERALISEDSCRIPTDATA)
                    {
                        // A literalised call is taken with '()' appended and scanning skips those
                        // two characters, so '%LITERAL_CR()' becomes one element; the characters
                        // after '(' are not checked.
                        myElement.Name = myElement.Name + "()";
                        myClosingIndex += 2;

                        if (myStartIndex != myIndex)
                        {
                            myOtherScriptElement = aScript.Substring(myStartIndex, (myIndex - myStartIndex));
                            if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == ScriptElement.ScriptElementKind.ERROR))
                            {
                                myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myOtherScriptElement;
                            }
                            else
                            {
                                myScriptElements.Add(new ScriptElement(ScriptElement.ScriptElementKind.ERROR, myOtherScriptElement, myIndex, null));
                            }
                        }

                        if ((myScriptElements.Count > 0) && ((myScriptElements[myScriptElements.Count - 1].Kind == myElement.Kind)))
                        {
                            myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myElement.Name;
                        }
                        else
                        {
                            myScriptElements.Add(myElement);
                        }
                        myIndex = myClosingIndex;
                        myStartIndex = myIndex;
                    }
                    else
                    {
                        // An invalid head consumes only the '%', which stays in the pending text
                        // and ends up in an ERROR element.
                        myIndex = myIndex + 1;
                    }
                }
                else if (myCurrentScriptElement == "#")
                {
                    string myOtherScriptElement = "";

                    myClosingIndex = StringParser.GetIndexOfNextString(aScript, "(", myIndex);
                    myOtherScriptElement = aScript.Substring(myIndex, Math.Min(myClosingIndex + 1, aScript.Length) - myIndex);

                    myElement = GetScriptElement(myOtherScriptElement, myIndex);
                    // A '#' head is handled like a '%' head but can only be RULE.
                    if (myElement.Kind == ScriptElement.ScriptElementKind.RULE)
                    {
                        if (myStartIndex != myIndex)
                        {
                            myOtherScriptElement = aScript.Substring(myStartIndex, (myIndex - myStartIndex));
                            if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == ScriptElement.ScriptElementKind.ERROR))
                            {
                                myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myOtherScriptElement;
                            }
                            else
                            {
                                myScriptElements.Add(new ScriptElement(ScriptElement.ScriptElementKind.ERROR, myOtherScriptElement, myIndex, null));
                            }
                        }

                        if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == myElement.Kind))
                        {
                            myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myElement.Name;
                        }
                        else
                        {
                            myScriptElements.Add(myElement);
                        }
                        myIndex = myClosingIndex;
                        myStartIndex = myIndex;
                    }
                    else
                    {
                        myIndex = myIndex + 1;
                    }
                }
                else
                {
                    // A character that is not a syntax element stays in the pending text; a syntax
                    // element flushes that text and is then added or merged.
                    myElement = GetScriptElement(myCurrentScriptElement, myIndex);
                    if (myElement.Kind == ScriptElement.ScriptElementKind.SYNTAXELEMENT)
                    {
                        string myErrorScriptElement = "";
                        if (myStartIndex != myIndex)
                        {
                            myErrorScriptElement = aScript.Substring(myStartIndex, (myIndex - myStartIndex));
                            if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == ScriptElement.ScriptElementKind.ERROR))
                            {
                                myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myErrorScriptElement;
                            }
                            else
                            {
                                myScriptElements.Add(new ScriptElement(ScriptElement.ScriptElementKind.ERROR, myErrorScriptElement, myIndex, null));
                            }
                        }

                        myElement = GetScriptElement(myCurrentScriptElement, myIndex);
                        if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == myElement.Kind))
                        {
                            myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myElement.Name;
                        }
                        else
                        {
                            myScriptElements.Add(myElement);
                        }

                        // Syntax elements are single characters, so this advances by one.
                        myIndex += myElement.Name.Length;
                        myStartIndex = myIndex;
                    }
                    else
                    {
                        myIndex = myIndex + 1;
                    }
                }
            }
            // Text left after the last element becomes a final ERROR element.
            if (myStartIndex != myIndex)
            {
                string myErrorScriptElement = aScript.Substring(myStartIndex, (myIndex - myStartIndex));
                if ((myScriptElements.Count > 0) && (myScriptElements[myScriptElements.Count - 1].Kind == ScriptElement.ScriptElementKind.ERROR))
                {
                    myScriptElements[myScriptElements.Count - 1].Name = myScriptElements[myScriptElements.Count - 1].Name + myErrorScriptElement;
                }
                else
                {
                    myScriptElements.Add(new ScriptElement(ScriptElement.ScriptElementKind.ERROR, myErrorScriptElement, myIndex, null));
                }
            }
            return myScriptElements;
        }

        /// <summary>
        /// Flattens existing breaks and tabs, lays the script out again from depth zero and trims
        /// both ends.
        /// </summary>
        public string GetAlignedScript(string aScript)
        {
            return GetScriptAsTextAlignedString(AlignString(aScript), 0).Trim();
        }

        /// <summary>
        /// Replaces each line feed and tab with the literal calls that DeLiteralizeScript turns
        /// back, so the result holds neither; carriage returns are left in place.
        /// </summary>
        public string LiteralizeScript(string aScript)
        {
            aScript = aScript.Replace("\n", "%LITERAL_CR()");
            aScript = aScript.Replace("\t", "%LITERAL_TAB()");
            return aScript;
        }

        /// <summary>
        /// Reverses LiteralizeScript; literal call text already present before literalising is also
        /// turned into a line feed or tab, so such input does not round-trip.
        /// </summary>
        public string DeLiteralizeScript(string aScript)
        {
            aScript = aScript.Replace("%LITERAL_CR()", "\n");
            aScript = aScript.Replace("%LITERAL_TAB()", "\t");
            return aScript;
        }    

        /// <summary>
        /// Returns the trimmed text of the expression that ends at aIndex inclusive, by scanning
        /// back for the nearest space or '%', and on the first pass '#', while stepping over quoted
        /// text and parenthesised groups. A start found on the '%' of ')-&gt;%' is moved back
        /// before the arrow and the scan repeated, so a whole chain is taken. For 'x
        /// %a("1")-&gt;%b' with aIndex on the final 'b', the first pass stops at the '%' at 11, the
        /// second at the '%' at 2, and the block is '%a("1")-&gt;%b'.
        /// </summary>
        public string GetScriptBlock(string aScript, int aIndex)
        {
            int myStartFunctionPos;
            int myStartSymbolPos;
            int myStartKeywordPos;
            int myScriptBlockStartPos = aIndex;
            bool myCanFind = false;
            do
            {
                myStartFunctionPos = GetLastClosingForOpening(aScript, " ", myScriptBlockStartPos);
                myStartSymbolPos = GetLastClosingForOpening(aScript, "%", myScriptBlockStartPos);
                // '#' is only searched on the first pass; after a chain step only a space or '%'
                // can start the block.
                myStartKeywordPos = myScriptBlockStartPos == aIndex ? GetLastClosingForOpening(aScript, "#", myScriptBlockStartPos) : -1;
                // The nearest candidate wins; when none is found the block starts at 0.
                myScriptBlockStartPos = Math.Max(Math.Max(Math.Max(myStartFunctionPos, myStartSymbolPos), myStartKeywordPos), 0);
                // Checks whether the start sits on the '%' after ')->'; the step back puts the
                // next search on '>', so the ')' before it is skipped as a group.
                if ((myScriptBlockStartPos >= ")->%".Length) && (aScript.Substring(myScriptBlockStartPos - 3,")->%".Length) == ")->%"))
                {
                    myCanFind = false;
                    myScriptBlockStartPos -= 1;
                }
                else
                {
                    myCanFind = true;
                }
            }
            while (myCanFind != true);

            string myScriptBlock = aScript.Substring(myScriptBlockStartPos, (aIndex - myScriptBlockStartPos) + 1);

            
            return myScriptBlock.Trim();

            
        }

        #endregion


        /// <summary>
        /// Returns every word among the sub words of aParentScriptWord, or the top-level table when
        /// it is null, whose key name equals aFunctionMatchName ignoring case; an empty list when
        /// the name is null or there is nothing to search.
        /// </summary>
        private List<DynamicScriptWord> GetScriptWordsFromFunctionWithEqualName(DynamicScriptWord aParentScriptWord, string aFunctionMatchName)
        {
            List<DynamicScriptWord> outputList = new List<DynamicScriptWord>();
            if (aFunctionMatchName == null)
            {
                return outputList;
            }

            Dictionary<DynamicScriptWordKey, DynamicScriptWord> SubScriptWords = null;
            if (aParentScriptWord == null)
            {
                SubScriptWords = myScriptWords;
                
            }
            else if(aParentScriptWord.SubScriptWords != null)
            {
                SubScriptWords = aParentScriptWord.SubScriptWords;
            }
            else
            {
                return outputList;
            }
            if (SubScriptWords == null)
            {
                return outputList;
            }

            return SubScriptWords.Where(scriptword => scriptword.Key.Name != null && scriptword.Key.Name.ToUpper().Equals(aFunctionMatchName.ToUpper())).Select(scriptword => scriptword.Value).ToList();
        }

        /// <summary>
        /// Like GetScriptWordsFromFunctionWithEqualName but keeps key names that contain the given
        /// text ignoring case, so an empty match name returns every word in the searched table.
        /// </summary>
        private List<DynamicScriptWord> GetScriptWordsLikeName(DynamicScriptWord aParentScriptWord, string aScriptWordMatchName)
        {
            List<DynamicScriptWord> outputList = new List<DynamicScriptWord>();
            if (aScriptWordMatchName == null)
            {
                return outputList;
            }

            Dictionary<DynamicScriptWordKey, DynamicScriptWord> SubScriptWords = null;
            if (aParentScriptWord == null)
            {
                SubScriptWords = myScriptWords;

            }
            else if (aParentScriptWord.SubScriptWords != null)
            {
                SubScriptWords = aParentScriptWord.SubScriptWords;
            }
            else
            {
                return outputList;
            }
            if (SubScriptWords == null)
            {
                return outputList;
            }

            return SubScriptWords.Where(scriptword => scriptword.Key.Name != null && scriptword.Key.Name.ToUpper().Contains(aScriptWordMatchName.ToUpper())).Select(scriptword => scriptword.Value).ToList();
        }

        /// <summary>
        /// Follows the first sub word, in enumeration order, again and again until reaching a word
        /// with no sub words, and returns that word; a null argument gives null.
        /// </summary>
        private DynamicScriptWord GetLastSubSubFunction(DynamicScriptWord aDynamicScriptWord)
        {
            DynamicScriptWord myDynamicScriptWord = aDynamicScriptWord;

            while (myDynamicScriptWord != null)
            {
                if (!(myDynamicScriptWord.SubScriptWords.Count > 0))
                {
                    break;
                }

                KeyValuePair<DynamicScriptWordKey, DynamicScriptWord> myKeyValuePair = myDynamicScriptWord.SubScriptWords.First();

                myDynamicScriptWord = myKeyValuePair.Value;
            }

            return myDynamicScriptWord;
        }

        /// <summary>
        /// Lists dictionary words that can follow the text ending at aIndex. The block there is cut
        /// before its first '-&gt;%' and its head call parsed without evaluation; if that succeeds
        /// the candidates are the sub words of the definition reached through
        /// GetLastSubSubFunction, otherwise the top-level words. With aIsSuggest false all
        /// candidates are returned; with it true only those whose names contain the typed name,
        /// taken after '-&gt;' with '%' removed, or the whole block when there is no arrow.
        /// </summary>
        public List<DynamicScriptWord> GetScriptWords(string aScript, int aIndex, bool aIsSuggest, Hashtable someInterpretationVariables)
        {
            string myScriptBlock = GetScriptBlock(aScript, aIndex);

            string myBlockToCheck = myScriptBlock;

            if (myBlockToCheck.Contains("->%"))
            {
                myBlockToCheck = myBlockToCheck.Substring(0, myBlockToCheck.IndexOf("->%"));
            }

            // Errors from this trial parse go to a local log that is not returned.
            TaskLog myTestLog = new TaskLog(TaskLog.LogMode.NODETAIL);

            int myTestIndex = 0;
            // Arguments in the head are interpreted in non-evaluating mode, so no method is
            // invoked here.
            DynamicScriptWord myScriptWord = GetFirstScriptWordAndInterpret(null, null, ref myBlockToCheck, ref myTestIndex, 0, myTestLog, false, someInterpretationVariables);

            if (myScriptWord != null)
            {
                DynamicScriptWord myLastSubSubScriptWord = GetLastSubSubFunction(myScriptWord);

                if (!aIsSuggest)
                {
                    return myLastSubSubScriptWord.DictionaryScriptWord.SubScriptWords.Select(subscriptword => subscriptword.Value).ToList();
                }

                string myFunctionMatchName = "";
                if (myScriptBlock.Contains("->"))
                {
                    // For the block '%a("1")->%b' the typed name is 'b'.
                    myFunctionMatchName = myScriptBlock.Substring(myScriptBlock.IndexOf("->") + 2, myScriptBlock.Length - myScriptBlock.IndexOf("->") - 2).Replace("%", "");
                }
                else
                {
                    myFunctionMatchName = myScriptBlock;
                }
                return GetScriptWordsLikeName(myLastSubSubScriptWord.DictionaryScriptWord, myFunctionMatchName);
            }
            if (!aIsSuggest)
            {
                return myScriptWords.Select(scriptword => scriptword.Value).ToList();
            }
            // Without a parsed head the block text itself is matched, marker included, so '%ad'
            // matches top-level names containing '%AD' in any case.
            return GetScriptWordsLikeName(null, myScriptBlock);
        }     
    }
}
