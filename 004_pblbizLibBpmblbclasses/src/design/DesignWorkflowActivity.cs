/*
 * Builds the design-time wrapper for one workflow activity. The constructor records the design
 * kind and maps it onto the attached WorkflowActivity's kind. For the BusinessTask, If and While
 * kinds it looks up a business task in the dynamic dictionary, copies the task's source kind, and
 * wraps each of the task's input and output attributes as a design element. Successor activity
 * names, inputs and outputs are kept in lists that are exposed for XML serialization.
 * DesignWorkflowActivityInput and DesignWorkflowActivityOutput only tag an ObjectAttribute with
 * their element kind and cast it back when asked.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

using raldelio.business.tasks;
using raldelio.data;
using raldelio.data.context;
using raldelio.data.objects;

using raldelio.system.tasks;
using raldelio.business.languages;

using cor_bizLibDatabase_blb.classes;
using raldelio.system.script;
using raldelio.system.tracking;

using raldelio.business.dictionaries;
using cor_runtime_syrenix.business.dictionaries;
using raldelio.business.objects;


using pbl_bizLibBpm_blb.classes.definition;


namespace pbl_bizLibBpm_blb.classes.design
{
    /// <summary>
    /// Manages an activity in the workflow design object
    /// </summary>
    [XmlType(TypeName = "DesignWorkflowActivity", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "designWorkflowActivity", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class DesignWorkflowActivity : DesignWorkflowElement
    {

        // Activity kind
        public enum DesignWorkflowActivityKind
        {
                        /// <summary>
                        /// The constructor maps Begin, BusinessTask and If onto the matching
                        /// WorkflowActivity kinds, and End, While and Switch onto WorkflowActivity
                        /// None. Only BusinessTask, If and While fetch a business task that fills
                        /// the inputs and outputs.
                        /// </summary>
                        None,
                        Begin,
                        BusinessTask,
                        End,
                        If,
                        While,
                        Switch
                    }


        // Successor activities
        private List<string> successorActivityNames = new List<string>();

        // Business Task Inputs and Outputs
        private List<DesignWorkflowActivityInput> inputs = new List<DesignWorkflowActivityInput>();
        /// <summary>
        /// Only the parameterized constructor fills these lists, from the found business task's
        /// attributes; the parameterless constructor leaves them empty.
        /// </summary>
        private List<DesignWorkflowActivityOutput> outputs = new List<DesignWorkflowActivityOutput>();

        // Activity Kind
        DesignWorkflowActivityKind activityKind = DesignWorkflowActivityKind.None;



        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowActivity()
        {
        }



        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowActivity(DesignWorkflow aDesignWorkflow, DesignWorkflowActivityKind aDesignWorkflowActivityKind, DynamicBusinessDictionary aDynamicBusinessDictionary, string aBusinessTaskId = "")
            : base(DesignWorkflowElementKind.DesignActivity, aDesignWorkflow, null)
        {
            // If no workflow object is attached after the base call, construction ends once
            // ActivityKind is set, so the source kind, inputs and outputs are left untouched.
            WorkflowActivity lWorkflowActivity = null;

            // Activity kind
            this.ActivityKind = aDesignWorkflowActivityKind;

            // Check the workflow object
            if (this.WorkflowObject == null)
                return;

            // Cast the workflow Object
            lWorkflowActivity = (WorkflowActivity)this.WorkflowObject;

            // Retrieve the business task
            BusinessTask lBusinessTask = null;

            // aDynamicBusinessDictionary is dereferenced for BusinessTask, If and While, so it
            // must be non-null for those kinds; Begin, End and Switch never touch it. A value
            // outside the listed cases leaves the activity's kind and source kind as they were.
            switch (aDesignWorkflowActivityKind)
            {
                case DesignWorkflowActivityKind.Begin:
                    lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.Begin;
                    lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
                    break;
                case DesignWorkflowActivityKind.BusinessTask:
                    lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.BusinessTask;
                    // Unlike the other cases, no Undefined source kind is set here; it is copied
                    // from the found task below. If the lookup for aBusinessTaskId (empty by
                    // default) returns null, the source kind stays unchanged and the activity gets
                    // no inputs or outputs.
                    lWorkflowActivity.BusinessTaskId = aBusinessTaskId;

                    // Search the business task in the dictionary
                    lBusinessTask = aDynamicBusinessDictionary.GetBusinessTaskWithUniqueName(aBusinessTaskId);
                    break;
                case DesignWorkflowActivityKind.End:
                    lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.None;
                    lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
                    break;
                // If and While take their inputs and outputs from tasks fetched by fixed literal
                // unique names, so aBusinessTaskId is ignored for these kinds.
                case DesignWorkflowActivityKind.If:
                    lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.If;
                    lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;


                    // Search the business task in the dictionary
                    lBusinessTask = aDynamicBusinessDictionary.GetBusinessTaskWithUniqueName("Bpm_Conditional_Begin");

                    break;
                case DesignWorkflowActivityKind.While:
                    lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.None;
                    lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;


                    // Search the business task in the dictionary
                    lBusinessTask = aDynamicBusinessDictionary.GetBusinessTaskWithUniqueName("Bpm_Conditional_While");
                    break;
                // Switch performs no lookup, so this activity always ends with empty inputs and
                // outputs.
                case DesignWorkflowActivityKind.Switch:
                    lWorkflowActivity.ActivityKind = WorkflowActivity.WorkflowActivityKind.None;
                    lWorkflowActivity.BusinessTaskSourceKind = DataSourceKind.Undefined;
                    break;
            }



            // Check the business task
            if (lBusinessTask != null)
            {
                // Set its source kind
                lWorkflowActivity.BusinessTaskSourceKind = lBusinessTask.SourceKind;

                // Retrieve the inputs
                foreach (ObjectAttribute lObjectAttribute in lBusinessTask.Inputs)
                {
                    // This runs only when a task was found. The task's source kind has just
                    // replaced the Undefined value set for If and While, and each input attribute
                    // becomes a design input bound to aDesignWorkflow, appended in enumeration
                    // order.
                    inputs.Add(new DesignWorkflowActivityInput(aDesignWorkflow, lObjectAttribute));
                }

                // Retrieve the outputs
                foreach (ObjectAttribute lObjectAttribute in lBusinessTask.Outputs)
                {
                    // Outputs follow the same pattern, so a task without outputs leaves this list
                    // empty.
                    outputs.Add(new DesignWorkflowActivityOutput(aDesignWorkflow, lObjectAttribute));
                }
            }
        }


        /// <summary>
        /// Activity kind
        /// </summary>
        [XmlElement("activityKind")]
        public DesignWorkflowActivityKind ActivityKind
        {
            get
            {
                return this.activityKind;
            }
            set
            {
                this.activityKind = value;
            }

        }


        /// <summary>
        /// Successor activities
        /// </summary>
        [XmlArray("successorActivityNames")]
        [XmlArrayItem("successorActivityName")]
        public List<string> SuccessorActivityNames
        {
            get
            {
                // A null list, for example one assigned through the setter, is replaced here so
                // the getter always returns a usable list. Inputs and Outputs have no such guard
                // and return null if null was assigned.
                if (this.successorActivityNames == null)
                    this.successorActivityNames = new List<string>();

                return this.successorActivityNames;
            }

            set
            {
                this.successorActivityNames = value;
            }
        }



        /// <summary>
        /// Business task inputs
        /// </summary>
        [XmlArray("inputs")]
        [XmlArrayItem("input")]
        public List<DesignWorkflowActivityInput> Inputs
        {
            get
            {
                return this.inputs;
            }
            set
            {
                this.inputs = value;
            }
        }



        /// <summary>
        /// Business task outputs
        /// </summary>
        [XmlArray("outputs")]
        [XmlArrayItem("output")]
        public List<DesignWorkflowActivityOutput> Outputs
        {
            get
            {
                return this.outputs;
            }
            set
            {
                this.outputs = value;
            }
        }


        /// <summary>
        /// Get the workflow activity
        /// </summary>
        public WorkflowActivity GetWorkflowActivity()
        {
            // Returns null when no workflow object is attached, and throws InvalidCastException if
            // the object is not a WorkflowActivity.
            return (WorkflowActivity)this.WorkflowObject;
        }


    }


    /// <summary>
    /// Manages an  activity input in the workflow design object
    /// </summary>
    public class DesignWorkflowActivityInput : DesignWorkflowElement
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DesignWorkflowActivityInput()
        {
        }



        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowActivityInput(DesignWorkflow aDesignWorkflow, ObjectAttribute aWorkflowInput = null)
            : base(DesignWorkflowElementKind.DesignActivityInput, aDesignWorkflow, aWorkflowInput)
        {
        }



        /// <summary>
        /// Get the workflow activity input
        /// </summary>
        public ObjectAttribute GetWorkflowActivityInput()
        {
            // Follows the same cast rule as GetWorkflowActivity: a null value passes through and
            // any non-ObjectAttribute value throws.
            return (ObjectAttribute)this.WorkflowObject;
        }

    }



    /// <summary>
    /// Manages an activity output in the workflow design object
    /// </summary>
    public class DesignWorkflowActivityOutput : DesignWorkflowElement
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DesignWorkflowActivityOutput()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowActivityOutput(DesignWorkflow aDesignWorkflow, ObjectAttribute aWorkflowOutput = null)
            : base(DesignWorkflowElementKind.DesignActivityOutput, aDesignWorkflow, aWorkflowOutput)
        {
        }




        /// <summary>
        /// Get the workflow activity output
        /// </summary>
        public ObjectAttribute GetWorkflowActivityOutput() 
        {
            // Follows the same cast rule: null passes through and any other type throws.
            return (ObjectAttribute)this.WorkflowObject;
        }



    }
}
