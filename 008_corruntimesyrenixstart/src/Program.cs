using System;
using System.Collections.Generic;
using System.Linq;
using cor_runtime_syrenix.application;
using cor_runtime_syrenix.application.data.database;
using cor_runtime_syrenix.business.dictionaries;
using pbl_bizLibBpm_blb.classes.runtime;
using pbl_bizLibBpm_blb.classes.workflows.definition;
using pbl_bizLibBpm_blb.classes.workflows.design;
using pbl_bizLibBpm_blb.classes.workflows.runtime;
using raldelio.data;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.system.script;
using raldelio.system.tasks;
using raldelio.system.tracking;

namespace cor_runtime_syrenix
{
  /// <summary>
  /// The start of the back end: runs one business task of the catalogue's libraries, or a
  /// workflow, with the input values of a file, saves its log and prints its errors and warnings.
  /// </summary>
  public static class Program
  {
    public static int Main(string[] someArguments)
    {
      ApplicationArgumentHandler tArguments = Arguments(someArguments);
      TaskLog tTaskLog = Run(tArguments);

      if (tArguments.GetValue("log") != null) tTaskLog.SaveXml(System.IO.Path.GetFullPath(tArguments.GetValue("log")));
      foreach (TaskResult tTaskResult in tTaskLog.GetTaskResults(new TaskResult.TaskResultKind[] { TaskResult.TaskResultKind.Error, TaskResult.TaskResultKind.Warning, TaskResult.TaskResultKind.Exception }, true))
      {
        Console.WriteLine(tTaskResult.Kind + " " + tTaskResult.ResultCode + ": " + tTaskResult.Title.GetLabel() + " " + tTaskResult.Description.GetLabel());
      }
      return tTaskLog.HasTaskErrorsOrExceptions() ? 1 : 0;
    }

    /// <summary>
    /// The start's arguments, read from the command line.
    /// </summary>
    public static ApplicationArgumentHandler Arguments(string[] someArguments)
    {
      ApplicationArgumentHandler tArguments = new ApplicationArgumentHandler();
      tArguments.AddDictionaryEntry("catalogue", true, "-c", "--catalogue");
      tArguments.AddDictionaryEntry("libraries", true, "-l", "--libraries");
      tArguments.AddDictionaryEntry("task", true, "-t", "--task");
      tArguments.AddDictionaryEntry("inputs", true, "-i", "--inputs");
      tArguments.AddDictionaryEntry("log", true, "-o", "--log");
      tArguments.AddDictionaryEntry("design", true, "-d", "--design");
      tArguments.AddDictionaryEntry("workflow", true, "-w", "--workflow");
      tArguments.BuildValueEntries(someArguments);
      return tArguments;
    }

    /// <summary>
    /// Creates the runtime from the arguments and executes the task, or the workflow: a design
    /// workflow is compiled, and the workflow is saved (to its file, else beside the design).
    /// </summary>
    public static TaskLog Run(ApplicationArgumentHandler aArguments)
    {
      TaskLog tTaskLog = new TaskLog();
      RuntimeCentralBusinessDictionary tCatalogue = RuntimeCentralBusinessDictionary.Load(aArguments.GetValue("catalogue"), tTaskLog);
      if (tTaskLog.HasTaskErrorsOrExceptions()) return tTaskLog;

      RuntimeDynamicBusinessDictionary tDictionary = new RuntimeDynamicBusinessDictionary(tCatalogue);
      tTaskLog.AddTaskResults(tDictionary.FullLoad((List<string>)null, null, null, aArguments.GetValue("libraries")));
      DataContext tDataContext = new DataContext(tCatalogue);
      ScriptInterpreter tScriptInterpreter = new ScriptInterpreter(tDictionary, tDataContext);
      tScriptInterpreter.LoadScriptWords(null);
      ApplicationManager tApplicationManager = new ApplicationManager(tScriptInterpreter, new List<DataModuleInstance>());
      ApplicationDbConnectionManager tConnections = new ApplicationDbConnectionManager(tApplicationManager);
      BusinessTaskExecutor tExecutor = new BusinessTaskExecutor(tScriptInterpreter, tConnections, tDictionary, tDataContext);

      List<ObjectAttribute> tInputs = (aArguments.GetValue("inputs") == null) ? new List<ObjectAttribute>() : ObjectDetail.Load(aArguments.GetValue("inputs"), false, tTaskLog).Attributes;
      if ((aArguments.GetValue("design") == null) && (aArguments.GetValue("workflow") == null))
      {
        tTaskLog.AddChildTaskLog(tExecutor.Execute(aArguments.GetValue("task"), tInputs, new List<ObjectAttribute>()));
        return tTaskLog;
      }

      Workflow tWorkflow = null;
      TaskLog tLoadLog = tTaskLog.AddChildTaskLog();
      if (aArguments.GetValue("design") != null) tTaskLog.AddTaskResults(new WorkflowCompiler().Compile(DesignWorkflow.Load(aArguments.GetValue("design"), true, tLoadLog), out tWorkflow));
      else tWorkflow = Workflow.Load(aArguments.GetValue("workflow"), true, tLoadLog);
      if (tTaskLog.HasTaskErrorsOrExceptions()) return tTaskLog;

      tWorkflow.FilePath = System.IO.Path.GetFullPath(aArguments.GetValue("workflow") ?? System.IO.Path.ChangeExtension(aArguments.GetValue("design"), ".wkf"));
      tWorkflow.SaveXml();

      // One branch at a time: a closed branch opens its sub-branches and the branches it refers to,
      // a join once every branch that leads to it (holds it or refers to it) has closed.
      Queue<WorkflowSequenceBranch> tBranches = new Queue<WorkflowSequenceBranch>(new[] { tWorkflow.SequenceBranch });
      List<string> tArrivals = new List<string>();
      while (tBranches.Count > 0)
      {
        WorkflowSequenceBranchExecutor tBranchExecutor = new WorkflowSequenceBranchExecutor(tBranches.Dequeue(), tTaskLog.AddChildTaskLog(), new ObjectDetail() { Attributes = tInputs }, tScriptInterpreter, tConnections, tDictionary, tDataContext);
        tBranchExecutor.OnExecutionClosed += (aBranchExecutor, aBranchLog) =>
        {
          if (aBranchLog.Task.Status != Task.TaskExecutionStatus.SUCCEEDED) return;
          foreach (WorkflowSequenceBranch tBranch in aBranchExecutor.WorkflowSequenceBranch.SubBranches.Concat(aBranchExecutor.WorkflowSequenceBranch.SubBranchReferences.Select(n => tWorkflow.GetSequenceBranchWithName(null, n))))
          {
            tArrivals.Add(tBranch.Name);
            if (tArrivals.Count(n => n == tBranch.Name) == 1 + CountReferences(tWorkflow.SequenceBranch, tBranch.Name)) tBranches.Enqueue(tBranch);
          }
        };
        tBranchExecutor.Start();
      }
      return tTaskLog;
    }

    /// <summary>
    /// The references to the branch of the given name in a branch and its sub-branches.
    /// </summary>
    private static int CountReferences(WorkflowSequenceBranch aBranch, string aName)
    {
      return aBranch.SubBranchReferences.Count(n => n == aName) + aBranch.SubBranches.Sum(b => CountReferences(b, aName));
    }
  }
}
