/*
 * Turns a design-time workflow graph into a runtime Workflow whose activities are grouped into
 * nested sequence branches. Compile checks that there is exactly one begin activity and asks
 * BuildSequenceBranch for the top-level branch. It then copies states and variables and calls
 * ReferenceElements. BuildSequenceBranch follows successor names from a start activity and appends
 * activities to one linear branch until it meets a fork or a join, where it recurses to build a
 * child branch for each target. The myStartedSequenceBranches map is shared by every recursive
 * call of one compilation, so an activity reached twice gets a single branch and later arrivals
 * store only that branch's name.
 */
using System;
using System.Collections.Generic;
using raldelio.system.tracking;
using pbl_bizLibBpm_blb.classes.workflows.design;
using pbl_bizLibBpm_blb.classes.workflows.definition;

namespace pbl_bizLibBpm_blb.classes.workflows.runtime
{
    /// <summary>
    /// Keeps per-compilation state in myStartedSequenceBranches, and Compile clears that map first,
    /// so the map only describes the compilation in progress.
    /// </summary>
    public class WorkflowCompiler
    {
     // The sequence branch built for each start activity: a join's is built once, the others refer to it
     private Dictionary<DesignWorkflowActivity, WorkflowSequenceBranch>
     myStartedSequenceBranches = new Dictionary<DesignWorkflowActivity, WorkflowSequenceBranch>();

     #region Constructors
     #region Method 'WorkflowCompiler'
		 public WorkflowCompiler()
		 {
		 }
     #endregion Method 'WorkflowCompiler'
     #endregion Constructors

     #region Class Methods
     #region Method 'Compile'
     /// <summary>
     /// Reports problems as CRITICAL entries in the returned log instead of throwing.
     /// aDefinitionWorkflow is always assigned; when the begin-activity check fails it stays an
     /// empty Workflow with no branch, states or variables.
     /// </summary>
     public TaskLog Compile(DesignWorkflow aDesignWorkflow
                          , out Workflow aDefinitionWorkflow
                          )
     {
     TaskLog aTaskLog = new TaskLog(TaskLog.LogMode.TaskLogOnly);
     aDefinitionWorkflow = new Workflow();
     // Without this, branches left from an earlier Compile would be found by TryGetValue or
     // ContainsKey and turned into references to branches that are not in this workflow.
     myStartedSequenceBranches.Clear();

     // Search for begin activity. Must be exaclty one
     List<DesignWorkflowActivity>
     aBeginActivities = aDesignWorkflow.GetDesignActivitiesWithKind(WorkflowActivity.WorkflowActivityKind.BeginKind);

     if (aBeginActivities.Count         == 0)
       aTaskLog.AddTaskError("No begin activity definied.", TaskResult.TaskResultCriticality.CRITICAL, "", "No begin activity defined in this workflow.", "WORKFLOWCOMPILATION_NOBEGINACTIVITY");
     else if (aBeginActivities.Count     > 1)
       aTaskLog.AddTaskError("More than one begin activity definied.", TaskResult.TaskResultCriticality.CRITICAL, "", "More than one begin activity definied in this workflow.", "WORKFLOWCOMPILATION_TOOMANYBEGINACTIVITIES");
     else
     {
      WorkflowSequenceBranch
      aFirstLevelSequenceBranch = new WorkflowSequenceBranch();

      DesignWorkflowActivity
      aStartDesignActivity = aBeginActivities[0];

      // Errors from the whole recursive walk are merged here, and compilation still goes on to add
      // states and variables when the walk has reported errors.
      aTaskLog.AddTaskResults(this.BuildSequenceBranch(aDesignWorkflow
                                                     , aDefinitionWorkflow
                                                     , aDesignWorkflow.DesignActivities
                                                     , aStartDesignActivity
                                                     , out aFirstLevelSequenceBranch
                                                     ));
      aDefinitionWorkflow.SequenceBranch = aFirstLevelSequenceBranch;
      foreach (DesignWorkflowState aDesignState in aDesignWorkflow.DesignStates)
        aDefinitionWorkflow.AddState(aDesignState.GetWorkflowState());
      foreach (DesignWorkflowVariable aDesignVariable in aDesignWorkflow.DesignVariables)
        aDefinitionWorkflow.AddVariable(aDesignVariable.GetWorkflowVariable());
      aDefinitionWorkflow.ReferenceElements();
     }
     return aTaskLog;
     }
     #endregion Method 'Compile'

