using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using raldelio.system.tasks;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.raldelio
{
    public class TrackingTests
    {
        [Fact]
        public void TaskLogRecordsResultsAndComesBackFromXml()
        {
            TaskLog log = new TaskLog();
            log.Declare_ExecutionStart();
            log.AddTaskError("Broken", TaskResult.TaskResultCriticality.Error, "", "Something broke", "E1");
            log.AddTaskWarning("Odd", TaskResult.TaskResultCriticality.Warning, "", "Something is odd");
            log.Declare_ExecutionCompletion();

            TaskLog loaded = TaskLog.LoadFromXmlString(log.ToXml(), false, null);

            Assert.Equal("E1", loaded.TaskErrors.Single().ResultCode);
            Assert.Equal("Something is odd", loaded.TaskWarnings.Single().Description.GetLabel());
            Assert.Equal(Task.TaskExecutionStatus.SUCCESS_COMPLETED, loaded.ExecutionStatus);
        }

        [Fact]
        public void SnapAndXmlDynamicLogWritesTheNewNameAndSavesEachChangeInItsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            TaskLog log = new TaskLog(folder, "log_*.xml", TaskLog.LogMode.SnapAndXmlDynamic);

            log.Task_SetGeneralProperties("NewName", "Title", "Description");
            log.SetExecutionProgressIndex(7);

            Assert.Contains("\"NewName\"", File.ReadAllText(Path.Combine(folder, "log_" + log.Id + ".txt")));
            XDocument saved = XDocument.Load(Path.Combine(folder, "log_" + log.Id + ".xml"));
            Assert.Equal("7", saved.Root.Element(XName.Get("execution.progressIndex", "http://www.w3.org/2001/galdevio.xsd")).Value);
        }

        [Fact]
        public void TextDumpWritesTheStateOnTheStateLine()
        {
            TaskLog log = new TaskLog();
            log.Declare_ExecutionStart();

            Assert.Contains(":execution.state:state=\"INITIALISATION\"", log.GetTextNode());
        }

        [Fact]
        public void ChildResultsCountAfterReload()
        {
            TaskLog log = new TaskLog();
            TaskLog child = new TaskLog();
            child.AddTaskError("Broken", TaskResult.TaskResultCriticality.Error, "", "desc", "E1");
            log.AddChildTaskLog(child);

            TaskLog loaded = TaskLog.LoadFromXmlString(log.ToXml(), false, null);

            Assert.True(loaded.HasTaskErrors());
            Assert.Equal(1, loaded.GetTaskErrorsRecursiveCount());
        }

        [Fact]
        public void StackTraceGivesFileAndLine()
        {
            TaskLog log = new TaskLog();
            try { Throw(1, 2); } catch (Exception e) { log.AddTaskException(e, TaskResult.TaskResultCriticality.Fatal, ""); }

            TaskResult.TaskResultStackTrace trace = log.TaskExceptions.Single().StackTraces.First();
            Assert.Equal(("Throw", "Int32 a, Int32 b"), (trace.MethodName, trace.MethodParams));
            Assert.EndsWith("TrackingTests.cs", trace.FilePath);
            Assert.True(int.Parse(trace.LineNumber) > 0);
        }

        private static void Throw(int a, int b)
        {
            throw new InvalidOperationException("boom");
        }
    }
}
