using System;
using System.Collections.Generic;
using raldelio.data;
using raldelio.system.script;
using raldelio.system.tracking;

namespace cor_runtime_syrenix.application
{
  /// <summary>
  /// The runtime host of one application instance: its identity and execution level, its task log,
  /// its script interpreter and the data module instances its database access uses.
  /// </summary>
  public class ApplicationManager
  {
    public enum ApplicationExecutionLevel
    {
      Unknown,
      Development,
      Test,
      Production
    }

    private string myId = "";
    private string myApplicationInstanceName = "";
    private ApplicationExecutionLevel myExecutionLevel = ApplicationExecutionLevel.Unknown;
    private TaskLog myTaskLog = new TaskLog();
    private ScriptInterpreter myScriptInterpreter = null;
    private List<DataModuleInstance> myDataModuleInstances = new List<DataModuleInstance>();

    public ApplicationManager(ScriptInterpreter aScriptInterpreter, List<DataModuleInstance> someDataModuleInstances)
    {
      myScriptInterpreter = aScriptInterpreter;

      if (someDataModuleInstances != null)
      {
        myDataModuleInstances = someDataModuleInstances;
      }
    }

    public string Id
    {
      get { return myId; }
      set { myId = value; }
    }

    public string ApplicationInstanceName
    {
      get { return myApplicationInstanceName; }
      set { myApplicationInstanceName = value; }
    }

    public ApplicationExecutionLevel ExecutionLevel
    {
      get { return myExecutionLevel; }
      set { myExecutionLevel = value; }
    }

    public TaskLog TaskLog
    {
      get { return myTaskLog; }
    }

    public ScriptInterpreter ScriptInterpreter
    {
      get { return myScriptInterpreter; }
    }

    public List<DataModuleInstance> GetDataModuleInstances()
    {
      return myDataModuleInstances;
    }

    /// <summary>
    /// Reads a level by its name, whatever its case; an unknown text gives Unknown.
    /// </summary>
    public static ApplicationExecutionLevel GetExecutionLevel(string aExecutionLevel)
    {
      ApplicationExecutionLevel tLevel;
      return Enum.TryParse(aExecutionLevel, true, out tLevel) ? tLevel : ApplicationExecutionLevel.Unknown;
    }
  }
}
