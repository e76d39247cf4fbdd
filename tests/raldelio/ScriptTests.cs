using System;
using System.Collections.Generic;
using System.Linq;
using cor_runtime_syrenix.business.dictionaries;
using cor_runtime_syrenix.business.libraries;
using raldelio.business.dictionaries;
using raldelio.business.libraries;
using raldelio.data;
using raldelio.data.context;
using raldelio.system.script;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.raldelio
{
    public class ScriptTests
    {
        private static RuntimeDynamicBusinessLibrary LoadLibrary(string aName)
        {
            RuntimeDynamicBusinessLibrary library = new RuntimeDynamicBusinessLibrary(new BusinessLibrary() { Name = aName, Assembly = "tst_bizLibTest_blb" });
            library.Load(null, new List<DataSourceKind>() { DataSourceKind.General });
            return library;
        }

        private static ScriptInterpreter Interpreter()
        {
            RuntimeDynamicBusinessDictionary dictionary = new RuntimeDynamicBusinessDictionary(null);
            dictionary.Load("TstLib", LoadLibrary("TstLib"));
            ScriptInterpreter interpreter = new ScriptInterpreter(dictionary, new DataContext());
            interpreter.LoadScriptWords(null);
            return interpreter;
        }

        [Fact]
        public void ScriptWordsAreEvaluatedByTheLibraryMethods()
        {
            string result;
            TaskLog log = Interpreter().Interpret("a %Concat(\"x\",%Echo()) %Obj(\"k\")->%Prop()", out result, null);

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal("a \"x\"echo \"k\".prop", result);
        }

        [Fact]
        public void EachCallIsEvaluatedAndQuotedMarkersAreText()
        {
            string result;
            TaskLog log = Interpreter().Interpret("%Count() %Count() %Concat(\"50%\",\"#1\")", out result, null);

            Assert.False(log.HasTaskErrorsOrExceptions());
            string[] counts = result.Split(' ');
            Assert.Equal(int.Parse(counts[0]) + 1, int.Parse(counts[1]));
            Assert.Equal("\"50%\"\"#1\"", counts[2]);
        }

        [Fact]
        public void ElementsOfAScriptBeingTypedAreGiven()
        {
            ScriptInterpreter interpreter = Interpreter();

            Assert.Equal(new[] { "%Concat", "(", "\"ab" }, interpreter.GetScriptElements("%Concat(\"ab").Select(e => e.Name));
            Assert.Equal("50 %", string.Concat(interpreter.GetScriptElements("50 %").Select(e => e.Name)));
            Assert.Equal("#If", interpreter.GetScriptElements("#If").Single().Name);
        }

        [Fact]
        public void SuggestionsWithoutFilterGiveTheSubWordsOfTheChain()
        {
            List<DynamicScriptWord> words = Interpreter().GetScriptWords("%Obj(\"k\")->%", 11, false, null);

            Assert.Equal("%Prop", words.Single().Name);
        }

        [Fact]
        public void ScriptTreeKeepsSameNamedWordsAndRebuilds()
        {
            RuntimeDynamicBusinessLibrary library = LoadLibrary("TstLib");
            ScriptDictionary words = new ScriptDictionary();
            words.ScriptWords.Add(new ScriptWord() { Name = "%Same", MethodName = "A", IsDynamic = true });
            words.ScriptWords.Add(new ScriptWord() { Name = "%Same", MethodName = "B", IsDynamic = true });

            library.ReBuildScriptTree(words);
            library.ReBuildScriptTree(words);

            Assert.Equal(2, library.GetScriptWords().Count);
        }

        [Fact]
        public void TwoLibrariesMayDefineTheSameWord()
        {
            RuntimeDynamicBusinessDictionary dictionary = new RuntimeDynamicBusinessDictionary(null);
            dictionary.Load("TstLib", LoadLibrary("TstLib"));
            dictionary.Load("Other", LoadLibrary("Other"));

            Assert.Equal(2, dictionary.GetScriptWords(null, false).Count(o => o.Value.Name == "%Echo"));
        }

        [Fact]
        public void AddedLibraryLoadsItsAssemblyAndResolvesQualifiedClassNames()
        {
            RuntimeDynamicBusinessDictionary dictionary = new RuntimeDynamicBusinessDictionary(null);
            DynamicBusinessLibrary library = new RuntimeDynamicBusinessLibrary(new BusinessLibrary() { Name = "TstLib", Assembly = "tst_bizLibTest_blb" });
            dictionary.AddLibrary(library);

            Assert.IsType<tst_bizLibTest_blb.tasks.Tst_Echo>(library.CreateBusinessObjectInstance("tst_bizLibTest_blb.tasks.Tst_Echo, tst_bizLibTest_blb", BusinessLibrary.BusinessObjectKind.TASK));
        }

        [Fact]
        public void ExpressionTypeFollowsWhatIsSet()
        {
            Assert.Equal(DataExpressionType.Literal, new DataExpression("a").GetExpressionType());
            Assert.Equal(DataExpressionType.Both, new DataExpression("a", "b").GetExpressionType());
            Assert.Equal(DataExpressionType.None, new DataExpression(null, null).GetExpressionType());
        }
    }
}
