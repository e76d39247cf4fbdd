/*
 * Runs the activities of one compiled sequence branch in order and records progress in a branch
 * task log. The constructor reads the log's CurrentStep to find where to resume. Start then runs
 * each activity through one WorkflowActivityExecutor and adds each activity's log as a child.
 * After each step it stores the next activity's name in CurrentStep and saves the log as XML. Each
 * activity's status decides what follows: waiting continues, failure statuses or PROCESSED stop
 * the branch, and Warned or End steer If and While blocks. Callers learn the outcome through
 * OnExecutionClosed.
 */
using System;
using System.Threading;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.system.tasks;
using raldelio.system.tracking;
using raldelio.system.script;
using cor_bizLibDatabase_blb.classes;
using cor_runtime_syrenix.business.dictionaries;
using pbl_bizLibBpm_blb.classes.workflows.definition;

namespace pbl_bizLibBpm_blb.classes.workflows.runtime
{
    public class WorkflowSequenceBranchExecutor
    {
     /// <summary>
     /// The branch log passed here holds the final result in Task.Status: SUCCEEDED, PROCESSED, or
     /// the status of the failing activity.
     /// </summary>
     public delegate void ExecutionClosedEventHandler(WorkflowSequenceBranchExecutor aWorkflowSequenceBranchExecutor
                                                    , TaskLog aTaskLog);

     public event ExecutionClosedEventHandler OnExecutionClosed;
     /// <summary>
     /// Handlers are copied onto the activity executor when Start runs, so handlers added after
     /// that point are not called during that run.
     /// </summary>
     public event WorkflowActivityExecutor.ActivityExecutionStartingEventHandler OnActivityExecutionStarting;

     private Thread
     _Thread;

     public Thread Thread
     {
      set
      {
      _Thread = value;
      }
      get
      {
      return _Thread;
      }
     }

     private WorkflowSequenceBranch
     _WorkflowSequenceBranch;

     public WorkflowSequenceBranch WorkflowSequenceBranch
     {
      set
      {
      _WorkflowSequenceBranch = value;
      }
      get
      {
      return _WorkflowSequenceBranch;
      }
     }

     /// <summary>
     /// FindIndex gives -1 when no activity name matches CurrentStep, and Start raises that to 0,
     /// so the branch then starts from its first activity.
     /// </summary>
     private int
     _StartActivityIndex = 0;

     private ScriptInterpreter
     _ScriptInterpreter;

     private TaskLog
     _SequenceBranchTaskLog;

     private DbConnectionManager
     _DynamicDbConnectionManager = null;

     private RuntimeDynamicBusinessDictionary
     _DynamicBusinessDictionary = null;

     private ObjectDetail
     _ProcessInputObjectDetail = null;

     private DataContext
     _DataContext = null;

     /// <summary>
     /// When a branch is given, aSequenceBranchTaskLog and its Task must be non-null, because the
     /// resume index is read from them here.
     /// </summary>
     public WorkflowSequenceBranchExecutor(WorkflowSequenceBranch aWorkflowSequenceBranch
                                         , TaskLog          aSequenceBranchTaskLog
                                         , ObjectDetail     aProcessInputObjectDetail
                                         , ScriptInterpreter aScriptInterpreter
                                         , DbConnectionManager aDynamicDbConnectionManager
                                         , RuntimeDynamicBusinessDictionary aDynamicBusinessDictionary
                                         , DataContext aDataContext
                                         )
     {
      _WorkflowSequenceBranch    = aWorkflowSequenceBranch;

      _ScriptInterpreter          = aScriptInterpreter;

      _SequenceBranchTaskLog      = aSequenceBranchTaskLog;

      _DynamicDbConnectionManager = aDynamicDbConnectionManager;

      _ProcessInputObjectDetail   = aProcessInputObjectDetail;

      _DynamicBusinessDictionary  = aDynamicBusinessDictionary;
      _DataContext                = aDataContext;

      // Resumes at the activity the log's current step names (the next one to run)
      if (_WorkflowSequenceBranch != null)
        _StartActivityIndex = _WorkflowSequenceBranch.Activities.FindIndex(o => o.Name == _SequenceBranchTaskLog.Task.CurrentStep);
     }

