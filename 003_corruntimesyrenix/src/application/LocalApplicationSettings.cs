/*
 * Builds an application instance's settings from one local dataset row. The constructor copies the
 * row's acknowledgement period, execution level, state, status and XML option values into fields,
 * and writes the row's ID, name and execution level onto the given ApplicationManager. After that,
 * the properties are plain get/set accessors marked for XML serialization, and the row itself
 * stays out of the XML. When the row is null, each field keeps its initializer: Unknown state and
 * status, a zero TimeSpan, an empty ObjectDetail and the enum default for the level.
 */
using System;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.system.tracking;
using cor_runtime_syrenix.application.data;
using raldelio.system.tasks;

namespace cor_runtime_syrenix.application
{
  public class LocalApplicationSettings
  {
    private ApplicationManager _applicationManager = null;
    private PlatformLocalDataset.APPLICATIONINSTANCERow _applicationInstanceRow = null;
    private ApplicationManager.ApplicationExecutionLevel _executionLevel;
    private Task.TaskExecutionState _executionState = Task.TaskExecutionState.Unknown;
    private Task.TaskExecutionStatus _executionStatus = Task.TaskExecutionStatus.Unknown;
    private TimeSpan _ackPeriod = new TimeSpan();
    private ObjectDetail _optionDetail = new ObjectDetail();

    /// <summary>
    /// Either argument may be null. A null manager only skips the assignments onto it, and a null
    /// row leaves the manager untouched as well.
    /// </summary>
    public LocalApplicationSettings(ApplicationManager aApplicationManager, PlatformLocalDataset.APPLICATIONINSTANCERow aApplicationInstanceRow)
    {
      _applicationManager = aApplicationManager;
      ApplicationInstanceRow = aApplicationInstanceRow;

      if (aApplicationInstanceRow != null)
      {
        if (_applicationManager != null)
        {
          _applicationManager.Id = aApplicationInstanceRow.ID.ToString();
          _applicationManager.ApplicationInstanceName = aApplicationInstanceRow.NAME;
        }

        _ackPeriod = aApplicationInstanceRow.ACKPERIOD;
        // The stored level code is translated through ApplicationManager.GetExecutionLevel, and
        // that same translated value is both kept here and assigned to the manager.
        _executionLevel = ApplicationManager.GetExecutionLevel(aApplicationInstanceRow.EXECUTIONLEVEL);

        if (aApplicationManager != null)
        {
          aApplicationManager.ExecutionLevel = _executionLevel;
        }
       
        _executionState = Task.GetTaskExecutionState(aApplicationInstanceRow.STATE);
        _executionStatus = Task.GetTaskExecutionStatus(aApplicationInstanceRow.STATUS);
      
        TaskLog lLog = new TaskLog();

        // A null OPTIONVALUES column skips parsing and keeps the empty ObjectDetail from the field
        // initializer.
        if (!aApplicationInstanceRow.IsOPTIONVALUESNull())
        {
          _optionDetail = ObjectDetail.LoadFromXmlString(aApplicationInstanceRow.OPTIONVALUES, false, lLog);
        }
      }
    }

    /// <summary>
    /// Excluded so that the XML form holds only the copied values, not the dataset row.
    /// </summary>
    [XmlIgnore()]
    public PlatformLocalDataset.APPLICATIONINSTANCERow ApplicationInstanceRow
    {
      set { _applicationInstanceRow = value; }
      get { return _applicationInstanceRow; }
    }

    [XmlElement("executionLevel")]
    public ApplicationManager.ApplicationExecutionLevel ExecutionLevel
    {
      set { _executionLevel = value; }
      get { return _executionLevel; }
    }

    [XmlElement("executionState")]
    public Task.TaskExecutionState ExecutionState
    {
      set { _executionState = value; }
      get { return _executionState; }
    }

    [XmlElement("executionStatus")]
    public Task.TaskExecutionStatus ExecutionStatus
    {
      set { _executionStatus = value; }
      get { return _executionStatus; }
    }

    [XmlElement("ackPeriod")]
    public TimeSpan AckPeriod
    {
      set { _ackPeriod = value; }
      get { return _ackPeriod; }
    }

    [XmlElement("optionDetail")]
    public ObjectDetail OptionDetail
    {
      set { _optionDetail = value; }
      get { return _optionDetail; }
    }
  }
}
