using System.Collections;
using raldelio.data.context;
using raldelio.system.script;

namespace tst_bizLibTest_blb.script
{
    /// <summary>
    /// The methods behind the script words of the test library.
    /// </summary>
    public static class ScriptDefinition_tstlib
    {
        private static int myCount;

        public static object Echo(DataContext aDataContext, Hashtable someVariables, DynamicScriptWord aScriptWord)
        {
            return "echo";
        }

        public static object Count(DataContext aDataContext, Hashtable someVariables, DynamicScriptWord aScriptWord)
        {
            return ++myCount;
        }

        public static object Concat(DataContext aDataContext, Hashtable someVariables, DynamicScriptWord aScriptWord, string[] someValues)
        {
            return string.Join("", someValues);
        }

        public static object Prop(DataContext aDataContext, Hashtable someVariables, DynamicScriptWord aScriptWord)
        {
            return aScriptWord.ParentScriptWord.VariableValue + ".prop";
        }
    }
}
