using System;
using System.IO;
using System.Linq;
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
        public void StatesAndStatusesAreReadByAnyOfTheirNames()
        {
            Assert.Equal(Task.TaskExecutionState.RUNNING, Task.GetTaskExecutionState("running"));
            Assert.Equal(Task.TaskExecutionStatus.SUCCESS_COMPLETED, Task.GetTaskExecutionStatus("Completed"));
            Assert.Equal(Task.TaskExecutionStatus.Unknown, Task.GetTaskExecutionStatus("nonsense"));
        }
    }
}
