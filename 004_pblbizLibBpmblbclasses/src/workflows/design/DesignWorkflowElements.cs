/*
 * Wraps workflow definition objects (workflows, states, variables, activities and their input and
 * output attributes) in design elements that add a kind tag, a position and a size for XML
 * serialization, and executes workflow activities at runtime. A DesignWorkflowActivity maps its
 * design kind onto the wrapped WorkflowActivity, attaches a business task for business task, If
 * and While kinds, and wraps each resulting input and output attribute. Sequence links join two
 * design activities and serialize only their names, so the activity references must be resolved
 * again through the owning DesignWorkflow. At runtime, WorkflowActivityExecutor resolves an
 * activity's attributes into runtime clones, runs the matching business task and turns the task
 * log into a final status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using cor_bizLibDatabase_blb.classes;
using raldelio.data.context;
using cor_runtime_syrenix.business.dictionaries;
using raldelio.data.objects;
using raldelio.business.dictionaries;
using raldelio.business.tasks;
using raldelio.data;
using raldelio.system.script;
using raldelio.system.tasks;
using raldelio.system.tracking;
using pbl_bizLibBpm_blb.classes.workflows.definition;
using pbl_bizLibBpm_blb.classes.runtime;

namespace pbl_bizLibBpm_blb.classes.workflows.design
{

	#region classes/workflows/design/DesignWorkflowActivity.cs

	/// <summary>
	/// Class implementing design workflow notion for modelling
	/// workflows
	/// </summary>
	[XmlRoot("designWorkflowActivity", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
	[XmlType("DesignWorkflowActivity", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[Serializable()]
	public class DesignWorkflowActivity : DesignWorkflowElement
	{
/// <summary>
/// Switch has no matching runtime kind and is mapped to WorkflowActivityKind.None by the
/// constructor below.
/// </summary>
public enum DesignWorkflowActivityKind { None, Begin, BusinessTask, End, If, While, Switch }
		/// <summary>
		/// Member variables
		/// </summary>
		private DesignWorkflowActivityKind myActivityKind = DesignWorkflowActivityKind.None;
		/// <summary>
		/// Successors are kept by activity name, not by reference, so the list survives XML
		/// serialization.
		/// </summary>
		private List<string> mySuccessorActivityNames = new List<string>();
		private List<DesignWorkflowActivityInput> myInputs = new List<DesignWorkflowActivityInput>();
		private List<DesignWorkflowActivityOutput> myOutputs = new List<DesignWorkflowActivityOutput>();

		/// <summary>
		/// Public methods
		/// </summary>
		public DesignWorkflowActivity() { }
		/// <summary>
		/// The base constructor is given a null workflow object, and WorkflowObject is read
		/// afterwards. If it is still null, only the design kind is set and the activity gets no
		/// inputs or outputs. A business task is looked up only for the BusinessTask, If and While
		/// kinds, and only a non-null task yields design inputs and outputs.
		/// </summary>
		public DesignWorkflowActivity(DesignWorkflow aDesignWorkflow, DesignWorkflowActivityKind aDesignWorkflowActivityKind,
			DynamicBusinessDictionary aDynamicBusinessDictionary, string aBusinessTaskId = "")
			: base(DesignWorkflowElementKind.DesignActivity, aDesignWorkflow, null)
		{
			// Casting a null reference gives null without throwing, so the null check two lines
			// down still protects the switch.
			WorkflowActivity lWorkflowActivity = (WorkflowActivity)WorkflowObject;

			// The design kind is recorded before the early return, so it is set even when there is
			// no workflow activity to configure.
			ActivityKind = aDesignWorkflowActivityKind;
			if (WorkflowObject == null) return;

			BusinessTask lBusinessTask = null;

			// Every kind except BusinessTask sets BusinessTaskSourceKind to Undefined.
			// BusinessTask keeps the caller's task id instead, which defaults to an empty string.
			switch (aDesignWorkflowActivityKind)
			{
				case DesignWorkflowActivityKind.Begin:
					{
						lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.Begin;
						lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
						break;
					}
				case DesignWorkflowActivityKind.BusinessTask:
					{
						lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.BusinessTask;
						lWorkflowActivity.BusinessTaskId = aBusinessTaskId;
						// If the dictionary returns null for this id, the block after the switch
						// is skipped and the design activity has no inputs or outputs.
						lBusinessTask = aDynamicBusinessDictionary.GetBusinessTaskWithUniqueName(aBusinessTaskId);
						break;
					}
				case DesignWorkflowActivityKind.End:
					{
						lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.End;
						lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
						break;
					}
				case DesignWorkflowActivityKind.If:
					{
						lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.If;
						lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
						// If and While take their business task from fixed unique names, so they
						// get condition inputs and outputs without the caller passing a task id.
						lBusinessTask = aDynamicBusinessDictionary.GetBusinessTaskWithUniqueName("Bpm_Conditional_Begin");
						break;
					}
				case DesignWorkflowActivityKind.While:
					{
						lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.While;
						lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
						lBusinessTask = aDynamicBusinessDictionary.GetBusinessTaskWithUniqueName("Bpm_Conditional_While");
						break;
					}
				case DesignWorkflowActivityKind.Switch:
					{
						// The runtime executor has no case for None, so at runtime a Switch
						// activity runs no business task.
						lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.None;
						lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
						break;
					}
			}

			// The loops run after SetBusinessTask, so they enumerate the activity's Inputs and
			// Outputs as that call leaves them.
			if (lBusinessTask != null)
			{
				lWorkflowActivity.SetBusinessTask(lBusinessTask);
				foreach (ObjectAttribute lAttribute in lWorkflowActivity.Inputs)
				{
					// Each input is wrapped with the DesignActivityInput kind, and the attribute
					// is passed to the base constructor as the wrapped object.
					myInputs.Add(new DesignWorkflowActivityInput(aDesignWorkflow, lAttribute));
				}

				foreach (ObjectAttribute lAttribute in lWorkflowActivity.Outputs)
				{
					myOutputs.Add(new DesignWorkflowActivityOutput(aDesignWorkflow, lAttribute));
				}
			}
		}

		/// <summary>
		/// Public properties
		/// </summary>
		[XmlElement("activityKind")]
		public DesignWorkflowActivityKind ActivityKind
		{
			get { return myActivityKind; }
			set { myActivityKind = value; }
		}

		[XmlArray("successorActivityNames")]
		[XmlArrayItem("successorActivityName")]
		public List<string> SuccessorActivityNames
		{
			get
			{
				// The list is created again when it is null, for example after a setter or
				// deserializer assigned null, so callers can always add to it.
				if (mySuccessorActivityNames == null) mySuccessorActivityNames = new List<string>();
				return mySuccessorActivityNames;
			}
			set
			{ mySuccessorActivityNames = value; }
		}

[XmlArray("inputs")]
[XmlArrayItem("input")]
public List<DesignWorkflowActivityInput> Inputs
{
// Unlike SuccessorActivityNames, this returns null if null was assigned.
get { return myInputs; }
set { myInputs = value; }
}

[XmlArray("outputs")]
[XmlArrayItem("output")]
public List<DesignWorkflowActivityOutput> Outputs
{
get { return myOutputs; }
set { myOutputs = value; }
}


		/// <summary>
		/// Public methods
		/// </summary>
public WorkflowActivity GetWorkflowActivity()
{
// Throws InvalidCastException if WorkflowObject holds a type other than WorkflowActivity. Returns
// null when nothing is wrapped.
return (WorkflowActivity)WorkflowObject;
}


} // End of Class DesignWorkflowActivity

#endregion

#region classes/workflows/design/DesignWorkflowActivityInput.cs

	public class DesignWorkflowActivityInput : DesignWorkflowElement
	{
/// <summary>
/// Public methods
/// </summary>
public DesignWorkflowActivityInput() { }
/// <summary>
/// The attribute is optional; when it is omitted, null goes to the base constructor as the wrapped
/// object.
/// </summary>
public DesignWorkflowActivityInput(DesignWorkflow aDesignWorkflow, ObjectAttribute aWorkflowInput = null) : base(DesignWorkflowElementKind.DesignActivityInput, aDesignWorkflow, aWorkflowInput) { }


public ObjectAttribute GetWorkflowActivityInput()
{
return (ObjectAttribute) WorkflowObject;
}


} // End of Class DesignWorkflowActivityInput

#endregion

#region classes/workflows/design/DesignWorkflowActivityOutput.cs

	public class DesignWorkflowActivityOutput : DesignWorkflowElement
	{
/// <summary>
/// Public methods
/// </summary>
public DesignWorkflowActivityOutput() { }
/// <summary>
/// Same as the input wrapper, but tagged DesignActivityOutput.
/// </summary>
public DesignWorkflowActivityOutput(DesignWorkflow aDesignWorkflow, ObjectAttribute aWorkflowOutput = null) : base(DesignWorkflowElementKind.DesignActivityOutput, aDesignWorkflow, aWorkflowOutput) { }


public ObjectAttribute GetWorkflowActivityOutput()
{
return (ObjectAttribute) WorkflowObject;
}


} // End of Class DesignWorkflowActivityOutput

#endregion

#region classes/workflows/design/DesignWorkflowElement.cs

	/// <summary>
	/// Class collecting workflow element design information for pertinent 
	/// generation of serialized workflow elements
	/// </summary>
	public abstract partial class DesignWorkflowElement
	{
/// <summary>
/// Tells which design subtype an element is, and is serialized as the "kind" XML attribute.
/// </summary>
public enum DesignWorkflowElementKind { None, DesignWorkflow, DesignState, DesignVariable, DesignActivity, DesignActivityInput, DesignActivityOutput, DesignSequenceLink }
		/// <summary>
		/// Member variables
		/// </summary>
		private double myWidth;
		private double myHeight;
		private DesignWorkflow myDesignWorkflow;
		private DesignWorkflowElementKind myKind = DesignWorkflowElementKind.None;
		private double myPosX = 0;
		private double myPosY = 0;
		/// <summary>
		/// Holds the wrapped definition object: a Workflow, WorkflowState, WorkflowVariable,
		/// WorkflowActivity or ObjectAttribute.
		/// </summary>
		private object myWorkflowObject = null;

		/// <summary>
		/// Public methods
		/// </summary>
		public DesignWorkflowElement() { }

		/// <summary>
		/// Public properties
		/// </summary>
		[XmlIgnore]
		public DesignWorkflow DesignWorkflow
		{
			// The back-reference to the owning workflow is not serialized, so it is null after
			// deserialization until it is assigned.
			get { return myDesignWorkflow; }
			set { myDesignWorkflow = value; }
		}

		/// <summary>
		/// XmlSerializer picks the element name from the runtime type of the value. For example, a
		/// WorkflowActivity is written as "activity" and an ObjectAttribute as "attribute".
		/// </summary>
		[XmlElement("workflow", typeof(Workflow))]
		[XmlElement("state", typeof(WorkflowState))]
		[XmlElement("attribute", typeof(ObjectAttribute))]
		[XmlElement("variable", typeof(WorkflowVariable))]
		[XmlElement("activity", typeof(WorkflowActivity))]
		public object WorkflowObject
		{
			get { return myWorkflowObject; }
			set { myWorkflowObject = value; }
		}

		[XmlElement("posX")]
		public double PosX
		{
			get { return myPosX; }
			set { myPosX = value; }
		}

		[XmlElement("posY")]
		public double PosY
		{
			get { return myPosY; }
			set { myPosY = value; }
		}

		[XmlAttribute("kind")]
		public DesignWorkflowElementKind Kind
		{
			get { return myKind; }
			set { myKind = value; }
		}

		[XmlElement("width")]
		public double Width
		{
			get { return myWidth; }
			set { myWidth = value; }
		}

		[XmlElement("height")]
		public double Height
		{
			get { return myHeight; }
			set { myHeight = value; }
		}

/// <summary>
/// Returns the wrapped object's Name when it is a WorkflowElement or an ObjectAttribute, checked in
/// that order. Returns an empty string for null or any other type.
/// </summary>
public virtual string GetName()
{
if (WorkflowObject == null) return "";
if (WorkflowObject is WorkflowElement) return ((WorkflowElement) WorkflowObject).Name;
if (WorkflowObject is ObjectAttribute) return ((ObjectAttribute) WorkflowObject).Name;
return "";
}


} // End of Class DesignWorkflowElement

#endregion

#region classes/workflows/design/DesignWorkflowSequenceLink.cs

	/// <summary>
	/// Class implementing design workflow sequence link for modelling 
	/// workflows
	/// </summary>
	public class DesignWorkflowSequenceLink : DesignWorkflowElement
	{
/// <summary>
/// Member variables
/// </summary>
private string myName;
/// <summary>
/// The begin and end names are the serialized form of the link. The two activity references below
/// are ignored by XML and must be looked up again by name.
/// </summary>
private string myBeginActivityName;
private string myEndActivityName;
private DesignWorkflowActivity myBeginActivity;
private DesignWorkflowActivity myEndActivity;

		/// <summary>
		/// Public methods
		/// </summary>
		public DesignWorkflowSequenceLink() { }
public DesignWorkflowSequenceLink(DesignWorkflow aDesignWorkflow) : base(DesignWorkflowElementKind.DesignSequenceLink, aDesignWorkflow) { }
/// <summary>
/// Names are copied from the activities' GetName at construction. A null activity leaves its name
/// null, and later renames of the activity do not update the link.
/// </summary>
public DesignWorkflowSequenceLink(DesignWorkflow aDesignWorkflow, DesignWorkflowActivity aBeginDesignWorkflowActivity, DesignWorkflowActivity aEndDesignWorkflowActivity) : base(DesignWorkflowElementKind.DesignSequenceLink, aDesignWorkflow) 
{
BeginActivity = aBeginDesignWorkflowActivity;
if (BeginActivity != null)
BeginActivityName = BeginActivity.GetName();
EndActivity = aEndDesignWorkflowActivity;
if (EndActivity != null)
EndActivityName = EndActivity.GetName();
}
/// <summary>
/// Keeps the given names and resolves both activities through the owning workflow. This needs
/// DesignWorkflow to be non-null once the base constructor returns.
/// </summary>
public DesignWorkflowSequenceLink(DesignWorkflow aDesignWorkflow, string aBeginDesignWorkflowActivityName, string aEndDesignWorkflowActivityName) : base(DesignWorkflowElementKind.DesignSequenceLink, aDesignWorkflow) 
{
BeginActivityName = aBeginDesignWorkflowActivityName;
EndActivityName = aEndDesignWorkflowActivityName;
BeginActivity = this.DesignWorkflow.GetDesignActivityWithName(aBeginDesignWorkflowActivityName);
EndActivity = this.DesignWorkflow.GetDesignActivityWithName(aEndDesignWorkflowActivityName);
}


		/// <summary>
		/// Public properties
		/// </summary>
		[XmlAttribute("name")]
		public string Name
		{
			get { return myName; }
			set { myName = value; }
		}

		[XmlElement("beginActivityName")]
		public string BeginActivityName
		{
			get { return myBeginActivityName; }
			set { myBeginActivityName = value; }
		}

		[XmlElement("endActivityName")]
		public string EndActivityName
		{
			get { return myEndActivityName; }
			set { myEndActivityName = value; }
		}

		[XmlIgnore]
		public DesignWorkflowActivity BeginActivity
		{
			get { return myBeginActivity; }
			set { myBeginActivity = value; }
		}

		[XmlIgnore]
		public DesignWorkflowActivity EndActivity
		{
			get { return myEndActivity; }
			set { myEndActivity = value; }
		}

public override string GetName()
{
// The name is built from the endpoint names, not from the Name property. For example, begin "A1"
// and end "A2" give "Link_A1_A2". A null begin name gives "Link__A2".
return "Link" + "_" + BeginActivityName + "_" + EndActivityName;
}


} // End of Class DesignWorkflowSequenceLink

#endregion

#region classes/workflows/design/DesignWorkflowState.cs

	public class DesignWorkflowState : DesignWorkflowElement
	{
/// <summary>
/// Public methods
/// </summary>
public DesignWorkflowState() { }
public DesignWorkflowState(DesignWorkflow aDesignWorkflow) : base(DesignWorkflowElementKind.DesignState, aDesignWorkflow) { }
/// <summary>
/// Wraps an existing state, while the one-argument constructor passes no state object.
/// </summary>
public DesignWorkflowState(DesignWorkflow aDesignWorkflow, WorkflowState aWorkflowState) : base(DesignWorkflowElementKind.DesignState, aDesignWorkflow, aWorkflowState) { }


public WorkflowState GetWorkflowState()
{
return (WorkflowState) WorkflowObject;
}


} // End of Class DesignWorkflowState

#endregion

#region classes/workflows/design/DesignWorkflowVariable.cs

	public class DesignWorkflowVariable : DesignWorkflowElement
	{
/// <summary>
/// Public methods
/// </summary>
public DesignWorkflowVariable() { }
public DesignWorkflowVariable(DesignWorkflow aDesignWorkflow) : base(DesignWorkflowElementKind.DesignVariable, aDesignWorkflow) { }
/// <summary>
/// Wraps an existing variable, while the one-argument constructor passes no variable object.
/// </summary>
public DesignWorkflowVariable(DesignWorkflow aDesignWorkflow, WorkflowVariable aWorkflowVariable) : base(DesignWorkflowElementKind.DesignVariable, aDesignWorkflow, aWorkflowVariable) { }


public WorkflowVariable GetWorkflowVariable()
{
return (WorkflowVariable) WorkflowObject;
}


} // End of Class DesignWorkflowVariable

#endregion
}

namespace pbl_bizLibBpm_blb.classes.workflows.runtime
{

#region classes/workflows/runtime/WorkflowActivityExecutor.cs

	/// <summary>
	/// Class implementing runtime workflow activity executor for activity execution 
	/// during workflow instance execution
	/// </summary>
	public class WorkflowActivityExecutor
	{
		/// <summary>
		/// Member variables
		/// </summary>
		private ScriptInterpreter myScriptInterpreter = null;
		/// <summary>
		/// These collaborators are stored only to build a new BusinessTaskExecutor on each Execute
		/// call.
		/// </summary>
		private DbConnectionManager myDynamicDatabaseConnectionManager = null;
		private RuntimeDynamicBusinessDictionary myRuntimeDynamicBusinessDictionary = null;
		private DataContext myDataContext = null;
		/// <summary>
		/// Handlers receive the log before any attribute is interpreted. If a handler sets the task
		/// status to anything other than Passed, execution is cancelled.
		/// </summary>
		public delegate void ActivityExecutionStartingEventHandler(WorkflowActivityExecutor aWorkflowActivityExecutor, WorkflowActivity aWorkflowActivity, TaskLog aTaskLog);


		/// <summary>
		/// Public methods
		/// </summary>
		public WorkflowActivityExecutor(ScriptInterpreter aScriptInterpreter, DbConnectionManager aDynamicDbConnectionManager,
			RuntimeDynamicBusinessDictionary aDynamicBusinessDictionary, DataContext aDataContext)
		{
			myScriptInterpreter = aScriptInterpreter;
			myDynamicDatabaseConnectionManager = aDynamicDbConnectionManager;
			myRuntimeDynamicBusinessDictionary = aDynamicBusinessDictionary;
			myDataContext = aDataContext;
		}

		public event ActivityExecutionStartingEventHandler OnActivityExecutionStarting;

		/// <summary>
		/// Public methods
		/// </summary>

		public void Execute(WorkflowActivity aWorkflowActivity, ObjectDetail aProcessObjectDetail, out TaskLog aBusinessTasklog)
		{
			// A fresh business task executor is created on every call, so no execution state
			// carries over between activities.
			BusinessTaskExecutor lBusinessTaskExecutor = new BusinessTaskExecutor(myScriptInterpreter, myDynamicDatabaseConnectionManager, myRuntimeDynamicBusinessDictionary, myDataContext);

			// The log is kept in memory and its state is set to Completed up front, so every
			// return path gives back a log in that state.
			aBusinessTasklog = new TaskLog(TaskLog.LogMode.InMemory);
			aBusinessTasklog.Task.State = Task.TaskExecutionState.Completed;
			// With no activity, nothing runs and the status is left as Started.
			if (aWorkflowActivity == null)
			{
				aBusinessTasklog.Task.Status = Task.TaskExecutionStatus.Started;
				return;
			}

			// Passed is set before the event fires, so the check after the handler call can detect
			// a handler that changed it.
			aBusinessTasklog.Task.Status = Task.TaskExecutionStatus.Passed;
			aBusinessTasklog.Task.Name = "A_" + aWorkflowActivity.Name;
			aBusinessTasklog.Declare_ExecutionStart();

			if (OnActivityExecutionStarting != null)
			{
				OnActivityExecutionStarting(this, aWorkflowActivity, aBusinessTasklog);
				// Execution stops here if a handler changed the status. The log goes back with
				// whatever status the handler left.
				if (aBusinessTasklog.Task.Status != Task.TaskExecutionStatus.Passed) return;
			}

			// Inputs and outputs are both resolved before the task runs. The resolved output
			// clones are passed to the business task and then replace the activity's Outputs.
			List<ObjectAttribute> lInputs = InterpreteWorkflowActivityAttributes(aWorkflowActivity, WorkflowElement.WorkflowElementKind.Input, aProcessObjectDetail, aBusinessTasklog);
			List<ObjectAttribute> lOutputs = InterpreteWorkflowActivityAttributes(aWorkflowActivity, WorkflowElement.WorkflowElementKind.Output, aProcessObjectDetail, aBusinessTasklog);

			// Begin and End, and any other kind such as None, run no business task. Their status
			// is then set by the checks after the switch.
			switch (aWorkflowActivity.ActivityKind)
			{
				case WorkflowActivity.WorkflowActivityKind.Begin:
				case WorkflowActivity.WorkflowActivityKind.End:
					break;
				case WorkflowActivity.WorkflowActivityKind.If:
					aBusinessTasklog.AddTaskResults(lBusinessTaskExecutor.Execute("Bpm_Conditional_If", lInputs, lOutputs));
					aWorkflowActivity.Outputs = lOutputs;
					break;
				case WorkflowActivity.WorkflowActivityKind.While:
					aBusinessTasklog.AddTaskResults(lBusinessTaskExecutor.Execute("Bpm_Conditional_While", lInputs, lOutputs));
					aWorkflowActivity.Outputs = lOutputs;
					break;
				case WorkflowActivity.WorkflowActivityKind.BusinessTask:
					aBusinessTasklog.AddTaskResults(lBusinessTaskExecutor.Execute(aWorkflowActivity.BusinessTaskId, lInputs, lOutputs));
					aWorkflowActivity.Outputs = lOutputs;
					break;
			}

			// The checks run in this order: exceptions give Failed, then errors give WithErrors. A
			// While whose ConditionValue output, upper-cased, equals "%TRUE()" gives Defered. An
			// If or While with any other value gives Warned, and everything else gives Completed.
			// For example, an If whose value is "%true()" ends Completed, and a While with "false"
			// ends Warned.
			if (aBusinessTasklog.HasTaskExceptions())
			{
				aBusinessTasklog.Task.Status = Task.TaskExecutionStatus.Failed;
			}
			else if (aBusinessTasklog.HasTaskErrors())
			{
				aBusinessTasklog.Task.Status = Task.TaskExecutionStatus.WithErrors;
			}
			else if (aWorkflowActivity.ActivityKind == WorkflowActivity.WorkflowActivityKind.While &&
				aWorkflowActivity.GetOutputWithName("ConditionValue").GetStringValue(DataExpressionKind.Value, null, null).ToUpper() == "%TRUE()")
			{
				aBusinessTasklog.Task.Status = Task.TaskExecutionStatus.Defered;
			}
			else if ((aWorkflowActivity.ActivityKind == WorkflowActivity.WorkflowActivityKind.If || aWorkflowActivity.ActivityKind == WorkflowActivity.WorkflowActivityKind.While) &&
				aWorkflowActivity.GetOutputWithName("ConditionValue").GetStringValue(DataExpressionKind.Value, null, null).ToUpper() != "%TRUE()")
			{
				aBusinessTasklog.Task.Status = Task.TaskExecutionStatus.Warned;
			}
			else
			{
				aBusinessTasklog.Task.Status = Task.TaskExecutionStatus.Completed;
			}
		}

		/// <summary>
		/// Produces one clone per input or output attribute of the activity, keeping only its
		/// runtime value and information areas. Returns an empty list for a null activity or for a
		/// kind other than Input or Output.
		/// </summary>
		public List<ObjectAttribute> InterpreteWorkflowActivityAttributes(WorkflowActivity aWorkflowActivity, 
			WorkflowElement.WorkflowElementKind aWorkflowElementKind, ObjectDetail aProcessObjectDetail, TaskLog aBusinessTasklog)
		{
			List<ObjectAttribute> lResult = new List<ObjectAttribute>();
			if (aWorkflowActivity == null) return lResult;

			List<ObjectAttribute> lWorkflowAttributes = new List<ObjectAttribute>();
			if (aWorkflowElementKind == WorkflowElement.WorkflowElementKind.Input) 
				lWorkflowAttributes = aWorkflowActivity.Inputs;
			else if (aWorkflowElementKind == WorkflowElement.WorkflowElementKind.Output)
				lWorkflowAttributes = aWorkflowActivity.Outputs;
			else return lResult;
			// Scripts and value expressions see the activity's workflow under the symbol
			// CURRENTWORKFLOW.
			Hashtable lAdditionalSymbols = new Hashtable();
			lAdditionalSymbols.Add("CURRENTWORKFLOW", aWorkflowActivity.Workflow);

			foreach (ObjectAttribute lWorkflowAttribute in lWorkflowAttributes)
			{
				ObjectAttribute lResultAttribute = lWorkflowAttribute.Clone(new List<ObjectAttribute.ObjectAttributeArea>()
					{ ObjectAttribute.ObjectAttributeArea.Runtime_Value, ObjectAttribute.ObjectAttributeArea.Information });
				// A global attribute with no values of its own takes its values from the process
				// object detail, matched by unique name. In this case aProcessObjectDetail must be
				// non-null.
				if (lWorkflowAttribute.IsGlobal && lWorkflowAttribute.Values.Count == 0)
				{
					ObjectAttribute lProcessAttribute = aProcessObjectDetail.GetAttributeWithUniqueName(lWorkflowAttribute.UniqueName);
					// If the process has no attribute with that unique name, the clone keeps
					// whatever values Clone gave it.
					if (lProcessAttribute != null) lResultAttribute.Values = lProcessAttribute.Values;
				}
				else
				{
					// A non-empty script takes precedence over the stored values, and its
					// interpreted result is set as the attribute's single value.
					if (!string.IsNullOrEmpty(lWorkflowAttribute.Script))
					{
						string lInterpretedValue = "";
						myScriptInterpreter.Interpret(lWorkflowAttribute.Script, out lInterpretedValue, lAdditionalSymbols);
						lResultAttribute.SetValue(lInterpretedValue);
					}
					else lResultAttribute.SetValues(lWorkflowAttribute.GetStringValues(DataExpressionKind.Value, myScriptInterpreter, lAdditionalSymbols));
				}
				// The unique name is set explicitly, so the result carries the source attribute's
				// unique name whatever Clone copied. Later lookups such as GetOutputWithName
				// depend on these names.
				lResultAttribute.UniqueName = lWorkflowAttribute.UniqueName;
				lResult.Add(lResultAttribute);
			}
			return lResult;
		}
	} // End of Class WorkflowActivityExecutor

#endregion
}
