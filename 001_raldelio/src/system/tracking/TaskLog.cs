/*
 * Records the progress and results of a task as a tree of TaskLog nodes. Each node holds task
 * properties, execution state, a flat list of TaskResult entries and per-kind lists (errors,
 * warnings, messages, exceptions, events, checkpoints), and the Add methods keep these lists in
 * step. Every recorded change goes through the current LogMode. Snap appends text lines to the
 * root's text log file, XmlDynamic re-serializes the whole tree from the root into the root's XML
 * file, and SnapAndXmlDynamic does both. Every other mode value equals Manual and writes nothing
 * until SaveXml or SaveReport is called. Children take the parent's folder and file names and
 * resolve paths through the root, and Load and LoadFromXmlString rebuild a tree with
 * XmlSerializer, optionally after XSD validation, then recompute the per-kind lists that the XML
 * does not carry.
 */
using raldelio.data.@global;
using raldelio.data.objects;
using raldelio.system.tasks;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using raldelio.data.serialization;

namespace raldelio.system.tracking
{
    /// <summary>
    /// XmlSerializer writes this class as a "taskLog" root element in the namespace given here, and
    /// Load and LoadFromXmlString validate against embedded schemas that must match these names.
    /// Only public properties and the get-only lists are written, so private state such as
    /// myParentTaskLog and myTextPreffix never reaches the XML.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "taskLog", IsNullable = false, Namespace = "http://www.w3.org/2001/galdevio.xsd")]
    [XmlType("TaskLog", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
    public class TaskLog
    {
        #region Members

        /// <summary>
        /// Selects the side effects of each recorded change. Values are compared with ==, not
        /// tested as bit flags, so every check has to name SnapAndXmlDynamic separately alongside
        /// Snap or XmlDynamic.
        /// </summary>
        [Serializable]
        [XmlType("LogMode", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
        public enum LogMode
        {
            Manual = 0x0,
            /// <summary>
            /// All these names are aliases of 0, so a log built with any of them behaves exactly
            /// like Manual: Add and Set methods only update memory. ToString on such a value
            /// returns one of the names sharing 0, not necessarily the one the caller used, and
            /// that name is what GetTextNode writes as logMode.
            /// </summary>
            Default = Manual, Standard = Manual, INDEPENDENT = Manual, AllMode = Manual, Tool = Manual, NODETAIL = Manual, InMemory = Manual,
            BusinessTaskExecution = Manual, TaskLogOnly = Manual, CriticalExceptionsOnly = Manual, Object = Manual, OverwriteExisting = Manual, AppendToExisting = Manual,
            Disabled = Manual,
            /// <summary>
            /// Snap appends one text line per change to the file that GetLogFilePath(Snap) returns.
            /// </summary>
            Snap = 0x1,
            /// <summary>
            /// XmlDynamic rewrites the whole tree, starting from the root, into the root's XML file
            /// on each change.
            /// </summary>
            XmlDynamic = 0x2,
            /// <summary>
            /// Holds the value 3, meaning Snap and XmlDynamic together; because the checks use
            /// equality, it is listed in every mode check.
            /// </summary>
            SnapAndXmlDynamic = 0x3
        }
        /// <summary>
        /// The parent link has no public property, so XmlSerializer neither writes nor restores it,
        /// and every node of a tree read back by Load acts as its own root for GetRootTaskLog,
        /// GetLogFilePath and GetPreffix. [NonSerialized] affects only runtime binary
        /// serialization.
        /// </summary>
        [NonSerialized()]
        private TaskLog myParentTaskLog;
        /// <summary>
        /// Depth in the tree: 0 for a root and the parent's Level + 1 for a child. It sets how many
        /// (char)3 characters indent the text prefix and the text nodes.
        /// </summary>
        private int myLevel;
        private TaskLog.LogMode myLogMode;
        /// <summary>
        /// Folder and file-name patterns; FormTextFilePath replaces each "*" in a pattern with the
        /// root's id when it forms a path.
        /// </summary>
        private String myLogFolderPath = "";
        private String myTextLogFileName = "";
        private String myXmlLogFileName = "";
        /// <summary>
        /// Holds a GUID from BaseObject.NewGuid() for logs made through the parameterless
        /// constructor and the tick count for the others. It is "" for a child constructor given a
        /// null parent.
        /// </summary>
        private String myId = "";
        /// <summary>
        /// Creation timestamp in "yyyyMMdd HH:mm:ss.fff"; both child constructors leave it empty.
        /// </summary>
        private String myDate = "";
        /// <summary>
        /// Key prefix for every text line this log writes, built in the constructors by GetPreffix.
        /// It stays empty for logs made by the parameterless constructor, including every log read
        /// back by XmlSerializer.
        /// </summary>
        private String myTextPreffix = "";
        private String myInstanceName = "";
        private String myApplicationInstanceName = "";
        /// <summary>
        /// Task whose name, title, description and detail attributes Task_SetGeneralProperties and
        /// Task_AddDetailProperties fill; SetTaskExecution copies this log's state, status and
        /// current index into it.
        /// </summary>
        private Task myTask = new Task();
        private float myExecutionProgressIndex;
        /// <summary>
        /// Defaults to 1, so a task that never sets a maximum ends with progress index 1 once a
        /// successful Declare_ExecutionStop or Completion copies the maximum into the index.
        /// </summary>
        private float myExecutionProgressMax = 1;
        private Task.TaskExecutionStatus myExecutionStatus;
        private Task.TaskExecutionState myExecutionState;
        private String myExecutionCustomStatus = "";
        /// <summary>
        /// Execution dates are strings in "yyyyMMdd HH:mm:ss.fff" form, and "" means the date is
        /// not set; ExecutionDuration and GetTextNode both depend on that empty value.
        /// </summary>
        private String myExecutionStartDate = "";
        private String myExecutionRestartDate = "";
        private String myExecutionEndDate = "";
        /// <summary>
        /// Only the ExecutionDuration setter writes this field; the getter recomputes the duration
        /// from the start and end dates instead of returning it.
        /// </summary>
        private String myExecutionDuration = "";
        private int myExecutionResultLevel = 0x0;
        /// <summary>
        /// Children owned by this log; recursive queries, counts, CalculateLists and XML output
        /// walk this list depth-first.
        /// </summary>
        private List<TaskLog> myChildTaskLogs = new List<TaskLog>();
        [NonSerialized()]
        private List<TaskResult> myTaskResults = new List<TaskResult>();
        /// <summary>
        /// Per-kind views of myTaskResults. Their properties are [XmlIgnore], so after
        /// deserialization they are empty until CalculateLists rebuilds them from myTaskResults.
        /// </summary>
        private List<TaskResult> myTaskErrors = new List<TaskResult>();
        private List<TaskResult> myTaskWarnings = new List<TaskResult>();
        private List<TaskResult> myTaskMessages = new List<TaskResult>();
        private List<TaskResult> myTaskExceptions = new List<TaskResult>();
        private List<TaskResult> myTaskEvents = new List<TaskResult>();
        private List<TaskResult> myTaskCheckpoints = new List<TaskResult>();
        /// <summary>
        /// Attribute names that SaveReport turns into extra columns, in this order; each value is
        /// looked up by name in a result's Detail.
        /// </summary>
        private List<String> myReportAttributeNames = new List<String>();

        #endregion Members

        #region Constructors

        /// <summary>
        /// Used by XmlSerializer as well as by callers. It assigns a fresh GUID id and a timestamp
        /// and leaves the mode Manual, the level 0 and the text prefix empty; when XML is read, its
        /// id and date attributes then overwrite these values.
        /// </summary>
        public TaskLog()
        {
            myId = BaseObject.NewGuid();
            // Uses the same "yyyyMMdd HH:mm:ss.fff" format as the execution dates, so all
            // timestamps in this class parse the same way.
            myDate = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
        }

        /// <summary>
        /// Creates a root log in the given mode. The prefix is computed after this() has set the
        /// GUID id, because GetPreffix embeds myId; with no parent the prefix is
        /// "task.log(&lt;id&gt;)".
        /// </summary>
        public TaskLog(TaskLog.LogMode aLogMode) : this()
        {
            this.myLogMode = aLogMode;
            this.myLevel = 0;
            this.myTextPreffix = GetPreffix();
        }

        /// <summary>
        /// Child constructor with an explicit mode. It does not chain to this(), so no GUID or date
        /// is assigned: the date stays empty and the id is set only when a parent is given. With a
        /// null parent the result is a Manual, level-0 log with empty id, paths and prefix.
        /// </summary>
        public TaskLog(TaskLog aParentTaskLog, TaskLog.LogMode aLogMode)
        {
            this.myLogFolderPath = "";
            this.myTextLogFileName = "";
            this.myXmlLogFileName = "";
            this.myId = "";
            this.myDate = "";
            this.myTextPreffix = "";
            this.myInstanceName = "";
            this.myApplicationInstanceName = "";
            this.myTask = new Task();
            this.myExecutionProgressMax = 1;
            this.myExecutionCustomStatus = "";
            this.myExecutionStartDate = "";
            this.myExecutionRestartDate = "";
            this.myExecutionEndDate = "";
            this.myExecutionDuration = "";
            this.myChildTaskLogs = new List<TaskLog>();
            this.myTaskResults = new List<TaskResult>();
            this.myTaskErrors = new List<TaskResult>();
            this.myTaskWarnings = new List<TaskResult>();
            this.myTaskMessages = new List<TaskResult>();
            this.myTaskExceptions = new List<TaskResult>();
            this.myTaskEvents = new List<TaskResult>();
            this.myTaskCheckpoints = new List<TaskResult>();
            this.myReportAttributeNames = new List<String>();
            if (aParentTaskLog != null)
            {
                // The folder and both file-name patterns come from the parent. GetLogFilePath
                // resolves file paths through the root, but SaveXmlRoot checks these copies on the
                // child before saving anything.
                this.myLogFolderPath = aParentTaskLog.LogFolderPath;
                this.myTextLogFileName = aParentTaskLog.TextLogFileName;
                this.myXmlLogFileName = aParentTaskLog.XmlLogFileName;
                // Child ids are the current tick count, not a GUID, so children created within the
                // same clock tick share an id, and GetTaskLogWithId then returns the first one in
                // depth-first order.
                this.myId = DateTime.Now.Ticks.ToString();
                this.myLogMode = aLogMode;
                // The parent must be linked before GetPreffix runs, since the child prefix embeds
                // the parent's id.
                this.myParentTaskLog = aParentTaskLog;
                this.myTextPreffix = GetPreffix();
                // Level is set after the parent link because it reads the parent's Level. The
                // prefix is then replaced by the indented form; for example, at level 2 with
                // parent id P and own id C, it is two (char)3 characters followed by
                // "task.log(P):child.task.logs:task.log(C)".
                this.myLevel = myParentTaskLog.Level + 1;
                this.myTextPreffix = new string((char)3, this.myLevel) + GetPreffix();
            }
        }

        /// <summary>
        /// Works like the two-argument child constructor, except that the mode is inherited from
        /// the parent's Mode instead of passed in.
        /// </summary>
        public TaskLog(TaskLog aParentTaskLog)
        {
            this.myLogFolderPath = "";
            this.myTextLogFileName = "";
            this.myXmlLogFileName = "";
            this.myId = "";
            this.myDate = "";
            this.myTextPreffix = "";
            this.myInstanceName = "";
            this.myApplicationInstanceName = "";
            this.myTask = new Task();
            this.myExecutionProgressMax = 1;
            this.myExecutionCustomStatus = "";
            this.myExecutionStartDate = "";
            this.myExecutionRestartDate = "";
            this.myExecutionEndDate = "";
            this.myExecutionDuration = "";
            this.myChildTaskLogs = new List<TaskLog>();
            this.myTaskResults = new List<TaskResult>();
            this.myTaskErrors = new List<TaskResult>();
            this.myTaskWarnings = new List<TaskResult>();
            this.myTaskMessages = new List<TaskResult>();
            this.myTaskExceptions = new List<TaskResult>();
            this.myTaskEvents = new List<TaskResult>();
            this.myTaskCheckpoints = new List<TaskResult>();
            this.myReportAttributeNames = new List<String>();
            if (aParentTaskLog != null)
            {
                this.myLogFolderPath = aParentTaskLog.LogFolderPath;
                this.myTextLogFileName = aParentTaskLog.TextLogFileName;
                this.myXmlLogFileName = aParentTaskLog.XmlLogFileName;
                this.myId = DateTime.Now.Ticks.ToString();
                this.myLogMode = aParentTaskLog.Mode;
                this.myParentTaskLog = aParentTaskLog;
                this.myTextPreffix = GetPreffix();
                this.myLevel = myParentTaskLog.Level + 1;
                this.myTextPreffix = new string((char)3, this.myLevel) + GetPreffix();
            }
        }

        /// <summary>
        /// Root log that writes to aLogFolderPath. An empty or null XML name becomes the pattern
        /// "log_*.xml", and the text name is always "log_*.txt"; FormTextFilePath later replaces
        /// "*" with the id. The id is the tick count because this constructor does not chain to
        /// this().
        /// </summary>
        public TaskLog(String aLogFolderPath, String aXmlLogFileName, TaskLog.LogMode aLogMode)
        {
            this.myLogFolderPath = aLogFolderPath;
            this.myXmlLogFileName = (String.IsNullOrEmpty(aXmlLogFileName) ? "log_*.xml" : aXmlLogFileName);
            this.myTextLogFileName = "log_*.txt";
            this.myId = DateTime.Now.Ticks.ToString();
            this.myDate = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myLogMode = aLogMode;
            this.myTextPreffix = GetPreffix();
        }

        /// <summary>
        /// Splits a full XML path into folder and file name; for example, "logs/run_*.xml" gives
        /// folder "logs" and name "run_*.xml". A bare file name gives an empty folder, and
        /// SaveXmlRoot then saves nothing because it needs a non-empty folder.
        /// </summary>
        public TaskLog(String aXmlLogFilePath, TaskLog.LogMode aLogMode = TaskLog.LogMode.Manual) : 
                this(Path.GetDirectoryName(aXmlLogFilePath), Path.GetFileName(aXmlLogFilePath), aLogMode)
        {
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Written as the id attribute. Changing it after creation does not rebuild the text
        /// prefix, which already embeds the old id.
        /// </summary>
        [XmlAttribute("id")]
        public String Id
        {
            get
            {
                return this.myId;
            }
            set
            {
                this.myId = value;
            }
        }
        [XmlAttribute("date")]
        public String Date
        {
            get
            {
                return this.myDate;
            }
            set
            {
                this.myDate = value;
            }
        }
        /// <summary>
        /// Serialized so that a loaded tree keeps its depths. Setting it changes the indentation of
        /// later text nodes but not the prefix built in the constructor.
        /// </summary>
        [XmlElement("level")]
        public int Level
        {
            get
            {
                return this.myLevel;
            }
            set
            {
                this.myLevel = value;
            }
        }
        /// <summary>
        /// Setting the mode changes the side effects from the next Add or Set call onward; children
        /// created earlier keep the mode they were given.
        /// </summary>
        [XmlElement("mode")]
        public TaskLog.LogMode Mode
        {
            get
            {
                return this.myLogMode;
            }
            set
            {
                this.myLogMode = value;
            }
        }
        /// <summary>
        /// Read by SaveXmlRoot and SaveXml(). On a child, only the root's value decides where files
        /// go, but an empty value on the child itself makes SaveXmlRoot calls from that child save
        /// nothing.
        /// </summary>
        [XmlElement("logFolderPath")]
        public String LogFolderPath
        {
            get
            {
                return this.myLogFolderPath;
            }
            set
            {
                this.myLogFolderPath = value;
            }
        }
        /// <summary>
        /// Pattern for the text log name: FormTextFilePath replaces "*" with the root's id, and an
        /// empty value falls back to "log_&lt;id&gt;.txt".
        /// </summary>
        [XmlElement("textLogFileName")]
        public String TextLogFileName
        {
            get
            {
                return this.myTextLogFileName;
            }
            set
            {
                this.myTextLogFileName = value;
            }
        }
        [XmlElement("xmlLogFileName")]
        public String XmlLogFileName
        {
            get
            {
                return this.myXmlLogFileName;
            }
            set
            {
                this.myXmlLogFileName = value;
            }
        }
        [XmlElement("instanceName")]
        public String InstanceName
        {
            get
            {
                return this.myInstanceName;
            }
            set
            {
                this.myInstanceName = value;
            }
        }
        [XmlElement("applicationInstanceName")]
        public String ApplicationInstanceName
        {
            get
            {
                return this.myApplicationInstanceName;
            }
            set
            {
                this.myApplicationInstanceName = value;
            }
        }
        [XmlElement("task")]
        public Task Task
        {
            get
            {
                return this.myTask;
            }
            set
            {
                this.myTask = value;
            }
        }
        /// <summary>
        /// Raw progress value; this class enforces no range against ExecutionProgressMax.
        /// </summary>
        [XmlElement("execution.progressIndex")]
        public float ExecutionProgressIndex
        {
            get
            {
                return this.myExecutionProgressIndex;
            }
            set
            {
                this.myExecutionProgressIndex = value;
            }
        }
        [XmlElement("execution.progressMax")]
        public float ExecutionProgressMax
        {
            get
            {
                return this.myExecutionProgressMax;
            }
            set
            {
                this.myExecutionProgressMax = value;
            }
        }
        [XmlElement("execution.status")]
        public Task.TaskExecutionStatus ExecutionStatus
        {
            get
            {
                return this.myExecutionStatus;
            }
            set
            {
                this.myExecutionStatus = value;
            }
        }
        [XmlElement("execution.state")]
        public Task.TaskExecutionState ExecutionState
        {
            get
            {
                return this.myExecutionState;
            }
            set
            {
                this.myExecutionState = value;
            }
        }
        [XmlElement("execution.customStatus")]
        public String ExecutionCustomStatus
        {
            get
            {
                return this.myExecutionCustomStatus;
            }
            set
            {
                this.myExecutionCustomStatus = value;
            }
        }
        [XmlElement("execution.startDate")]
        public String ExecutionStartDate
        {
            get
            {
                return this.myExecutionStartDate;
            }
            set
            {
                this.myExecutionStartDate = value;
            }
        }
        [XmlElement("execution.reStartDate")]
        public String ExecutionRestartDate
        {
            get
            {
                return this.myExecutionRestartDate;
            }
            set
            {
                this.myExecutionRestartDate = value;
            }
        }
        [XmlElement("execution.endDate")]
        public String ExecutionEndDate
        {
            get
            {
                return this.myExecutionEndDate;
            }
            set
            {
                this.myExecutionEndDate = value;
            }
        }
        /// <summary>
        /// Computed on every read from the start and end dates in "yyyyMMdd HH:mm:ss.fff" form, so
        /// XmlSerializer writes the computed value. For example, start 10:00:00.000 and end
        /// 10:01:30.500 on the same day give "00:01:30.5000000". If either date is empty or in
        /// another format, the result is "". On deserialization the setter stores into
        /// myExecutionDuration, which this getter never returns.
        /// </summary>
        [XmlElement("execution.duration")]
        public string ExecutionDuration
        {
            get
            {
                DateTime executionStartDateTime;
                if (DateTime.TryParseExact(myExecutionStartDate, "yyyyMMdd HH:mm:ss.fff", 
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out executionStartDateTime))
                {
                    DateTime executionEndDateTime;
                    if (DateTime.TryParseExact(myExecutionEndDate, "yyyyMMdd HH:mm:ss.fff",
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out executionEndDateTime))
                    {
                        TimeSpan timeDifference = executionEndDateTime.Subtract(executionStartDateTime);
                        return timeDifference.ToString();
                    }
                }
                return "";
            }
            set
            {
                this.myExecutionDuration = value;
            }
        }
        [XmlElement("execution.resultLevel")]
        public int ExecutionResultLevel
        {
            get
            {
                return this.myExecutionResultLevel;
            }
            set
            {
                this.myExecutionResultLevel = value;
            }
        }
        /// <summary>
        /// Get-only list: XmlSerializer fills it by adding items to the instance the getter
        /// returns, and the null guard ensures that an instance exists to add to.
        /// </summary>
        [XmlArray("child.taskLogs")]
        [XmlArrayItem("taskLog")]
        public List<TaskLog> ChildTaskLogs
        {
            get
            {
                if(this.myChildTaskLogs == null)
                {
                    this.myChildTaskLogs = new List<TaskLog>();
                }
                return this.myChildTaskLogs;
            }
        }
        /// <summary>
        /// Written to XML as taskResults/taskResult. This is the only result data that survives a
        /// save and load; CalculateLists splits it into the per-kind lists afterwards.
        /// </summary>
        [XmlArrayItem("taskResult")]
        [XmlArray("taskResults")]
        public List<TaskResult> TaskResults
        {
            get
            {
                if (this.myTaskResults == null)
                {
                    this.myTaskResults = new List<TaskResult>();
                }
                return this.myTaskResults;
            }
        }
        /// <summary>
        /// Not written to XML, because the same objects are in TaskResults. Adding to these lists
        /// directly bypasses myTaskResults and the log-mode output.
        /// </summary>
        [XmlIgnore]
        public List<TaskResult> TaskErrors
        {
            get
            {
                if (this.myTaskErrors == null)
                {
                    this.myTaskErrors = new List<TaskResult>();
                }
                return this.myTaskErrors;
            }
        }
        [XmlIgnore]
        public List<TaskResult> TaskWarnings
        {
            get
            {
                if (this.myTaskWarnings == null)
                {
                    this.myTaskWarnings = new List<TaskResult>();
                }
                return this.myTaskWarnings;
            }
        }
        [XmlIgnore]
        public List<TaskResult> TaskMessages
        {
            get
            {
                if (this.myTaskMessages == null)
                {
                    this.myTaskMessages = new List<TaskResult>();
                }
                return this.myTaskMessages;
            }
        }
        [XmlIgnore]
        public List<TaskResult> TaskExceptions
        {
            get
            {
                if (this.myTaskExceptions == null)
                {
                    this.myTaskExceptions = new List<TaskResult>();
                }
                return this.myTaskExceptions;
            }
        }
        [XmlIgnore]
        public List<TaskResult> TaskEvents
        {
            get
            {
                if (this.myTaskEvents == null)
                {
                    this.myTaskEvents = new List<TaskResult>();
                }
                return this.myTaskEvents;
            }
        }
        [XmlIgnore]
        public List<TaskResult> TaskCheckpoints
        {
            get
            {
                if (this.myTaskCheckpoints == null)
                {
                    this.myTaskCheckpoints = new List<TaskResult>();
                }
                return this.myTaskCheckpoints;
            }
        }
        /// <summary>
        /// Replaces the list reference. Null is allowed, and SaveReport then writes only the Kind
        /// and ResultCode columns.
        /// </summary>
        [XmlElement("reportAttributeNames")]
        public List<String> ReportAttributeNames
        {
            get
            {
                return this.myReportAttributeNames;
            }
            set
            {
                this.myReportAttributeNames = value;
            }
        }

        #endregion Properties

        #region Redirected methods

        // SetLogFile
        // Parameters:
        //      aLogFolderPath      : mandatory
        //      aTextLogFileName    : optional
        //      aXmlLogFileName     : optional
        public void SetLogFile (String aLogFolderPath, String aTextLogFileName = "", String aXmlLogFileName = "")
        {
            // Keeps the current folder only when aLogFolderPath equals "" exactly. A null argument
            // is not equal to "", so it replaces the folder with null, after which SaveXmlRoot
            // saves nothing.
            this.myLogFolderPath = (!(aLogFolderPath != "") ? myLogFolderPath : aLogFolderPath);
            // Unlike the folder, empty file names do not keep the previous value: they reset to
            // the "log_*.txt" and "log_*.xml" patterns.
            this.myTextLogFileName = (!String.IsNullOrEmpty(aTextLogFileName) ? aTextLogFileName : "log_*.txt");
            this.myXmlLogFileName = (String.IsNullOrEmpty(aXmlLogFileName) ? "log_*.xml" : aXmlLogFileName);
        }

        /// <summary>
        /// Pushes this log's results into its parent through AddTaskResults. The same TaskResult
        /// objects then sit in both logs' lists, and the parent's log mode writes each one again.
        /// For a root log there is no parent and nothing happens.
        /// </summary>
        public void MergeParentTaskResults()
        {
            if (myParentTaskLog != null)
            {
                this.myParentTaskLog.AddTaskResults(this);
            }
        }

        /// <summary>
        /// Re-adds each of aTaskLog's results to this log by kind through the single-result Add
        /// methods, so the per-kind lists and log-mode output update as they do for new results.
        /// Kinds outside the six handled here are skipped. aTaskLog must not be this log, because
        /// the Add methods append to myTaskResults while it is being enumerated, which List
        /// enumeration does not allow.
        /// </summary>
        public void AddTaskResults(TaskLog aTaskLog)
        {
            foreach (TaskResult aTaskResult in aTaskLog.myTaskResults)
            {
                switch (aTaskResult.Kind)
                {
                    case TaskResult.TaskResultKind.Checkpoint:
                        AddTaskCheckpoint(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Error:
                        AddTaskError(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Exception:
                        AddTaskException(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Message:
                        AddTaskMessage(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Event:
                        AddTaskEvent(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Warning:
                        AddTaskWarning(aTaskResult);
                        break;
                }
            }
        }

        // Calculates generated variables - may be temporary
        private void CalculateLists()
        {
            // The lists are replaced, not cleared, so lists previously obtained from TaskErrors
            // and the other per-kind properties keep their old contents and no longer track this
            // log.
            this.myTaskCheckpoints = new List<TaskResult>();
            this.myTaskErrors = new List<TaskResult>();
            this.myTaskEvents = new List<TaskResult>();
            this.myTaskExceptions = new List<TaskResult>();
            this.myTaskMessages = new List<TaskResult>();
            this.myTaskWarnings = new List<TaskResult>();
            // Rebuilds each per-kind list from the flat list, in its order, then does the same for
            // every descendant; results of any other kind land in no list. Load and
            // LoadFromXmlString call this because the per-kind lists are not in the XML.
            foreach (TaskResult aTaskResult in myTaskResults)
            {
                switch (aTaskResult.Kind)
                {
                    case TaskResult.TaskResultKind.Checkpoint:
                        myTaskCheckpoints.Add(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Error:
                        myTaskErrors.Add(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Event:
                        myTaskEvents.Add(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Exception:
                        myTaskExceptions.Add(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Message:
                        myTaskMessages.Add(aTaskResult);
                        break;
                    case TaskResult.TaskResultKind.Warning:
                        myTaskWarnings.Add(aTaskResult);
                        break;
                }
            }
            foreach (TaskLog aChildTaskLog in ChildTaskLogs)
            {
                aChildTaskLog.CalculateLists();
            }
        }

        #endregion Redirected methods

        #region Add log elements

        // Add task errors from other TaskLog
        public void AddTaskErrors(TaskLog aTaskLog)
        {
            // Copies only aTaskLog's own errors, not its children's. AddTaskError also appends
            // each one to this log's flat list and triggers output in this log's mode.
            foreach (TaskResult aTaskResult in aTaskLog.myTaskErrors)
            {
                AddTaskError(aTaskResult);
            }
        }

        // Add task warnings from other TaskLog
        public void AddTaskWarnings(TaskLog aTaskLog)
        {
            // Same pattern as AddTaskErrors: the TaskResult objects are shared, and each produces
            // one output in this log's mode.
            foreach (TaskResult aTaskResult in aTaskLog.myTaskWarnings)
            {
                AddTaskWarning(aTaskResult);
            }
        }

        /// <summary>
        /// Reads aTaskLog's per-kind message list, so results that exist only in its flat list are
        /// not copied.
        /// </summary>
        public void AddTaskMessages(TaskLog aTaskLog)
        {
            foreach (TaskResult aTaskResult in aTaskLog.myTaskMessages)
            {
                AddTaskMessage(aTaskResult);
            }
        }

        public void AddTaskEvents(TaskLog aTaskLog)
        {
            foreach (TaskResult aTaskResult in aTaskLog.myTaskEvents)
            {
                AddTaskEvent(aTaskResult);
            }
        }

        /// <summary>
        /// Re-files each exception here through AddTaskException(TaskResult); a child's exceptions
        /// are not included.
        /// </summary>
        public void AddTaskExceptions(TaskLog aTaskLog)
        {
            foreach (TaskResult aTaskResult in aTaskLog.myTaskExceptions)
            {
                AddTaskException(aTaskResult);
            }
        }

        public void AddTaskCheckpoints(TaskLog aTaskLog)
        {
            foreach (TaskResult aTaskResult in aTaskLog.myTaskCheckpoints)
            {
                AddTaskCheckpoint(aTaskResult);
            }
        }

        // Add Execption to a TaskLog
        public TaskResult AddTaskException(String aTitle, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName)
        {
            // Builds the result id from the current tick count plus this log's result count plus
            // one; for example, with 3 results already recorded, the id ends in "_4". The counter
            // belongs to this log only, since each child counts its own results.
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" + 
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Exception
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            this.myTaskExceptions.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Same as the title-only overload, plus the description, which is set through SetValue
        /// after construction.
        /// </summary>
        public TaskResult AddTaskException(String aTitle, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName, String aDescription)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Exception
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            aTaskResult.Description.SetValue(aDescription);
            this.myTaskExceptions.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Passes aException to the TaskResult constructor in place of the null used by the title
        /// overloads; this method sets no title or description itself.
        /// </summary>
        public TaskResult AddTaskException(Exception aException, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Exception
                , aCriticality
                , aException
                , aApplicationModuleName
                , "");
            this.myTaskExceptions.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Like the exception-only overload, with a description set after construction.
        /// </summary>
        public TaskResult AddTaskException(Exception aException, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName, String aDescription)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Exception
                , aCriticality
                , aException
                , aApplicationModuleName
                , "");
            aTaskResult.Description.SetValue(aDescription);
            this.myTaskExceptions.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        // Add Exception to a TaskLog
        public TaskResult AddTaskException(TaskResult aTaskResult)
        {
            // Adds an already built result without checking its Kind, so a result of any kind can
            // land in the exceptions list. After a load, CalculateLists would file that result by
            // its Kind instead.
            this.myTaskExceptions.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        // AddTaskError
        // Errors are added to this Log
        // Input : Error (TaskResult)
        public TaskResult AddTaskError(TaskResult aTaskResult)
        {
            // The Kind of the given result is not checked here either; it is filed as an error and
            // appended to the flat list.
            this.myTaskErrors.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Builds an error with a title and description. The overload below also sets ResultCode,
        /// which SaveReport writes as its second column.
        /// </summary>
        public TaskResult AddTaskError(String aTitle, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName, String aDescription)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Error
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            aTaskResult.Description.SetValue(aDescription);
            this.myTaskErrors.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        public TaskResult AddTaskError(String aTitle, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName, String aDescription, String aResultCode)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Error
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            aTaskResult.Description.SetValue(aDescription);
            aTaskResult.ResultCode = aResultCode;
            this.myTaskErrors.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Builds an error identified only by criticality, module and result code; it sets no title
        /// or description.
        /// </summary>
        public TaskResult AddTaskError(TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName, String aResultCode)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Error
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.ResultCode = aResultCode;
            this.myTaskErrors.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Builds a warning from an exception: unlike AddTaskException, it files the result under
        /// warnings with Kind Warning.
        /// </summary>
        public TaskResult AddTaskWarning(Exception aException, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Warning
                , aCriticality
                , aException
                , aApplicationModuleName
                , "");
            this.myTaskWarnings.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        // For internal use only
        public void AddTaskWarning(TaskResult aTaskResult)
        {
            // AddTaskResults uses this to re-file copied results; unlike the public builders, it
            // returns nothing.
            this.myTaskWarnings.Add(aTaskResult);
            AddTaskResult(aTaskResult);
        }

        public TaskResult AddTaskWarning(String aTitle, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName, String aDescription)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Warning
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            aTaskResult.Description.SetValue(aDescription);
            this.myTaskWarnings.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        public TaskResult AddTaskWarning(String aTitle, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Warning
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            this.myTaskWarnings.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        // For internal use only
        public void AddTaskEvent(TaskResult aTaskResult)
        {
            this.myTaskEvents.Add(aTaskResult);
            AddTaskResult(aTaskResult);
        }

        /// <summary>
        /// Builds an event with a title, description and result code. Events have their own list,
        /// and HasResults does not look at them.
        /// </summary>
        public TaskResult AddTaskEvent(String aEventTitle, TaskResult.TaskResultCriticality aCriticality,
            String aApplicationModuleName, String aEventDescription, String aResultCode)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Event
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aEventTitle);
            aTaskResult.Description.SetValue(aEventDescription);
            aTaskResult.ResultCode = aResultCode;
            this.myTaskEvents.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        // For internal use only
        public void AddTaskMessage(TaskResult aTaskResult)
        {
            this.myTaskMessages.Add(aTaskResult);
            AddTaskResult(aTaskResult);
        }

        /// <summary>
        /// Builds a message from only a criticality and a result code, passing an empty module
        /// name.
        /// </summary>
        public TaskResult AddTaskMessage(TaskResult.TaskResultCriticality aCriticality,
            String aResultCode)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Message
                , aCriticality
                , null
                , "" // Application Module is not important for this message type
                , "");
            aTaskResult.ResultCode = aResultCode;
            this.myTaskMessages.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Builds a message with a title and description; the next overload omits the description.
        /// </summary>
        public TaskResult AddTaskMessage(String aTitle, TaskResult.TaskResultCriticality aCriticality,
            String aApplicationModuleName, String aMessageDescription)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Message
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            aTaskResult.Description.SetValue(aMessageDescription);
            this.myTaskMessages.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        public TaskResult AddTaskMessage(String aTitle, TaskResult.TaskResultCriticality aCriticality,
            String aApplicationModuleName)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Message
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            this.myTaskMessages.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        // For internal use only
        public void AddTaskCheckpoint(TaskResult aTaskResult)
        {
            this.myTaskCheckpoints.Add(aTaskResult);
            AddTaskResult(aTaskResult);
        }

        /// <summary>
        /// The Declare_* methods record their phase changes through this overload, each with an
        /// empty module name.
        /// </summary>
        public TaskResult AddTaskCheckpoint(String aTitle, TaskResult.TaskResultCriticality aCriticality
            , String aApplicationModuleName)
        {
            DateTime dt = DateTime.Now;
            TaskResult aTaskResult = new TaskResult(dt.Ticks.ToString() + "_" +
                    (this.myTaskResults.Count + 1).ToString()
                , TaskResult.TaskResultKind.Checkpoint
                , aCriticality
                , null
                , aApplicationModuleName
                , "");
            aTaskResult.Title.SetValue(aTitle);
            this.myTaskCheckpoints.Add(aTaskResult);
            AddTaskResult(aTaskResult);
            return aTaskResult;
        }

        /// <summary>
        /// Central step for every result: it appends to the flat list, then applies the log mode.
        /// In Snap the text line is written under this log's prefix into the root's text file. In
        /// XmlDynamic the whole tree is saved from the root, so each new result costs one full
        /// serialization of the tree.
        /// </summary>
        public void AddTaskResult(TaskResult aTaskResult)
        {
            this.myTaskResults.Add(aTaskResult);
            if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.AppendTextNode(aTaskResult);
            }
            if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.SaveXmlRoot();
            }
        }

        /// <summary>
        /// Creates a child in this log's mode, links it and writes it. The child's constructor
        /// copies folder and file names from this log, and its paths resolve through the root, so
        /// it writes to the same files.
        /// </summary>
        public TaskLog AddChildTaskLog()
        {
            TaskLog aChildTaskLog = new TaskLog(this, this.Mode);
            this.AddChildTaskLog(aChildTaskLog);
            return aChildTaskLog;
        }

        // AddChildTaskLog
        // Adds a child task log to this
        public void AddChildTaskLog(TaskLog aChildTaskLog)
        {
            // A null argument is still appended to the list, but no output is written for it.
            this.myChildTaskLogs.Add(aChildTaskLog);
            if (aChildTaskLog != null)
            {
                if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    this.AppendTextNode(aChildTaskLog);
                }
                if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    this.SaveXmlRoot();
                }
            }
        }

        /// <summary>
        /// Compares by reference. The break ends the loop right after Remove, because continuing a
        /// foreach over a List after changing it throws. No output is written: the next XML save no
        /// longer contains the child, while text lines already appended stay in the file.
        /// </summary>
        public void RemoveChildTaskLog(TaskLog aChildTaskLog)
        {
            foreach (TaskLog childTaskLog in myChildTaskLogs)
            {
                if (childTaskLog == aChildTaskLog)
                {
                    myChildTaskLogs.Remove(childTaskLog);
                    break;
                }
            }
        }

        #endregion Add log elements

        #region Declare properties
        
        // Declares General properties
        public void Task_SetGeneralProperties(String aTaskName, String aTaskTitle, String aTaskDescription)
        {
            // Name, title and description are each compared first, so a call that repeats the
            // current values writes nothing. Title and description are compared through GetLabel
            // and set through SetValue on the task's objects.
            if (myTask.Name != aTaskName)
            {
                // XmlDynamic saves the XML before the new value is assigned, so that snapshot still
                // holds the old name.
                if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    AppendTextNode("task.properties:name", aTaskName);
                }
                if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    SaveXmlRoot();
                }
            }
            myTask.Name = aTaskName;
            if (myTask.Title.GetLabel() != aTaskTitle)
            {
                if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    AppendTextNode("task.properties:title", aTaskTitle);
                }
                if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    SaveXmlRoot();
                }
            }
            myTask.Title.SetValue(aTaskTitle);
            if (myTask.Description.GetLabel() != aTaskDescription)
            {
                if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    AppendTextNode("task.properties:description", aTaskDescription);
                }
                if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
                {
                    SaveXmlRoot();
                }
            }
            myTask.Description.SetValue(aTaskDescription);
        }

        // Declares ExecutionProgressmax (%) of the task
        public void SetExecutionProgressmax(int aExecutionProgressMax)
        {
            // In SnapAndXmlDynamic the setters below both write the text node and save the XML.
            this.myExecutionProgressMax = aExecutionProgressMax;
            // This and the Set methods below write at most one text line and one XML save per
            // call. Unlike Task_SetGeneralProperties, they do not compare with the old value, so
            // setting the same value writes again.
            if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                AppendTextNode("execution.state:progressMax", aExecutionProgressMax.ToString());
            }
            if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.SaveXmlRoot();
            }
        }

        // Declares ExecutionProgressIndex (%) of the task
        public void SetExecutionProgressIndex(float aExecutionProgressIndex)
        {
            // The float is turned into text with the current culture, so the decimal separator in
            // the text log depends on the machine's settings; for example, 0.5 may appear as "0.5"
            // or "0,5".
            this.myExecutionProgressIndex = aExecutionProgressIndex;
            if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                AppendTextNode("execution.state:progressIndex", aExecutionProgressIndex.ToString());
            }
            if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.SaveXmlRoot();
            }
        }

        // Declares ExecutionState of the task
        public void SetExecutionState(Task.TaskExecutionState aExecutionState)
        {
            // Writes the enum name, for example "END". The task object is not updated here; only
            // SetTaskExecution copies the state into myTask.
            this.myExecutionState = aExecutionState;
            if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                AppendTextNode("execution.state:state", aExecutionState.ToString());
            }
            if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.SaveXmlRoot();
            }
        }

        // Declares ExecutionStatus of the task
        public void SetExecutionStatus(Task.TaskExecutionStatus aExecutionStatus)
        {
            // The text key here is "execution.Status:Status", spelled differently from the
            // "execution.state" keys used by the other setters and by GetTextNode.
            this.myExecutionStatus = aExecutionStatus;
            if ((this.myLogMode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                AppendTextNode("execution.Status:Status", aExecutionStatus.ToString());
            }
            if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.SaveXmlRoot();
            }
        }

        // Declares ResultLevel of the task
        public void SetResultLevel(int aResultLevel)
        {
            // Stores the result level as given; nothing in this class derives it from the recorded
            // results.
            this.myExecutionResultLevel = aResultLevel;
            if ((this.Mode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                AppendTextNode("execution.state:resultLevel", aResultLevel.ToString());
            }
            if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.SaveXmlRoot();
            }
        }

        /// <summary>
        /// Adds a string-typed attribute to the task's Detail and writes it under the key
        /// "task.properties:task.properties.detail:&lt;name&gt;". Whether a repeated name replaces
        /// the old attribute or adds another is up to Detail.AddAttribute.
        /// </summary>
        public void Task_AddDetailProperties (String aName, String aValue) 
        {
            ObjectAttribute someAttribute = this.myTask.Detail.AddAttribute(new ObjectAttribute(aName, aValue, ObjectAttributeValueType.String));
            if ((this.Mode == TaskLog.LogMode.Snap) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                AppendTextNode("task.properties:task.properties.detail:" + aName, aValue);
            }
            if ((this.myLogMode == TaskLog.LogMode.XmlDynamic) || (this.myLogMode == TaskLog.LogMode.SnapAndXmlDynamic))
            {
                this.SaveXmlRoot();
            }
        }

        /// <summary>
        /// Stores the caller's list itself, so later changes to that list change the report
        /// columns; no output is written.
        /// </summary>
        public void SetReportAttributes(List<String> someReportAttributeNames)
        {
            myReportAttributeNames = someReportAttributeNames;
        }

        #endregion Declare properties

        #region Clear log elements

        // ClearTaskResults
        // Cleans all task results
        public void ClearTaskResults()
        {
            // Clears this log's errors, exceptions, messages, flat list and warnings only. Events
            // and checkpoints stay in their lists, so HasTaskEvents, HasTaskCheckpoints and their
            // counts still see them. Children are untouched, and nothing is written to the log
            // files.
            this.ClearTaskErrors();
            this.ClearTaskExceptions();
            this.ClearTaskMessages();
            this.myTaskResults.Clear();
            this.ClearTaskWarnings();
        }

        // ClearTaskErrors
        // Cleans all TaskErrors
        public void ClearTaskErrors()
        {
            // Clears only the per-kind list. The same results remain in the flat list, so they are
            // still returned by GetTaskResults, saved to XML and restored as errors by
            // CalculateLists after a load.
            this.myTaskErrors.Clear();
        }

        // ClearTaskWarnings
        // Cleans all TaskWarnings
        public void ClearTaskWarnings()
        {
            this.myTaskWarnings.Clear();
        }

        // ClearTaskMessages
        // Cleans all TaskMessages
        public void ClearTaskMessages()
        {
            this.myTaskMessages.Clear();
        }

        // ClearTaskExceptions
        // Cleans all TaskExceptions
        public void ClearTaskExceptions()
        {
            this.myTaskExceptions.Clear();
        }

        // ClearTaskCheckpoints
        // Cleans all TaskCheckpoints
        public void ClearTaskCheckpoints()
        {
            // As with the other per-kind clears, the flat list keeps the checkpoints.
            this.myTaskCheckpoints.Clear();
        }

        #endregion Clear log elements

        #region Textnode handling

        #region Textnode display
        /// <summary>
        /// Builds the key that starts each text line. A root gives "task.log(&lt;id&gt;)", and a
        /// child gives "task.log(&lt;parentId&gt;):child.task.logs:task.log(&lt;id&gt;)". Only the
        /// direct parent is named, so deeper ancestry shows only through the indentation that the
        /// constructors add.
        /// </summary>
        private String GetPreffix()
        {
            if (this.myParentTaskLog != null)
            {
                return "task.log(" + this.myParentTaskLog.Id + "):child.task.logs:task.log(" + this.myId + ")";
            }
            return "task.log(" + this.myId + ")";
        }

        #endregion Textnode display

        #region Textnode file ops

        // GetLogFilePath
        // Gets Log file path for TaskLog
        public String GetLogFilePath(TaskLog.LogMode aLogMode = TaskLog.LogMode.Snap)
        {
            // Every node resolves to the root's path, so the whole tree shares one text file and
            // one XML file. The Snap modes select the text name, and every other mode, including
            // Manual and its aliases, selects the XML name; both use the root's folder and id.
            if (this.myParentTaskLog != null)
            {
                return myParentTaskLog.GetLogFilePath(aLogMode);
            }
            return (aLogMode == TaskLog.LogMode.Snap) || (aLogMode == TaskLog.LogMode.SnapAndXmlDynamic)
                    ? FormTextFilePath(this.myLogFolderPath, this.myTextLogFileName, this.myId, TaskLog.LogMode.Snap)
                    : FormTextFilePath(this.myLogFolderPath, this.myXmlLogFileName, this.myId, TaskLog.LogMode.XmlDynamic);
        }

        /// <summary>
        /// Replaces each "*" in aFileName with aId; for example, folder "logs", name "log_*.txt"
        /// and id "42" give "log_42.txt" inside "logs". An empty or null name falls back to
        /// "log_&lt;id&gt;", with ".txt" for Snap and ".xml" for any other mode. A null folder
        /// counts as empty, giving a path relative to the working directory.
        /// </summary>
        private String FormTextFilePath(String aFolderPath, String aFileName, String aId, 
            TaskLog.LogMode aLogMode = TaskLog.LogMode.Snap)
        {
            return Path.Combine(aFolderPath ?? "",
                    String.IsNullOrEmpty(aFileName)
                    ? "log_" + aId + (aLogMode == TaskLog.LogMode.Snap ? ".txt" : ".xml")
                    : aFileName.Replace("*", aId));
        }

        #endregion Textnode file ops

        #endregion Textnode handling

        #region Getters and Setters

        /// <summary>
        /// Follows parent links upward, but the loop stops after 100 steps, so a longer chain or a
        /// cycle of links returns the node reached at that point rather than the true root.
        /// </summary>
        public TaskLog GetRootTaskLog()
        {
            TaskLog aRootTaskLog = this;
            int aDepth = 0;
            while (aRootTaskLog.GetParentTaskLog() != null && aDepth < 100)
            {
                aDepth = aDepth + 1;
                aRootTaskLog = aRootTaskLog.GetParentTaskLog();
            }
            return aRootTaskLog;
        }

        public TaskLog GetParentTaskLog()
        {
            return this.myParentTaskLog;
        }

        // GetTaskResults including from children
        public List<TaskResult> GetTaskResults(bool aIsRecursive)
        {
            // Passes all six kinds, so only results whose Kind is none of these are left out.
            return GetTaskResults(new TaskResult.TaskResultKind[] 
                {
                    TaskResult.TaskResultKind.Checkpoint,
                    TaskResult.TaskResultKind.Error,
                    TaskResult.TaskResultKind.Event,
                    TaskResult.TaskResultKind.Exception,
                    TaskResult.TaskResultKind.Message,
                    TaskResult.TaskResultKind.Warning
                }, aIsRecursive);
        }

        // GetTaskResults including from children by kind
        public List<TaskResult> GetTaskResults(TaskResult.TaskResultKind[] someKinds, bool aIsRecursive)
        {
            // This log's matching results come first in insertion order, then each child's results
            // depth-first. For example, with someKinds = {Error}, this log holding E1, W1, E2 and
            // one child holding E3, the result is E1, E2, E3. An empty array yields an empty list.
            // The TaskResult objects are shared, not copied.
            List<TaskResult> aTaskResults = new List<TaskResult>();
            foreach (TaskResult aTaskResult in this.myTaskResults)
            {
                foreach (TaskResult.TaskResultKind aKind in someKinds)
                {
                    if (aTaskResult.Kind == aKind)
                    {
                        aTaskResults.Add(aTaskResult);
                        break;
                    }
                }
            }
            if (aIsRecursive)
            {
                foreach (TaskLog aChildTaskLog in this.ChildTaskLogs)
                {
                    aTaskResults.AddRange(aChildTaskLog.GetTaskResults(someKinds, aIsRecursive));
                }
            }
            return aTaskResults;
        }

        // Retrieves all TaskResults which are Errors or Warnings
        public List<TaskResult> GetTaskErrorsAndWarnings() 
        {
            // Reads this log's per-kind lists only, errors first and then warnings; children are
            // not included.
            List<TaskResult> aTaskResults = new List<TaskResult>();
            foreach (TaskResult aTaskResult in TaskErrors)
            {
                aTaskResults.Add(aTaskResult);
            }
            foreach (TaskResult aTaskResult in TaskWarnings)
            {
                aTaskResults.Add(aTaskResult);
            }
            return aTaskResults;
        }

        /// <summary>
        /// Same as GetTaskErrorsAndWarnings, with exceptions appended last; it is not recursive.
        /// </summary>
        public List<TaskResult> GetTaskErrorsAndWarningsAndExceptions()
        {
            List<TaskResult> aTaskResults = new List<TaskResult>();
            foreach (TaskResult aTaskResult in TaskErrors)
            {
                aTaskResults.Add(aTaskResult);
            }
            foreach (TaskResult aTaskResult in TaskWarnings)
            {
                aTaskResults.Add(aTaskResult);
            }
            foreach (TaskResult aTaskResult in TaskExceptions)
            {
                aTaskResults.Add(aTaskResult);
            }
            return aTaskResults;
        }

        // GetTaskResultsRecursiveCount
        // Retrieves TaskResult count for this task and its children
        public int GetTaskResultsRecursiveCount()
        {
            // Counts this log's flat list plus every descendant's; for example, 4 here and
            // children holding 2 and 1 give 7.
            int taskResultRecursiveCount = 0;
            taskResultRecursiveCount = this.myTaskResults.Count;
            foreach (TaskLog aTaskLog in this.myChildTaskLogs)
            {
                taskResultRecursiveCount = taskResultRecursiveCount + 
                        aTaskLog.GetTaskResultsRecursiveCount();
            }
            return taskResultRecursiveCount;
        }

        // GetTaskErrorsRecursiveCount
        // Retrieves TaskError count for this task and its children
        public int GetTaskErrorsRecursiveCount()
        {
            // Counts the per-kind lists, so results added straight through AddTaskResult, which
            // does not touch those lists, are not included.
            int taskErrorRecursiveCount = 0;
            taskErrorRecursiveCount = this.myTaskErrors.Count;
            foreach (TaskLog aTaskLog in this.myChildTaskLogs)
            {
                taskErrorRecursiveCount = taskErrorRecursiveCount + aTaskLog.GetTaskErrorsRecursiveCount();
            }
            return taskErrorRecursiveCount;
        }

        // GetTaskWarningsRecursiveCount
        // Retrieves TaskWarning count for this task and its children
        public int GetTaskWarningsRecursiveCount()
        {
            // Same recursion as GetTaskErrorsRecursiveCount, over the warnings lists.
            int aTaskWarningsRecursiveCount = 0;
            aTaskWarningsRecursiveCount = this.myTaskWarnings.Count;
            foreach (TaskLog aTaskLog in this.myChildTaskLogs)
            {
                aTaskWarningsRecursiveCount = aTaskWarningsRecursiveCount
                        + aTaskLog.GetTaskWarningsRecursiveCount();
            }
            return aTaskWarningsRecursiveCount;
        }

        // GetTaskMessagesRecursiveCount
        // Retrieves TaskMessage count for this task and its children
        public int GetTaskMessagesRecursiveCount()
        {
            int aTaskMessagesRecursiveCount = 0;
            aTaskMessagesRecursiveCount = this.myTaskMessages.Count;
            foreach (TaskLog aTaskLog in this.myChildTaskLogs)
            {
                aTaskMessagesRecursiveCount = aTaskMessagesRecursiveCount
                        + aTaskLog.GetTaskMessagesRecursiveCount();
            }
            return aTaskMessagesRecursiveCount;
        }

        // GetTaskEventsRecursiveCount
        // Retrieves TaskEvent count for this task and its children
        public int GetTaskEventsRecursiveCount()
        {
            int aTaskEventsRecursiveCount = 0;
            aTaskEventsRecursiveCount = this.myTaskEvents.Count;
            foreach (TaskLog aTaskLog in this.myChildTaskLogs)
            {
                aTaskEventsRecursiveCount = aTaskEventsRecursiveCount
                        + aTaskLog.GetTaskEventsRecursiveCount();
            }
            return aTaskEventsRecursiveCount;
        }

        // GetTaskExceptionsRecursiveCount
        // Retrieves TaskException count for this task and its children
        public int GetTaskExceptionsRecursiveCount()
        {
            int aTaskExceptionsRecursiveCount = 0;
            aTaskExceptionsRecursiveCount = this.myTaskExceptions.Count;
            foreach (TaskLog aTaskLog in this.myChildTaskLogs)
            {
                aTaskExceptionsRecursiveCount = aTaskExceptionsRecursiveCount
                        + aTaskLog.GetTaskExceptionsRecursiveCount();
            }
            return aTaskExceptionsRecursiveCount;
        }

        // GetTaskCheckpointsRecursiveCount
        // Retrieves TaskCheckpoint count for this task and its children
        public int GetTaskCheckpointsRecursiveCount()
        {
            int aTaskCheckpointsRecursiveCount = 0;
            aTaskCheckpointsRecursiveCount = this.myTaskCheckpoints.Count;
            foreach (TaskLog aTaskLog in this.myChildTaskLogs)
            {
                aTaskCheckpointsRecursiveCount = aTaskCheckpointsRecursiveCount
                        + aTaskLog.GetTaskCheckpointsRecursiveCount();
            }
            return aTaskCheckpointsRecursiveCount;
        }

        // GetChildTaskLogsRecursiveCount
        // Retrieves TaskLog count for this task and its children
        public int GetChildTaskLogsRecursiveCount()
        {
            // Counts descendants, not this log itself: for 2 children where one has 3 children of
            // its own, the count is 2 + 3 = 5.
            int aTaskLogsRecursiveCount = 0;
            aTaskLogsRecursiveCount = this.myChildTaskLogs.Count;
            foreach (TaskLog aTaskLog in myChildTaskLogs)
            {
                aTaskLogsRecursiveCount = aTaskLogsRecursiveCount
                        + aTaskLog.GetChildTaskLogsRecursiveCount();
            }
            return aTaskLogsRecursiveCount;
        }

        // HasResults
        // Checks whether log or children contains results (errors, warnings, messages, exceptions, checkpoints)
        public bool HasResults()
        {
            // Events are not part of this check, so a tree holding only events reports false. Each
            // Has* call walks the tree separately.
            bool result = HasTaskErrors() || HasTaskWarnings() || HasTaskMessages() ||
                HasTaskExceptions() || HasTaskCheckpoints();
            return result;
        }

        // HasTaskErrors
        // Checks whether log or children contains errors
        public bool HasTaskErrors()
        {
            // Uses the per-kind list, so only results filed as errors count; the loop stops at the
            // first child subtree that has one.
            bool hasTaskError = myTaskErrors.Count > 0;
            foreach (TaskLog childTask in myChildTaskLogs) 
            {
                hasTaskError |= childTask.HasTaskErrors();
                if (hasTaskError) break;
            }
            return hasTaskError;
        }

        // HasTaskCheckpoints
        // Checks whether log or children contains checkpoints
        public bool HasTaskCheckpoints()
        {
            bool hasTaskCheckpoints = myTaskCheckpoints.Count > 0;
            foreach (TaskLog childTask in myChildTaskLogs)
            {
                hasTaskCheckpoints |= childTask.HasTaskCheckpoints();
                if (hasTaskCheckpoints) break;
            }
            return hasTaskCheckpoints;
        }

        // HasTaskErrorsOrExceptions
        // Checks whether log or children contains errors or exceptions
        public bool HasTaskErrorsOrExceptions()
        {
            return HasTaskErrors() || HasTaskExceptions();
        }

        // HasTaskErrorsOrExceptionsOrWarnings
        // Checks whether log or children contains errors, exceptions or warnings
        public bool HasTaskErrorsOrExceptionsOrWarnings()
        {
            // Each of the three checks walks the tree on its own, stopping at the first check that
            // succeeds.
            return HasTaskErrors() || HasTaskWarnings() || HasTaskExceptions();
        }

        // HasTaskWarnings
        // Checks whether log or children contains warnings
        public bool HasTaskWarnings()
        {
            bool hasTaskWarning = myTaskWarnings.Count > 0;
            foreach (TaskLog childTask in myChildTaskLogs)
            {
                hasTaskWarning |= childTask.HasTaskWarnings();
                if (hasTaskWarning) break;
            }
            return hasTaskWarning;
        }

        // HasTaskMessages
        // Checks whether log or children contains messages
        public bool HasTaskMessages()
        {
            bool hasTaskMessages = myTaskMessages.Count > 0;
            foreach (TaskLog childTask in myChildTaskLogs)
            {
                hasTaskMessages |= childTask.HasTaskMessages();
                if (hasTaskMessages) break;
            }
            return hasTaskMessages;
        }

        // HasTaskEvents
        // Checks whether log or children contains events
        public bool HasTaskEvents()
        {
            bool hasTaskEvents = myTaskEvents.Count > 0;
            foreach (TaskLog childTask in myChildTaskLogs)
            {
                hasTaskEvents |= childTask.HasTaskEvents();
                if (hasTaskEvents) break;
            }
            return hasTaskEvents;
        }

        // HasTaskExceptions
        // Checks whether log or children contains Exceptions
        public bool HasTaskExceptions()
        {
            bool hasTaskExceptions = myTaskExceptions.Count > 0;
            foreach (TaskLog childTask in myChildTaskLogs)
            {
                hasTaskExceptions |= childTask.HasTaskExceptions();
                if (hasTaskExceptions) break;
            }
            return hasTaskExceptions;
        }

        // HasTaskChildTaskLogs
        // Checks whether there are child TaskLogs
        public bool HasTaskChildTaskLogs()
        {
            // Checks only direct children, unlike the other Has* methods.
            if (this.myChildTaskLogs.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Depth-first search from this log that compares ids case-insensitively through ToUpper
        /// and returns the first match, or null if there is none. A null aId, or a visited log with
        /// a null Id, makes ToUpper throw.
        /// </summary>
        public TaskLog GetTaskLogWithId(String aId)
        {
            if (this.Id.ToUpper().Equals(aId.ToUpper()))
            {
                return this;
            }
            TaskLog aFoundTaskLog = null;
            foreach (TaskLog aChildTaskLog in this.myChildTaskLogs)
            {
                aFoundTaskLog = aChildTaskLog.GetTaskLogWithId(aId);
                if (aFoundTaskLog != null)
                {
                    return aFoundTaskLog;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only this log's own results, not its children's; comparison and null handling
        /// work as in GetTaskLogWithId.
        /// </summary>
        public TaskResult GetTaskResultWithId(String aId)
        {
            TaskResult aFoundTaskResult = null;
            foreach (TaskResult taskResult in this.myTaskResults)
            {
                if (taskResult.Id.ToUpper().Equals(aId.ToUpper()))
                {
                    aFoundTaskResult = taskResult;
                    break;
                }
            }
            return aFoundTaskResult;
        }

        #endregion Getters and Setters

        #region Serialization

        #region Load
        /// <summary>
        /// On any failure this returns a new empty Manual log, never null, and reports problems
        /// only through aLoadTaskLog. aLoadTaskLog must not be null, because both the validation
        /// gate and the catch block use it.
        /// </summary>
        public static TaskLog Load(String aFilePath, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            TaskLog aTaskLog = new TaskLog(TaskLog.LogMode.Manual);
            try
            {
                XDocument aXDocument;
                // DTD processing is prohibited, so a file containing a DOCTYPE fails here and is
                // reported as an exception. The file is parsed here for validation and opened
                // again below for deserialization.
                using (XmlReader aXmlReader = XmlReader.Create(aFilePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    aXDocument = XDocument.Load(aXmlReader);
                }
                if (aIsCheckXml)
                {
                    XmlSchemaSet aXmlSchemaSet = null;
                    Assembly execAssembly = typeof(TaskLog).Assembly;
                    List<String> aXsdNames = new List<String>();
                    aXsdNames.Add("raldelio.data.xsd.TaskLog.xsd");
                    aXsdNames.Add("raldelio.data.xsd.TaskResult.xsd");
                    aXsdNames.Add("raldelio.data.xsd.Task.xsd");
                    aXsdNames.Add("raldelio.data.xsd.GlobalObjectAttribute.xsd");
                    aXsdNames.Add("raldelio.data.xsd.GlobalObjectAttributeValue.xsd");
                    aXsdNames.Add("raldelio.data.xsd.ObjectDetail.xsd");
                    aXsdNames.Add("raldelio.data.xsd.ObjectAttribute.xsd");
                    aXsdNames.Add("raldelio.data.xsd.ObjectAttributeValueType.xsd");

                    // Any result reaching the callback is recorded as a Fatal error in
                    // aLoadTaskLog.
                    aXmlSchemaSet = XsdLoader.LoadXmlSchemaSet(aXmlSchemaSet, execAssembly, aXsdNames);
                    aXDocument.Validate(aXmlSchemaSet, (o, e) =>
                    {
                        aLoadTaskLog.AddTaskError("File '" + aFilePath + "' not valid."
                                                    , TaskResult.TaskResultCriticality.Fatal,
                                                    "", e.Message);
                    });
                }
                // The gate checks everything aLoadTaskLog already holds, not only this call's
                // validation errors. A log passed in with earlier errors, exceptions or warnings
                // therefore stops deserialization even for a valid file, and the gate applies even
                // when aIsCheckXml is false.
                if (!aLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings())
                {
                    XmlSerializer aXmlSerializer = new XmlSerializer(typeof(TaskLog));
                    using (StreamReader aStreamReader = new StreamReader(aFilePath))
                        aTaskLog = (TaskLog)aXmlSerializer.Deserialize(XmlReader.Create(aStreamReader));
                    // The XML carries only the flat result list, so this rebuilds the per-kind
                    // lists of every loaded node.
                    aTaskLog.CalculateLists(); // Temporary solution to calculate children lists
                }
            }
            catch (Exception aException)
            {
                aLoadTaskLog.AddTaskException(aException, TaskResult.TaskResultCriticality.Fatal, "");
            }
            return aTaskLog;
        }

        /// <summary>
        /// Unlike Load, this collects the problems of this call in a separate temporary log, so
        /// earlier entries in aLoadTaskLog do not block deserialization. aLoadTaskLog may be null,
        /// in which case the problems are dropped.
        /// </summary>
        public static TaskLog LoadFromXmlString(String aXmlString, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            TaskLog aTaskLog = new TaskLog(TaskLog.LogMode.Manual);
            TaskLog aTempTaskLog = new TaskLog(TaskLog.LogMode.Manual);
            try
            {
                XDocument aXDocument;
                using (XmlReader aXmlReader = XmlReader.Create(new StringReader(aXmlString), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    aXDocument = XDocument.Load(aXmlReader);
                }
                if (aIsCheckXml)
                {
                    XmlSchemaSet aXmlSchemaSet = null;
                    Assembly execAssembly = typeof(TaskLog).Assembly;
                    List<String> aXsdNames = new List<String>();
                    aXsdNames.Add("raldelio.data.xsd.TaskLog.xsd");
                    aXsdNames.Add("raldelio.data.xsd.TaskResult.xsd");
                    aXsdNames.Add("raldelio.data.xsd.Task.xsd");
                    aXsdNames.Add("raldelio.data.xsd.GlobalObjectAttribute.xsd");
                    aXsdNames.Add("raldelio.data.xsd.GlobalObjectAttributeValue.xsd");
                    aXsdNames.Add("raldelio.data.xsd.ObjectDetail.xsd");
                    aXsdNames.Add("raldelio.data.xsd.ObjectAttribute.xsd");
                    aXsdNames.Add("raldelio.data.xsd.ObjectAttributeValueType.xsd");

                    aXmlSchemaSet = XsdLoader.LoadXmlSchemaSet(aXmlSchemaSet, execAssembly, aXsdNames);
                    aXDocument.Validate(aXmlSchemaSet, (o, e) =>
                    {
                        aTempTaskLog.AddTaskError("Xml String not valid.", TaskResult.TaskResultCriticality.Fatal,
                                                    "", e.Message);
                    });
                    // Deserialization runs only when validation produced no problem; without
                    // aIsCheckXml, the else branch deserializes directly.
                    if (!aTempTaskLog.HasTaskErrorsOrExceptionsOrWarnings())
                    {
                        XmlSerializer aXmlSerializer = new XmlSerializer(typeof(TaskLog));
                        StringReader aStringReader = new StringReader(aXmlString);
                        aTaskLog = (TaskLog)aXmlSerializer.Deserialize(XmlReader.Create(aStringReader));
                        aTaskLog.CalculateLists(); // Temporary solution to calculate children lists
                    }
                }
                else
                {
                    XmlSerializer aXmlSerializer = new XmlSerializer(typeof(TaskLog));
                    StringReader aStringReader = new StringReader(aXmlString);
                    aTaskLog = (TaskLog)aXmlSerializer.Deserialize(XmlReader.Create(aStringReader));
                    aTaskLog.CalculateLists(); // Temporary solution to calculate children lists
                }
            }
            catch (Exception aException)
            {
                aTempTaskLog.AddTaskException(aException, TaskResult.TaskResultCriticality.Fatal, "");
            }
            if (aLoadTaskLog != null)
            {
                // Copies the collected problems through AddTaskResults, so they also go through
                // aLoadTaskLog's own log mode.
                aLoadTaskLog.AddTaskResults(aTempTaskLog);
            }
            return aTaskLog;
        }
        #endregion

        #region Save

        /// <summary>
        /// Saves this log and its subtree, not the root, to this log's own folder and XML name.
        /// </summary>
        public bool SaveXml() 
        {
            return this.SaveXml(this.myLogFolderPath, this.myXmlLogFileName);
        }

        /// <summary>
        /// A folder equal to "" returns false without writing. The file name goes through
        /// FormTextFilePath, so "*" becomes this log's id.
        /// </summary>
        public bool SaveXml(String aLogFolderPath, String aLogFileName)
        {
            if (aLogFolderPath != "")
            {
                String aLogFilePath = this.FormTextFilePath(aLogFolderPath, aLogFileName, this.myId, TaskLog.LogMode.XmlDynamic);
                return this.SaveXml(aLogFilePath);
            }
            return false;
        }

        /// <summary>
        /// Creates the directory if needed, then overwrites the file with the serialized subtree.
        /// Any exception, from file access or from serialization, makes it return false with
        /// nothing recorded.
        /// </summary>
        public bool SaveXml(String aLogFilePath)
        {
            StreamWriter aStreamWriter = null;
            try
            {
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(aLogFilePath)) && !System.IO.Directory.Exists(Path.GetDirectoryName(aLogFilePath)))
                {
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(aLogFilePath));
                }
                XmlSerializer aXmlSerializer = new XmlSerializer(this.GetType());
                aStreamWriter = new StreamWriter(aLogFilePath);
                aXmlSerializer.Serialize(aStreamWriter, this);
                return true;
            }
            catch (Exception aException)
            {
                aException.ToString();
            }
            finally
            {
                if (aStreamWriter != null)
                {
                    aStreamWriter.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Checks this log's own folder and XML name, then saves the whole tree from the root using
        /// the root's folder and name. Returns false when either value is empty on this log.
        /// </summary>
        public bool SaveXmlRoot()
        {
            if (!String.IsNullOrEmpty(this.myLogFolderPath) && !String.IsNullOrEmpty(this.myXmlLogFileName))
            {
                TaskLog aRootTaskLog = this.GetRootTaskLog();
                if (aRootTaskLog != null)
                {
                    return aRootTaskLog.SaveXml();
                }
            }
            return false;
        }
        
        // Saves a report of task results in report format (for use in Excel) or files with tabs as column seperators.
        // When 1st parameter is set to true, file will not be overwritten but appended.
        public bool SaveReport(bool aIsAppend = false)
        {
            // Writes one tab-separated row per result of this log only, not its children, to the
            // path from GetLogFilePath(LogMode.Snap), the same file that receives Snap-mode text
            // lines. Without aIsAppend, or when the file is missing, the file is recreated with a
            // header row. Any exception makes it return false.
            StreamWriter aStreamWriter = null;
            try
            {
                String aLogFilePath = GetLogFilePath(LogMode.Snap);
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(aLogFilePath)) && !System.IO.Directory.Exists(Path.GetDirectoryName(aLogFilePath)))
                {
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(aLogFilePath));
                }
                String aColumnDelimiter = "\t";
                String aValueDelimiter = "\"";
                String aLineString = "";
                // With &, both sides are evaluated. Appending needs both an existing file and
                // aIsAppend, and no new header is written, so the columns must match the existing
                // header.
                if (File.Exists(aLogFilePath) & aIsAppend)
                {
                    aStreamWriter = File.AppendText(aLogFilePath);
                }
                else //File overwrite
                {
                    aStreamWriter = File.CreateText(aLogFilePath);
                    //Add headers
                    aLineString = "";
                    aLineString += aValueDelimiter + "Kind" + aValueDelimiter;
                    aLineString += aColumnDelimiter;
                    aLineString += aValueDelimiter + "ResultCode" + aValueDelimiter;
                    if (this.myReportAttributeNames != null)
                    {
                        foreach (String aReportAttributeName in myReportAttributeNames)
                        {
                            aLineString += aColumnDelimiter;
                            aLineString += aValueDelimiter + aReportAttributeName + aValueDelimiter;
                        }
                    }
                    aStreamWriter.WriteLine(aLineString);
                }

                //Report file. Attribute values will be filled when present, otherwise left empty
                BasicObjectAttribute aReportBasicObjectAttribute = null;
                foreach (TaskResult aTaskResult in this.myTaskResults)
                {
                    aLineString = "";
                    // Error results are marked "E", and every other kind is marked "W".
                    aLineString += aValueDelimiter 
                        + ((aTaskResult.Kind == TaskResult.TaskResultKind.Error) ? "E" : "W")
                            .Replace(aValueDelimiter, aValueDelimiter + aValueDelimiter) + aValueDelimiter;
                    aLineString += aColumnDelimiter;
                    // Quotes inside the code are doubled within the quoted cell; for example, a
                    // code a"b is written as "a""b".
                    aLineString += aValueDelimiter + aTaskResult.ResultCode.ToString()
                            .Replace(aValueDelimiter, aValueDelimiter + aValueDelimiter) + aValueDelimiter;
                    if (this.myReportAttributeNames != null)
                    {
                        foreach (String aReportAttributeName in myReportAttributeNames)
                        {
                            // The column delimiter is written whether or not the attribute is
                            // found, which keeps the columns aligned. For example, with attributes
                            // A and B where only B = 7 is present, an error with code X1 gives
                            // "E", tab, "X1", tab, tab, "7".
                            aLineString += aColumnDelimiter;
                            aReportBasicObjectAttribute = null;
                            if (aTaskResult.Detail != null)
                            {
                                if ((aReportBasicObjectAttribute = aTaskResult.Detail
                                        .GetAttributeWithName(aReportAttributeName)) != null)
                                {
                                    aLineString += aValueDelimiter + 
                                            aReportBasicObjectAttribute.GetValue() + aValueDelimiter;
                                }
                            }
                        }
                    }
                    aStreamWriter.WriteLine(aLineString);
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (aStreamWriter != null) { aStreamWriter.Close(); }
            }
        }

        #endregion

        /// <summary>
        /// Serializes this log and its subtree to a string; any exception yields an empty string.
        /// </summary>
        public String ToXml()
        {
            String aTaskLogXml = "";
            StringWriter aStringWriter = null;
            try
            {
                XmlSerializer aXmlSerializer = new XmlSerializer(this.GetType());
                aStringWriter = new StringWriter();
                aXmlSerializer.Serialize(aStringWriter, this);
                aTaskLogXml = aStringWriter.ToString();
            }
            catch
            {
            }
            finally
            {
                if (aStringWriter != null) aStringWriter.Close();
            }
            return aTaskLogXml;
        }

        /// <summary>
        /// Builds the header block written at the top of a new text log: a "task.log" line, then
        /// one tab-indented key="value" line per property, each key starting with this log's
        /// prefix. The id, instance names, custom status and dates are written only when non-empty.
        /// The task block is keyed "task.log(&lt;id&gt;):task" rather than by the prefix.
        /// </summary>
        public String GetTextNode()
        {
            String textNode = "";
            textNode = textNode + "task.log\n";
            textNode = textNode + "\t" + this.myTextPreffix + ":date=\"" + this.myDate + "\"\n";
            if (!String.IsNullOrEmpty(this.myId))
            {
                textNode = textNode + "\t" + this.myTextPreffix + ":id=\"" + this.myId + "\"\n";
            }
            textNode = textNode + "\t" + this.myTextPreffix + ":logMode=\"" + this.myLogMode.ToString() + "\"\n";
            if (!String.IsNullOrEmpty(this.myInstanceName))
            {
                textNode = textNode + "\t" + this.myTextPreffix + ":instance.name=\""
                    + this.myInstanceName + "\"\n";
            }
            if (!String.IsNullOrEmpty(this.myApplicationInstanceName))
            {
                textNode = textNode + "\t" + this.myTextPreffix + ":applicationInstance.name=\""
                    + this.myApplicationInstanceName + "\"\n";
            }
            if (this.myTask != null)
            {
                textNode = textNode + this.myTask.GetTextNode("task.log(" + this.Id + "):task",
                        "\t" + new String((char)3, this.myLevel));
            }
            // Execution part
            textNode = textNode + "\t" + this.myTextPreffix
                + ":execution.state:progressIndex=\"" + this.myExecutionProgressIndex + "\"\n";
            // Progress values are formatted with the current culture, as in
            // SetExecutionProgressIndex.
            textNode = textNode + "\t" + this.myTextPreffix
                + ":execution.state:progressMax=\"" + this.myExecutionProgressMax + "\"\n";
            textNode = textNode + "\t" + this.myTextPreffix + ":execution.state:state=\""
                + this.myExecutionState.ToString() + "\"\n";
            textNode = textNode + "\t" + this.myTextPreffix
                + ":execution.state:resultLevel=\"" + this.myExecutionResultLevel.ToString() + "\"\n";
            if (this.myExecutionCustomStatus != "")
            {
                textNode = textNode + "\t" + this.myTextPreffix
                    + ":execution.state:customStatus=\"" + this.myExecutionCustomStatus + "\"\n";
            }
            if (this.myExecutionStartDate != "")
            {
                textNode = textNode + "\t" + this.myTextPreffix
                    + ":execution.state:startDate=\"" + this.myExecutionStartDate + "\"\n";
            }
            if (this.myExecutionRestartDate != "")
            {
                textNode = textNode + "\t" + this.myTextPreffix
                    + ":execution.state:reStartDate=\"" + this.myExecutionRestartDate + "\"\n";
            }
            if (this.myExecutionEndDate != "")
            {
                textNode = textNode + "\t" + this.myTextPreffix
                    + ":execution.state:endDate=\"" + this.myExecutionEndDate + "\"\n";
            }
            return textNode;
        }

        // AppendTextNode(TaskLog)
        // Appends child task log to unfinished log file
        private bool AppendTextNode(TaskLog aTaskLog)
        {
            // Writes the child's complete header block, followed by an empty line, into the shared
            // text file.
            if (aTaskLog != null)
            {
                return this.AppendTextNode(aTaskLog.GetTextNode() + "\n");
            }
            return false;
        }

        // AppendTextNode(TaskResult)
        // Appends task result to unfinished log file
        private bool AppendTextNode(TaskResult aTaskResult)
        {
            // The result's lines are keyed "<prefix>:task.result" and indented by a tab plus one
            // (char)3 per level.
            if (aTaskResult != null)
            {
                return this.AppendTextNode(aTaskResult.GetTextNode(
                        this.myTextPreffix + ":task.result",
                        "\t" + new String((char)3, this.myLevel)) + "\n");
            }
            return false;
        }

        // AppendTextNode
        // Appends a property line to unfinished log file
        private bool AppendTextNode(String aPropertyName, String aPropertyValue)
        {
            // Writes one line such as a tab followed by task.log(42):execution.state:state="END".
            // The value is inserted as is, so a quote inside it is not escaped.
            return this.AppendTextNode("\t" + this.myTextPreffix + ":" + aPropertyName + "=\"" + aPropertyValue + "\"\n");
        }

        #endregion Serialization

        #region Instance Methods

        // AppendTextNode
        // Appends textnode to unfinished log file
        private bool AppendTextNode(String aTextNode)
        {
            // Opens the file on every call. If the file is missing, the header of the log
            // performing this write goes in first; since the path is the root's, that header may
            // come from a child rather than the root. Any exception makes it return false, and the
            // Add and Set callers ignore that result.
            StreamWriter aStreamWriter = null;
            try
            {
                String aLogFilePath = this.GetLogFilePath(LogMode.Snap);
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(aLogFilePath)) && !System.IO.Directory.Exists(Path.GetDirectoryName(aLogFilePath)))
                {
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(aLogFilePath));
                }
                if (!File.Exists(aLogFilePath))
                {
                    aStreamWriter = File.CreateText(aLogFilePath);
                    aStreamWriter.Write(this.GetTextNode());
                    // The writer that created the file is closed before the file is reopened for
                    // append; the finally block closes only the append writer.
                    aStreamWriter.Close();
                }
                aStreamWriter = File.AppendText(aLogFilePath);
                aStreamWriter.Write(aTextNode);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (aStreamWriter != null)
                {
                    aStreamWriter.Close();
                }
            }
        }

        // SetTaskExecution
        private void SetTaskExecution()
        {
            // Copies state, status and progress index into myTask; the progress maximum is not
            // copied. With a null task, nothing happens.
            Task aTask = this.myTask;
            if(aTask != null) 
            {
                this.myTask.State = this.ExecutionState;
                this.myTask.Status = this.ExecutionStatus;
                this.myTask.CurrentIndex = this.myExecutionProgressIndex;
            }
        }

        #region Declaring execution phase

        /// <summary>
        /// Sets fields directly rather than through the Set methods, so no separate state lines are
        /// written. The checkpoint added last writes once, and in XmlDynamic its save already
        /// contains the new state. Clearing the end date makes ExecutionDuration return "" until an
        /// end is declared.
        /// </summary>
        public void Declare_ExecutionStart()
        {
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionStartDate = aWorkDateTime;
            this.myExecutionRestartDate = "";
            this.myExecutionEndDate = "";
            this.myExecutionState = Task.TaskExecutionState.INITIALISATION;
            this.myExecutionStatus = Task.TaskExecutionStatus.RUNNING;
            this.myExecutionProgressIndex = 0;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task started.", TaskResult.TaskResultCriticality.INFO, "");
        }

        // Declares that task has been ended successfully
        public void Declare_ExecutionStop()
        {
            // Successful ends copy the maximum into the index, so the default maximum of 1 gives
            // index 1; the failure variants below leave the index where it was.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionEndDate = aWorkDateTime;
            this.myExecutionState = Task.TaskExecutionState.END;
            this.myExecutionStatus = Task.TaskExecutionStatus.SUCCESS_STOPPED;
            this.myExecutionProgressIndex = myExecutionProgressMax;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task ended.", TaskResult.TaskResultCriticality.INFO, "");
        }

        // Declares that task execution is completed
        public void Declare_ExecutionCompletion()
        {
            // Differs from Declare_ExecutionStop only in its status and checkpoint title.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionEndDate = aWorkDateTime;
            this.myExecutionState = Task.TaskExecutionState.END;
            this.myExecutionStatus = Task.TaskExecutionStatus.SUCCESS_COMPLETED;
            this.myExecutionProgressIndex = myExecutionProgressMax;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task completed.", TaskResult.TaskResultCriticality.INFO, "");
        }

        // Declares that task execution is completed with nothing being processed
        public void Declare_ExecutionCompletionWithNothingDone()
        {
            // Uses the same checkpoint title as Declare_ExecutionCompletion, so only
            // ExecutionStatus tells the two apart.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionEndDate = aWorkDateTime;
            this.myExecutionState = Task.TaskExecutionState.END;
            this.myExecutionStatus = Task.TaskExecutionStatus.SUCCESS_COMPLETED_NOTHING_DONE;
            this.myExecutionProgressIndex = myExecutionProgressMax;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task completed.", TaskResult.TaskResultCriticality.INFO, "");
        }

        // Declares that task has been stopped by exception
        public void Declare_ExecutionStopByException()
        {
            // Sets the end date so that ExecutionDuration covers start to failure; this checkpoint
            // is INFO, like those of the successful ends.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionEndDate = aWorkDateTime;
            this.myExecutionState = Task.TaskExecutionState.END;
            this.myExecutionStatus = Task.TaskExecutionStatus.FAILURE_STOPPED_BY_EXCEPTION;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task stopped by exception.", TaskResult.TaskResultCriticality.INFO, "");
        }

        // Declares that task has been stopped by error (non-exception)
        public void Declare_ExecutionStopByError()
        {
            // Same steps as Declare_ExecutionStopByException, with the status for a stop by
            // errors.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionEndDate = aWorkDateTime;
            this.myExecutionState = Task.TaskExecutionState.END;
            this.myExecutionStatus = Task.TaskExecutionStatus.FAILURE_STOPPED_BY_ERRORS;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task stopped by error.", TaskResult.TaskResultCriticality.INFO, "");
        }

        // Declares that task has been stopped by USER.
        public void Declare_ExecutionStopByUser()
        {
            // Same steps again, with the status for a stop requested by the user.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionEndDate = aWorkDateTime;
            this.myExecutionState = Task.TaskExecutionState.END;
            this.myExecutionStatus = Task.TaskExecutionStatus.FAILURE_STOPPED_BY_USER;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task stopped by user.", TaskResult.TaskResultCriticality.INFO, "");
        }

        // Declares re-start of execution.
        public void Declare_ExecutionReStart()
        {
            // Keeps the original start date, so ExecutionDuration after the next end still
            // measures from the first start, not from the restart. Sets the restart date, clears
            // the end date and resets the index to 0. The checkpoint is recorded with Fatal
            // criticality, unlike the INFO checkpoints of the other phases.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionRestartDate = aWorkDateTime;
            this.myExecutionEndDate = "";
            this.myExecutionStatus = Task.TaskExecutionStatus.RUNNING;
            this.myExecutionState = Task.TaskExecutionState.INITIALISATION;
            this.myExecutionProgressIndex = 0;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task re-started.", TaskResult.TaskResultCriticality.Fatal, "");
        }

        // Declares resume of execution.
        public void Declare_ExecutionResume()
        {
            // Same steps as Declare_ExecutionReStart, including the Fatal checkpoint; only the
            // checkpoint title differs.
            String aWorkDateTime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
            this.myExecutionRestartDate = aWorkDateTime;
            this.myExecutionEndDate = "";
            this.myExecutionStatus = Task.TaskExecutionStatus.RUNNING;
            this.myExecutionState = Task.TaskExecutionState.INITIALISATION;
            this.myExecutionProgressIndex = 0;
            this.SetTaskExecution();
            this.AddTaskCheckpoint("Task resumed.", TaskResult.TaskResultCriticality.Fatal, "");
        }

        #endregion Declaring execution phase

        #endregion Instance Methods
        
    }
}
