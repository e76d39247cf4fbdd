using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using cor_runtime_syrenix.application;
using cor_runtime_syrenix.application.data;
using cor_runtime_syrenix.application.security;
using cor_runtime_syrenix.business.dictionaries;
using cor_runtime_syrenix.business.libraries;
using raldelio.business.libraries;
using raldelio.business.tasks;
using raldelio.data;
using raldelio.data.objects;
using raldelio.system.tasks;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.cor_runtime_syrenix
{
    public class RuntimeTests
    {
        [Fact]
        public void ArgumentsAreReadThroughTheirAliases()
        {
            ApplicationArgumentHandler handler = new ApplicationArgumentHandler();
            handler.AddDictionaryEntry("instance", true, "-i", "/instance");
            handler.AddDictionaryEntry("silent", false, "-s");
            handler.AddDictionaryEntry("file", true, "-f");

            handler.BuildValueEntries(new[] { "/INSTANCE", "main", "loose", "-s", "-f" });

            Assert.Equal("main", handler.GetValue("Instance"));
            Assert.True(handler.HasArgument("silent"));
            Assert.True(handler.HasArgument("file"));
            Assert.Null(handler.GetValue("file"));
            Assert.False(handler.HasArgument("loose"));
        }

        [Fact]
        public void DictionaryLoadsCatalogueLibraryAndCreatesItsObjects()
        {
            TaskLog log = new TaskLog();
            RuntimeCentralBusinessDictionary catalogue = RuntimeCentralBusinessDictionary.Load(AppContext.BaseDirectory + "cor_runtime_syrenix/CentralBusinessDictionary.xml", log);
            RuntimeDynamicBusinessDictionary dictionary = new RuntimeDynamicBusinessDictionary(catalogue);

            dictionary.FullLoad((List<string>)null, null);

            Assert.False(log.HasTaskExceptions());
            BusinessTask task = Assert.IsType<tst_bizLibTest_blb.tasks.Tst_Echo>(dictionary.CreateBusinessObjectInstance(BusinessLibrary.BusinessObjectKind.BusinessTask, "tst$echo"));
            Assert.Equal(("Echo", "TstLib"), (task.Name, task.BusinessLibraryName));
            Assert.IsType<tst_bizLibTest_blb.informationKinds.templates.Tst_Note>(dictionary.CreateBusinessObjectInstance(BusinessLibrary.BusinessObjectKind.InformationKind, "TstLib$Note"));
            Assert.NotNull(dictionary.GetScriptWordWithUniqueName("tstlib$echo"));
        }

        [Fact]
        public void LibraryAddedUnderMixedCaseNameIsFound()
        {
            BusinessLibrary definition = new BusinessLibrary() { Name = "TstLib", Assembly = "tst_bizLibTest_blb" };
            RuntimeDynamicBusinessLibrary library = new RuntimeDynamicBusinessLibrary(definition);
            library.Load(new List<BusinessLibrary.BusinessObjectKind>() { BusinessLibrary.BusinessObjectKind.TASK }, new List<DataSourceKind>() { DataSourceKind.General });
            RuntimeDynamicBusinessDictionary dictionary = new RuntimeDynamicBusinessDictionary(null);

            dictionary.Load("TstLib", library);

            Assert.NotNull(dictionary.GetBusinessTaskWithUniqueName("TST$ECHO"));
            Assert.Empty(library.GetInformationKinds());
        }

        [Fact]
        public void DictionaryGivesTheLoadErrorOfACatalogueLibrary()
        {
            RuntimeCentralBusinessDictionary catalogue = new RuntimeCentralBusinessDictionary();
            catalogue.BusinessLibraries.Add(new BusinessLibrary() { Name = "None", Assembly = "no_such_assembly" });

            Assert.True(new RuntimeDynamicBusinessDictionary(catalogue).FullLoad((List<string>)null, null).HasTaskErrors());
        }

        [Fact]
        public void SettingsCopyTheInstanceRowIntoTheManager()
        {
            ObjectDetail options = new ObjectDetail();
            options.AddAttribute("Theme", "dark", ObjectAttributeValueType.String);
            PlatformLocalDataset dataset = new PlatformLocalDataset();
            PlatformLocalDataset.APPLICATIONINSTANCERow row = (PlatformLocalDataset.APPLICATIONINSTANCERow)dataset.APPLICATIONINSTANCE.Rows.Add(7L, "node-a", TimeSpan.FromMinutes(5), "production", "running", "bogus", options.ToXml());
            ApplicationManager manager = new ApplicationManager(null, null);

            LocalApplicationSettings settings = new LocalApplicationSettings(manager, row);

            Assert.Equal(("7", "node-a", ApplicationManager.ApplicationExecutionLevel.Production), (manager.Id, manager.ApplicationInstanceName, manager.ExecutionLevel));
            Assert.Equal(Task.TaskExecutionState.RUNNING, settings.ExecutionState);
            Assert.Equal(Task.TaskExecutionStatus.Unknown, settings.ExecutionStatus);
            Assert.Equal("dark", settings.OptionDetail.GetAttributeStringValue("theme"));
        }

        [Fact]
        public void LowerCaseRightsCompareAsUpperCase()
        {
            BasicRight read = new BasicRight("r");
            BasicRight write = new BasicRight("w");

            Assert.True(read.IsEqualsTo("R"));
            Assert.True(write.IsGreaterThan(read));
            Assert.True(read.IsLessThan("w"));
            Assert.Same(write, read.Max(write));
            Assert.Same(read, write.Min(read));

            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, write);
            stream.Position = 0;
            Assert.True(((BasicRight)new BinaryFormatter().Deserialize(stream)).IsEqualsTo(write));
        }
    }
}