     /// <summary>
     /// Runs synchronously on the calling thread; the Thread property is only stored. Example: a
     /// log saved with CurrentStep naming the third activity makes the loop start at index 2.
     /// </summary>
     public void Start()
     {
      // With no branch, Start resets the log, if there is one, to NONE and returns without raising
      // OnExecutionClosed.
      if (_WorkflowSequenceBranch == null)
      {
       if (_SequenceBranchTaskLog != null)
       {
        _SequenceBranchTaskLog.Task.State   = Task.TaskExecutionState.NONE;
        _SequenceBranchTaskLog.Task.Status  = Task.TaskExecutionStatus.NONE;
       }
       return;
      }
                          
      _SequenceBranchTaskLog.Task.State     = Task.TaskExecutionState.STARTED;
      _SequenceBranchTaskLog.Task.Status    = Task.TaskExecutionStatus.SUCCEEDED;

      _SequenceBranchTaskLog.Task.Name = "B_" + _WorkflowSequenceBranch.Name;

      _StartActivityIndex = Math.Max(_StartActivityIndex, 0);

      // Overwrites CurrentStep only after the constructor has already turned it into
      // _StartActivityIndex.
      _SequenceBranchTaskLog.Task.CurrentStep = _WorkflowSequenceBranch.Name;

      WorkflowActivityExecutor
      aWorkflowActivityExecutor;

      aWorkflowActivityExecutor = new WorkflowActivityExecutor(this._ScriptInterpreter
                                                                   , _DynamicDbConnectionManager
                                                                   , this._DynamicBusinessDictionary
                                                                   , this._DataContext
                                                                   );

      if (this.OnActivityExecutionStarting != null)
        aWorkflowActivityExecutor.OnActivityExecutionStarting += this.OnActivityExecutionStarting;

      for (int i = _StartActivityIndex; i < this.WorkflowSequenceBranch.Activities.Count; i++)
      {
       WorkflowActivity
       aWorkflowActivity = this.WorkflowSequenceBranch.Activities[i];

       TaskLog
       aActivityTaskLog = null;

       aWorkflowActivityExecutor.Execute(aWorkflowActivity, _ProcessInputObjectDetail, out aActivityTaskLog);

       this._SequenceBranchTaskLog.AddChildTaskLog(aActivityTaskLog);

       // WAIT does not stop the branch. The workflow's state is set and saved when the activity
       // names one, and the loop goes on to the next activity.
       if (aActivityTaskLog.Task.Status == Task.TaskExecutionStatus.WAIT)
       {
        if (aWorkflowActivity.OnProcessedWorkflowState != null)
          if (aWorkflowActivity.OnProcessedWorkflowState != "")
          {
           this.WorkflowSequenceBranch.Workflow.CurrentState = aWorkflowActivity.OnProcessedWorkflowState;
           this.WorkflowSequenceBranch.Workflow.SaveXml();
          }
          
        this._SequenceBranchTaskLog.Task.State  = Task.TaskExecutionState.STARTED;
        this._SequenceBranchTaskLog.Task.Status = Task.TaskExecutionStatus.SUCCEEDED;
       }
       else if ((aActivityTaskLog.Task.Status == Task.TaskExecutionStatus.INVALID)
              | (aActivityTaskLog.Task.Status == Task.TaskExecutionStatus.CANCELLED)
              | (aActivityTaskLog.Task.Status == Task.TaskExecutionStatus.FAILED)
              | (aActivityTaskLog.Task.Status == Task.TaskExecutionStatus.TIMEOUT)
              )
       {
        // CurrentStep still names this activity, so a later executor built on this saved log
        // resumes at it.
        this._SequenceBranchTaskLog.Task.State  = Task.TaskExecutionState.STOPPED;
        this._SequenceBranchTaskLog.Task.Status = aActivityTaskLog.Task.Status;
        this._SequenceBranchTaskLog.SaveXml();
        
        if (this.OnExecutionClosed != null)
          this.OnExecutionClosed(this, this._SequenceBranchTaskLog);
        
        return;
       }
       else if (aActivityTaskLog.Task.Status == Task.TaskExecutionStatus.PROCESSED)
       {
        // PROCESSED ends the branch early with State STARTED, and CurrentStep is left on this
        // activity as for failures.
        this._SequenceBranchTaskLog.Task.State  = Task.TaskExecutionState.STARTED;
        this._SequenceBranchTaskLog.Task.Status = Task.TaskExecutionStatus.PROCESSED;
        this._SequenceBranchTaskLog.SaveXml();

        if (this.OnExecutionClosed != null)
          this.OnExecutionClosed(this, this._SequenceBranchTaskLog);

        return;
       }
       else if (aActivityTaskLog.Task.Status == Task.TaskExecutionStatus.Warned)
       {
        // A false If or While skips its block, up to its End
        i = this.GetBlockIndex(i, 1);
       }
       else if (aWorkflowActivity.ActivityKind == WorkflowActivity.WorkflowActivityKind.End)
       {
        // The End of a While goes back to the While
        int aBeginIndex = this.GetBlockIndex(i, -1);
        // Only a While loops back: i becomes one before the While, so the loop's i++ runs the
        // While again. An End that closes an If, or that has no match (-1), just moves on.
        if ((aBeginIndex >= 0) && (this.WorkflowSequenceBranch.Activities[aBeginIndex].ActivityKind == WorkflowActivity.WorkflowActivityKind.While))
          i = aBeginIndex - 1;
       }

       // Example: for If, A, End, B with the If returning Warned at i 0, GetBlockIndex gives 2,
       // CurrentStep becomes B, and i++ runs B next. If no End exists, i is the activity count,
       // CurrentStep becomes the branch name, and the loop ends.
       this._SequenceBranchTaskLog.Task.CurrentStep = (i + 1 < this.WorkflowSequenceBranch.Activities.Count) ? this.WorkflowSequenceBranch.Activities[i + 1].Name : _WorkflowSequenceBranch.Name;
       this._SequenceBranchTaskLog.SaveXml();
      }
      
      // Reached once every activity has run or been skipped; CurrentStep then holds the branch
      // name.
      this._SequenceBranchTaskLog.Task.State  = Task.TaskExecutionState.STARTED;
      this._SequenceBranchTaskLog.Task.Status = Task.TaskExecutionStatus.SUCCEEDED;
      this._SequenceBranchTaskLog.SaveXml();
      
      if (this.OnExecutionClosed != null)
        this.OnExecutionClosed(this, this._SequenceBranchTaskLog);
     }

