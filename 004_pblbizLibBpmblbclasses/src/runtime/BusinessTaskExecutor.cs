/*
 * Runs business tasks with a fixed set of services taken at construction: a script interpreter, a
 * database connection manager, a runtime dictionary and a data context, all handed to each task's
 * Execute. The public overloads funnel into two core methods. One runs a RuntimeBusinessTask the
 * caller already holds; the other looks a task up by unique name, instantiates it from the
 * dictionary and initializes it from its definition. Both record progress and errors in a TaskLog
 * passed by reference, creating one when null, and replace the contents of the caller's output
 * list with the task's outputs after it runs.
 */
using raldelio.business.dictionaries;
using raldelio.business.tasks;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.system.script;
using raldelio.system.tasks;
using raldelio.system.tracking;
using cor_bizLibDatabase_blb.classes;
using cor_runtime_syrenix.business.dictionaries;
using System.Collections.Generic;


namespace pbl_bizLibBpm_blb.classes.runtime
{
    /// <summary>
    /// Manages the execution of Business task
    /// </summary>
    public class BusinessTaskExecutor
    {
        // The script interpreter
        ScriptInterpreter       scriptInterpreter = null;
        
        // The database connection
        DbConnectionManager     dbConnectionManager = null;

        // The dynamic business dictionary
        RuntimeDynamicBusinessDictionary    dynamicBusinessDictionary = null;

        // The data context
        DataContext             dataContext = null;


        /// <summary>
        /// Constructor
        /// </summary>
        public BusinessTaskExecutor(
            ScriptInterpreter                   aScriptInterpreter,
            DbConnectionManager                 aDbConnectionManager,
            RuntimeDynamicBusinessDictionary    aDynamicBusinessDictionary,
            DataContext                         aDataContext)
        {
            // References are stored as given and none is checked here. Only the id-based Execute
            // reports an error for a null dictionary; the other services are passed straight to
            // each task.
            this.scriptInterpreter      = aScriptInterpreter;
            this.dbConnectionManager    = aDbConnectionManager;
            this.dynamicBusinessDictionary = aDynamicBusinessDictionary;
            this.dataContext            = aDataContext;
        }


        /// <summary>
        /// Execute a business task
        /// </summary>
        public TaskLog Execute(RuntimeBusinessTask aRuntimeBusinessTask, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs)
        {
            // Because this default-constructed log is non-null, the core method keeps it rather
            // than replacing it with one in BusinessTaskExecution mode.
            TaskLog lTaskLog = new TaskLog();

            this.Execute(aRuntimeBusinessTask, someInputs, someOutputs, ref lTaskLog);

            return lTaskLog;
        }


        /// <summary>
        /// Execute a business task
        /// </summary>
        public TaskLog Execute(RuntimeBusinessTask aRuntimeBusinessTask)
        {
            TaskLog lTaskLog = new TaskLog();

            // With null inputs and outputs, the core method substitutes an empty output list but
            // passes the null inputs straight to AddInputValues.
            this.Execute(aRuntimeBusinessTask, null, null, ref lTaskLog);

            return lTaskLog;
        }



        /// <summary>
        /// Execute a business task
        /// </summary>
        public TaskLog Execute(RuntimeBusinessTask aRuntimeBusinessTask, ref TaskLog aOutputTaskLog)
        {
            // The log is passed by ref, so a null argument comes back as the new log created by
            // the core method, and that same log is returned.
            this.Execute(aRuntimeBusinessTask, null, null, ref aOutputTaskLog);

            return aOutputTaskLog;
        }


        /// <summary>
        /// Execute a business task
        /// </summary>
        public void Execute(RuntimeBusinessTask aRuntimeBusinessTask, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs, ref TaskLog aOutputTaskLog)
        {
            // Check the Output TaskLog
            if (aOutputTaskLog == null)
                aOutputTaskLog = new TaskLog(TaskLog.LogMode.BusinessTaskExecution);

            // Execution start is declared before the task is checked, so a null task returns a log
            // marked as started with no further entries.
            aOutputTaskLog.Declare_ExecutionStart();

            // Check valuesOfOutputValues
            if (someOutputs == null)
                someOutputs = new List<ObjectAttribute>();

            // Check the business task
            if (aRuntimeBusinessTask == null)
                return;


            // Set the business dictionary
            aRuntimeBusinessTask.SetBusinessDictionary(dynamicBusinessDictionary);

            // Set the Executor
            aRuntimeBusinessTask.SetExecutor(this);


            // Add input values
            aRuntimeBusinessTask.AddInputValues(someInputs);

            // Add non-value output values
            aRuntimeBusinessTask.AddOutputValues(someOutputs);



            // Execute the business task
            aRuntimeBusinessTask.Execute(ref aOutputTaskLog, scriptInterpreter, dbConnectionManager, dataContext);



            // Recopy outputs
            someOutputs.Clear();
            // Clearing and refilling, rather than assigning, lets the caller see results in its
            // own list. When null was passed, the substitute list is local, so the outputs reach
            // the caller only through the task's Outputs.
            someOutputs.AddRange(aRuntimeBusinessTask.Outputs);


        }


