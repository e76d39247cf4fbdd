using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using cor_runtime_syrenix.business.users;
using pbl_bizLibMessages_blb.classes;
using pbl_bizLibMessages_blb.classes.settings;
using raldelio.data.global;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.pbl_bizLibMessages_blb
{
    public class MessageSettingsTests
    {
        private static string WriteSettings(string aReplace = null, string aWith = null)
        {
            BasicMessage alert = new BasicMessage { Priority = BasicMessagePriority.High, Subject = new GlobalObjectAttribute("Alert"), Body = new GlobalObjectAttribute("en", "Disk full") };
            alert.Recipients.Add(new UserContact { Name = "Ops", EmailAddress = "ops@localhost" });
            BasicMessageSettings settings = new BasicMessageSettings { Id = "main", Cases = new List<BasicMessageSettingsCase> {
                new BasicMessageSettingsCase { Id = "Welcome", DefaultLanguage = "en", BusinessLibraryNames = new List<string> { "tst_bizLibTest_blb" } },
                new BasicMessageSettingsCase { Id = "DiskAlert", DefaultLanguage = "en", Message = alert } } };
            string path = Path.GetTempFileName();
            using (StreamWriter writer = new StreamWriter(path)) { new XmlSerializer(typeof(BasicMessageSettings)).Serialize(writer, settings); }
            if (aReplace != null) { File.WriteAllText(path, File.ReadAllText(path).Replace(aReplace, aWith)); }
            return path;
        }

        [Fact]
        public void SettingsWithTwoCasesLoadAndACaseIsFoundWhateverItsCase()
        {
            TaskLog log = new TaskLog();
            BasicMessageSettings settings = BasicMessageSettings.Load(WriteSettings(), log);

            Assert.False(log.HasTaskErrorsOrExceptionsOrWarnings());
            Assert.Equal(2, settings.Cases.Count);
            BasicMessage message = settings.GetCaseWithId("DISKALERT").Message;
            Assert.Equal(BasicMessagePriority.High, message.Priority);
            Assert.Equal("Disk full", message.Body.GetLabel("EN"));
            Assert.Equal("ops@localhost", message.Recipients[0].EmailAddress);
            Assert.Equal("tst_bizLibTest_blb", settings.GetCaseWithId("welcome").BusinessLibraryNames[0]);
        }

        [Fact]
        public void OnlyTheFileItselfDecidesWhetherItLoads()
        {
            TaskLog log = new TaskLog();
            Assert.Null(BasicMessageSettings.Load(WriteSettings("<priority>High</priority>", "<priority>Urgent</priority>"), log).Cases);
            Assert.Null(BasicMessageSettings.Load(WriteSettings("<recipients>", "<recipients><sender/>"), log).Cases);
            Assert.Null(BasicMessageSettings.Load(WriteSettings("<case id=\"Welcome\"", "<case"), log).Cases);
            Assert.Equal(3, log.TaskExceptions.Count);

            // An earlier warning in the caller's log does not stop a valid file.
            TaskLog earlier = new TaskLog();
            earlier.AddTaskWarning("earlier", TaskResult.TaskResultCriticality.Warning, "");
            Assert.Equal(2, BasicMessageSettings.Load(WriteSettings(), earlier).Cases.Count);
        }
    }
}
