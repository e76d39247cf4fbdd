/*
 * Holds a workflow being designed as four lists (activities, states, variables and sequence links)
 * and maps it to and from XML with XmlSerializer. Each design element wraps a definition object in
 * WorkflowObject, and the name lookups cast that object to WorkflowActivity, WorkflowState or
 * WorkflowVariable to read its Name. The Add methods also point each element back at this
 * workflow, while the Remove methods only take the element out of its list. The two load methods
 * can first check the XML against a set of embedded schemas, and they report problems to a TaskLog
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;

using System.Xml.Linq;
using System.Reflection;

using raldelio.system.tracking;
using raldelio.data.@global;
using raldelio.data.objects;
using raldelio.data.serialization;

using pbl_bizLibBpm_blb.classes.workflows.definition;

namespace pbl_bizLibBpm_blb.classes.workflows.design
{
	/// <summary>
	/// The root element and type carry an XML namespace, so a document whose elements are in
	/// another namespace will not deserialize into this class.
	/// </summary>
	[Serializable()]
	[XmlType("DesignWorkflow", Namespace="http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName="designWorkflow", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable=false)]
	public class DesignWorkflow : DesignWorkflowElement
	{
		/// <summary>
		/// Backs Name, which is written as the "name" attribute of the root element.
		/// </summary>
		private String myName;
		private GlobalObjectAttribute myTitle;
		[XmlElement("title")] 
		public GlobalObjectAttribute Title
		{
			get{return myTitle;}
			set{myTitle = value;}
		}
		private GlobalObjectAttribute myDescription;
		[XmlElement("description")] 
		public GlobalObjectAttribute Description
		{
			get{return myDescription;}
			set{myDescription = value;}
		}
		/// <summary>
		/// The lists start out empty, so an element missing from the XML leaves an empty list
		/// rather than null.
		/// </summary>
		private List<DesignWorkflowSequenceLink> mySequenceLinks = new List<DesignWorkflowSequenceLink>();
		[XmlArray("sequenceLinks")]
		[XmlArrayItem("sequenceLink")] 
		public List<DesignWorkflowSequenceLink> SequenceLinks
		{
			// The getter recreates the list if it is null, so callers and the serializer always
			// get a list. XmlSerializer fills a read-only List property by adding items to the
			// list this getter returns.
			get
			{
				if ( mySequenceLinks == null) 
					mySequenceLinks = new List<DesignWorkflowSequenceLink>();
				return mySequenceLinks;
			}
		}

		private List<DesignWorkflowVariable> myVariables = new List<DesignWorkflowVariable>();
		[XmlArray("variables")]
		[XmlArrayItem("variable")] 
		public List<DesignWorkflowVariable> DesignVariables
		{
			get
			{
				if ( myVariables == null) 
					myVariables = new List<DesignWorkflowVariable>();
				return myVariables;
			}
		}

		private List<DesignWorkflowState> myStates = new List<DesignWorkflowState>();
		[XmlArray("states")]
		[XmlArrayItem("state")] 
		public List<DesignWorkflowState> DesignStates
		{
			get
			{
				if ( myStates == null) 
					myStates = new List<DesignWorkflowState>();
				return myStates;
			}
		}

		private List<DesignWorkflowActivity> myActivities = new List<DesignWorkflowActivity>();
		[XmlArray("Activities")]
		[XmlArrayItem("Activity")] 
		public List<DesignWorkflowActivity> DesignActivities
		{
			get
			{
				if ( myActivities == null) 
					myActivities = new List<DesignWorkflowActivity>();
				return myActivities;
			}
		}

		/// <summary>
		/// The workflow is created with kind DesignWorkflow and two null arguments to the base
		/// constructor.
		/// </summary>
		public DesignWorkflow() : 
			base(DesignWorkflowElementKind.DesignWorkflow, null, null)
		{
			// The default name comes from the clock, for example "Workflow_" followed by the tick
			// count, so two workflows created in the same tick share a name. The deserializer
			// replaces it when the XML has a name attribute.
			Name = "Workflow_" + DateTime.Now.Ticks.ToString();
			this.myActivities = new List<DesignWorkflowActivity>();
			this.myStates = new List<DesignWorkflowState>();
			this.myVariables = new List<DesignWorkflowVariable>();
			this.WorkflowObject = null;
		}

		[XmlAttribute("name")]
		public String Name
		{
			get
			{
				return myName;
			}
			set
			{
				myName = value;
			}
		}

		/// <summary>
		/// Joins the kind, the current tick count and the number of elements of that kind. With
		/// three activities this gives "DesignActivity_&lt;ticks&gt;_3". For kind None the count is
		/// every element that GetDesignElements gathers.
		/// </summary>
		public String GenerateId(DesignWorkflowElementKind aDesignWorkflowElementKind)
		{
			String[] Id = new String[]{aDesignWorkflowElementKind.ToString(), "_", DateTime.Now.Ticks.ToString(), "_", this.GetDesignElements(aDesignWorkflowElementKind).Count.ToString()};
			return String.Concat(Id);
		}

		/// <summary>
		/// Returns a new flat list, so adding to or removing from it leaves the workflow unchanged.
		/// A kind with no case here gives an empty list.
		/// </summary>
		public List<Object> GetDesignElements(DesignWorkflowElementKind aWorkflowElementKind)
		{
			List<Object> designElements = new List<object>();
			switch(aWorkflowElementKind)
			{
				case DesignWorkflowElementKind.DesignActivity:
					{
						foreach(DesignWorkflowActivity activity in this.myActivities)
						{
							designElements.Add(activity);
						}
						break;
					}
				// Inputs and outputs are read from each activity's WorkflowActivity, and
				// activities whose WorkflowObject is null are skipped.
				case DesignWorkflowElementKind.DesignActivityInput:
					{
						foreach(DesignWorkflowActivity activity in this.myActivities)
						{
							if(activity.WorkflowObject != null)
							{
								foreach(ObjectAttribute input in ((WorkflowActivity)activity.WorkflowObject).Inputs)
								{
									designElements.Add(input);
								}
							}
						}
						break;
					}
				case DesignWorkflowElementKind.DesignActivityOutput:
					{
						foreach(DesignWorkflowActivity activity in this.myActivities)
						{
							if(activity.WorkflowObject != null)
							{
								foreach(ObjectAttribute output in ((WorkflowActivity)activity.WorkflowObject).Outputs)
								{
									designElements.Add(output);
								}
							}
						}
						break;
					}
				case DesignWorkflowElementKind.DesignState:
					{
						foreach(DesignWorkflowState state in this.DesignStates)
						{
							designElements.Add(state);
						}
						break;
					}
				case DesignWorkflowElementKind.DesignVariable:
					{
						foreach(DesignWorkflowVariable variable in this.DesignVariables)
						{
							designElements.Add(variable);
						}
						break;
					}
				// None gathers every kind in a fixed order: activities, then all inputs and
				// outputs activity by activity, then states, then variables. Sequence links are
				// not included.
				case DesignWorkflowElementKind.None:
					{
						foreach(DesignWorkflowActivity activity in this.myActivities)
						{
							designElements.Add(activity);
						}
						foreach(DesignWorkflowActivity activity in this.myActivities)
						{
							if(activity.WorkflowObject != null)
							{
								foreach(ObjectAttribute input in ((WorkflowActivity)activity.WorkflowObject).Inputs)
								{
									designElements.Add(input);
								}
								foreach(ObjectAttribute output in ((WorkflowActivity)activity.WorkflowObject).Outputs)
								{
									designElements.Add(output);
								}
							}
						}
						foreach(DesignWorkflowState state in this.DesignStates)
						{
							designElements.Add(state);
						}
						foreach(DesignWorkflowVariable variable in this.DesignVariables)
						{
							designElements.Add(variable);
						}
						break;
					}
			}

			return designElements;
		}

		/// <summary>
		/// Finds a variable through the Name of its wrapped WorkflowVariable. A null name, a null
		/// wrapped object or a null Name gives no match.
		/// </summary>
		public DesignWorkflowVariable GetDesignVariableWithName(string aName)
		{
			if(aName == null)
			{
				return null;
			}
			foreach(DesignWorkflowVariable designVariable in myVariables)
			{
				if(designVariable.WorkflowObject != null)
				{
					if(((WorkflowVariable)designVariable.WorkflowObject).Name != null)
					{
						// Both sides are upper-cased before comparing, so "Total" matches "TOTAL".
						// The first match in list order is returned.
						if(((WorkflowVariable)designVariable.WorkflowObject).Name.ToUpper().Equals(aName.ToUpper()) == true)
						{
							return designVariable;
						}
					}
				}
			}
			return null;
		}

		public DesignWorkflowState GetDesignStateWithName(string aName)
		{
			if(aName == null)
			{
				return null;
			}
			foreach(DesignWorkflowState designState in myStates)
			{
				if(designState.WorkflowObject != null)
				{
					if(((WorkflowState)designState.WorkflowObject).Name != null)
					{
						if(((WorkflowState)designState.WorkflowObject).Name.ToUpper().Equals(aName.ToUpper()) == true)
						{
							return designState;
						}
					}
				}
			}
			return null;
		}

		public DesignWorkflowActivity GetDesignActivityWithName(string aName)
		{
			if(aName == null)
			{
				return null;
			}
			foreach (DesignWorkflowActivity designActivity in myActivities)
			{
				if(designActivity.WorkflowObject != null)
				{
					if(((WorkflowActivity)designActivity.WorkflowObject).Name != null)
					{
						if(((WorkflowActivity)designActivity.WorkflowObject).Name.ToUpper().Equals(aName.ToUpper()) == true)
						{
							return designActivity;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Link names are compared exactly and are case-sensitive, unlike the activity, state and
		/// variable lookups. Both ends must match, so the link A to B is not found when asked for B
		/// to A.
		/// </summary>
		public DesignWorkflowSequenceLink GetDesignSequenceLink(string aBeginActivityName, string aEndActivityName)
		{
			if(aBeginActivityName == null || aEndActivityName == null)
			{
				return null;
			}
			foreach (DesignWorkflowSequenceLink designSequenceLink in mySequenceLinks)
			{
				if(designSequenceLink.BeginActivityName == aBeginActivityName && designSequenceLink.EndActivityName == aEndActivityName)
				{
					return designSequenceLink;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns every link that starts or ends at the named activity, or an empty list if there
		/// are none. A null name gives null, not an empty list.
		/// </summary>
		public List<DesignWorkflowSequenceLink> GetDesignSequenceLinks(string aActivityName)
		{
			if(aActivityName == null)
			{
				return null;
			}
			List<DesignWorkflowSequenceLink> designSequenceLinks = new List<DesignWorkflowSequenceLink>();
			foreach (DesignWorkflowSequenceLink designSequenceLink in mySequenceLinks)
			{
				if(designSequenceLink.BeginActivityName == aActivityName || designSequenceLink.EndActivityName == aActivityName)
				{
					designSequenceLinks.Add(designSequenceLink);
				}
			}
			return designSequenceLinks;
		}

		/// <summary>
		/// A Begin activity is returned as its own single predecessor. Any other activity yields
		/// each activity whose SuccessorActivityNames holds its name, ignoring case. A null
		/// activity, or one whose WorkflowObject is null, gives null.
		/// </summary>
		public List<DesignWorkflowActivity> GetPredecessorDesignActivities(DesignWorkflowActivity aDesignActivity)
		{
			List<DesignWorkflowActivity> designPredecessorActivities = new List<DesignWorkflowActivity>();
			if(aDesignActivity == null || aDesignActivity.WorkflowObject == null)
			{
				return null;
			}
			if(((WorkflowActivity)aDesignActivity.WorkflowObject).ActivityKind == WorkflowActivity.WorkflowActivityKind.Begin)
			{
				designPredecessorActivities.Add(aDesignActivity);
				return designPredecessorActivities;
			}
			foreach(DesignWorkflowActivity tempActivity in this.myActivities)
			{
				// The null test on tempActivity sits inside this loop, so an activity with no
				// successor names is never tested. An activity whose object or name is null is
				// skipped for every successor name.
				foreach(string activityName in tempActivity.SuccessorActivityNames)
				{
					if(tempActivity.WorkflowObject == null || ((WorkflowActivity)tempActivity.WorkflowObject).Name == null)
					{
						continue;
					}
					else if(((WorkflowActivity)aDesignActivity.WorkflowObject).Name.ToUpper().Equals(activityName.ToUpper()) != true)
					{
						continue;
					}
					designPredecessorActivities.Add(tempActivity);
					// The break stops scanning this activity's names after the first match, so an
					// activity that lists the same successor twice is added only once.
					break;
				}
			}
			return designPredecessorActivities;
		}

		/// <summary>
		/// Activities whose WorkflowObject is null are left out, whatever kind is asked for.
		/// </summary>
		public List<DesignWorkflowActivity> GetDesignActivitiesWithKind(WorkflowActivity.WorkflowActivityKind aActivityKind)
		{
			List<DesignWorkflowActivity> designActivitiesWithKind = new List<DesignWorkflowActivity>();
			foreach(DesignWorkflowActivity tempActivity in this.myActivities)
			{
				if(tempActivity.WorkflowObject == null ||
					((WorkflowActivity)tempActivity.WorkflowObject).ActivityKind != aActivityKind)
				{
					continue;
				}
				designActivitiesWithKind.Add(tempActivity);
			}
			return designActivitiesWithKind;
		}

		public override String GetName()
		{
			return Name;
		}

		/// <summary>
		/// The Add methods put the element in its list and set its DesignWorkflow to this workflow.
		/// They do not check for duplicates or for names that are already used.
		/// </summary>
		public void AddDesignVariable(DesignWorkflowVariable aDesignWorkflowVariable)
		{
			myVariables.Add(aDesignWorkflowVariable); 
			aDesignWorkflowVariable.DesignWorkflow = this;
		}
		public void RemoveVariable(DesignWorkflowVariable aDesignWorkflowVariable)
		{
			myVariables.Remove(aDesignWorkflowVariable);
		}
		/// <summary>
		/// Removes only the first variable whose name matches, ignoring case. A null or unknown
		/// name does nothing.
		/// </summary>
		public void RemoveVariable(string aDesignWorkflowVariableName)
		{
			DesignWorkflowVariable designWorkflowVariable = this.GetDesignVariableWithName(aDesignWorkflowVariableName);
			if(designWorkflowVariable != null)
			{
				myVariables.Remove(designWorkflowVariable);
			}
		}

		public void AddDesignState(DesignWorkflowState aDesignWorkflowState)
		{
			myStates.Add(aDesignWorkflowState); 
			aDesignWorkflowState.DesignWorkflow = this;
		}
		public void RemoveState(DesignWorkflowState aDesignWorkflowState)
		{
			myStates.Remove(aDesignWorkflowState);
		}
		public void RemoveState(string aDesignWorkflowStateName)
		{
			DesignWorkflowState designWorkflowState = this.GetDesignStateWithName(aDesignWorkflowStateName);
			if(designWorkflowState != null)
			{
				myStates.Remove(designWorkflowState);
			}
		}

		public void AddDesignActivity(DesignWorkflowActivity aDesignWorkflowActivity)
		{
			myActivities.Add(aDesignWorkflowActivity); 
			aDesignWorkflowActivity.DesignWorkflow = this;
		}
		public void RemoveActivity(DesignWorkflowActivity aDesignWorkflowActivity)
		{
			myActivities.Remove(aDesignWorkflowActivity);
		}
		/// <summary>
		/// Sequence links that name the removed activity stay in SequenceLinks.
		/// </summary>
		public void RemoveActivity(string aDesignWorkflowActivityName)
		{
			DesignWorkflowActivity designWorkflowActivity = this.GetDesignActivityWithName(aDesignWorkflowActivityName);
			if(designWorkflowActivity != null)
			{
				myActivities.Remove(designWorkflowActivity);
			}
		}

		public void AddDesignSequenceLink(DesignWorkflowSequenceLink aDesignWorkflowSequenceLink)
		{
			mySequenceLinks.Add(aDesignWorkflowSequenceLink); 
			aDesignWorkflowSequenceLink.DesignWorkflow = this;
		}
		public void RemoveSequenceLink(DesignWorkflowSequenceLink aDesignWorkflowSequenceLink)
		{
			mySequenceLinks.Remove(aDesignWorkflowSequenceLink);
		}
		/// <summary>
		/// The link is found by an exact, case-sensitive match on both names, and only the first
		/// match is removed.
		/// </summary>
		public void RemoveSequenceLink(string aBeginActivityName, string aEndActivityName)
		{
			DesignWorkflowSequenceLink designWorkflowSequenceLink = this.GetDesignSequenceLink(aBeginActivityName, aEndActivityName);
			if(designWorkflowSequenceLink != null)
			{
				mySequenceLinks.Remove(designWorkflowSequenceLink);
			}
		}

		// The embedded schemas of a design workflow, which both loads check against.
		private static XmlSchemaSet GetXmlSchemaSet()
		{
			List<String> embeddedResourcesXsdNames = new List<String>();
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowElement.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflow.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowActivity.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowSequenceBranch.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowState.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowVariable.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowElementKind.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowElementExecutionState.xsd");
			embeddedResourcesXsdNames.Add("raldelio.data.xsd.DesignWorkflowElementExecutionStatus.xsd");
			// The set is built again on every call, from resources read out of an assembly that is
			// loaded by name.
			return XsdLoader.LoadXmlSchemaSet(new XmlSchemaSet(), System.Reflection.Assembly.Load("raldelio"), embeddedResourcesXsdNames);
		}

		/// <summary>
		/// The result is never null. If validation or deserialization fails, the caller gets the
		/// empty workflow made at the start, and the errors are in aLoadTaskLog, which must not be
		/// null.
		/// </summary>
		public static DesignWorkflow Load(String aFilePath, bool aIsCheckXml, TaskLog aLoadTaskLog) 
		{
			DesignWorkflow designWorkflow = new DesignWorkflow();
			try
			{
				if(aIsCheckXml == true)
				{
					XDocument xDocument = XDocument.Load(aFilePath);

					XmlSchemaSet xmlSchemaSet = GetXmlSchemaSet();
					xDocument.Validate(xmlSchemaSet, delegate (Object sender, ValidationEventArgs ev) 
					{ 
						aLoadTaskLog.AddTaskError("File '" + aFilePath + "' not valid.", TaskResult.TaskResultCriticality.Exceptional, "", ev.Message);
					});
				}
				// The check reads the whole log, so errors or warnings that were already in
				// aLoadTaskLog before the call also stop deserialization. When aIsCheckXml is
				// false, the file is deserialized without schema validation.
				if(false == aLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings())
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(DesignWorkflow));
					using (StreamReader streamReader = new StreamReader(aFilePath))
					using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(streamReader))
					{
						designWorkflow = (DesignWorkflow)xmlSerializer.Deserialize(xmlReader);
					}
				}
			} 
			catch (Exception exception) 
			{
				aLoadTaskLog.AddTaskException(exception, TaskResult.TaskResultCriticality.Exceptional, "");
			}
			// An exception from reading or deserializing the file is logged, and the default
			// workflow is returned.
			return designWorkflow;
		}

		/// <summary>
		/// Works like Load, but on a string, and it collects problems in a private log. They are
		/// copied to aLoadTaskLog only when that log is not null, so passing null silences all
		/// errors.
		/// </summary>
		public static DesignWorkflow LoadFromXmlString(String aXmlString, bool aIsCheckXml, TaskLog aLoadTaskLog) 
		{
			DesignWorkflow designWorkflow = new DesignWorkflow();
			// The private log is created in CriticalExceptionsOnly mode. Its results are merged
			// into the caller's log at the end.
			TaskLog taskLog = new TaskLog(TaskLog.LogMode.CriticalExceptionsOnly);
			try
			{
				if(aIsCheckXml == true)
				{

					XDocument xDocument = XDocument.Parse(aXmlString);
					XmlSchemaSet xmlSchemaSet = GetXmlSchemaSet();
					xDocument.Validate(xmlSchemaSet, delegate (Object sender, ValidationEventArgs ev) 
					{ 
						taskLog.AddTaskError("Xml String not valid.", TaskResult.TaskResultCriticality.Exceptional, "", ev.Message);
					});
					// Deserialization runs only if validation added nothing to the private log.
					// Otherwise the empty default workflow is returned.
					if(false == taskLog.HasTaskErrorsOrExceptionsOrWarnings())
					{
						XmlSerializer xmlSerializer = new XmlSerializer(typeof(DesignWorkflow));
						StringReader stringReader = new StringReader(aXmlString);
						designWorkflow = (DesignWorkflow)xmlSerializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
					}
				}
				else
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(DesignWorkflow));
					StringReader stringReader = new StringReader(aXmlString);
					designWorkflow = (DesignWorkflow)xmlSerializer.Deserialize (System.Xml.XmlReader.Create (stringReader));
				}
			} 
			catch (Exception exception) 
			{
				taskLog.AddTaskException(exception, TaskResult.TaskResultCriticality.Exceptional, "");
			}
			if(aLoadTaskLog != null)
			{
				aLoadTaskLog.AddTaskResults(taskLog);
			}
			return designWorkflow;
		}
		/// <summary>
		/// Returns true once serialization finishes. An empty path returns false. A null path, or
		/// any exception while creating the directory or writing, also returns false, because the
		/// bare catch turns it into that result.
		/// </summary>
		public bool SaveXml(String aFilePath)
		{
			StreamWriter streamWriter = null;
			try
			{
				if(aFilePath != "")
				{
					// The dot test looks at the whole path and not just the file name.
					// "flows/main" becomes "flows/main.wkd", while "v1.2/main" contains a dot and
					// is kept as it is.
					if(aFilePath.Contains(".") == false)
					{
						aFilePath = aFilePath + ".wkd";
					}
					// A path that is only a file name has an empty directory name and writes to
					// the current directory. Otherwise a missing folder is created first.
					if(!string.IsNullOrEmpty(Path.GetDirectoryName(aFilePath)) && Directory.Exists(Path.GetDirectoryName(aFilePath)) == false)
					{
						Directory.CreateDirectory(Path.GetDirectoryName(aFilePath));
					}
					XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
					streamWriter = new StreamWriter(aFilePath);
					xmlSerializer.Serialize(streamWriter, this);
					// The finally block still closes the writer after this return, which flushes
					// the XML to the file.
					return true;
				}
				return false;
			}
			catch 
			{
				return false;
			}
			finally
			{
				if (streamWriter != null) 
					streamWriter.Close ();
			}
		}
		/// <summary>
		/// Returns the serialized XML, or an empty string if serialization throws. Callers cannot
		/// tell a failure apart from anything else except by that empty string.
		/// </summary>
		public String ToXml()
		{
			String retString = "";

			StringWriter stringWriter = null;
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
				stringWriter = new StringWriter();
				xmlSerializer.Serialize(stringWriter, this);
				retString = stringWriter.ToString();
			}
			catch 
			{
			}
			finally
			{
				if (stringWriter != null) 
					stringWriter.Close ();
			}

			return retString;
		}
	}
}