        /// <summary>
        /// Execute a business task
        /// </summary>
        public TaskLog Execute(string aBusinessTaskId, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs)
        {
            TaskLog lTaskLog = new TaskLog();

            this.Execute(aBusinessTaskId, someInputs, someOutputs, ref lTaskLog);

            return lTaskLog;
        }



        /// <summary>
        /// Execute a business task
        /// </summary>
        public void Execute(string aBusinessTaskId, List<ObjectAttribute> someInputs, List<ObjectAttribute> someOutputs, ref TaskLog aOutputTaskLog)
        {
            // Check the Output TaskLog
            if (aOutputTaskLog == null)
                aOutputTaskLog = new TaskLog(TaskLog.LogMode.BusinessTaskExecution);

            // Unlike the instance overload, both lists are replaced with empty ones when null, so
            // UpdateInputs and UpdateNonValueOutputs always receive a list.
            aOutputTaskLog.Declare_ExecutionStart();



            // Check the values of input and output values
            if (someInputs == null)
                someInputs = new List<ObjectAttribute>();

            if (someOutputs == null)
                someOutputs = new List<ObjectAttribute>();

            // Check the dynamic business dictionary
            if (dynamicBusinessDictionary == null)
            {
                // Each lookup failure adds an error with failure criticality and returns without
                // throwing, so the caller must inspect the log to detect it.
                aOutputTaskLog.AddTaskError("Could not retrieve the business task as no dynamic business library is defined.", TaskResult.TaskResultCriticality.failure, "",
                    "Could not retrieve Business task (Id='" + aBusinessTaskId + "') not found as no dynamic business library is defined.",
                    "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
                return;
            }

            // Search the business task
            BusinessTask lBusinessTask = dynamicBusinessDictionary.GetBusinessTaskWithUniqueName(aBusinessTaskId);

            // Check the business task
            if (lBusinessTask == null) 
            {
                aOutputTaskLog.AddTaskError("Could not retrieve the business task in the dynamic business library.", TaskResult.TaskResultCriticality.failure, "", 
                    "Could not retrieve Business task (Id='" + aBusinessTaskId + "') in the dynamic business library.",
                    "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
                return;
            }
                

            // Retrieve the concerned business task form the dynamic library
            try
            {
                // Create an instance of the task
                RuntimeBusinessTask lRuntimeBusinessTask = (RuntimeBusinessTask)dynamicBusinessDictionary.CreateBusinessObjectInstance(raldelio.business.libraries.BusinessLibrary.BusinessObjectKind.BusinessTask, lBusinessTask.UniqueName);

                // Check the Runtime business task
                if (lRuntimeBusinessTask == null)
                {
                    // A null instance is only logged; no outputs are copied, so the caller's
                    // output list keeps its previous contents.
                    aOutputTaskLog.AddTaskError("Could not instantiate business task.", TaskResult.TaskResultCriticality.failure, "", 
                        "Business task (Business library Id='" + lBusinessTask.BusinessLibraryName + "; Class name='" + lBusinessTask.ClassName + "') not found.",
                        "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
                }
                else
                {

                    // Initialize
                    if (lRuntimeBusinessTask != null)
                        lRuntimeBusinessTask.Initialize(lBusinessTask);




                    // Update the inputs
                    lRuntimeBusinessTask.UpdateInputs ( someInputs );

                    // Update the non-value outputs
                    lRuntimeBusinessTask.UpdateNonValueOutputs(someOutputs);

                    // Set the business dictionary
                    lRuntimeBusinessTask.SetBusinessDictionary(dynamicBusinessDictionary);

                    // Set the Executor
                    lRuntimeBusinessTask.SetExecutor(this);



                    // Execute the business task
                    lRuntimeBusinessTask.Execute(ref aOutputTaskLog, scriptInterpreter, dbConnectionManager, dataContext);


                    // Recopy outputs
                    someOutputs.Clear();
                    // This is reached only after Execute returns normally. Initialize ran with the
                    // dictionary definition before the caller's inputs and outputs were applied,
                    // and the caller's list now holds the task's outputs.
                    someOutputs.AddRange(lRuntimeBusinessTask.Outputs);


                }

            }
            catch (System.Exception e)
            {
                // Catches anything thrown while creating, casting, initializing or running the
                // task, including an InvalidCastException when the created instance is not a
                // RuntimeBusinessTask. The full exception text is logged and no outputs are
                // copied.
                aOutputTaskLog.AddTaskError("Error occured while running the business task.", TaskResult.TaskResultCriticality.failure, "", 
                    "Error occured while running the business task (Business library Id='" + lBusinessTask.BusinessLibraryName + ";Class name='" + lBusinessTask.ClassName + "'): " + 
                        e.ToString(),
                    "BUSINESSTASKEXECUTIONERROR_BUSINESSTASKNOTFOUND");
            }


        }


    }
}
