using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.system.tracking;

namespace raldelio.system.tasks
{
    /// <summary>
    /// A unit of work: its inputs and outputs, a detail, the execution state and status, the
    /// progress (current and maximum index, current step) and the statement of its report.
    /// It is written inside the TaskLog XML.
    /// </summary>
    [Serializable]
    [XmlType("Task", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "task", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class Task : BaseObject
    {
        /// <summary>
        /// Where the task is in its life. Members of one meaning share a value.
        /// </summary>
        [XmlType("TaskExecutionState", Namespace = "http://www.w3.org/2001/dkm.xsd")]
        public enum TaskExecutionState
        {
            NONE,
            Unknown = NONE,
            INITIALISATION,
            RUNNING,
            Running = RUNNING,
            Processing = RUNNING,
            STARTED = RUNNING,
            END,
            Completed = END,
            STOPPED = END
        }

        /// <summary>
        /// How the task is going or how it ended. Members of one meaning share a value.
        /// </summary>
        [XmlType("TaskExecutionStatus", Namespace = "http://www.w3.org/2001/dkm.xsd")]
        public enum TaskExecutionStatus
        {
            NONE,
            Unknown = NONE,
            RUNNING,
            BeingProcessed = RUNNING,
            Started = RUNNING,
            Passed = RUNNING,
            SUCCESS_STOPPED,
            SUCCESS_COMPLETED,
            Completed = SUCCESS_COMPLETED,
            SUCCEEDED = SUCCESS_COMPLETED,
            SUCCESS_COMPLETED_NOTHING_DONE,
            FAILURE_STOPPED_BY_EXCEPTION,
            Failed = FAILURE_STOPPED_BY_EXCEPTION,
            FAILED = FAILURE_STOPPED_BY_EXCEPTION,
            FAILURE_STOPPED_BY_ERRORS,
            Error = FAILURE_STOPPED_BY_ERRORS,
            WithErrors = FAILURE_STOPPED_BY_ERRORS,
            INVALID = FAILURE_STOPPED_BY_ERRORS,
            FAILURE_STOPPED_BY_USER,
            CANCELLED = FAILURE_STOPPED_BY_USER,
            TIMEOUT,
            WAIT,
            Defered,
            Warned,
            PROCESSED
        }

        private List<ObjectAttribute> myInputs = new List<ObjectAttribute>();
        private List<ObjectAttribute> myOutputs = new List<ObjectAttribute>();
        private ObjectDetail myDetail = new ObjectDetail();

        public Task() : base("Task", raldelio.business.entities.BasicBusinessEntity.None)
        {
        }

        [XmlArray("inputs"), XmlArrayItem("input")]
        public List<ObjectAttribute> Inputs
        {
            get { if (myInputs == null) myInputs = new List<ObjectAttribute>(); return myInputs; }
            set { myInputs = value; }
        }

        [XmlArray("outputs"), XmlArrayItem("output")]
        public List<ObjectAttribute> Outputs
        {
            get { if (myOutputs == null) myOutputs = new List<ObjectAttribute>(); return myOutputs; }
            set { myOutputs = value; }
        }

        [XmlElement("detail")]
        public ObjectDetail Detail
        {
            get { if (myDetail == null) myDetail = new ObjectDetail(); return myDetail; }
            set { myDetail = value; }
        }

        [XmlElement("state")]
        public TaskExecutionState State { get; set; }

        [XmlElement("status")]
        public TaskExecutionStatus Status { get; set; }

        [XmlElement("currentIndex")]
        public float CurrentIndex { get; set; }

        [XmlElement("maximumIndex")]
        public float MaximumIndex { get; set; }

        [XmlElement("currentStep")]
        public string CurrentStep { get; set; }

        [XmlElement("reportStatement")]
        public ReportStatement ReportStatement { get; set; }

        public ObjectAttribute GetInputWithName(string aName)
        {
            return GetAttributeWithName(Inputs, aName);
        }

        public ObjectAttribute GetOutputWithName(string aName)
        {
            return GetAttributeWithName(Outputs, aName);
        }

        private static ObjectAttribute GetAttributeWithName(List<ObjectAttribute> aAttributes, string aName)
        {
            if (aName == null)
                return null;
            return aAttributes.Find(o => o.Name != null && o.Name.ToUpper() == aName.ToUpper());
        }

        /// <summary>
        /// Checks the task before it runs; the base task has nothing to check.
        /// </summary>
        public virtual TaskLog Check()
        {
            return new TaskLog();
        }

        /// <summary>
        /// One line per property, indented one tab below the node, as the other text dumps.
        /// </summary>
        public string GetTextNode(string aNodeName, string aIndent)
        {
            string text = aIndent + aNodeName + "\n";
            text += "\t" + aIndent + aNodeName + ":name=\"" + Name + "\"\n";
            text += "\t" + aIndent + aNodeName + ":state=\"" + State + "\"\n";
            text += "\t" + aIndent + aNodeName + ":status=\"" + Status + "\"\n";
            text += Detail.GetTextNode(aNodeName + ":detail", "\t" + aIndent);
            return text;
        }

        /// <summary>
        /// Reads a state by any of its names, whatever its case; an unknown text gives Unknown.
        /// </summary>
        public static TaskExecutionState GetTaskExecutionState(string aState)
        {
            TaskExecutionState tState;
            return Enum.TryParse(aState, true, out tState) ? tState : TaskExecutionState.Unknown;
        }

        /// <summary>
        /// Reads a status by any of its names, whatever its case; an unknown text gives Unknown.
        /// </summary>
        public static TaskExecutionStatus GetTaskExecutionStatus(string aStatus)
        {
            TaskExecutionStatus tStatus;
            return Enum.TryParse(aStatus, true, out tStatus) ? tStatus : TaskExecutionStatus.Unknown;
        }
    }
}
