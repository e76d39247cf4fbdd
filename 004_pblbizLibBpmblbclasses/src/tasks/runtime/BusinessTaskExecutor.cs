/*
 * Runs business tasks with a fixed set of services (script interpreter, database connection
 * manager, dynamic business dictionary and data context) that are given once to the constructor
 * and passed into each run. A task arrives either as a ready runtime instance or as a unique name
 * that is looked up and instantiated through the dictionary. Every overload ends in one of two
 * ref-TaskLog workers. Each worker creates a log if none is given, marks the execution start, and
 * records lookup or run failures as Major task errors. Before running a task, the executor hands
 * it the dictionary and a reference to itself.
 */
using System;
using System.Collections.Generic;
using raldelio.business.entities;
using raldelio.business.tasks;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.data.patterns.common.query;
using raldelio.system.script;
using raldelio.system.tracking;
using cor_bizLibDatabase_blb.classes.connections;
using cor_runtime_syrenix.business.dictionaries;

namespace pbl_bizLibBpm_blb.classes.tasks.runtime
{
  public class BusinessTaskExecutor
  {
    /// <summary>
    /// Stored without checks. A null dictionary matters only on the name-based path, where it is
    /// reported as an error.
    /// </summary>
    private ScriptInterpreter myScriptInterpreter = null;
    private DynamicDbConnectionManager myDynamicDbConnectionManager = null;
    private RuntimeDynamicBusinessDictionary myDynamicBusinessDictionary = null;
    private DataContext myDataContext = null;

    /// <summary>
    /// Business task executor builder
    /// </summary>
    /// <param name="aScriptInterpreter">Script interpreter instance to be provided to the executed business task</param>
    public BusinessTaskExecutor(ScriptInterpreter aScriptInterpreter, DynamicDbConnectionManager aDynamicDbConnectionManager, RuntimeDynamicBusinessDictionary aDynamicBusinessDictionary, DataContext aDataContext)
    {
      myScriptInterpreter = aScriptInterpreter;
      myDynamicDbConnectionManager = aDynamicDbConnectionManager;
      myDynamicBusinessDictionary = aDynamicBusinessDictionary;
      myDataContext = aDataContext;
    }

    /// <summary>
    /// The wrapper overloads allocate a fresh TaskLog, delegate to a worker and return the log, so
    /// the caller needs no ref argument.
    /// </summary>
    public TaskLog Execute(RuntimeBusinessTask aRuntimeBusinessTask, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs)
    {
      TaskLog lResult = new TaskLog();

      Execute(aRuntimeBusinessTask, someInputs, someOutputs, ref lResult);

      return lResult;
    }

    public TaskLog Execute(RuntimeBusinessTask aRuntimeBusinessTask)
    {
      TaskLog lResult = new TaskLog();

      Execute(aRuntimeBusinessTask, null, null, ref lResult);

      return lResult;
    }

    /// <summary>
    /// If the caller passes null, the worker creates the log, and the ref updates both the caller's
    /// variable and the returned value.
    /// </summary>
    public TaskLog Execute(RuntimeBusinessTask aRuntimeBusinessTask, ref TaskLog aOutputTaskLog)
    {
      Execute(aRuntimeBusinessTask, null, null, ref aOutputTaskLog);

      return aOutputTaskLog;
    }

    public void Execute(RuntimeBusinessTask aRuntimeBusinessTask, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs, ref TaskLog aOutputTaskLog)
    {
      // A null log is replaced before anything else, so even an early return leaves a log that
      // carries the execution start.
      if (aOutputTaskLog == null)
      {
        aOutputTaskLog = new TaskLog(default(TaskLog.LogMode));
      }
      aOutputTaskLog.Declare_ExecutionStart();

      if (someOutputs == null)
        someOutputs = new List<ObjectAttribute>();

      // A null task returns after the start is declared, without adding any error to the log.
      if (aRuntimeBusinessTask == null)
        return;
      // The dictionary, the executor, the inputs and the outputs are attached to the task before
      // its Execute runs with the four stored services.
      aRuntimeBusinessTask.SetBusinessDictionary(myDynamicBusinessDictionary);
      aRuntimeBusinessTask.SetExecutor(this);
      aRuntimeBusinessTask.AddInputValues(someInputs);
      aRuntimeBusinessTask.AddOutputValues(someOutputs);
      if (aRuntimeBusinessTask != null)
        aRuntimeBusinessTask.Execute(ref aOutputTaskLog, myScriptInterpreter, myDynamicDbConnectionManager, myDataContext);
      else
        aRuntimeBusinessTask.Execute(ref aOutputTaskLog, myScriptInterpreter);

      someOutputs = new List<ObjectAttribute>(aRuntimeBusinessTask.Outputs);
    }

