using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using cor_runtime_syrenix;
using cor_runtime_syrenix.application;
using pbl_bizLibBpm_blb.classes.workflows.definition;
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
                text = Regex.Replace(text, "(&lt;path&gt;|<filePath>|<add.value>)([^&<]+)(&lt;|<)", m => m.Groups[1].Value + Path.Combine(folder, m.Groups[2].Value) + m.Groups[3].Value);
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)), text);
            }
            return folder;
        }

        private static TaskLog Run(string aFolder, string aTask, string aInputs, params string[] someWorkflowArguments)
        {
            ApplicationArgumentHandler arguments = new ApplicationArgumentHandler();
            arguments.AddDictionaryEntry("catalogue", true, "-c");
            arguments.AddDictionaryEntry("task", true, "-t");
            arguments.AddDictionaryEntry("inputs", true, "-i");
            arguments.AddDictionaryEntry("design", true, "-d");
            arguments.AddDictionaryEntry("workflow", true, "-w");
            arguments.BuildValueEntries(new[] { "-c", Path.Combine(aFolder, "catalogue.xml"), "-t", aTask, "-i", Path.Combine(aFolder, aInputs) }.Concat(someWorkflowArguments).ToArray());
            return Program.Run(arguments);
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
            Assert.Equal(new[] { "Customer;Amount", "Ada;12.5", "Bob;x", "Eve;" }, File.ReadAllLines(Path.Combine(folder, "orders_out.csv")));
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

        [Fact]
        public void CrossReferenceSortsTheRowsAndReportsAMissingColumn()
        {
            string folder = Examples();

            TaskLog log = Run(folder, "Ecm_CrossReferenceTableFileToTableFile", "crossref-inputs.xml");

            Assert.False(log.HasTaskErrorsOrExceptions());
            string[] export = File.ReadAllLines(Path.Combine(folder, "crossref.txt"));
            Assert.Equal(new[] { "Ada\tADA LOVELACE\tLondon", "Bob\tBob Martin\tParis", "Eve" }, export.Skip(5));

            File.WriteAllText(Path.Combine(folder, "crossref-rule.xml"), File.ReadAllText(Path.Combine(folder, "crossref-rule.xml")).Replace("columnName=\"Name\" />\n      <algorithmLevel>", "columnName=\"Surname\" />\n      <algorithmLevel>"));
            Assert.Equal("CROSSREFERENCE_COLUMNNOTFOUND", Run(folder, "Ecm_CrossReferenceTableFileToTableFile", "crossref-inputs.xml").GetTaskResults(new[] { TaskResult.TaskResultKind.Error }, true).Single().ResultCode);
        }

        [Theory]
        [InlineData("%TRUE()", true)]
        [InlineData("%FALSE()", false)]
        public void DesignWorkflowIsCompiledAndRunsTheIfBranchOnlyWhenTrue(string aCondition, bool aIsTransformed)
        {
            string folder = Examples();
            File.WriteAllText(Path.Combine(folder, "workflow-inputs.xml"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "examples", "workflow-inputs.xml")).Replace("%TRUE()", aCondition));

            TaskLog log = Run(folder, null, "workflow-inputs.xml", "-d", Path.Combine(folder, "workflow.wkd"));

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal(new[] { "Begin", "Check", "If", "Transform", "End" }, Workflow.Load(Path.Combine(folder, "workflow.wkf"), true, new TaskLog()).SequenceBranch.Activities.Select(a => a.Name));
            Assert.True(File.Exists(Path.Combine(folder, "report.txt")));
            Assert.Equal(aIsTransformed, File.Exists(Path.Combine(folder, "orders_out.csv")));
        }
    }
}
