using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using cor_runtime_syrenix.business.dictionaries;
using pbl_bizLibBpm_blb.classes.workflows.definition;
using pbl_bizLibBpm_blb.classes.workflows.design;
using pbl_bizLibBpm_blb.classes.workflows.runtime;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.system.script;
using raldelio.system.tasks;
using raldelio.system.tracking;
using Xunit;
using Kind = pbl_bizLibBpm_blb.classes.workflows.definition.WorkflowActivity.WorkflowActivityKind;
using DesignKind = pbl_bizLibBpm_blb.classes.workflows.design.DesignWorkflowActivity.DesignWorkflowActivityKind;

namespace Backend.Tests.pbl_bizLibBpm_blb
{
    public class WorkflowTests
    {
        private static RuntimeDynamicBusinessDictionary Dictionary()
        {
            RuntimeDynamicBusinessDictionary dictionary = new RuntimeDynamicBusinessDictionary(RuntimeCentralBusinessDictionary.Load(AppContext.BaseDirectory + "examples/catalogue.xml", new TaskLog()));
            dictionary.FullLoad((List<string>)null, null);
            return dictionary;
        }

        [Fact]
        public void DesignIsCompiledIntoTheWorkflowBranch()
        {
            RuntimeDynamicBusinessDictionary dictionary = Dictionary();
            DesignWorkflow design = new DesignWorkflow();
            (string, DesignKind, string)[] steps = { ("Begin", DesignKind.Begin, ""), ("Check", DesignKind.BusinessTask, "Ecm_CheckTableFile"), ("Switch", DesignKind.Switch, ""), ("If", DesignKind.If, ""), ("Transform", DesignKind.BusinessTask, "Ecm_TransformTableFileToTableFile") };
            for (int i = steps.Length - 1; i >= 0; i--)
            {
                DesignWorkflowActivity activity = new DesignWorkflowActivity(design, steps[i].Item2, dictionary, steps[i].Item3);
                activity.GetWorkflowActivity().Name = steps[i].Item1;
                if (i + 1 < steps.Length) activity.SuccessorActivityNames.Add(steps[i + 1].Item1);
                design.AddDesignActivity(activity);
            }
            design.AddDesignState(new DesignWorkflowState(design));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wkd");
            design.SaveXml(path);
            TaskLog log = new TaskLog();
            design = DesignWorkflow.Load(path, true, log);

            log.AddTaskResults(new WorkflowCompiler().Compile(design, out Workflow workflow));

            Assert.False(log.HasTaskErrorsOrExceptionsOrWarnings());
            Assert.Equal(new[] { Kind.Begin, Kind.BusinessTask, Kind.None, Kind.If, Kind.BusinessTask }, workflow.SequenceBranch.Activities.Select(a => a.ActivityKind));
            WorkflowActivity check = workflow.GetActivityWithName("Check");
            Assert.Equal(("Ecm_CheckTableFile", workflow), (check.BusinessTaskId, check.Workflow));
            Assert.Equal(new[] { "InputFile:Object", "MaximumLineNumber:Integer", "OutputReportFile:Object" }, check.Inputs.Select(a => a.UniqueName + ":" + a.ValueType));
            Assert.Equal("Condition", workflow.GetActivityWithName("If").Inputs.Single().UniqueName);
            Assert.NotNull(design.GetDesignStateWithName(workflow.States.Single().Name));

            design.GetDesignActivityWithName("Transform").SuccessorActivityNames.Add("Nowhere");
            Assert.Equal("WORKFLOWCOMPILATION_SUCCESSORACTIVITYNOTFOUND", new WorkflowCompiler().Compile(design, out workflow).TaskErrors.Single().ResultCode);
        }

        [Fact]
        public async System.Threading.Tasks.Task ForkWhoseSuccessorsAreAllMissingEndsWithTheirErrors()
        {
            DesignWorkflow design = new DesignWorkflow();
            DesignWorkflowActivity begin = new DesignWorkflowActivity(design, DesignKind.Begin, Dictionary(), "");
            begin.SuccessorActivityNames.AddRange(new[] { "NopeA", "NopeB" });
            design.AddDesignActivity(begin);

            TaskLog log = await System.Threading.Tasks.Task.Run(() => new WorkflowCompiler().Compile(design, out _)).WaitAsync(TimeSpan.FromSeconds(30));

            Assert.Equal(new[] { "WORKFLOWCOMPILATION_SUCCESSORACTIVITYNOTFOUND", "WORKFLOWCOMPILATION_SUCCESSORACTIVITYNOTFOUND" }, log.TaskErrors.Select(e => e.ResultCode));
        }

        [Fact]
        public void BranchLoopsItsWhileStopsWhenProcessedAndResumesThere()
        {
            RuntimeDynamicBusinessDictionary dictionary = Dictionary();
            Workflow workflow = new Workflow();
            foreach ((string name, Kind kind) in new[] { ("Begin", Kind.Begin), ("While", Kind.While), ("Wait", Kind.BusinessTask), ("End", Kind.End) })
                workflow.SequenceBranch.AddActivity(new WorkflowActivity(workflow) { Name = name, ActivityKind = kind });
            workflow.GetActivityWithName("While").SetBusinessTask(dictionary.GetBusinessTaskWithUniqueName("Bpm_Conditional_While"));
            workflow.GetActivityWithName("Wait").OnProcessedWorkflowState = "Waited";
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wkf");
            workflow.SaveXml(path);
            workflow = Workflow.Load(path, true, new TaskLog());
            DataContext context = new DataContext();
            TaskLog branchLog = new TaskLog();
            List<string> started = new List<string>();

            for (int run = 0; run < 2; run++)
            {
                WorkflowSequenceBranchExecutor executor = new WorkflowSequenceBranchExecutor(workflow.SequenceBranch, branchLog, new ObjectDetail(), new ScriptInterpreter(dictionary, context), null, dictionary, context);
                executor.OnActivityExecutionStarting += (e, activity, log) =>
                {
                    started.Add(activity.Name);
                    Assert.True(started.Count < 20);
                    if (activity.ActivityKind == Kind.While) activity.Inputs[0].SetValue(started.Count(n => n == "While") < 3 ? "%TRUE()" : "%FALSE()");
                    if (activity.Name == "Wait") log.Task.Status = (started.Count(n => n == "Wait") == 1) ? Task.TaskExecutionStatus.PROCESSED : Task.TaskExecutionStatus.WAIT;
                };
                executor.Start();
                if (run == 0) Assert.Equal(Task.TaskExecutionStatus.PROCESSED, branchLog.Task.Status);
            }

            Assert.Equal(new[] { "Begin", "While", "Wait", "Wait", "End", "While", "Wait", "End", "While" }, started);
            Assert.Equal("Waited", Workflow.Load(path, false, new TaskLog()).CurrentState);
        }
    }
}