    public TaskLog Execute(string aBusinessTaskId, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs)
    {
      TaskLog lResult = new TaskLog();

      Execute(aBusinessTaskId, someInputs, someOutputs, ref lResult);

      return lResult;
    }

    /// <summary>
    /// Name-based path: look up the definition by unique name, instantiate a runtime task from it,
    /// initialize it, feed it inputs and outputs, then run it.
    /// </summary>
    public void Execute(string aBusinessTaskId, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs, ref TaskLog aOutputTaskLog)
    {
      if (aOutputTaskLog == null)
      {
        aOutputTaskLog = new TaskLog(default(TaskLog.LogMode));
      }
      aOutputTaskLog.Declare_ExecutionStart();

      // Null lists become empty ones, so the update calls below always receive a list.
      if (someInputs == null)
        someInputs = new List<ObjectAttribute>();

      if (someOutputs == null)
        someOutputs = new List<ObjectAttribute>();

      // Each failure below adds a Major error under the same BUSINESSTASKNOTFOUND code, the caught
      // exception included, and nothing runs after it.
      if (myDynamicBusinessDictionary == null)
      {
        aOutputTaskLog.AddTaskError("Could not retrieve the business task as no dynamic business library is defined.", TaskResult.TaskResultCriticality.Major, "", "Could not retrieve Business task (Id='" + aBusinessTaskId + "') not found as no dynamic business library is defined.", "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
        return;
      }
      // The lookup sits outside the try, so an exception thrown here reaches the caller instead of
      // the log.
      BusinessTask lBusinessTask = myDynamicBusinessDictionary.GetBusinessTaskWithUniqueName(aBusinessTaskId);
      if (lBusinessTask == null)
      {
        aOutputTaskLog.AddTaskError("Could not retrieve the business task in the dynamic business library.", TaskResult.TaskResultCriticality.Major, "", "Could not retrieve Business task (Id='" + aBusinessTaskId + "') in the dynamic business library.", "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
        return;
      }
      try
      {
        // Gets runtime business task
        RuntimeBusinessTask lRuntimeBusinessTask = (RuntimeBusinessTask)myDynamicBusinessDictionary.CreateBusinessObjectInstance(raldelio.business.libraries.BusinessLibrary.BusinessObjectKind.BusinessTask, lBusinessTask.UniqueName);
        if (lRuntimeBusinessTask == null)
        {
          aOutputTaskLog.AddTaskError("Could not instantiate business task.", TaskResult.TaskResultCriticality.Major, "", "Business task (Business library Id='" + lBusinessTask.BusinessLibraryName + "; Class name='" + lBusinessTask.ClassName + "') not found.", "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
          return;
        }
        // Initialize with the definition comes first; inputs and non-value outputs are then
        // applied to the initialized instance.
        lRuntimeBusinessTask.Initialize(lBusinessTask);
        lRuntimeBusinessTask.UpdateInputs(someInputs);
        lRuntimeBusinessTask.UpdateNonValueOutputs(someOutputs);
        lRuntimeBusinessTask.SetBusinessDictionary(myDynamicBusinessDictionary);
        lRuntimeBusinessTask.SetExecutor(this);

        if (lRuntimeBusinessTask != null)
          lRuntimeBusinessTask.Execute(ref aOutputTaskLog, myScriptInterpreter, myDynamicDbConnectionManager, myDataContext);
        else
          lRuntimeBusinessTask.Execute(ref aOutputTaskLog, myScriptInterpreter);

        someOutputs = new List<ObjectAttribute>(lRuntimeBusinessTask.Outputs);
      }
      catch (Exception e)
      {
        // Exceptions from instantiation, setup or the run are caught here, and the full exception
        // text goes into the detailed message.
        aOutputTaskLog.AddTaskError("Error occured while running the business task.", TaskResult.TaskResultCriticality.Major, "", "Error occured while running the business task (Business library Id='" + lBusinessTask.BusinessLibraryName + ";Class name='" + lBusinessTask.ClassName + "'): " + e.ToString(), "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
      }
    }
  }
}
