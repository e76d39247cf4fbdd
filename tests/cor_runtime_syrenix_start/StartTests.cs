using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using cor_runtime_syrenix;
using pbl_bizLibBpm_blb.classes.workflows.definition;
using pbl_bizLibEcm_blb.informationKinds.templates;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.cor_runtime_syrenix_start
{
    public class StartTests
    {
        // The README's examples in a folder of their own, their relative paths made absolute.
        private static string Examples()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "examples")))
            {
                string text = File.ReadAllText(file);
                text = Regex.Replace(text, "(&lt;path&gt;|<filePath>|<add.value>(?!%))([^&<]+)(&lt;|<)", m => m.Groups[1].Value + Path.Combine(folder, m.Groups[2].Value) + m.Groups[3].Value);
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)), text);
            }
            return folder;
        }

        private static TaskLog Run(string aFolder, string aTask, string aInputs, params string[] someWorkflowArguments)
        {
            return Program.Run(Program.Arguments(new[] { "-c", Path.Combine(aFolder, "catalogue.xml"), "-t", aTask, "-i", Path.Combine(aFolder, aInputs) }.Concat(someWorkflowArguments).ToArray()));
        }

        [Fact]
        public void CheckReportsTheWrongAndMissingValues()
        {
            string folder = Examples();

            TaskLog log = Run(folder, "Ecm_CheckTableFile", "check-inputs.xml");

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal(new[] { "\"E\"\t\"220\"\t\"2\"\t\"2\"\t\"\"", "\"E\"\t\"201\"\t\"3\"\t\"2\"\t\"\"" }, File.ReadAllLines(Path.Combine(folder, "report.txt")).Skip(1));
        }

        [Fact]
        public void CheckReportsAMissingRequiredColumnAndAnUnknownOne()
        {
            string folder = Examples();
            File.WriteAllText(Path.Combine(folder, "orders.csv"), "Customer;Extra\nAda;1\n");

            Run(folder, "Ecm_CheckTableFile", "check-inputs.xml");

            string[] report = File.ReadAllLines(Path.Combine(folder, "report.txt"));
            Assert.Contains("\"E\"\t\"101\"\t\"\"\t\"2\"\t\"\"", report);
            Assert.Contains("\"E\"\t\"102\"\t\"\"\t\"Extra\"\t\"\"", report);
        }

        [Fact]
        public void TransformWritesTheDestinationTable()
        {
            string folder = Examples();

            TaskLog log = Run(folder, "Ecm_TransformTableFileToTableFile", "transform-inputs.xml");

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal(new[] { "\"Customer\";\"Amount\"", "\"Ada\";\"12.5\"", "\"Bob\";\"x\"", "\"Eve\";\"\"" }, File.ReadAllLines(Path.Combine(folder, "orders_out.csv")));
            Assert.False(new OperationRule_DataMapping_TextTable().Repair(null).HasTaskErrorsOrExceptions());
        }

        [Fact]
        public void CopyCopiesTheFilesUnderTheirPatternAndReports()
        {
            string folder = Examples();

            TaskLog log = Run(folder, "Ecm_CopyFile", "copy-inputs.xml");

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal(File.ReadAllText(Path.Combine(folder, "orders.csv")), File.ReadAllText(Path.Combine(folder, "copies", "orders_copy.csv")));
            Assert.Contains("successfully copied", File.ReadAllText(Path.Combine(folder, "copy-report.xml")));
        }

        // Posts the table files to the FTP server of .ci/ftp (its BACKEND_TEST_FTP_* settings), then gets them back.
        [Fact]
        public void CopyPostsToAnFtpServerAndGetsBack()
        {
            string folder = Examples();
            string Setting(string aName, string aDefault) => $"&lt;{aName}&gt;{Environment.GetEnvironmentVariable("BACKEND_TEST_FTP_" + aName.ToUpper()) ?? aDefault}&lt;/{aName}&gt;";
            string remote = $"&lt;path&gt;/{Path.GetFileName(folder)}&lt;/path&gt;&lt;connectionKind&gt;Ftp&lt;/connectionKind&gt;&lt;connectionConfiguration xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"ConnectionConfiguration_Ftp\"&gt;"
                + Setting("host", "127.0.0.1") + Setting("port", "2121") + Setting("login", "backend") + Setting("password", "backend") + "&lt;/connectionConfiguration&gt;";
            string inputs = File.ReadAllText(Path.Combine(folder, "copy-inputs.xml"));
            string source = $"&lt;path&gt;{Path.Combine(folder, ".")}&lt;/path&gt;", copies = $"&lt;path&gt;{Path.Combine(folder, "copies")}&lt;/path&gt;";
            File.WriteAllText(Path.Combine(folder, "post-inputs.xml"), inputs.Replace(copies, remote));
            File.WriteAllText(Path.Combine(folder, "get-inputs.xml"), inputs.Replace(source, remote).Replace(copies, copies.Replace("copies", "back")));

            Assert.False(Run(folder, "Ecm_CopyFile", "post-inputs.xml").HasTaskErrorsOrExceptions());
            Assert.False(Run(folder, "Ecm_CopyFile", "get-inputs.xml").HasTaskErrorsOrExceptions());
            Assert.Equal(File.ReadAllText(Path.Combine(folder, "orders.csv")), File.ReadAllText(Path.Combine(folder, "back", "orders_copy_copy.csv")));
        }

        [Fact]
        public void CrossReferenceSortsTheRowsAndReportsAMissingColumn()
        {
            string folder = Examples();

            TaskLog log = Run(folder, "Ecm_CrossReferenceTableFileToTableFile", "crossref-inputs.xml");

            Assert.False(log.HasTaskErrorsOrExceptions());
            string[] export = File.ReadAllLines(Path.Combine(folder, "crossref.txt"));
            Assert.Equal(new[] { "Ada\tADA LOVELACE\tLondon", "Bob\tBob Martin\tParis", "Eve" }, export.Skip(5));

            // A report named without folder goes to the current folder
            string bare = Path.GetFileName(folder) + ".xml";
            File.WriteAllText(Path.Combine(folder, "bare-inputs.xml"), File.ReadAllText(Path.Combine(folder, "crossref-inputs.xml")).Replace(Path.Combine(folder, "./crossref.xml"), bare));
            Run(folder, "Ecm_CrossReferenceTableFileToTableFile", "bare-inputs.xml");
            Assert.Contains("ADA LOVELACE", File.ReadAllText(bare));
            File.Delete(bare);
            File.Delete(Path.ChangeExtension(bare, ".txt"));

            File.WriteAllText(Path.Combine(folder, "crossref-rule.xml"), File.ReadAllText(Path.Combine(folder, "crossref-rule.xml")).Replace("columnName=\"Name\" />\n      <algorithmLevel>", "columnName=\"Surname\" />\n      <algorithmLevel>"));
            Assert.Equal("CROSSREFERENCE_COLUMNNOTFOUND", Run(folder, "Ecm_CrossReferenceTableFileToTableFile", "crossref-inputs.xml").GetTaskResults(new[] { TaskResult.TaskResultKind.Error }, true).Single().ResultCode);
        }

        [Fact]
        public void ForkAndJoinDesignRunsEveryBranchAndTheJoinOnceAfterBoth()
        {
            string folder = Examples();
            string inputs = string.Concat(new[] { "SourceFile:Object", "DestinationFile:Object", "OutputReportFile:Object", "TemporaryFolderPath:Text" }.Select(i => i.Split(':')).Select(i => $"<input name=\"{i[0]}\"><valueType>{i[1]}</valueType><informationCarrierKind>RepositoryFile</informationCarrierKind><isGlobal>true</isGlobal></input>"));
            string Activity(string aName, string aKind, params string[] someSuccessors) => $"<Activity kind=\"DesignActivity\"><activity name=\"{aName}\"><kind>{aKind}</kind><businessTaskId>Ecm_CopyFile</businessTaskId><inputs>{inputs}</inputs></activity><activityKind>{aKind}</activityKind><successorActivityNames>{string.Concat(someSuccessors.Select(n => $"<successorActivityName>{n}</successorActivityName>"))}</successorActivityNames></Activity>";
            File.WriteAllText(Path.Combine(folder, "fork.wkd"), "<designWorkflow xmlns=\"http://www.w3.org/2001/dkm.xsd\"><Activities>" + Activity("Begin", "Begin", "CopyA", "CopyB") + Activity("CopyA", "BusinessTask", "CopyC") + Activity("CopyB", "BusinessTask", "CopyC") + Activity("CopyC", "BusinessTask", "End") + Activity("End", "End") + "</Activities></designWorkflow>");

            // The start compiles apart: a compilation that overflows its stack fails this test alone
            Process start = Process.Start("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "cor_runtime_syrenix_start.dll"), "-c", Path.Combine(folder, "catalogue.xml"), "-d", Path.Combine(folder, "fork.wkd"), "-i", Path.Combine(folder, "copy-inputs.xml") });
            start.WaitForExit();
            Assert.Equal(0, start.ExitCode);
            TaskLog log = Run(folder, null, "copy-inputs.xml", "-w", Path.Combine(folder, "fork.wkf"));

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal(new[] { "A_Begin", "A_CopyA", "A_CopyB", "A_CopyC A_End" }, log.ChildTaskLogs.Skip(1).Select(b => string.Join(" ", b.ChildTaskLogs.Select(a => a.Task.Name))));
        }

        [Fact]
        public void DesignWorkflowRunsItsWhileBlockAgainWhileTrue()
        {
            string folder = Examples(), output = Path.Combine(folder, "orders_out.csv");
            File.WriteAllText(Path.Combine(folder, "workflow.wkd"), Regex.Replace(File.ReadAllText(Path.Combine(folder, "workflow.wkd")), "ind>If<", "ind>While<"));

            // The block repeats without end: the start is stopped once it writes a second pass, or when it exits
            using Process start = Process.Start("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "cor_runtime_syrenix_start.dll"), "-c", Path.Combine(folder, "catalogue.xml"), "-d", Path.Combine(folder, "workflow.wkd"), "-i", Path.Combine(folder, "workflow-inputs.xml") });
            for (int wait = 0; wait < 120 && !start.WaitForExit(500) && !(File.Exists(output) && File.ReadAllLines(output).Length > 4); wait++) { }
            bool running = !start.HasExited;
            start.Kill(true);

            Assert.True(running);
            Assert.True(File.ReadAllLines(output).Length > 4);
        }

        [Theory]
        [InlineData("%TRUE()", true)]
        [InlineData("%FALSE()", false)]
        public void DesignWorkflowIsCompiledAndRunsTheIfBranchOnlyWhenTrue(string aCondition, bool aIsTransformed)
        {
            string folder = Examples();
            File.WriteAllText(Path.Combine(folder, "workflow-inputs.xml"), File.ReadAllText(Path.Combine(folder, "workflow-inputs.xml")).Replace("%TRUE()", aCondition));

            TaskLog log = Run(folder, null, "workflow-inputs.xml", "-d", Path.Combine(folder, "workflow.wkd"));

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal(new[] { "Begin", "Check", "If", "Transform", "End" }, Workflow.Load(Path.Combine(folder, "workflow.wkf"), true, new TaskLog()).SequenceBranch.Activities.Select(a => a.Name));
            Assert.True(File.Exists(Path.Combine(folder, "report.txt")));
            Assert.Equal(aIsTransformed, File.Exists(Path.Combine(folder, "orders_out.csv")));
        }
    }
}
