/*
 * Holds one designed workflow as four lists: variables, states, activities, and sequence links
 * that join activities by name. These lists are kept in private fields that are read or changed by
 * the lookup, add and remove methods. They are also exposed through get-only properties, so
 * XmlSerializer fills them by adding items to the list each getter returns. Load and
 * LoadFromXmlString read the XML twice: first into an XDocument for an optional schema check, then
 * through XmlSerializer into a new instance. Both report problems to a TaskLog rather than
 * throwing. SaveXml and ToXml serialize the same shape back out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;
using System.Xml.Linq;

using raldelio.data.@global;
using raldelio.data.objects;
using raldelio.data.serialization;
using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes.definition;

namespace pbl_bizLibBpm_blb.classes.design
{
    /// <summary>
    /// The root element and type share one XML namespace, so a document must use it on the
    /// designWorkflow element to deserialize into this class.
    /// </summary>
    [XmlRootAttribute("designWorkflow", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
	[XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "DesignWorkflow")]
	public class DesignWorkflow : DesignWorkflowElement
	{
		#region members

		private string _Name;
		[XmlAttribute("name")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		private GlobalObjectAttribute _Title;
		[XmlElement("title")]
		public GlobalObjectAttribute Title
		{
			get { return _Title; }
			set { _Title = value; }
		}

		private GlobalObjectAttribute _Description;
		[XmlElement("description")]
		public GlobalObjectAttribute Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

        /// <summary>
        /// The property below has no setter, so XmlSerializer adds the sequenceLink items to the
        /// list the getter returns. The getter recreates the list if the field is null, so the
        /// serializer and callers always receive a list to add to.
        /// </summary>
        private List<DesignWorkflowSequenceLink> _SequenceLinks = new List<DesignWorkflowSequenceLink>();
        [XmlArray("sequenceLinks")]
        [XmlArrayItem("sequenceLink")]
        public List<DesignWorkflowSequenceLink> SequenceLinks
        {
            get
            {
                if (_SequenceLinks == null) _SequenceLinks = new List<DesignWorkflowSequenceLink>();
                return _SequenceLinks;
            }
        }

        /// <summary>
        /// As with the sequence links, the getter-only property means deserialization adds to this
        /// list. The private field is what the name lookups and remove methods scan.
        /// </summary>
        private List<DesignWorkflowVariable> _DesignVariables = new List<DesignWorkflowVariable>();
        [XmlArray("variables")]
        [XmlArrayItem("variable")]
        public List<DesignWorkflowVariable> DesignVariables
        {
            get
            {
                if (_DesignVariables == null) _DesignVariables = new List<DesignWorkflowVariable>();
                return _DesignVariables;
            }
        }

        /// <summary>
        /// States are held here and found by name through GetDesignStateWithName. Serialization
        /// writes them under a states element with one state element each.
        /// </summary>
        private List<DesignWorkflowState> _DesignStates = new List<DesignWorkflowState>();
        [XmlArray("states")]
        [XmlArrayItem("state")]
        public List<DesignWorkflowState> DesignStates
        {
            get
            {
                if (_DesignStates == null) _DesignStates = new List<DesignWorkflowState>();
                return _DesignStates;
            }
        }

        /// <summary>
        /// The element names here are capitalized (Activities/Activity), unlike the other lists,
        /// and serialized files must match that spelling.
        /// </summary>
        private List<DesignWorkflowActivity> _DesignActivities = new List<DesignWorkflowActivity>();
        [XmlArray("Activities")]
        [XmlArrayItem("Activity")]
        public List<DesignWorkflowActivity> DesignActivities
        {
            get
            {
                if (_DesignActivities == null) _DesignActivities = new List<DesignWorkflowActivity>();
                return _DesignActivities;
            }
        }

		#endregion

		#region methodes

        /// <summary>
        /// Builds an id from the kind's enum name, the current clock ticks and how many elements of
        /// that kind already exist. For example, with two states and ticks 638000000000000000,
        /// DesignState yields "DesignState_638000000000000000_2". For input and output kinds the
        /// count covers every input or output across all activities.
        /// </summary>
        public string GenerateId(DesignWorkflowElementKind aDesignWorkflowElementKind)
        {
            return aDesignWorkflowElementKind + "_" + DateTime.Now.Ticks + "_" + GetDesignElements(aDesignWorkflowElementKind).Count;
        }

        /// <summary>
        /// Returns a new flat list, so adding to or removing from the result leaves the workflow
        /// unchanged. A kind with no case here, such as DesignWorkflow, gives an empty list.
        /// </summary>
        public List<object> GetDesignElements(DesignWorkflowElementKind aWorkflowElementKind)
        {
            List<object> Result = new List<object>();
            switch (aWorkflowElementKind)
            {
                case DesignWorkflowElementKind.DesignActivity:
                    foreach (DesignWorkflowActivity DesignActivity in DesignActivities)
                    {
                        Result.Add(DesignActivity);
                    }
                    break;
                // Inputs come from the WorkflowActivity behind each design activity. Activities
                // without a WorkflowObject add nothing, and the cast requires that object to be a
                // WorkflowActivity.
                case DesignWorkflowElementKind.DesignActivityInput:
                    foreach (DesignWorkflowActivity DesignActivity in DesignActivities)
                    {
                        if (DesignActivity.WorkflowObject != null)
                        {
                            foreach (ObjectAttribute DesignActivityInput in ((WorkflowActivity)(DesignActivity.WorkflowObject)).Inputs)
                            {
                                Result.Add(DesignActivityInput);
                            }
                        }
                    }
                    break;
                case DesignWorkflowElementKind.DesignActivityOutput:
                    foreach (DesignWorkflowActivity DesignActivity in DesignActivities)
                    {
                        if (DesignActivity.WorkflowObject != null)
                        {
                            foreach (ObjectAttribute DesignActivityOutput in ((WorkflowActivity)(DesignActivity.WorkflowObject)).Outputs)
                            {
                                Result.Add(DesignActivityOutput);
                            }
                        }
                    }
                    break;
                case DesignWorkflowElementKind.DesignState:
                    foreach (DesignWorkflowState DesignState in DesignStates)
                    {
                        Result.Add(DesignState);
                    }
                    break;
                case DesignWorkflowElementKind.DesignVariable:
                    foreach (DesignWorkflowVariable DesignVariable in DesignVariables)
                    {
                        Result.Add(DesignVariable);
                    }
                    break;
                // None returns every element in a fixed order: all activities, then each
                // activity's inputs followed by its outputs, then states, then variables.
                case DesignWorkflowElementKind.None:
                    foreach (DesignWorkflowActivity DesignActivity in DesignActivities)
                    {
                        Result.Add(DesignActivity);
                    }
                    foreach (DesignWorkflowActivity DesignActivity in DesignActivities)
                    {
                        if (DesignActivity.WorkflowObject != null)
                        {
                            foreach (ObjectAttribute DesignActivityInput in ((WorkflowActivity)(DesignActivity.WorkflowObject)).Inputs)
                            {
                                Result.Add(DesignActivityInput);
                            }
                            foreach (ObjectAttribute DesignActivityOutput in ((WorkflowActivity)(DesignActivity.WorkflowObject)).Outputs)
                            {
                                Result.Add(DesignActivityOutput);
                            }
                        }
                    }
                    foreach (DesignWorkflowState DesignState in DesignStates)
                    {
                        Result.Add(DesignState);
                    }
                    foreach (DesignWorkflowVariable DesignVariable in DesignVariables)
                    {
                        Result.Add(DesignVariable);
                    }
                    break;
            }
            return Result;
        }

		/// <summary>
		/// Matches the variable's WorkflowObject name case-insensitively by upper-casing both
		/// sides, so "amount" finds "Amount". The first match in list order wins, and variables
		/// without an object or a name are skipped. A null name returns null at once.
		/// </summary>
		public DesignWorkflowVariable GetDesignVariableWithName(string aName)
		{
            if (aName == null) return null;
            foreach (DesignWorkflowVariable lDesignVariable in _DesignVariables)
            {
                if (((WorkflowVariable)lDesignVariable.WorkflowObject) != null && ((WorkflowVariable)lDesignVariable.WorkflowObject).Name != null && ((WorkflowVariable)lDesignVariable.WorkflowObject).Name.ToUpper().Equals(aName.ToUpper()))
                {
                    return lDesignVariable;
                }
            }
            return null;
		}

		/// <summary>
		/// Same first-match, case-insensitive search as the variable lookup, but over the states.
		/// Each state's WorkflowObject is cast to WorkflowVariable to read its name.
		/// </summary>
		public DesignWorkflowState GetDesignStateWithName(string aName)
		{
            if (aName == null) return null;
            foreach (DesignWorkflowState lDesignState in _DesignStates)
            {
                if (((WorkflowVariable)lDesignState.WorkflowObject) != null && ((WorkflowVariable)lDesignState.WorkflowObject).Name != null && ((WorkflowVariable)lDesignState.WorkflowObject).Name.ToUpper().Equals(aName.ToUpper()))
                {
                    return lDesignState;
                }
            }
            return null;
		}

		/// <summary>
		/// Finds the first activity whose WorkflowActivity name matches case-insensitively.
		/// RemoveActivity by name relies on this, so with duplicate names only the first one is
		/// found.
		/// </summary>
		public DesignWorkflowActivity GetDesignActivityWithName(string aName)
		{
            if (aName == null) return null;
            foreach (DesignWorkflowActivity lDesignWorkflowActivity in _DesignActivities)
            {
                if (((WorkflowActivity)(lDesignWorkflowActivity).WorkflowObject) != null && ((WorkflowActivity)(lDesignWorkflowActivity).WorkflowObject).Name != null && ((WorkflowActivity)(lDesignWorkflowActivity).WorkflowObject).Name.ToUpper().Equals(aName.ToUpper()))
                {
                    return lDesignWorkflowActivity;
                }
            }
            return null;
		}

		/// <summary>
		/// Unlike the name lookups, this comparison is exact and case-sensitive. A link stored as
		/// "A" to "B" is not found with "a" and "B", and the direction matters.
		/// </summary>
		public DesignWorkflowSequenceLink GetDesignSequenceLink(string aBeginActivityName, string aEndActivityName)
		{
			if (aBeginActivityName == null || aEndActivityName == null) return null;
            foreach (DesignWorkflowSequenceLink lDesignWorkflowSequenceLink in _SequenceLinks)
            {
                if (lDesignWorkflowSequenceLink.BeginActivityName == aBeginActivityName && lDesignWorkflowSequenceLink.EndActivityName == aEndActivityName)
                {
                    return lDesignWorkflowSequenceLink;
                }
            }
            return null;
		}

        /// <summary>
        /// A null name returns null, but a name with no links returns an empty list. A link that
        /// starts and ends at the same activity is added only once, because the two tests are
        /// joined with "or".
        /// </summary>
        public List<DesignWorkflowSequenceLink> GetDesignSequenceLinks(string aActivityName)
        {
        	if (aActivityName == null) return null;
            List<DesignWorkflowSequenceLink> lDesignWorkflowSequenceLinks = new List<DesignWorkflowSequenceLink>();
            foreach (DesignWorkflowSequenceLink lDesignWorkflowSequenceLink in _SequenceLinks)
            {
                if (lDesignWorkflowSequenceLink.BeginActivityName == aActivityName || lDesignWorkflowSequenceLink.EndActivityName == aActivityName)
                {
                    lDesignWorkflowSequenceLinks.Add(lDesignWorkflowSequenceLink);
                }
            }
            return lDesignWorkflowSequenceLinks;
        }

        /// <summary>
        /// A null activity, or one without a WorkflowObject, returns null rather than an empty
        /// list.
        /// </summary>
        public List<DesignWorkflowActivity> GetPredecessorDesignActivities(DesignWorkflowActivity aDesignActivity)
        {
            List<DesignWorkflowActivity> lPredecessorActivities = new List<DesignWorkflowActivity>();
            if (aDesignActivity == null || aDesignActivity.WorkflowObject == null) return null;
            // A Normal activity is returned alone, as a one-item list containing itself.
            if (((WorkflowActivity)aDesignActivity.WorkflowObject).ActivityKind == WorkflowActivity.WorkflowActivityKind.Normal)
            {
                lPredecessorActivities.Add(aDesignActivity);
                return lPredecessorActivities;
            }
            // For any other kind, collects the activities whose names match one of this activity's
            // SuccessorActivityNames, case-insensitively. The result follows DesignActivities
            // order. The break stops after the first matching name, so each activity is added at
            // most once.
            foreach (DesignWorkflowActivity DesignActivity in DesignActivities)
            {
                foreach (String lActivityName in aDesignActivity.SuccessorActivityNames)
                {
                    if (DesignActivity.WorkflowObject != null && ((WorkflowActivity)DesignActivity.WorkflowObject).Name != null && ((WorkflowActivity)DesignActivity.WorkflowObject).Name.ToUpper().Equals(lActivityName.ToUpper()))
                    {
                        lPredecessorActivities.Add(DesignActivity);
                        break;
                    }
                }
            }
            return lPredecessorActivities;
        }

        /// <summary>
        /// Activities without a WorkflowObject never match any kind and are left out of the result.
        /// </summary>
        public List<DesignWorkflowActivity> GetDesignActivitiesWithKind(WorkflowActivity.WorkflowActivityKind aActivityKind)
        {
            List<DesignWorkflowActivity> lResult = new List<DesignWorkflowActivity>();
            foreach (DesignWorkflowActivity DesignWorkflowActivity in DesignActivities)
            {
                if (DesignWorkflowActivity.WorkflowObject != null && ((WorkflowActivity)DesignWorkflowActivity.WorkflowObject).ActivityKind == aActivityKind) lResult.Add(DesignWorkflowActivity);
            }
            return lResult;
        }

		public override string GetName()
		{
			return Name;
		}

        /// <summary>
        /// Each Add appends to the list and then sets the element's DesignWorkflow back-reference
        /// to this workflow. The Remove methods take the element out of the list but leave that
        /// back-reference as it was. Removal by name goes through the case-insensitive lookup and
        /// does nothing when no element matches.
        /// </summary>
        public void AddDesignVariable(DesignWorkflowVariable aDesignWorkflowVariable) { _DesignVariables.Add(aDesignWorkflowVariable); aDesignWorkflowVariable.DesignWorkflow = this; }
        public void RemoveVariable(DesignWorkflowVariable aDesignWorkflowVariable) { _DesignVariables.Remove(aDesignWorkflowVariable); }
        public void RemoveVariable(string aDesignWorkflowVariableName) {
            DesignWorkflowVariable lDesignWorkflowVariable = GetDesignVariableWithName(aDesignWorkflowVariableName);
            if (lDesignWorkflowVariable == null) return;
            _DesignVariables.Remove(lDesignWorkflowVariable);
        }

        public void AddDesignState(DesignWorkflowState aDesignWorkflowState) { _DesignStates.Add(aDesignWorkflowState); aDesignWorkflowState.DesignWorkflow = this; }
        public void RemoveState(DesignWorkflowState aDesignWorkflowState) { _DesignStates.Remove(aDesignWorkflowState); }
        public void RemoveState(string aDesignWorkflowStateName)
        {
            DesignWorkflowState lDesignWorkflowState = GetDesignStateWithName(aDesignWorkflowStateName);
            if (lDesignWorkflowState == null) return;
            _DesignStates.Remove(lDesignWorkflowState);
        }

        public void AddDesignActivity(DesignWorkflowActivity aDesignWorkflowActivity) { _DesignActivities.Add(aDesignWorkflowActivity); aDesignWorkflowActivity.DesignWorkflow = this; }
        public void RemoveActivity(DesignWorkflowActivity aDesignWorkflowActivity) { _DesignActivities.Remove(aDesignWorkflowActivity); }
        public void RemoveActivity(string aDesignWorkflowActivityName)
        {
            DesignWorkflowActivity lDesignWorkflowActivity = GetDesignActivityWithName(aDesignWorkflowActivityName);
            if (lDesignWorkflowActivity == null) return;
            _DesignActivities.Remove(lDesignWorkflowActivity);
        }

        /// <summary>
        /// Adding a link does not check that its begin and end activity names exist in
        /// DesignActivities.
        /// </summary>
        public void AddDesignSequenceLink(DesignWorkflowSequenceLink aDesignWorkflowSequenceLink) { _SequenceLinks.Add(aDesignWorkflowSequenceLink); aDesignWorkflowSequenceLink.DesignWorkflow = this; } 
        public void RemoveSequenceLink(DesignWorkflowSequenceLink aDesignWorkflowSequenceLink) { _SequenceLinks.Remove(aDesignWorkflowSequenceLink); }
        public void RemoveSequenceLink(string aBeginActivityName, string aEndActivityName)
        {
            DesignWorkflowSequenceLink lDesignWorkflowSequenceLink = GetDesignSequenceLink(aBeginActivityName, aEndActivityName);
            if (lDesignWorkflowSequenceLink == null) return;
            _SequenceLinks.Remove(lDesignWorkflowSequenceLink);
        }

		/// <summary>
		/// The base receives the DesignWorkflow kind and two nulls. XmlSerializer also calls this
		/// constructor, so a deserialized workflow starts from these defaults before the XML
		/// overwrites them.
		/// </summary>
		public DesignWorkflow()
			: base(DesignWorkflowElementKind.DesignWorkflow, null, null)
		{
            // The default name depends on the clock, for example "Workflow_638000000000000000". An
            // XML name attribute replaces it.
            Name = "Workflow_" + DateTime.Now.Ticks.ToString();
		    _DesignActivities = new List<DesignWorkflowActivity>();
			_DesignStates = new List<DesignWorkflowState>();
			_DesignVariables = new List<DesignWorkflowVariable>();
			WorkflowObject = null;
		}

        /// <summary>
        /// Always returns a DesignWorkflow, never null. On a failed check or a caught exception, it
        /// is the empty default built on the next line. The log is used without a null test here,
        /// so callers must pass one.
        /// </summary>
        public static DesignWorkflow Load(string aFilePath, bool aIsCheckXml, TaskLog aLoadTaskLog)
		{
		    DesignWorkflow lResult = new DesignWorkflow();
			try
			{
                string lFilePath = aFilePath;
				// open xml file
				XDocument lWorkflowXDocument;
				// DtdProcessing.Prohibit makes the reader throw on any DOCTYPE, and the catch
				// below logs that as a fatal exception.
				using (XmlReader lXmlReader = XmlReader.Create(lFilePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, IgnoreWhitespace = true }))
				{
					lWorkflowXDocument = XDocument.Load(lXmlReader);
				}
				// check xml against xsd
			    if (aIsCheckXml)
                {
                    XmlSchemaSet lSchemas = new XmlSchemaSet();
                    Assembly lAssemblyLoadXsdFrom = Assembly.Load("raldelio");
                    List<string> lXsdFileRessourceNames = new List<string>() 
                    {
                        { "raldelio.data.xsd.DesignWorkflowElement.xsd" },
                        { "raldelio.data.xsd.DesignWorkflow.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowActivity.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowSequenceBranch.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowState.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowVariable.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowElementKind.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowElementExecutionState.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowElementExecutionStatus.xsd" }
                    };
                    XsdLoader.LoadXmlSchemaSet(lSchemas, lAssemblyLoadXsdFrom, lXsdFileRessourceNames);
                    lWorkflowXDocument.Validate(lSchemas, (lObject, lEventArgs) =>
                    {
                        aLoadTaskLog.AddTaskError("File '" + lFilePath + "' not valid.", TaskResult.TaskResultCriticality.FatalError, "", lEventArgs.Message);
                    });
                }
			    // This test reads the caller's log. Entries already in it before the call, or
			    // warnings from validation, also stop loading and return the default workflow.
			    if (aLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings()) return lResult;
				// convert xml to workflow
				XmlSerializer lXmlSerializer = new XmlSerializer(typeof(DesignWorkflow));
				// The file is opened a second time and deserialized through XmlSerializer. The
				// XDocument above is used only for the schema check.
				using (StreamReader lReader = new StreamReader(lFilePath))
				using (XmlReader lDeserializeReader = XmlReader.Create(lReader))
				{
					lResult = (DesignWorkflow)lXmlSerializer.Deserialize(lDeserializeReader);
				}
		    } 
            catch (Exception e)
			{
				// Any failure is recorded as a fatal exception, and the default instance created
				// at the start is returned.
				aLoadTaskLog.AddTaskException(e, TaskResult.TaskResultCriticality.FatalError, "");
			}
			return lResult;
		}

        /// <summary>
        /// Collects problems in a log local to this call. Unlike Load, earlier entries in the
        /// caller's log do not affect the result, and the caller's log may be null.
        /// </summary>
        public static DesignWorkflow LoadFromXmlString(string aXmlString, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            DesignWorkflow lResult = new DesignWorkflow();
            TaskLog lLoadTaskLog = new TaskLog(TaskLog.LogMode._Last);
            try
            {
                // open xml string
                XDocument lWorkflowXDocument;
                using (XmlReader lXmlReader = XmlReader.Create(new StringReader(aXmlString), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, IgnoreWhitespace = true }))
                {
                    lWorkflowXDocument = XDocument.Load(lXmlReader);
                }
                // This check uses the same set of embedded schemas as the one Load uses for
                // files.
                if (aIsCheckXml)
                {
                    XmlSchemaSet lSchemas = new XmlSchemaSet();
                    Assembly lAssemblyLoadXsdFrom = Assembly.Load("raldelio");
                    List<string> lXsdFileRessourceNames = new List<string>() 
                    {
                        { "raldelio.data.xsd.DesignWorkflowElement.xsd" },
                        { "raldelio.data.xsd.DesignWorkflow.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowActivity.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowSequenceBranch.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowState.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowVariable.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowElementKind.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowElementExecutionState.xsd" },
                        { "raldelio.data.xsd.DesignWorkflowElementExecutionStatus.xsd" }
                    };
                    XsdLoader.LoadXmlSchemaSet(lSchemas, lAssemblyLoadXsdFrom, lXsdFileRessourceNames);
                    lWorkflowXDocument.Validate(lSchemas, (lObject, lEventArgs) =>
                    {
                        lLoadTaskLog.AddTaskError("Xml String not valid.", TaskResult.TaskResultCriticality.FatalError, "", lEventArgs.Message);
                    });
                }
                // Only validation events from this call can cause this early return, which hands
                // back the default workflow.
                if (lLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings()) return lResult;
                // convert xml to workflow
                XmlSerializer lXmlSerializer = new XmlSerializer(typeof(DesignWorkflow));
                // A fresh StringReader is needed because the one above was consumed when the
                // XDocument was built.
                StringReader lReader = new StringReader(aXmlString);
                lResult = (DesignWorkflow)lXmlSerializer.Deserialize(XmlReader.Create(lReader));
            }
            catch (Exception e)
            {
                lLoadTaskLog.AddTaskException(e, TaskResult.TaskResultCriticality.FatalError, "");
            }
            // Reached after successful deserialization or a caught exception. The local entries
            // are then copied into the caller's log if one was given.
            if (aLoadTaskLog != null) aLoadTaskLog.AddTaskResults(lLoadTaskLog);
            return lResult;
        }

        /// <summary>
        /// Returns true only when serialization completes. An empty path returns false without
        /// writing, and a null path makes Contains throw, which the catch turns into false.
        /// </summary>
        public bool SaveXml(string aFilePath)
        {
            StreamWriter lStreamWriter = null;
            try
            {
                if (aFilePath != "")
                {
                    // The extension test looks at the whole path, so "flows\order" becomes
                    // "flows\order.wkd". A dot anywhere in the path, even in a directory name,
                    // stops the extension from being added.
                    if (!aFilePath.Contains(".")) aFilePath += ".wkd";
                    // Creates any missing parent folders first. A bare file name has no directory
                    // part and is written relative to the current directory.
                    if (!string.IsNullOrEmpty(Path.GetDirectoryName(aFilePath)) && !Directory.Exists(Path.GetDirectoryName(aFilePath))) Directory.CreateDirectory(Path.GetDirectoryName(aFilePath));
                    // Using GetType() means a derived instance is serialized with its own runtime
                    // type.
                    XmlSerializer lXmlSerializer = new XmlSerializer(this.GetType());
                    lStreamWriter = new StreamWriter(aFilePath);
                    lXmlSerializer.Serialize(lStreamWriter, this);
                    return true;
                }
            }
            catch { return false; }
            finally { if(lStreamWriter != null) lStreamWriter.Close(); }
            return false;
        }

        /// <summary>
        /// Returns an empty string if serialization throws. Because StringWriter reports UTF-16,
        /// the XML declaration in the result names utf-16.
        /// </summary>
        public string ToXml()
        {
            string lResult = "";
            StringWriter lStringWriter = null;
            try
            {
                XmlSerializer lXmlSerializer = new XmlSerializer(this.GetType());
                lStringWriter = new StringWriter();
                lXmlSerializer.Serialize(lStringWriter, this);
                lResult = lStringWriter.ToString();
            }
            catch { }
            finally { if (lStringWriter != null) lStringWriter.Close(); }
            return lResult;
        }

		#endregion

	}
}