     #region Method 'BuildSequenceBranch'
     /// <summary>
     /// Always outputs a new branch, which is empty when the start is null. The walk stops at the
     /// last activity, on an error, or as soon as the branch gains a sub branch or a reference,
     /// which the loop condition checks. A child branch therefore always hangs off the final
     /// activity of its parent.
     /// </summary>
     public TaskLog BuildSequenceBranch(DesignWorkflow aDesignWorkflow
                                      , Workflow aWorkflow
                                      , List<DesignWorkflowActivity> someDesignActivities
                                      , DesignWorkflowActivity aStartDesignActivity
                                      , out WorkflowSequenceBranch aSequenceBranch
                                      )
     {
     TaskLog aTaskLog = new TaskLog(TaskLog.LogMode.TaskLogOnly);
     aSequenceBranch = new WorkflowSequenceBranch();
     // SubBranchReferences store this tick-count name to point back at the branch.
     aSequenceBranch.Name = DateTime.Now.Ticks.ToString();

     if (aStartDesignActivity == null)
       return aTaskLog;
     // Registered before the walk, so a path that later reaches this start activity during the
     // recursion finds it and adds a reference instead of building it again.
     myStartedSequenceBranches[aStartDesignActivity] = aSequenceBranch;

     DesignWorkflowActivity
     aDesignActivity  = aStartDesignActivity;

     List<DesignWorkflowActivity>
     aPredecessorActivities;

     while((aDesignActivity != null)
         & (aSequenceBranch.SubBranches.Count == 0)
         & (aSequenceBranch.SubBranchReferences.Count == 0))
     {
      aPredecessorActivities = aDesignWorkflow.GetPredecessorDesignActivities(aDesignActivity);
      // A join activity, one with several predecessors, is added only when it starts this branch.
      // Otherwise it goes into its own branch, so it appears once however many paths lead to it.
      if ((aPredecessorActivities.Count == 1) | (aDesignActivity == aStartDesignActivity))
        aSequenceBranch.Activities.Add(aDesignActivity.GetWorkflowActivity());

      if (aPredecessorActivities.Count == 0)
      {
       aTaskLog.AddTaskError("Predecessor activity not found."
                           , TaskResult.TaskResultCriticality.CRITICAL
                           , "", "No predecessor activity found for the activity with name '" + aDesignActivity.GetName() + "'.", "WORKFLOWCOMPILATION_PREDECESSORACTIVITYNOTFOUND"
                           );
       aDesignActivity = null;
      }
      else if ((aPredecessorActivities.Count > 1) & (aDesignActivity != aStartDesignActivity))
      {
       // Current activity is an attached activity of a join
       // Therefore, create a new sequence branch, or refer to it once created

       WorkflowSequenceBranch
       aSubBranch = null;

       // Example: A and B both lead to J. Walking from A, J is not yet in the map, so a branch
       // starting at J is built and added to A's branch. Walking from B later finds J and adds
       // only that branch's name. In both cases the new entry ends this loop.
       if (myStartedSequenceBranches.TryGetValue(aDesignActivity, out aSubBranch))
         aSequenceBranch.SubBranchReferences.Add(aSubBranch.Name);
       else
       {
        aTaskLog.AddTaskResults(this.BuildSequenceBranch(aDesignWorkflow, aWorkflow, someDesignActivities, aDesignActivity, out aSubBranch));

        aSequenceBranch.SubBranches.Add(aSubBranch);
       }
      }
      else if (aDesignActivity.SuccessorActivityNames.Count == 0)
      {
       // Current activity is the last activity in the workflow
       aDesignActivity = null;
      }
      else if (aDesignActivity.SuccessorActivityNames.Count == 1)
      {
       string
       aSuccessorActivityName = aDesignActivity.SuccessorActivityNames[0];

       DesignWorkflowActivity
       aSuccessorDesignWorkflowActivity = null;

       // The lookup ignores case and searches the whole design list.
       aSuccessorDesignWorkflowActivity = this.GetDesignActivityWithName(someDesignActivities, aSuccessorActivityName);

       if (aSuccessorDesignWorkflowActivity == null)
       {
        aTaskLog.AddTaskError("Successor activity not found."
                            , TaskResult.TaskResultCriticality.CRITICAL
                            , "", "Successor activity with name '" + aSuccessorActivityName + "' of the activity with name '" + aDesignActivity.GetName() + "' not found.", "WORKFLOWCOMPILATION_SUCCESSORACTIVITYNOTFOUND"
                            );
        aDesignActivity = null;
       }
       else
       {
        // Loop to next activity
        aDesignActivity = aSuccessorDesignWorkflowActivity;
       }
      }
      else
      {
       // A join is detected
       // Check wether any of the successors is
       // attached activity for the join

       foreach(string aSuccessorActivityName in aDesignActivity.SuccessorActivityNames)
       {
        DesignWorkflowActivity
        aSuccessorDesignWorkflowActivity = null;

        aSuccessorDesignWorkflowActivity = this.GetDesignActivityWithName(someDesignActivities, aSuccessorActivityName);

        if (aSuccessorDesignWorkflowActivity == null)
        {
         aTaskLog.AddTaskError("Successor activity not found."
                             , TaskResult.TaskResultCriticality.CRITICAL
                             , "", "Successor activity with name '" + aSuccessorActivityName + "' of the activity with name '" + aDesignActivity.GetName() + "' not found.", "WORKFLOWCOMPILATION_SUCCESSORACTIVITYNOTFOUND"
                             );
        }
        else
        {
         // A successor already in the map already starts a branch in this compilation, so only its
         // name is stored.
         if (myStartedSequenceBranches.ContainsKey(aSuccessorDesignWorkflowActivity))
         {  // This is an attached activity
          WorkflowSequenceBranch
          aSubBranch = myStartedSequenceBranches[aSuccessorDesignWorkflowActivity];

          aSequenceBranch.SubBranchReferences.Add(aSubBranch.Name);
         }
         else
         {
          WorkflowSequenceBranch
          aSubBranch = null;

          aTaskLog.AddTaskResults(this.BuildSequenceBranch(aDesignWorkflow, aWorkflow, someDesignActivities, aSuccessorDesignWorkflowActivity, out aSubBranch));

          aSequenceBranch.SubBranches.Add(aSubBranch);
         }
        }
       }
       // The branch ends at the fork, also when none of its successors is found
       aDesignActivity = null;
      }
     }

     return aTaskLog;
     }
     #endregion Method 'BuildSequenceBranch'
     #endregion Class Methods

     #region Private Methods
     #region Method 'GetDesignActivityWithName'
     /// <summary>
     /// Returns the first activity whose WorkflowActivity name matches aName after ToUpper on both,
     /// or null for a null aName or when nothing matches. Activities without a WorkflowObject or a
     /// name are skipped.
     /// </summary>
     public DesignWorkflowActivity GetDesignActivityWithName(List<DesignWorkflowActivity> someDesignWorkflowActivities
                                                           , string aName
                                                           )

     {
      if (aName == null)
        return null;

      foreach(DesignWorkflowActivity
              aDesignWorkflowActivity in someDesignWorkflowActivities)
      {
       if (aDesignWorkflowActivity.WorkflowObject != null)
         if (((WorkflowActivity)aDesignWorkflowActivity.WorkflowObject).Name != null)
           if (((WorkflowActivity)aDesignWorkflowActivity.WorkflowObject).Name.ToUpper().Equals(aName.ToUpper()))
             return aDesignWorkflowActivity;
      }

      return null;
     }
     #endregion Method 'GetDesignActivityWithName'
     #endregion Private Methods
    }
}
