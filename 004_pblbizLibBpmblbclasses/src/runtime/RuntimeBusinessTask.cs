/*
 * Runs a business task whose inputs and outputs are ObjectAttribute lists, and copies those values
 * into and out of the task's own public properties by reflection. Callers first merge attribute
 * values with the Add/Update methods. Execute then checks every attribute, pushes input values
 * into properties, and pushes non-file, non-folder output values into properties. Only if no error
 * or exception was logged does it call Process and read output properties back into the Outputs
 * attributes. The script interpreter, connection manager, data context and dictionary are held in
 * fields and passed to every reference and configuration loader during that run.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;

namespace pbl_bizLibBpm_blb.classes.runtime
{
    using classes;
    using classes.runtime;
    using cor_bizLibDatabase_blb.classes;

    using raldelio.business;
    using raldelio.business.dictionaries;
    using raldelio.data.context;
    using raldelio.data.information;
    using raldelio.data.objects;
    using raldelio.data.templates;
    using raldelio.data.configuration;
    using raldelio.system.script;
    using raldelio.system.tasks;
    using raldelio.system.tracking;
    using raldelio.data.repository;
    using raldelio.business.tasks;

    using cor_runtime_syrenix.business.dictionaries;
    using cor_runtime_syrenix.data;
    using cor_runtime_syrenix.data.configuration;

    /// <summary>
    /// Sets the XML type and root element name used when the task is serialized; instances
    /// serialize as runtimeBusinessTask.
    /// </summary>
    [XmlType("RuntimeBusinessTask", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot("runtimeBusinessTask", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class RuntimeBusinessTask : BusinessTask
    {
        #region Explicit "runtime" only properties

        /// <summary>
        /// Serialized as the isActivated element; nothing in this class reads or writes it.
        /// </summary>
        [XmlElement("isActivated")]
        public bool IsActivated { get; set; }

        #endregion Explicit "runtime" only properties
        #region Protected attributes

        /// <summary>
        /// Assigned only by the Execute overloads that take a DbConnectionManager, and handed to
        /// every InformationReferenceLoader and InformationConfigurationLoader call.
        /// </summary>
        protected DbConnectionManager myExecutionDbConnectionManager;
        /// <summary>
        /// Set by the three-argument constructor or SetExecutor; not used elsewhere in this class.
        /// </summary>
        protected BusinessTaskExecutor myExecutor;
        /// <summary>
        /// Used by Check when validating each attribute, and by the settings and template loaders
        /// when filling configuration objects.
        /// </summary>
        protected RuntimeDynamicBusinessDictionary myBusinessDictionary;
        /// <summary>
        /// Passed to every loader; set by the four-argument constructor or the four-argument
        /// Execute, otherwise left null.
        /// </summary>
        protected DataContext myDataContext;

        #endregion Protected attributes
        #region Constructors

        /// <summary>
        /// Parameterless constructor, needed by the XmlSerializer to create instances.
        /// </summary>
        public RuntimeBusinessTask() : base() { }

        /// <summary>
        /// Copies the given task's definition through Initialize; executor, dictionary and data
        /// context stay null.
        /// </summary>
        public RuntimeBusinessTask(BusinessTask aBusinessTask)
        {
            this.Initialize(aBusinessTask);
        }

        /// <summary>
        /// The chained constructor runs Initialize first, so these assignments come after the
        /// copied definition is in place.
        /// </summary>
        public RuntimeBusinessTask(
            BusinessTask aBusinessTask,
            BusinessTaskExecutor aBusinessTaskExecutor,
            RuntimeDynamicBusinessDictionary aDynamicBusinessDictionary) : this(aBusinessTask)
        {
            this.myExecutor = aBusinessTaskExecutor;
            this.myBusinessDictionary = aDynamicBusinessDictionary;
        }

        /// <summary>
        /// Adds the data context last, on top of the three-argument chain.
        /// </summary>
        public RuntimeBusinessTask(
            BusinessTask aBusinessTask,
            BusinessTaskExecutor aBusinessTaskExecutor,
            RuntimeDynamicBusinessDictionary aDynamicBusinessDictionary,
            DataContext aDataContext) : this(aBusinessTask, aBusinessTaskExecutor, aDynamicBusinessDictionary)
        {
            this.myDataContext = aDataContext;
        }

        #endregion // Constructors
        #region Setup & input/output update

        /// <summary>
        /// Lets the executor be supplied after construction, for example on an instance made by the
        /// XmlSerializer.
        /// </summary>
        public void SetExecutor(BusinessTaskExecutor aBusinessTaskExecutor)
        {
            this.myExecutor = aBusinessTaskExecutor;
        }

        /// <summary>
        /// Sets the dictionary that Check and the configuration loaders consult; set it before
        /// Execute so they do not receive null.
        /// </summary>
        public void SetBusinessDictionary(RuntimeDynamicBusinessDictionary aBusinessDictionary)
        {
            this.myBusinessDictionary = aBusinessDictionary;
        }

        /// <summary>
        /// Merges by UniqueName: a match only has its values replaced, keeping its Configuration,
        /// and anything else is appended as the same object reference. For example, with existing
        /// inputs A and B, passing A' and C replaces A's values and appends C. A null list is
        /// ignored.
        /// </summary>
        public void AddInputValues(List<ObjectAttribute> someAttributes)
        {
            if (someAttributes == null) return;

            foreach (ObjectAttribute attribute in someAttributes)
            {
                ObjectAttribute lInput = this.GetInputWithName(attribute.UniqueName);
                if (lInput != null) lInput.SetValues(attribute.Values);
                else Inputs.Add(attribute);
            }
        }

        /// <summary>
        /// Unlike AddInputValues, this never adds attributes. Only inputs already present get their
        /// values and Configuration replaced, and unknown names are ignored.
        /// </summary>
        public void UpdateInputs(List<ObjectAttribute> someAttributes)
        {
            if (someAttributes == null) return;

            foreach (ObjectAttribute attribute in someAttributes)
            {
                ObjectAttribute lInput = this.GetInputWithName(attribute.UniqueName);
                if (lInput != null)
                {
                    lInput.SetValues(attribute.Values);
                    lInput.Configuration = attribute.Configuration;
                }
            }
        }

        /// <summary>
        /// Resolves the target property by the attribute's Name, not its UniqueName, on the runtime
        /// type, so properties declared by subclasses are found. Every problem is written into the
        /// returned TaskLog instead of being thrown.
        /// </summary>
        private TaskLog UpdatePropertyFromAttributeValue(ObjectAttribute aAttribute, BusinessTaskPropertyKind aPropertyKind)
        {
            TaskLog result = new TaskLog();

            // Files and folders are pushed onto properties on the input side only. Output ones are
            // left for the task itself to fill; their values are written back only through
            // UpdateOutputValuesFromOutputProperties.
            if (aPropertyKind == BusinessTaskPropertyKind.Output
                && (aAttribute.InformationCarrierKind == InformationCarrierKind.File || aAttribute.InformationCarrierKind == InformationCarrierKind.Folder))
            {
                return result;
            }

            // Copies the attribute's information kind onto its configuration so the loaders below
            // see the kind declared on the attribute.
            if (aAttribute.Configuration != null)
            {
                aAttribute.Configuration.InformationKindUniqueName = aAttribute.InformationKindUniqueName;
            }

            Type taskType = this.GetType();
            PropertyInfo propertyInfo = taskType.GetProperty(aAttribute.Name);

            if (propertyInfo != null)
            {
                try
                {
                    // Object-valued attributes are carriers, templates, files or folders; every
                    // other value type goes through the scalar branch further down.
                    if (aAttribute.ValueType == ObjectAttributeValueType.Object)
                    {
                        // carriers and templates
                        if (aAttribute.InformationCarrierKind != InformationCarrierKind.File
                            && aAttribute.InformationCarrierKind != InformationCarrierKind.Folder)
                        {
                            // With a value reference, the loaded referenced object, typed to the
                            // property, becomes the property value directly.
                            if (aAttribute.ValueReference != null)
                            {
                                try
                                {
                                    propertyInfo.SetValue(
                                        this,
                                        InformationReferenceLoader.LoadReferedObject(
                                            aAttribute.ValueReference,
                                            propertyInfo.PropertyType,
                                            result,
                                            myDataContext,
                                            this.myExecutionScriptInterpreter,
                                            this.myExecutionDbConnectionManager),
                                        null);
                                }
                                catch (Exception ex)
                                {
                                    result.AddTaskError(
                                        "Error occured when trying to deserialize attribute '" + aAttribute.Name + "' value.",
                                        TaskResult.TaskResultCriticality.Error,
                                        "",
                                        "Error occured when trying to deserialize the value of the attribute '" + aAttribute.Name + "' of class '" + this.GetType().Name + "'. " + ex.ToString(),
                                        "BUSINESSTASK_UPDATEINPUTVALUE");
                                }
                            }
                            else
                            {
                                // Without a value reference, the template named by the
                                // configuration is loaded, cached on the configuration and
                                // assigned to the property. If Configuration is null, the
                                // exception is caught below and logged as an Error.
                                try
                                {
                                    aAttribute.Configuration.TemplateDefinitionObject = (BaseDataTemplate)InformationReferenceLoader.LoadReferedObject(
                                        aAttribute.Configuration.TemplateDefinitionReference,
                                        propertyInfo.PropertyType,
                                        result,
                                        myDataContext,
                                        this.myExecutionScriptInterpreter,
                                        this.myExecutionDbConnectionManager);

                                    propertyInfo.SetValue(this, aAttribute.Configuration.TemplateDefinitionObject, null);
                                }
                                catch (Exception ex)
                                {
                                    result.AddTaskError(
                                        "Error occured when trying to deserialize attribute '" + aAttribute.Name + "' value.",
                                        TaskResult.TaskResultCriticality.Error,
                                        "",
                                        "Error occured when trying to deserialize the value of the attribute '" + aAttribute.Name + "' of class '" + this.GetType().Name + "'. " + ex.ToString(),
                                        "BUSINESSTASK_UPDATEINPUTVALUE");
                                }
                            }
                        }
                        else
                        {
                            // For files and folders, the interpreted string value holds the
                            // carrier serialized as XML; an empty string clears the property to
                            // null.
                            string fileXmlString = aAttribute.GetStringValue(DataExpressionKind.Interpreted, myExecutionScriptInterpreter, null);

                            if (String.IsNullOrEmpty(fileXmlString)) propertyInfo.SetValue(this, null, null);
                            else
                            {
                                // The property type must expose a public static
                                // LoadFromXmlString(string); without it an Error is logged and the
                                // property is left unchanged.
                                MethodInfo toObjectMethodInfo = propertyInfo.PropertyType.GetMethod(
                                    "LoadFromXmlString",
                                    BindingFlags.Static | BindingFlags.Public,
                                    null,
                                    new Type[] { typeof(string) },
                                    null
                                );

                                if (toObjectMethodInfo == null)
                                {
                                    result.AddTaskError(
                                        "Cannot deserialize attribute '" + aAttribute.Name + "' value.",
                                        TaskResult.TaskResultCriticality.Error,
                                        "",
                                        "Cannot deserialize the value of the attribute '" + aAttribute.Name + "' of class '" + this.GetType().Name + "'.",
                                        "BUSINESSTASK_UPDATEINPUTVALUE");
                                }
                                else
                                {
                                    try
                                    {
                                        InformationCarrier relatedInformationCarrier = (InformationCarrier)toObjectMethodInfo.Invoke(null, new object[] { fileXmlString });

                                        // When a reference is also given, the location of the
                                        // referenced object replaces the one from the XML. A file
                                        // receives a new copy of the referenced Paths list, and a
                                        // folder receives its Path.
                                        if (aAttribute.ValueReference != null)
                                        {
                                            try
                                            {
                                                // WARNING : if RuntimeDynamicBusinessDictionary is used, the loading process may also update the referring ObjectAttribute ...
                                                // ... in the dictionary (if and only if the oject is present in the RuntimeDynamicBusinessDictionary), which is tricky...
                                                object lReferedObject = InformationReferenceLoader.LoadReferedObject(
                                                    aAttribute.ValueReference,
                                                    propertyInfo.PropertyType,
                                                    result,
                                                    myDataContext,
                                                    this.myExecutionScriptInterpreter,
                                                    this.myExecutionDbConnectionManager);

                                                switch (aAttribute.InformationCarrierKind)
                                                {
                                                    case InformationCarrierKind.File:
                                                        ((RepositoryFile)relatedInformationCarrier).Paths = new List<string>(((RepositoryFile)lReferedObject).Paths);
                                                        break;

                                                    case InformationCarrierKind.Folder:
                                                        ((RepositoryFolder)relatedInformationCarrier).Path = ((RepositoryFolder)lReferedObject).Path;
                                                        break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                result.AddTaskError(
                                                    "Error occured when trying to deserialize attribute '" + aAttribute.Name + "' value.",
                                                    TaskResult.TaskResultCriticality.Error,
                                                    "",
                                                    "Error occured when trying to deserialize the value of the attribute '" + aAttribute.Name + "' of class '" + this.GetType().Name + "'. " + ex.ToString(),
                                                    "BUSINESSTASK_UPDATEINPUTVALUE");
                                            }
                                        }

                                        // Runs even if loading the reference failed above, so the
                                        // carrier parsed from the XML is still assigned with its
                                        // original location.
                                        propertyInfo.SetValue(this, relatedInformationCarrier, null);
                                    }
                                    catch (Exception ex)
                                    {

                                        result.AddTaskError(
                                            "Error occured when trying to deserialize attribute '" + aAttribute.Name + "' value.",
                                            TaskResult.TaskResultCriticality.Error,
                                            "",
                                            "Error occured when trying to deserialize the value of the attribute '" + aAttribute.Name + "' of class '" + this.GetType().Name + "'. " + ex.ToString(),
                                            "BUSINESSTASK_UPDATEINPUTVALUE");
                                    }
                                }
                            }
                        }

                        // Post-processing for every object branch. If the property now holds a
                        // value, its PropertyStatement and Configuration are set from the
                        // attribute, but only when the value's type declares them with exactly
                        // these types.
                        object lInfoValue = propertyInfo.GetValue(this, null);

                        if (lInfoValue != null)
                        {
                            PropertyInfo lPropertyStatementInfo = propertyInfo.PropertyType.GetProperty("PropertyStatement");
                            if (lPropertyStatementInfo != null
                                && lPropertyStatementInfo.PropertyType == typeof(ObjectDetail))
                            {
                                lPropertyStatementInfo.SetValue(lInfoValue, aAttribute.PropertyStatement, null);
                            }

                            PropertyInfo lConfigurationPropertyInfo = propertyInfo.PropertyType.GetProperty("Configuration");
                            if (lConfigurationPropertyInfo != null
                                && lConfigurationPropertyInfo.PropertyType == typeof(InformationConfigurationStatement))
                            {
                                lConfigurationPropertyInfo.SetValue(lInfoValue, aAttribute.Configuration, null);

                                InformationConfigurationStatement lConfigurationStatement = (InformationConfigurationStatement)lConfigurationPropertyInfo.GetValue(lInfoValue, null);
                                if (lConfigurationStatement != null)
                                {
                                    // Settings and template objects are loaded only when not
                                    // already present and a reference exists, so a template cached
                                    // earlier in this method is not reloaded.
                                    if (lConfigurationStatement.SettingsDefinitionObject == null)
                                    {
                                        if (lConfigurationStatement.SettingsDefinitionReference != null)
                                        {
                                            InformationConfigurationLoader.LoadSettingsObject(
                                                result,
                                                lConfigurationStatement,
                                                myBusinessDictionary,
                                                myDataContext,
                                                this.myExecutionScriptInterpreter,
                                                this.myExecutionDbConnectionManager);
                                        }
                                    }

                                    if (lConfigurationStatement.TemplateDefinitionObject == null)
                                    {
                                        if (lConfigurationStatement.TemplateDefinitionReference != null)
                                        {
                                            InformationConfigurationLoader.LoadTemplateObject(
                                                result,
                                                lConfigurationStatement,
                                                myBusinessDictionary,
                                                myDataContext,
                                                this.myExecutionScriptInterpreter,
                                                this.myExecutionDbConnectionManager);
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else // one value per property
                    {
                        // An attribute with no values leaves the property untouched. A
                        // MaxValueNumber above 1 assigns the whole converted list, so a maximum of
                        // 3 uses GetValues; a maximum of 1 assigns a single converted value.
                        if (aAttribute.Values.Count > 0)
                        {
                            if (aAttribute.ValueContraintStatement.MaxValueNumber > 1)
                                propertyInfo.SetValue(this, aAttribute.GetValues(DataExpressionKind.Interpreted, myExecutionScriptInterpreter, null, propertyInfo.PropertyType), null);
                            else propertyInfo.SetValue(this, aAttribute.GetValue(DataExpressionKind.Interpreted, myExecutionScriptInterpreter, null, propertyInfo.PropertyType), null);
                        }
                    }
                }
                catch
                {
                    // Any exception not caught by the inner handlers, for example a failed
                    // SetValue on a type mismatch, is reduced to a Warning here. Only Error-level
                    // entries stop Execute from running Process.
                    result.AddTaskError(
                         "Bad value type (object/single value/value list) defined for the input property named '" + aAttribute.Name + "' of business task called '" + this.Name + "'.", TaskResult.TaskResultCriticality.Warning, "", "");
                }
            }
            else
            {
                // note : allows the task to have less inputs than the ones...
                // ... the user defined for its attributes
                result.AddTaskError(
                    "Input property named '" + aAttribute.Name + "' of business task called '" + this.Name + "' not existing.", TaskResult.TaskResultCriticality.Warning, "", "");
            }

            return result;
        }

        /// <summary>
        /// Applies every input in list order and merges all their logs into one.
        /// </summary>
        protected TaskLog UpdateInputPropertiesFromInputValues()
        {
            TaskLog result = new TaskLog();
            foreach (ObjectAttribute attribute in Inputs)
            {
                result.AddTaskResults(this.UpdatePropertyFromAttributeValue(attribute, BusinessTaskPropertyKind.Input));
            }
            return result;
        }

        /// <summary>
        /// Same rule as UpdateInputs for outputs, except that file and folder outputs are skipped
        /// entirely and keep their current values.
        /// </summary>
        public void UpdateNonValueOutputs(List<ObjectAttribute> someAttributes)
        {
            foreach (ObjectAttribute attribute in someAttributes)
            {
                if (attribute.InformationCarrierKind != InformationCarrierKind.File
                    && attribute.InformationCarrierKind != InformationCarrierKind.Folder)
                {
                    ObjectAttribute lOutput = this.GetOutputWithName(attribute.UniqueName);
                    if (lOutput != null)
                    {
                        lOutput.SetValues(attribute.Values);
                        lOutput.Configuration = attribute.Configuration;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the Output kind, so file and folder outputs return early and only other outputs are
        /// pushed into properties before Process runs.
        /// </summary>
        protected TaskLog UpdateNonValueOutputPropertiesFromOutputValues()
        {
            TaskLog result = new TaskLog();
            foreach (ObjectAttribute attribute in Outputs)
            {
                result.AddTaskResults(this.UpdatePropertyFromAttributeValue(attribute, BusinessTaskPropertyKind.Output));
            }
            return result;
        }

        /// <summary>
        /// Same merge by UniqueName as AddInputValues, applied to Outputs. Unlike that method, a
        /// null list is not handled.
        /// </summary>
        public void AddOutputValues(List<ObjectAttribute> someAttributes)
        {
            foreach (ObjectAttribute attribute in someAttributes)
            {
                ObjectAttribute lOutput = this.GetOutputWithName(attribute.UniqueName);
                if (lOutput != null) lOutput.SetValues(attribute.Values);
                else this.Outputs.Add(attribute);
            }
        }

        /// <summary>
        /// Reverse direction, used after Process: each output property's current value is read back
        /// into its attribute. A MaxValueNumber above 1 expects the property to hold a
        /// List&lt;string&gt;; otherwise the raw object is passed to SetValue.
        /// </summary>
        protected TaskLog UpdateOutputValuesFromOutputProperties()
        {
            TaskLog result = new TaskLog();

            Type taskType = this.GetType();
            foreach (ObjectAttribute attribute in this.Outputs)
            {
                PropertyInfo propertyInfo = taskType.GetProperty(attribute.Name);

                if (propertyInfo != null)
                {
                    try
                    {
                        if (attribute.ValueContraintStatement.MaxValueNumber > 1)
                            attribute.SetValues((List<string>)propertyInfo.GetValue(this, null));
                        else attribute.SetValue(propertyInfo.GetValue(this, null));
                    }
                    catch
                    {
                        // A failed cast or read is logged as a Warning per output, and the
                        // remaining outputs are still processed.
                        result.AddTaskError(
                         "Bad value type (sigle value/list) defined for the output property named '" + attribute.Name + "' of business task called '" + this.Name + "'.", TaskResult.TaskResultCriticality.Warning, "", "");
                    }
                }
                else
                {
                    result.AddTaskError(
                        "Output property named '" + attribute.Name + "' of business task called '" + this.Name + "' not existing.", TaskResult.TaskResultCriticality.Warning, "", "");
                }
            }

            return result;
        }
        #endregion Setup & input/output update
        #region Check & execute

        /// <summary>
        /// Inputs are checked with no area restriction and true as the last flag. Outputs are
        /// checked only for intrinsic and attribute-value areas with false. Each result's title and
        /// description get a prefix, so an input named Amount reporting Missing value becomes Input
        /// 'Amount': Missing value. CustomCheck results are appended last.
        /// </summary>
        public TaskLog Check()
        {
            TaskLog lTaskLog = new TaskLog();

            foreach (ObjectAttribute lInput in Inputs)
            {
                String lMessagePrefix = "Input '" + lInput.Name + "': ";
                TaskLog lInputTaskLog = lInput.Check(null, this.myBusinessDictionary, null, true);

                foreach (TaskResult lResult in lInputTaskLog.TaskResults)
                {
                    if (lResult.Title != null) lResult.Title.SetValue(lMessagePrefix + lResult.Title.GetLabel());
                    if (lResult.Description != null) lResult.Description.SetValue(lMessagePrefix + lResult.Description.GetLabel());
                }
                lTaskLog.AddTaskResults(lInputTaskLog);
            }
            foreach (ObjectAttribute lOutput in Outputs)
            {
                String lMessagePrefix = "Output '" + lOutput.Name + "': ";
                TaskLog lOutputTaskLog = lOutput.Check(
                    new List<ObjectAttribute.ObjectAttributeCheckArea> { ObjectAttribute.ObjectAttributeCheckArea.IntrinsicChecking, ObjectAttribute.ObjectAttributeCheckArea.AttributeValue },
                    this.myBusinessDictionary,
                    null,
                    false);

                foreach (TaskResult lResult in lOutputTaskLog.TaskResults)
                {
                    if (lResult.Title != null) lResult.Title.SetValue(lMessagePrefix + lResult.Title.GetLabel());
                    if (lResult.Description != null) lResult.Description.SetValue(lMessagePrefix + lResult.Description.GetLabel());
                }
                lTaskLog.AddTaskResults(lOutputTaskLog);
            }
            lTaskLog.AddTaskResults(this.CustomCheck());

            return lTaskLog;
        }

        /// <summary>
        /// Runs one execution: marks the task as processing, checks it, binds the properties, runs
        /// Process only when no error was logged, then reads outputs back and refreshes the log's
        /// task snapshot.
        /// </summary>
        public void Execute(ref TaskLog aOutputTaskLog, ScriptInterpreter aScriptInterpreter)
        {
            // Stored first because the loaders and GetValue calls in the binding steps below all
            // receive this interpreter.
            myExecutionScriptInterpreter = aScriptInterpreter;

            if (aOutputTaskLog == null)
            {
                aOutputTaskLog = new TaskLog();
            }

            this.State = Task.TaskExecutionState.Processing;
            this.Status = Task.TaskExecutionStatus.BeingProcessed;
            // Gives Process a Task snapshot in the log whose State, Status and ReportStatement it
            // can change; they are read back after Process.
            aOutputTaskLog.Task = this.ToTask();

            this.CurrentIndex = 0;


            // Check, input binding and output binding all run even when an earlier step logged
            // errors, so a single run reports every problem.
            aOutputTaskLog.AddTaskResults(this.Check());

            aOutputTaskLog.AddTaskResults(this.UpdateInputPropertiesFromInputValues());

            aOutputTaskLog.AddTaskResults(this.UpdateNonValueOutputPropertiesFromOutputValues());


            // Any error or exception from the three steps above skips both Process and the
            // read-back of outputs, leaving the Outputs values unchanged.
            if (!aOutputTaskLog.HasTaskErrorsOrExceptions())
            {
                this.Process(ref aOutputTaskLog);
                aOutputTaskLog.AddTaskResults(UpdateOutputValuesFromOutputProperties());
            }

            ReportStatement lReportStatement = null;
            // The log's Task may have been replaced or cleared during Process, so its state,
            // status and report are copied back only when it is present.
            if (aOutputTaskLog.Task != null)
            {
                this.State = aOutputTaskLog.Task.State;
                this.Status = aOutputTaskLog.Task.Status;
                lReportStatement = aOutputTaskLog.Task.ReportStatement;
            }

            // ToTask builds a new snapshot, so the report statement saved above is reattached to
            // it.
            aOutputTaskLog.Task = this.ToTask();
            aOutputTaskLog.Task.ReportStatement = lReportStatement;
        }

        /// <summary>
        /// Overload that first stores the connection manager, so the loaders receive it during the
        /// run.
        /// </summary>
        public void Execute(
            ref TaskLog aOutputTaskLog,
            ScriptInterpreter aScriptInterpreter,
            DbConnectionManager aDbConnectionManager)
        {
            myExecutionDbConnectionManager = aDbConnectionManager;
            this.Execute(ref aOutputTaskLog, aScriptInterpreter);
        }

        /// <summary>
        /// Overload that stores both the connection manager and the data context; the data context
        /// replaces any one given to the constructor.
        /// </summary>
        public void Execute(
            ref TaskLog aOutputTaskLog,
            ScriptInterpreter aScriptInterpreter,
            DbConnectionManager aDbConnectionManager,
            DataContext aDataContext)
        {
            myExecutionDbConnectionManager = aDbConnectionManager;
            this.myDataContext = aDataContext;
            this.Execute(ref aOutputTaskLog, aScriptInterpreter);
        }

        /// <summary>
        /// Only guarantees a non-null log; a derived task overrides this to do its work through the
        /// bound input and output properties.
        /// </summary>
        protected virtual void Process(ref TaskLog aTaskLog)
        {
            if (aTaskLog == null)
            {
                aTaskLog = new TaskLog();
            }
        }
        #endregion Check & execute
    }
}
