using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using cor_runtime_syrenix.business.dictionaries;
using pbl_bizLibBpm_blb.classes.runtime;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.data.repository;
using raldelio.system.script;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.pbl_bizLibBpm_blb
{
    public class BusinessTaskTests
    {
        private static BusinessTaskExecutor Executor()
        {
            RuntimeCentralBusinessDictionary catalogue = RuntimeCentralBusinessDictionary.Load(AppContext.BaseDirectory + "cor_runtime_syrenix/CentralBusinessDictionary.xml", new TaskLog());
            RuntimeDynamicBusinessDictionary dictionary = new RuntimeDynamicBusinessDictionary(catalogue);
            dictionary.FullLoad((List<string>)null, null);
            DataContext context = new DataContext(catalogue);
            return new BusinessTaskExecutor(new ScriptInterpreter(dictionary, context), null, dictionary, context);
        }

        [Fact]
        public void TaskRunByItsNameGetsFileAndValueInputsAndGivesBackItsOutputs()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "content");
            List<ObjectAttribute> inputs = new List<ObjectAttribute>()
            {
                new ObjectAttribute("InputFile", new RepositoryFile(path), ObjectAttributeValueType.Object),
                new ObjectAttribute("Label", "copy", ObjectAttributeValueType.String)
            };
            List<ObjectAttribute> outputs = new List<ObjectAttribute>();

            TaskLog log = Executor().Execute("tst$copy", inputs, outputs);

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal("copy:content", outputs.Single(o => o.Name == "Result").GetStringValue(DataExpressionKind.String, null, null));
        }

        [Fact]
        public void UnknownTaskNameIsReported()
        {
            TaskLog log = Executor().Execute("tst$nothing", new List<ObjectAttribute>(), new List<ObjectAttribute>());

            Assert.Equal("BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND", log.TaskErrors.Single().ResultCode);
        }
    }
}
