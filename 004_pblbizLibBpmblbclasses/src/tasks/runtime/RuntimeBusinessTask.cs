namespace pbl_bizLibBpm_blb.classes.tasks.runtime
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Reflection;
    using System.Collections.Generic;
    using raldelio.system.tasks;
    using raldelio.system.script;
    using raldelio.business.tasks;
    using raldelio.business.dictionaries;
    using raldelio.system.tracking;
    using raldelio.data.context;
    using raldelio.data.objects;
    using raldelio.data.database;
    using raldelio.data.templates;
    using raldelio.data.repository;
    using raldelio.data.information;
    using raldelio.data.configuration;
    using cor_bizLibDatabase_blb.classes.connections;
    using cor_runtime_syrenix.business.dictionaries;
    using cor_runtime_syrenix.data;
    using cor_runtime_syrenix.data.configuration;
    using ObjectDetail = raldelio.data.objects.ObjectDetail;

    // ****************************************************************

    /// <summary>
    /// <para>This is the base classe for any runtime business task element or its derived classes</para>
    /// <para>
    /// At runtime we cannot be sure that the output or input business properties are perfectly those of the business task Type.
    /// </para>
    /// <para>
    /// We just know that the business properties of these variables (Inputs, Outputs and BusinessProperties) are
    /// surely the right ones assuming that the business task type has not changed since it has been instanciate. The properties
    /// of these variables may have been changed by the user during the design of the business process.
    /// </para>
    /// <para>This class contain constructor, methods and Properties used only RUNTIME.</para>
    /// </summary>
    /// <remarks>
    /// <para>DO NOT put the XmlRoot annotation or an other XML * annotation on the members of this class, it is useless at this level.</para>
    /// </remarks>
    
    [Serializable]
    [XmlRoot(ElementName = "runtimeBusinessTask", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    [XmlType("RuntimeBusinessTask", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class RuntimeBusinessTask : BusinessTask
    {
        /// <summary>
        /// Global Database Connection manager used only at Runtime. It is dynamically loaded from the database types at the beginning
        /// of the business erocess instance execution or set at the beginning by the business task execution engine.
        /// /!\ Not serialized
        /// </summary>
        protected DynamicDbConnectionManager myExecutionDynamicDbConnectionManager;
        /// <summary>
        /// Be carreful: That variable is not persist to XML and is valorised in the Runtime after the construction of the class
        /// by the Business Task Execution Engine.
        /// </summary>
        protected BusinessTaskExecutor myExecutor;
        /// <summary>
        /// Dictionary containing all the informations used by business tasks at the run time.
        /// It is created after the retrieve from the database of all these informations.
        /// /!\ Not serialized
        /// </summary>
        protected RuntimeDynamicBusinessDictionary myBusinessDictionary;
        /// <summary>
        /// <para>Data context of a given business process instance.</para>
        /// <para>/!\ Not serialized</para>
        /// </summary>
        protected DataContext myDataContext; // null if BT executed outside a BPI for example.
        private bool myIsActivated;

        // ------------------------------------------------------------

        /// <summary>
        /// Constructors of the class
        /// </summary>
        public RuntimeBusinessTask() : base()
        {
            // Do nothing
        }
        
        // ----
        
        public RuntimeBusinessTask(BusinessTask aBusinessTask)
        {
            // Initialize the base BusinessTask with all informations from aBusinessTask.
            base.Initialize(aBusinessTask);
        }

        // ----
        
        public RuntimeBusinessTask(BusinessTask aBusinessTask, BusinessTaskExecutor aBusinessTaskExecutor, RuntimeDynamicBusinessDictionary aDynamicBusinessDictionary) : this(aBusinessTask)
        {
            myExecutor = aBusinessTaskExecutor;
            myBusinessDictionary = aDynamicBusinessDictionary;
        }
        
        // ----

        public RuntimeBusinessTask(BusinessTask aBusinessTask, BusinessTaskExecutor aBusinessTaskExecutor, RuntimeDynamicBusinessDictionary aDynamicBusinessDictionary, DataContext aDataContext)
            : this(aBusinessTask, aBusinessTaskExecutor, aDynamicBusinessDictionary)
        {
            myDataContext = aDataContext;
        }

        // ------------------------------------------------------------

        [XmlElement("isActivated")]
        public bool IsActivated
        {
            get { return myIsActivated; }
            set { myIsActivated = value; }
        }

        // ------------------------------------------------------------
        /// <summary>
        /// Set the engine property after construction of the class
        /// </summary>
        /// <param name="aBusinessTaskExecutor">Task execution engine element</param>
        public void SetExecutor(BusinessTaskExecutor aBusinessTaskExecutor)
        {
            myExecutor = aBusinessTaskExecutor;
        }
        
        // ----

        /// <summary>
        /// Set the engine property after construction of the class
        /// </summary>
        /// <param name="aBusinessDictionary">Dictionary element</param>
        public void SetBusinessDictionary(RuntimeDynamicBusinessDictionary aBusinessDictionary)
        {
            myBusinessDictionary = aBusinessDictionary;
        }

        // ----

        /// <summary>
        /// Set the dataContext element after construction of the class
        /// </summary>
        /// <param name="aDataContext">dataContext element</param>
        public void SetDataContext(DataContext aDataContext)
        {
            myDataContext = aDataContext;
        }

        // ----

        public void SetExecutionScriptInterpreter(ScriptInterpreter aScriptInterpreter)
        {
            myExecutionScriptInterpreter = aScriptInterpreter;
        }

        // ----
        
        public void SetExecutionDynamicDbConnectionManager(DynamicDbConnectionManager aDynamicDbConnectionManager)
        {
            myExecutionDynamicDbConnectionManager = aDynamicDbConnectionManager;
        }

        #region PUBLIC METHODS

        #region XML

        /// <summary>
        /// Repair an object object (e.g. if XML has been reintegrated higly idnetsted XML blocks that
        /// need to be (re) instanciate or executed.
        /// </summary>
        public virtual void Repair()
        {
        }
        
        // ----------------------------

        /// <summary>
        /// <para> Add input values from a list of ObjectAttribute </para>
        /// </summary>
        /// <param name="someAttributes"> List of ObjectAttribute </param>
        public void AddInputValues(List<ObjectAttribute> someAttributes)
        {
            if (someAttributes == null)
            {
                return;
            }

            foreach (ObjectAttribute tmpObjectAttribute in someAttributes)
            {
                ObjectAttribute tmpExistingObjectAttribute = this.GetInputWithName(tmpObjectAttribute.UniqueName);

                if (tmpExistingObjectAttribute != null)
                {
                    tmpExistingObjectAttribute.SetValues(tmpObjectAttribute.Values);
                }
                else
                {
                    this.Inputs.Add(tmpObjectAttribute);
                }
            }
        }

        // ----------------------------
        
        private TaskLog UpdateValue(ObjectAttribute anObjectAttribute, BusinessTaskPropertyKind aPropertyKind)
        {
            TaskLog tmpTaskLog = new TaskLog();

            bool tmpIsToUpdateExtensionValues = (anObjectAttribute.InformationCarrierKind == InformationCarrier.InformationCarrierKind.REFERENCE) || ((aPropertyKind == BusinessTaskPropertyKind.OUTPUT) && (anObjectAttribute.InformationCarrierKind == InformationCarrier.InformationCarrierKind.EMBEDDED));
            if (tmpIsToUpdateExtensionValues)
            {
                if (anObjectAttribute.Configuration != null)
                {
                    anObjectAttribute.Configuration.InformationKindUniqueName = anObjectAttribute.InformationKindUniqueName;

                }
            }

            // Extract the property and its value
            Type tmpType = this.GetType();
            PropertyInfo tmpProperty = tmpType.GetProperty(anObjectAttribute.Name);

            if (tmpProperty != null)
            {
                // Update the value or the reference depending on the type
                try
                {
                    if ((anObjectAttribute.ValueType == ObjectAttribute.ObjectAttributeValueType.DUPLEX) || (anObjectAttribute.ValueType == ObjectAttribute.ObjectAttributeValueType.SINGLE))
                    {
                        if ((anObjectAttribute.InformationCarrierKind == InformationCarrier.InformationCarrierKind.EMBEDDED) || (anObjectAttribute.InformationCarrierKind == InformationCarrier.InformationCarrierKind.REFERENCE))
                        {
                            if (anObjectAttribute.ValueReference != null)
                            {
                                try
                                {
                                    // Set the value of the reference to memory and, if required, to a file, a database table, etc.
                                    object tmpDeserialisedObject = InformationReferenceLoader.LoadReferedObject(anObjectAttribute.ValueReference, tmpProperty.PropertyType, tmpTaskLog, myDataContext, myExecutionScriptInterpreter, myExecutionDynamicDbConnectionManager, null, null, null);

                                    tmpProperty.SetValue(this, tmpDeserialisedObject, null);
                                }

                                catch (Exception tmpException)
                                {
                                    tmpTaskLog.AddTaskError("Error occured when trying to deserialize attribute '" + anObjectAttribute.Name + "' value.",
                                                            TaskResult.TaskResultCriticality.ERROR,
                                                            "", "Error occured when trying to deserialize the value of the attribute '" + anObjectAttribute.Name + "' of class '" + this.GetType().Name + "'. " + tmpException.ToString(),
                                                            "BUSINESSTASK_UPDATEINPUTVALUE");
                                }
                            }
                            else
                            {
                                try
                                {
                                    if ((anObjectAttribute.Configuration != null) && (anObjectAttribute.Configuration.TemplateDefinitionReference != null))
                                    {
                                        // Set the value of the reference to memory and, if required, to a file, a database table, etc.
                                        object tmpDeserialisedObject = InformationReferenceLoader.LoadReferedObject(anObjectAttribute.Configuration.TemplateDefinitionReference, tmpProperty.PropertyType, tmpTaskLog, myDataContext, myExecutionScriptInterpreter, myExecutionDynamicDbConnectionManager, null, null, null);

                                        anObjectAttribute.Configuration.TemplateDefinitionReference.Object = (BaseDataTemplate)tmpDeserialisedObject;
                                        tmpProperty.SetValue(this, anObjectAttribute.Configuration.TemplateDefinitionReference.Object, null);
                                    }
                                    else
                                    {
                                        tmpProperty.SetValue(this, null, null);
                                    }
                                }

                                catch (Exception tmpException)
                                {
                                    tmpTaskLog.AddTaskError("Error occured when trying to deserialize attribute '" + anObjectAttribute.Name + "' value.",
                                                            TaskResult.TaskResultCriticality.ERROR,
                                                            "", "Error occured when trying to deserialize the value of the attribute '" + anObjectAttribute.Name + "' of class '" + this.GetType().Name + "'. " + tmpException.ToString(),
                                                            "BUSINESSTASK_UPDATEINPUTVALUE");
                                }
                            }
                        }
                        else
                        {
                            string tmpConfigurationStatementDefinitionValue = anObjectAttribute.GetStringValue(DataExpressionKind.INFORMATION, null, null);

                            if (string.IsNullOrEmpty(tmpConfigurationStatementDefinitionValue))
                            {
                                // No definition value: the property is reset
                                tmpProperty.SetValue(this, null, null);
                            }
                            else
                            {
                                string tmpLoadFromXmlStringMethodName = "LoadFromXmlString";
                                MethodInfo tmpMethodInfo = tmpProperty.PropertyType.GetMethod(tmpLoadFromXmlStringMethodName, BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string) }, null);

                                if (tmpMethodInfo == null)
                                {
                                    tmpTaskLog.AddTaskError("Cannot deserialize attribute '" + anObjectAttribute.Name + "' value.",
                                                            TaskResult.TaskResultCriticality.ERROR,
                                                            "", "Cannot deserialize the value of the attribute '" + anObjectAttribute.Name + "' of class '" + this.GetType().Name + "'.",
                                                            "BUSINESSTASK_UPDATEINPUTVALUE");
                                }
                                else
                                {
                                    try
                                    {
                                        // Set the value of the reference to memory and, if required, to a file, a database table, etc.
                                        InformationCarrier tmpDeserialisedObject = (InformationCarrier)tmpMethodInfo.Invoke(null, new string[] { tmpConfigurationStatementDefinitionValue });

                                        // If existing referenced object, reference its name, for the import
                                        if (anObjectAttribute.ValueReference != null)
                                        {
                                            try
                                            {
                                                object tmpLinkedObject = InformationReferenceLoader.LoadReferedObject(anObjectAttribute.ValueReference, tmpProperty.PropertyType, tmpTaskLog, myDataContext, myExecutionScriptInterpreter, myExecutionDynamicDbConnectionManager, null, null, null);
                                                switch (anObjectAttribute.InformationCarrierKind)
                                                {
                                                    case InformationCarrier.InformationCarrierKind.REPOSITORY:
                                                        ((RepositoryFile)tmpDeserialisedObject).Paths = new List<string>(((RepositoryFile)tmpLinkedObject).Paths);
                                                        break;

                                                    case InformationCarrier.InformationCarrierKind.DATABASE:
                                                        ((DatabaseTable)tmpDeserialisedObject).Names = new List<string>(((DatabaseTable)tmpLinkedObject).Names);
                                                        break;
                                                }
                                            }

                                            catch (Exception tmpException)
                                            {
                                                tmpTaskLog.AddTaskError("Error occured when trying to deserialize attribute '" + anObjectAttribute.Name + "' value.",
                                                                        TaskResult.TaskResultCriticality.ERROR,
                                                                        "", "Error occured when trying to deserialize the value of the attribute '" + anObjectAttribute.Name + "' of class '" + this.GetType().Name + "'. " + tmpException.ToString(),
                                                                        "BUSINESSTASK_UPDATEINPUTVALUE");

                                            }
                                        }
                                        tmpProperty.SetValue(this, tmpDeserialisedObject, null);
                                    }

                                    catch (Exception tmpException)
                                    {
                                        tmpTaskLog.AddTaskError("Error occured when trying to deserialize attribute '" + anObjectAttribute.Name + "' value.",
                                                                TaskResult.TaskResultCriticality.ERROR,
                                                                "", "Error occured when trying to deserialize the value of the attribute '" + anObjectAttribute.Name + "' of class '" + this.GetType().Name + "'. " + tmpException.ToString(),
                                                                "BUSINESSTASK_UPDATEINPUTVALUE");
                                    }
                                }
                            }

                            // Process detail and or configuration/template in order to instanciate their object too, if defined.
                            object tmpInformationCarrier = tmpProperty.GetValue(this, null);
                            if (tmpInformationCarrier != null)
                            {
                                // Process PropertyStatement
                                PropertyInfo tmpPropertyInfoStatement = tmpProperty.PropertyType.GetProperty("PropertyStatement");
                                if ((tmpPropertyInfoStatement != null) && (tmpPropertyInfoStatement.PropertyType == typeof(ObjectDetail)))
                                {
                                    tmpPropertyInfoStatement.SetValue(tmpInformationCarrier, anObjectAttribute.PropertyStatement, null);
                                }

                                // Process Configuration
                                PropertyInfo tmpPropertyInfoConfiguration = tmpProperty.PropertyType.GetProperty("Configuration");
                                if ((tmpPropertyInfoConfiguration != null) && (tmpPropertyInfoConfiguration.PropertyType == typeof(InformationConfigurationStatement)))
                                {
                                    tmpPropertyInfoConfiguration.SetValue(tmpInformationCarrier, anObjectAttribute.Configuration, null);

                                    InformationConfigurationStatement tmpInformationConfigurationStatement = (InformationConfigurationStatement)tmpPropertyInfoConfiguration.GetValue(tmpInformationCarrier, null);
                                    if (tmpInformationConfigurationStatement != null)
                                    {
                                        if (tmpInformationConfigurationStatement.GetSettingsObject() != null)
                                            InformationConfigurationLoader.LoadSettingsObject(tmpTaskLog, tmpInformationConfigurationStatement, myBusinessDictionary, myDataContext, myExecutionScriptInterpreter, myExecutionDynamicDbConnectionManager, null, null);

                                        if (tmpInformationConfigurationStatement.GetTemplateObject() != null)
                                            InformationConfigurationLoader.LoadTemplateObject(tmpTaskLog, tmpInformationConfigurationStatement, myBusinessDictionary, myDataContext, myExecutionScriptInterpreter, myExecutionDynamicDbConnectionManager, null, null);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (anObjectAttribute.Values.Count > 0)
                        {
                            if (anObjectAttribute.ValueContraintStatement.MaxValueNumber > 1)
                                tmpProperty.SetValue(this, (List<object>)anObjectAttribute.GetValues(DataExpressionKind.INFORMATION, myExecutionScriptInterpreter, null, tmpProperty.PropertyType), null);
                            else
                                tmpProperty.SetValue(this, anObjectAttribute.GetValue(DataExpressionKind.INFORMATION, myExecutionScriptInterpreter, null, tmpProperty.PropertyType), null);
                        }
                    }
                }

                catch
                {
                    tmpTaskLog.AddTaskError("Bad value type (object/single value/value list) defined for the input property named '" + anObjectAttribute.Name + "' of business task called '" + this.Name + "'.",
                                             TaskResult.TaskResultCriticality.WARNING, "", "");
                }
            }
            else
            {
                tmpTaskLog.AddTaskError("Input property named '" + anObjectAttribute.Name + "' of business task called '" + this.Name + "' not existing.",
                                         TaskResult.TaskResultCriticality.WARNING, "", "");
            }

            return tmpTaskLog;
        }
        
        // ----------------------------

        /// <summary>
        /// This method must be used assuming that you have already loaded the class with its Inputs XmlAttributes properties
        /// </summary>
        protected TaskLog UpdateInputPropertiesFromInputValues()
        {
            TaskLog tmpTaskLog = new TaskLog();

            foreach (ObjectAttribute tmpObjectAttribute in this.Inputs)
            {
                // Update the input public attribute within the derived class using the ObjectAttribute values
                tmpTaskLog.AddTaskResults(UpdateValue(tmpObjectAttribute, BusinessTaskPropertyKind.INPUT));
            }

            return tmpTaskLog;
        }
        
        // ----------------------------

        /// <summary>
        /// This method must be used assuming that you have already loaded the class with its Outputs XmlAttributes properties (except the Values parts)
        /// </summary>
        protected TaskLog UpdateNonValueOutputPropertiesFromOutputValues()
        {
            TaskLog tmpTaskLog = new TaskLog();

            foreach (ObjectAttribute tmpObjectAttribute in this.Outputs)
            {
                // Update the output public attribute within the derived class using the ObjectAttribute values
                tmpTaskLog.AddTaskResults(UpdateValue(tmpObjectAttribute, BusinessTaskPropertyKind.OUTPUT));
            }

            return tmpTaskLog;
        }

        // ----------------------------
        
        /// <summary>
        /// <para> Add output values from a list of ObjectAttribute </para>
        /// </summary>
        /// <param name="someAttributes"> List of ObjectAttribute </param>
        public void AddOutputValues(List<ObjectAttribute> someAttributes)
        {
            foreach (ObjectAttribute tmpObjectAttribute in someAttributes)
            {
                ObjectAttribute tmpExistingObjectAttribute = this.GetOutputWithName(tmpObjectAttribute.UniqueName);

                if (tmpExistingObjectAttribute != null)
                {
                    tmpExistingObjectAttribute.SetValues(tmpObjectAttribute.Values);
                }
                else
                {
                    this.Outputs.Add(tmpObjectAttribute);
                }
            }
        }

        // ----------------------------

        /// <summary>
        /// <para>This method must be used assuming that you have already loaded the class with the output public attributes</para>
        /// </summary>
        protected TaskLog UpdateOutputValuesFromOutputProperties()
        {
            TaskLog tmpTaskLog = new TaskLog();

            Type tmpType = this.GetType();

            foreach (ObjectAttribute tmpOutputAttribute in this.Outputs)
            {
                PropertyInfo tmpProperty = tmpType.GetProperty(tmpOutputAttribute.Name);

                if (tmpProperty != null)
                {
                    // The update is different depending on the type we must import
                    try
                    {
                        if (tmpOutputAttribute.ValueContraintStatement.MaxValueNumber > 1)
                            tmpOutputAttribute.SetValues((List<string>)tmpProperty.GetValue(this, null));
                        else
                            tmpOutputAttribute.SetValue(tmpProperty.GetValue(this, null));
                    }

                    catch
                    {
                        tmpTaskLog.AddTaskError("Bad value type (sigle value/list) defined for the output property named '" + tmpOutputAttribute.Name + "' of business task called '" + this.Name + "'.",
                                                 TaskResult.TaskResultCriticality.WARNING, "", "");
                    }
                }
                else
                {
                    tmpTaskLog.AddTaskError("Output property named '" + tmpOutputAttribute.Name + "' of business task called '" + this.Name + "' not existing.",
                                             TaskResult.TaskResultCriticality.WARNING, "", "");
                }
            }

            return tmpTaskLog;
        }

        #endregion XML

        // ----------------------------
        
        /// <summary>
        /// <para>
        /// <ul>
        ///     <li>Check if values are OK.</li>
        ///     <li>Check the limits.</li>
        /// </ul>
        /// </para>
        /// </summary>
        /// <returns>Task log</returns>
        public override TaskLog Check()
        {
            TaskLog tmpTaskLog = new TaskLog();

            // Test if input values are inside their boundaries

            foreach (ObjectAttribute tmpInput in this.Inputs)
            {
                string tmpOrigin = "Input '" + tmpInput.Name + "': ";

                TaskLog tmpObjectAttributeTaskLog = tmpInput.Check(null, this.myBusinessDictionary, null, true);
                foreach (TaskResult tmpTaskResult in tmpObjectAttributeTaskLog.TaskResults)
                {
                    if (tmpTaskResult.Title != null)
                        tmpTaskResult.Title.SetValue(tmpOrigin + tmpTaskResult.Title.GetLabel());
                    if (tmpTaskResult.Description != null)
                        tmpTaskResult.Description.SetValue(tmpOrigin + tmpTaskResult.Description.GetLabel());
                }
                tmpTaskLog.AddTaskResults(tmpObjectAttributeTaskLog);
            }

            // Test if output values are inside their boundaries

            foreach (ObjectAttribute tmpOutput in this.Outputs)
            {
                string tmpOrigin = "Output '" + tmpOutput.Name + "': ";

		        List<ObjectAttribute.ObjectAttributeCheckArea> tmpCheckAreas = new List<ObjectAttribute.ObjectAttributeCheckArea>();

		        tmpCheckAreas.Add(ObjectAttribute.ObjectAttributeCheckArea.DEFINITION);
		        tmpCheckAreas.Add(ObjectAttribute.ObjectAttributeCheckArea.ASSIGNMENT);

                TaskLog tmpObjectAttributeTaskLog = tmpOutput.Check(tmpCheckAreas, this.myBusinessDictionary, null, false);

                foreach (TaskResult tmpTaskResult in tmpObjectAttributeTaskLog.TaskResults)
                {
                    if (tmpTaskResult.Title != null)
                        tmpTaskResult.Title.SetValue(tmpOrigin + tmpTaskResult.Title.GetLabel());
                    if (tmpTaskResult.Description != null)
                        tmpTaskResult.Description.SetValue(tmpOrigin + tmpTaskResult.Description.GetLabel());
                }
                tmpTaskLog.AddTaskResults(tmpObjectAttributeTaskLog);
            }

            // Custom Check added for specific needs

            tmpTaskLog.AddTaskResults(CustomCheck());

            return tmpTaskLog;
        }

        // ----

        /// <summary>
        /// <para>
        /// Execute the task
        /// </para>
        /// </summary>
        /// <param name="aOutputTaskLog">Task log</param>
        /// <param name="aScriptInterpreter">Script interpreter</param>
        /// <returns>void</returns>
        public void Execute(ref TaskLog aOutputTaskLog, ScriptInterpreter aScriptInterpreter)
        {
            this.myExecutionScriptInterpreter = aScriptInterpreter;

            // If no log is provided, create a new one, else, use the one provided
            if (aOutputTaskLog == null)
            {
                aOutputTaskLog = new TaskLog();
            }

            this.State = Task.TaskExecutionState.RUNNING;
            this.Status = Task.TaskExecutionStatus.TASK_ON_GOING;
            aOutputTaskLog.Task = this.ToTask();

            this.CurrentIndex = 0;

            // Start by checking the variables of the business task

            aOutputTaskLog.AddTaskResults(this.Check());

            // Update the properties from the arrays of the instance

            aOutputTaskLog.AddTaskResults(this.UpdateInputPropertiesFromInputValues());
            aOutputTaskLog.AddTaskResults(this.UpdateNonValueOutputPropertiesFromOutputValues());
            
            // We can execute the task only if no task errors or no exceptions are recorded, so we check that.

            if (!aOutputTaskLog.HasTaskErrorsOrExceptions())
            {
                this.Process(ref aOutputTaskLog);
                aOutputTaskLog.AddTaskResults(this.UpdateOutputValuesFromOutputProperties());
            }

            ReportStatement tmpReportStatement = null;

            // If an error occured during the execution or a task error is pushed we need to update

            if (aOutputTaskLog.Task != null)
            {
                this.State = aOutputTaskLog.Task.State;
                this.Status = aOutputTaskLog.Task.Status;
                tmpReportStatement = aOutputTaskLog.Task.ReportStatement;
            }

            Task tmpTask = aOutputTaskLog.Task = this.ToTask();
            tmpTask.ReportStatement = tmpReportStatement;
        }

        // ---- 

        public void Execute(ref TaskLog aOutputTaskLog, ScriptInterpreter aScriptInterpreter, DynamicDbConnectionManager aDynamicDbConnectionManager)
        {
            this.myExecutionDynamicDbConnectionManager = aDynamicDbConnectionManager;

            Execute(ref aOutputTaskLog, aScriptInterpreter);
        }

        // ---- 

        public void Execute(ref TaskLog aOutputTaskLog, ScriptInterpreter aScriptInterpreter, DynamicDbConnectionManager aDynamicDbConnectionManager, DataContext aDataContext)
        {
            this.myExecutionDynamicDbConnectionManager = aDynamicDbConnectionManager;

            this.myDataContext = aDataContext;

            Execute(ref aOutputTaskLog, aScriptInterpreter);
        }

        #endregion PUBLIC METHODS

        #region OVERRIDABLE PROTECTED METHODS

        /// <summary>
        /// <para>Process method, default empty method to be implemented in the derivated classes</para>
        /// </summary>
        /// <param name="aTaskLog">Task log passed by reference to collect errors of task ran by the task execution engine</param>
        /// <returns>void</returns>
        protected virtual void Process(ref TaskLog aTaskLog)
        {
            if (aTaskLog == null)
            {
                aTaskLog = new TaskLog();
            }
        }

        #endregion OVERRIDABLE PROTECTED METHODS
    }
}
