using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
using System.Reflection;
using raldelio.data.configuration;
using raldelio.data.objects;
using raldelio.data.serialization;
using raldelio.system.script;
using raldelio.system.tracking;
using cor_runtime_syrenix.data.configuration;

namespace pbl_bizLibBpm_blb.classes.workflows.definition
{

    /// <summary> 
    /// Defines the XmlRoot attribute for the Workflow xml representation.
    /// </summary> 
    [XmlType("Workflow", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "workflow", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [Serializable()]
    public class Workflow : WorkflowElement
    {

        private List<WorkflowVariable> myVariables;
        private List<WorkflowState> myStates;
        private WorkflowSequenceBranch mySequenceBranch;
        private String myFilePath = "";
        private List<String> myCurrentBranchTaskLogIds;
        private string myCurrentState;
        private List<string> myBusinessLibraryIds;

        public Workflow()
            : base()
        {
            Name = "Workflow_" + DateTime.Now.Ticks.ToString();
            mySequenceBranch = new WorkflowSequenceBranch();
            myStates = new List<WorkflowState>();
            myVariables = new List<WorkflowVariable>();
        }

        /// <summary> 
        /// Defines the XmlArray for the representation of the Workflow BusinessLibraryIds list member.
        /// </summary>
        [XmlArray("BusinessLibraryIds")]
        [XmlArrayItem("BusinessLibraryId")]
        public List<String> BusinessLibraryIds
        {
            get
            {
                return myBusinessLibraryIds;
            }
            set
            {
                myBusinessLibraryIds = value;
            }
        }

        /// <summary> 
        /// Defines the XmlArray for the representation of the Workflow Variables list member.
        /// </summary>
        [XmlArray("variables")]
        [XmlArrayItem("variable")]
        public List<WorkflowVariable> Variables
        {
            get
            {
                if ((myVariables == null))
                {
                    myVariables = new List<WorkflowVariable>();
                }
                return myVariables;
            }
        }

        /// <summary> 
        /// Defines the XmlArray for the representation of the Workflow States list member.
        /// </summary>
        [XmlArray("states")]
        [XmlArrayItem("state")]
        public List<WorkflowState> States
        {
            get
            {
                if ((myStates == null))
                {
                    myStates = new List<WorkflowState>();
                }
                return myStates;
            }
        }

        /// <summary> 
        /// Defines the XmlIgnore attribute for the FilePath member.
        /// </summary>
        [XmlIgnore]
        public string FilePath
        {
            get
            {
                return myFilePath;
            }
            set
            {
                myFilePath = value;
            }
        }

        /// <summary> 
        /// Defines the XmlElement attribute for the representation of the Workflow SequenceBranch member.
        /// </summary>
        [XmlElement("sequenceBranch")]
        public WorkflowSequenceBranch SequenceBranch
        {
            get
            {
                return mySequenceBranch;
            }
            set
            {
                mySequenceBranch = value;
            }
        }

        /// <summary> 
        /// Defines the XmlElement attribute for the representation of the Workflow CurrentState member.
        /// </summary>
        [XmlElement("currentState")]
        public string CurrentState
        {
            get
            {
                return myCurrentState;
            }
            set
            {
                myCurrentState = value;
            }
        }

        /// <summary> 
        /// Defines the XmlArray for the representation of the Workflow CurrentBranchTaskLogIds list member.
        /// </summary>
        [XmlArray("currentBranchTaskLogIds")]
        [XmlArrayItem("currentBranchTaskLogId")]
        public List<String> CurrentBranchTaskLogIds
        {
            get
            {
                if ((myCurrentBranchTaskLogIds == null))
                {
                    myCurrentBranchTaskLogIds = new List<String>();
                }
                return myCurrentBranchTaskLogIds;
            }
            set
            {
                myCurrentBranchTaskLogIds = value;
            }
        }

        /// <summary>
        /// Returns the generated id of the specified WorkflowElement kind.
        /// </summary>
        /// <param name="aWorkflowElementKind">the workflow element kind</param>
        /// <returns>the generated id of the specified WorkflowElement kind.</returns>
        public string GetGeneratedId(WorkflowElementKind aWorkflowElementKind)
        {
            return aWorkflowElementKind.ToString() + "_" + DateTime.Now.Ticks.ToString() + "_" + GetElements(aWorkflowElementKind).Count.ToString();
        }

        /// <summary>
        /// Returns the elements of the specified WorkflowElement kind.
        /// </summary>
        /// <param name="aWorkflowElementKind">the workflow element kind</param>
        /// <returns>the elements of the specified WorkflowElement kind.</returns>
        public List<object> GetElements(WorkflowElementKind aWorkflowElementKind)
        {
            var lResult = new List<object>();
            var lActivities = new List<WorkflowActivity>();

            switch (aWorkflowElementKind)
            {
                case WorkflowElementKind.None:
                    lActivities = mySequenceBranch.GetActivities();

                    foreach (WorkflowActivity lWorkflowActivity in lActivities)
                    {
                        lResult.Add(lWorkflowActivity);
                    }
                    foreach (WorkflowActivity lWorkflowActivity in lActivities)
                    {
                        foreach (ObjectAttribute lActivityInput in lWorkflowActivity.Inputs)
                        {
                            lResult.Add(lActivityInput);
                        }
                    }
                    foreach (WorkflowActivity lWorkflowActivity in lActivities)
                    {
                        foreach (ObjectAttribute lActivityOutput in lWorkflowActivity.Outputs)
                        {
                            lResult.Add(lActivityOutput);
                        }
                    }
                    foreach (WorkflowState lState in this.States)
                    {
                        lResult.Add(lState);
                    }
                    foreach (WorkflowVariable lVariable in this.Variables)
                    {
                        lResult.Add(lVariable);
                    }
                    break;
                case WorkflowElementKind.Activity:
                    lResult.AddRange(mySequenceBranch.GetActivities());
                    break;
                case WorkflowElementKind.ActivityInput:
                    lActivities = mySequenceBranch.GetActivities();

                    foreach (WorkflowActivity lWorkflowActivity in lActivities)
                    {
                        foreach (ObjectAttribute lActivityInput in lWorkflowActivity.Inputs)
                        {
                            lResult.Add(lActivityInput);
                        }
                    }
                    break;
                case WorkflowElementKind.ActivityOutput:
                    lActivities = mySequenceBranch.GetActivities();

                    foreach (WorkflowActivity lWorkflowActivity in lActivities)
                    {
                        foreach (ObjectAttribute lActivityOutput in lWorkflowActivity.Outputs)
                        {
                            lResult.Add(lActivityOutput);
                        }
                    }
                    break;
                case WorkflowElementKind.WorkflowInput:
                    lActivities = mySequenceBranch.GetActivities();

                    foreach (WorkflowActivity lWorkflowActivity in lActivities)
                    {
                        foreach (ObjectAttribute lActivityInput in lWorkflowActivity.Inputs)
                        {
                            if (lActivityInput.GetExpressionKind(DataExpressionKind.DesignTime) == DataExpressionKind.Literal && lActivityInput.IsValueSpecificableOutOfDesign())
                                lResult.Add(lActivityInput);
                        }
                    }
                    break;
                case WorkflowElementKind.WorkflowOutput:
                    lActivities = mySequenceBranch.GetActivities();

                    foreach (WorkflowActivity lWorkflowActivity in lActivities)
                    {
                        foreach (ObjectAttribute lActivityOutput in lWorkflowActivity.Outputs)
                        {
                            if (lActivityOutput.IsValueSpecificableOutOfDesign())
                                lResult.Add(lActivityOutput);
                        }
                    }
                    break;
                case WorkflowElementKind.State:
                    foreach (WorkflowState lState in this.States)
                    {
                        lResult.Add(lState);
                    }
                    break;
                case WorkflowElementKind.Variable:
                    foreach (WorkflowVariable lVariable in this.Variables)
                    {
                        lResult.Add(lVariable);
                    }
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Return the variable with the specified unique name. Return null if it is not found.
        /// </summary>
        /// <param name="aName">the variable unique name</param>
        /// <returns>the variable with the specified unique name. Return null if it is not found.</returns>
        public WorkflowVariable GetVariableWithName(String aName)
        {
            if ((aName == null))
                return null;

            foreach (WorkflowVariable lVariable in this.myVariables)
            {
                if ((lVariable.Name != null) && (lVariable.Name.ToUpper().Equals(aName.ToUpper())))
                    return lVariable;
            }
            return null;
        }

        /// <summary>
        /// Return the state with the specified name. Return null if it is not found.
        /// </summary>
        /// <param name="aName">the state name</param>
        /// <returns>the state with the specified name. Return null if it is not found.</returns>
        public WorkflowState GetStateWithName(String aName)
        {
            if ((aName == null))
                return null;

            foreach (WorkflowState lWorkflowState in this.myStates)
            {
                if ((lWorkflowState.Name != null) && (lWorkflowState.Name.ToUpper().Equals(aName.ToUpper())))
                    return lWorkflowState;
            }
            return null;
        }

        /// <summary>
        /// Return the activity with the specified name. Return null if it is not found.
        /// </summary>
        /// <param name="aName">the activity name</param>
        /// <returns>the activity with the specified name. Return null if it is not found.</returns>
        public WorkflowActivity GetActivityWithName(String aName)
        {
            if ((aName == null))
                return null;

            var lActivities = mySequenceBranch.GetActivities();

            foreach (WorkflowActivity lActivity in lActivities)
            {
                if ((lActivity.Name != null) && (lActivity.Name.ToUpper().Equals(aName.ToUpper())))
                    return lActivity;
            }
            return null;
        }

        /// <summary>
        /// Return the activity with the specified unique name. Return null if it is not found.
        /// </summary>
        /// <param name="aUniqueName">the activity unique name</param>
        /// <returns>the activity with the specified unique name. Return null if it is not found.</returns>
        public WorkflowActivity GetActivityWithUniqueName(string aUniqueName)
        {
            if (aUniqueName == null)
                return null;

            List<WorkflowActivity> lActivities = mySequenceBranch.GetActivities();

            foreach (WorkflowActivity lActivity in lActivities)
            {
                if (lActivity.Name != null && lActivity.Name.ToUpper().Equals(aUniqueName.ToUpper()))
                    return lActivity;
            }
            return null;
        }

        /// <summary>
        /// Return the activities with the specified kind.
        /// </summary>
        /// <param name="aKind">activity kind</param>
        /// <returns>return the activities with the specified kind.</returns>
        public List<WorkflowActivity> GetActivitiesWithKind(WorkflowActivity.WorkflowActivityKind aKind)
        {
            var lResult = new List<WorkflowActivity>();

            foreach (WorkflowActivity lActivity in this.mySequenceBranch.GetActivities())
            {
                if ((lActivity.ActivityKind == aKind))
                    lResult.Add(lActivity);
            }
            return lResult;
        }

        /// <summary>
        /// Return the sequenceBranch with the specified name. Return null if it is not found.
        /// </summary>
        /// <param name="aParentSequenceBranch">the sequenceBranch to search from, the workflow sequenceBranch when null</param>
        /// <param name="aName">the sequenceBranch name to search</param>
        /// <returns>the sequenceBranch with the specified name. Return null if it is not found.</returns>
        public WorkflowSequenceBranch GetSequenceBranchWithName(WorkflowSequenceBranch aParentSequenceBranch, String aName)
        {
            if ((aName == null))
                return null;
            WorkflowSequenceBranch lResult = null;
            if ((aParentSequenceBranch == null))
            {
                aParentSequenceBranch = this.SequenceBranch;
            }
            if (aParentSequenceBranch.Name.ToUpper().Equals(aName.ToUpper()))
            {
                return aParentSequenceBranch;
            }
            foreach (WorkflowSequenceBranch lSequenceBranch in aParentSequenceBranch.SubBranches)
            {
                lResult = GetSequenceBranchWithName(lSequenceBranch, aName);
                if ((lResult != null))
                    return lResult;
            }
            return null;
        }
        /// <summary>
        /// Return the sequenceBranch starting with the activity of the specified name. Return null if it is not found.
        /// </summary>
        /// <param name="aParentSequenceBranch">the sequenceBranch to search from, the workflow sequenceBranch when null</param>
        /// <param name="aStartActivityName">the name of the start activity to search</param>
        /// <returns>the sequenceBranch starting with the activity of the specified name. Return null if it is not found.</returns>
        public WorkflowSequenceBranch GetSequenceBranchWithStartActivity(WorkflowSequenceBranch aParentSequenceBranch, String aStartActivityName)
        {
            if ((aStartActivityName == null))
                return null;
            WorkflowSequenceBranch lResult = null;
            if ((aParentSequenceBranch == null))
                aParentSequenceBranch = this.SequenceBranch;
            if ((aParentSequenceBranch.Activities.Count > 0) && aParentSequenceBranch.Activities[0].Name.ToUpper().Equals(aStartActivityName.ToUpper()))
            {
                return aParentSequenceBranch;
            }
            foreach (WorkflowSequenceBranch lSequenceBranch in aParentSequenceBranch.SubBranches)
            {
                lResult = GetSequenceBranchWithStartActivity(lSequenceBranch, aStartActivityName);
                if ((lResult != null))
                    return lResult;
            }
            return null;
        }

        /// <summary>
        /// Add the specified variable
        /// </summary>
        /// <param name="aWorkflowVariable">the variable to add</param>
        public void AddVariable(WorkflowVariable aWorkflowVariable)
        {
            this.myVariables.Add(aWorkflowVariable);
            aWorkflowVariable.Workflow = this;
        }

        /// <summary>
        /// Remove the specified variable
        /// </summary>
        /// <param name="aWorkflowVariable">the variable to remove</param>
        public void RemoveVariable(WorkflowVariable aWorkflowVariable)
        {
            this.myVariables.Remove(aWorkflowVariable);
        }

        /// <summary>
        /// Add the specified state
        /// </summary>
        /// <param name="aWorkflowState">the state to add</param>
        public void AddState(WorkflowState aWorkflowState)
        {
            this.myStates.Add(aWorkflowState);
            aWorkflowState.Workflow = this;
        }

        /// <summary>
        /// Remove the specified state
        /// </summary>
        /// <param name="aWorkflowState">the state to remove</param>
        public void RemoveState(WorkflowState aWorkflowState)
        {
            this.myStates.Remove(aWorkflowState);
        }

        #region " load and save xml methods "

        /// <summary>
        /// Load the Xml file at the specified path, validate the Xml file if the "aIsCheckXml" parameter is set to "true" and return a Workflow object instance describing the loaded workflow
        /// </summary>
        /// <param name="aFilePath">the workflow file path to load</param>
        /// <param name="aIsCheckXml">indicates if the workflow xml must be checked before responding</param>
        /// <param name="aLoadTaskLog">result of the action</param>
        /// <returns>an workflow instance containing  description of the loaded file</returns>
        public static Workflow Load(String aFilePath, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            Workflow lResult = new Workflow();

            try
            {
                if ((aIsCheckXml))
                {
                    //check the file format
                    XDocument lXDocument;
                    XmlReaderSettings lXmlReaderSettings = new XmlReaderSettings();
                    lXmlReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                    lXmlReaderSettings.XmlResolver = null;
                    using (XmlReader lXmlReader = XmlReader.Create(aFilePath, lXmlReaderSettings))
                    {
                        lXDocument = XDocument.Load(lXmlReader);
                    }

                    XmlSchemaSet lXmlSchemaSet = null;

                    // could be a workflow xml
                    Assembly lAssembly = Assembly.Load("raldelio");
                    List<String> lXsdFileNames = new List<String>();
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowElement.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.Workflow.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowActivity.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowSequenceBranch.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowState.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowVariable.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowElementKind.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowElementExecutionState.xsd");
                    lXsdFileNames.Add("raldelio.data.xsd.WorkflowElementExecutionStatus.xsd");

                    lXmlSchemaSet = XsdLoader.LoadXmlSchemaSet(lXmlSchemaSet, lAssembly, lXsdFileNames);

                    // validate file
                    lXDocument.Validate(lXmlSchemaSet, (o, e) =>
                    {
                        aLoadTaskLog.AddTaskError("File '" + aFilePath + "' not valid.", TaskResult.TaskResultCriticality.Critical, "", e.Message);
                    });
                }
                if ((!aLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings()))
                {
                    XmlSerializer lXmlSerializer = new XmlSerializer(typeof(Workflow));
                    using (StreamReader lStreamReader = new StreamReader(aFilePath))
                    using (XmlReader lXmlReader = XmlReader.Create(lStreamReader))
                    {
                        lResult = (Workflow)(lXmlSerializer.Deserialize(lXmlReader));
                    }
                    lResult.ReferenceElements();
                    lResult.FilePath = aFilePath;
                }
            }
            catch (Exception ex)
            {
                aLoadTaskLog.AddTaskException(ex, TaskResult.TaskResultCriticality.Critical, "");
            }

            return lResult;
        }

        /// <summary>
        /// Reference all elements of the Workflow
        /// </summary>
        public void ReferenceElements()
        {
            foreach (WorkflowState lWorkflowState in this.States)
            {
                lWorkflowState.Workflow = this;
            }
            foreach (WorkflowVariable lWorkflowVariable in this.Variables)
            {
                lWorkflowVariable.Workflow = this;
            }
            this.ReferenceSequenceBranch(this.SequenceBranch);
        }
        public void ReferenceSequenceBranch(WorkflowSequenceBranch aWorkflowSequenceBranch)
        {
            if ((aWorkflowSequenceBranch == null))
                return;
            aWorkflowSequenceBranch.Workflow = this;
            foreach (WorkflowActivity lWorkflowActivity in aWorkflowSequenceBranch.Activities)
            {
                lWorkflowActivity.Workflow = this;
            }
            foreach (WorkflowSequenceBranch lWorkflowSequenceBranch in aWorkflowSequenceBranch.SubBranches)
            {
                lWorkflowSequenceBranch.Workflow = this;
                ReferenceSequenceBranch(lWorkflowSequenceBranch);
            }
        }

        /// <summary>
        /// Save the workflow to XML content in the associated file
        /// </summary>
        /// <returns>true when the workflor is valid and the recording in the folder is successful</returns>
        public Boolean SaveXml()
        {
            if (((myFilePath == null) || (myFilePath == "")))
                return false;
            else
                return SaveXml(myFilePath);
        }

        /// <summary>
        /// Save the workflow to XML content in a file
        /// </summary>
        /// <param name="aFilePath">the file path to save</param>
        /// <returns>true when the workflor is valid and the recording in the folder is successful</returns>
        public Boolean SaveXml(String aFilePath)
        {
            StreamWriter lStreamWriter = null;

            try
            {
                if ((aFilePath != ""))
                {
                    if ((!aFilePath.Contains(".")))
                        aFilePath += ".wkf";
                    if ((!String.IsNullOrEmpty(Path.GetDirectoryName(aFilePath))) && (!Directory.Exists(Path.GetDirectoryName(aFilePath))))
                        Directory.CreateDirectory(Path.GetDirectoryName(aFilePath));
                    XmlSerializer lXmlSerializer = new XmlSerializer(this.GetType());
                    lStreamWriter = new StreamWriter(aFilePath);
                    lXmlSerializer.Serialize(lStreamWriter, this);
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
                if ((lStreamWriter != null))
                    lStreamWriter.Close();
            }

        }

        #endregion


        #region " configuration and input methods "

        /// <summary>
        /// Get the input value ObjectDetail of the Workflow
        /// </summary>
        /// <returns>the input value ObjectDetail of the Workflow</returns>
        public ObjectDetail GetInputValueObjectDetail()
        {
            ObjectDetail lResult = new ObjectDetail();

            List<ObjectAttribute> lInputs = this.GetElements(WorkflowElementKind.WorkflowInput).Cast<ObjectAttribute>().ToList<ObjectAttribute>();

            if (lInputs != null)
            {
                lResult.Attributes = lInputs;
            }

            return lResult;
        }

        /// <summary>
        /// Apply the input value ObjectDetail to the Workflow
        /// </summary>
        /// <param name="aInputValueObjectDetail">the input value ObjectDetail to apply to the Workflow</param>
        public TaskLog ApplyInputValueObjectDetail(ObjectDetail aInputValueObjectDetail)
        {
            TaskLog lResult = new TaskLog();
            List<WorkflowActivity> lWorkflowActivities = null;

            lWorkflowActivities = mySequenceBranch.GetActivities();

            foreach (WorkflowActivity lWorkflowActivity in lWorkflowActivities)
            {
                foreach (ObjectAttribute lActivityInput in lWorkflowActivity.Inputs)
                {
                    if (lActivityInput.GetExpressionKind(DataExpressionKind.DesignTime) == DataExpressionKind.Literal && lActivityInput.IsValueSpecificableOutOfDesign())
                    {
                        ObjectAttribute lInput = aInputValueObjectDetail.GetAttributeWithIdAndName(lActivityInput.GroupId, lActivityInput.Name);
                        if ((lActivityInput.ValueContraintStatement != null && lActivityInput.ValueContraintStatement.RequiredConstraintCriticity == ObjectAttributeValueConstraintStatement.InformationCriticity.Error) && (lInput == null && lActivityInput.ValueContraintStatement.DefaultValue == ""))
                            lResult.AddTaskError("Activity input value not specified.", TaskResult.TaskResultCriticality.Critical, "", "No value specified for the activity input with name '" + lActivityInput.Name + "' of the activity called '" + lWorkflowActivity.Name + "'.", "CONFIGURATIONMISSING");
                        else if (lInput != null)
                            lActivityInput.SetValues(lInput.Values);
                    }
                }
            }
            return lResult;
        }

        /// <summary>
        /// Get the configuration settings ConfigurationDefinition of the Workflow
        /// </summary>
        /// <returns>the configuration settings ConfigurationDefinition of the Workflow</returns>
        public ConfigurationDefinition GetConfigurationSettings()
        {
            ConfigurationDefinition lResult = new ConfigurationDefinition();

            foreach (WorkflowActivity lWorkflowActivity in this.GetElements(WorkflowElementKind.Activity))
            {
                foreach (ObjectAttribute lActivityInput in lWorkflowActivity.Inputs)
                {
                    if (lActivityInput.IsConfigurable())
                    {
                        foreach (string lAvailableInformationFormatUniqueName in lActivityInput.AvailableInformationFormatUniqueNames)
                        {
                            InformationConfigurationStatement lInformationConfigurationStatement = new InformationConfigurationStatement();
                            lInformationConfigurationStatement.TargetGroupId = lWorkflowActivity.Name;
                            lInformationConfigurationStatement.TargetGroupTitle = lWorkflowActivity.Title;
                            lInformationConfigurationStatement.InformationFormatUniqueName = lAvailableInformationFormatUniqueName;
                            lInformationConfigurationStatement.TargetKind = WorkflowElementKind.ActivityInput.ToString();
                            lInformationConfigurationStatement.TargetId = lActivityInput.Name;
                            lInformationConfigurationStatement.TargetTitle = lActivityInput.Title;
                            if (lActivityInput.Configuration != null)
                            {
                                lInformationConfigurationStatement.SettingsDefinitionReference = lActivityInput.Configuration.SettingsDefinitionReference;
                                lInformationConfigurationStatement.SettingsSpecificationLevels = lActivityInput.Configuration.SettingsSpecificationLevels;
                                lInformationConfigurationStatement.TemplateDefinitionReference = lActivityInput.Configuration.TemplateDefinitionReference;
                                lInformationConfigurationStatement.TemplateSpecificationLevels = lActivityInput.Configuration.TemplateSpecificationLevels;
                            }
                            lResult.InformationConfigurationStatements.Add(lInformationConfigurationStatement);
                        }
                    }
                }
                foreach (ObjectAttribute lActivityOutput in lWorkflowActivity.Outputs)
                {
                    if (lActivityOutput.IsConfigurable())
                    {
                        foreach (string lAvailableInformationFormatUniqueName in lActivityOutput.AvailableInformationFormatUniqueNames)
                        {
                            InformationConfigurationStatement lInformationConfigurationStatement = new InformationConfigurationStatement();
                            lInformationConfigurationStatement.TargetGroupId = lWorkflowActivity.Name;
                            lInformationConfigurationStatement.TargetGroupTitle = lWorkflowActivity.Title;
                            lInformationConfigurationStatement.InformationFormatUniqueName = lAvailableInformationFormatUniqueName;
                            lInformationConfigurationStatement.TargetKind = WorkflowElementKind.ActivityInput.ToString();
                            lInformationConfigurationStatement.TargetId = lActivityOutput.Name;
                            lInformationConfigurationStatement.TargetTitle = lActivityOutput.Title;
                            if (lActivityOutput.Configuration != null)
                            {
                                lInformationConfigurationStatement.SettingsDefinitionReference = lActivityOutput.Configuration.SettingsDefinitionReference;
                                lInformationConfigurationStatement.SettingsSpecificationLevels = lActivityOutput.Configuration.SettingsSpecificationLevels;
                                lInformationConfigurationStatement.TemplateDefinitionReference = lActivityOutput.Configuration.TemplateDefinitionReference;
                                lInformationConfigurationStatement.TemplateSpecificationLevels = lActivityOutput.Configuration.TemplateSpecificationLevels;
                            }
                            lResult.InformationConfigurationStatements.Add(lInformationConfigurationStatement);
                        }
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Apply the configuration settings ConfigurationDefinition to the Workflow
        /// </summary>
        /// <param name="aConfigurationSettings">the configuration settings ConfigurationDefinition to apply to the Workflow</param>
        public TaskLog ApplyConfigurationSettings(ConfigurationDefinition aConfigurationSettings)
        {
            TaskLog lResult = new TaskLog();
            List<WorkflowActivity> lWorkflowActivities = null;

            lWorkflowActivities = mySequenceBranch.GetActivities();

            foreach (WorkflowActivity lWorkflowActivity in lWorkflowActivities)
            {
                foreach (ObjectAttribute lActivityInput in lWorkflowActivity.Inputs)
                {
                    if (lActivityInput.IsConfigurable())
                    {
                        List<InformationConfigurationStatement> lInformationConfigurationStatements = aConfigurationSettings.GetConfigurationStatements(lActivityInput.Name, WorkflowElementKind.ActivityInput.ToString(), lActivityInput.GroupId);
                        if ((lActivityInput.ConfigurationRequirementLevel == raldelio.data.information.InformationRequirementLevel.Required && lInformationConfigurationStatements.Count == 0))
                            lResult.AddTaskError("Activity input not configured.", TaskResult.TaskResultCriticality.Critical, "", "No configuration file defined for the activity input with name '" + lActivityInput.Name + "' of the activity called '" + lWorkflowActivity.Name + "'.", "CONFIGURATIONMISSING");
                        else if ((lInformationConfigurationStatements.Count > 0))
                        {
                            foreach (InformationConfigurationStatement lInformationConfigurationStatement in lInformationConfigurationStatements)
                            {
                                if ((lActivityInput.Configuration != null && lInformationConfigurationStatement.InformationFormatUniqueName.Equals(lActivityInput.Configuration.InformationFormatUniqueName)))
                                {
                                    lActivityInput.Configuration = new InformationConfigurationStatement();
                                    lActivityInput.Configuration.SettingsDefinitionReference = lInformationConfigurationStatement.SettingsDefinitionReference;
                                    lActivityInput.Configuration.SettingsSpecificationLevels = lInformationConfigurationStatement.SettingsSpecificationLevels;
                                    lActivityInput.Configuration.TemplateDefinitionReference = lInformationConfigurationStatement.TemplateDefinitionReference;
                                    lActivityInput.Configuration.TemplateSpecificationLevels = lInformationConfigurationStatement.TemplateSpecificationLevels;
                                    lActivityInput.Configuration.InformationFormatUniqueName = lInformationConfigurationStatement.InformationFormatUniqueName;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return lResult;
        }
        #endregion

    }

}
