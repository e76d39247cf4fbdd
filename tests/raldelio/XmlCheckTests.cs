using System;
using raldelio.data.global;
using raldelio.data.objects;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.raldelio
{
    public class XmlCheckTests
    {
        [Fact]
        public void CheckedLoadsAcceptWhatTheCodeWritesAndRefuseAWrongDocument()
        {
            TaskLog log = new TaskLog();
            log.Declare_ExecutionStart();
            log.Task_AddDetailProperties("k", "v");
            log.AddTaskError("Broken", TaskResult.TaskResultCriticality.Error, "", "desc", "E1").Detail.AddAttribute("Position", "4");
            try { throw new InvalidOperationException("boom"); } catch (Exception e) { log.AddTaskException(e, TaskResult.TaskResultCriticality.Fatal, ""); }
            ObjectDetail detail = new ObjectDetail();
            detail.AddAttribute("Count", 12, ObjectAttributeValueType.Integer);
            BasicObjectDetail basic = new BasicObjectDetail();
            basic.AddAttribute("Row", "3");
            GlobalObjectAttribute label = new GlobalObjectAttribute("hello");

            TaskLog checks = new TaskLog();
            Assert.Equal("E1", TaskLog.LoadFromXmlString(log.ToXml(), true, checks).TaskErrors.Find(o => o.ResultCode == "E1").ResultCode);
            Assert.Equal("12", ObjectDetail.LoadFromXmlString(detail.ToXml(), true, checks).GetAttributeStringValue("Count"));
            Assert.Equal("3", BasicObjectDetail.LoadFromXmlString(basic.ToXml(), true, checks).GetAttributeStringValue("Row"));
            Assert.Equal("hello", GlobalObjectAttribute.LoadFromXmlString(label.ToXml(), true, checks).GetLabel());
            Assert.False(checks.HasTaskErrorsOrExceptionsOrWarnings());

            string wrongKind = log.ToXml().Replace("kind=\"Error\"", "kind=\"Bogus\"");
            Assert.Empty(TaskLog.LoadFromXmlString(wrongKind, true, checks).TaskErrors);
            Assert.Empty(ObjectDetail.LoadFromXmlString(detail.ToXml().Replace("<attributes>", "<attributes><bogus/>"), true, checks).Attributes);
            Assert.Null(GlobalObjectAttribute.LoadFromXmlString(label.ToXml().Replace("label=", "bogus=\"x\" label="), true, checks));
            Assert.Equal(3, checks.TaskErrors.Count);
        }
    }
}