     /// <summary>
     /// The index of the End that closes the If or While at aIndex (aStep 1, the activity count
     /// when none does), or of the If or While that the End at aIndex closes (aStep -1, else -1).
     /// </summary>
     private int GetBlockIndex(int aIndex, int aStep)
     {
      // Example, scanning forward from an If at 0 over If, While, X, End, End: the While raises
      // aDepth to 1. The End at 3 sees 1 and lowers it to 0, and the End at 4 sees 0 and is
      // returned, because the post-decrement compares before lowering.
      int aDepth = 0;
      for (int j = aIndex + aStep; (j >= 0) && (j < this.WorkflowSequenceBranch.Activities.Count); j += aStep)
      {
       WorkflowActivity.WorkflowActivityKind aKind = this.WorkflowSequenceBranch.Activities[j].ActivityKind;
       bool aIsBegin = (aKind == WorkflowActivity.WorkflowActivityKind.If) || (aKind == WorkflowActivity.WorkflowActivityKind.While);
       bool aIsEnd = (aKind == WorkflowActivity.WorkflowActivityKind.End);
       if ((aStep > 0) ? aIsBegin : aIsEnd)
         aDepth++;
       else if (((aStep > 0) ? aIsEnd : aIsBegin) && (aDepth-- == 0))
         return j;
      }
      return (aStep > 0) ? this.WorkflowSequenceBranch.Activities.Count : -1;
     }
    }
}
