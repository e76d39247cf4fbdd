/*
 * Defines the common base for design-time workflow elements. Each element carries an element kind,
 * a position and size, and one underlying workflow object whose XML element name depends on its
 * runtime type. The owning DesignWorkflow is excluded from XML, so deserialized elements have no
 * owner until one is assigned. Sequence links persist only the names of their two end activities
 * and keep live activity references in non-serialized properties, filled either from given
 * activities or by name lookup through the design workflow. State and variable elements just tag a
 * WorkflowState or WorkflowVariable and cast it back, and GetName derives names from the workflow
 * object or, for links, from the end names.
 */
using System.Xml.Serialization;

using pbl_bizLibBpm_blb.classes.definition;
using raldelio.data.objects;


namespace pbl_bizLibBpm_blb.classes.design
{
    /// <summary>
    /// Manages an element in the workflow design object
    /// </summary>
    public abstract class DesignWorkflowElement
    {
        
        // Kind
        public enum DesignWorkflowElementKind
        {
            /// <summary>
            /// This value is serialized as the kind XML attribute. Subclass constructors pass their
            /// fixed value to the base constructor, while parameterless constructors leave None
            /// until deserialization sets it.
            /// </summary>
            None,
            DesignWorkflow,
            DesignState,
            DesignVariable,
            DesignActivity,
            DesignActivityInput,
            DesignActivityOutput,
            DesignSequenceLink
        }


        // Dimensions
        private double width    = 0;
        /// <summary>
        /// Layout values are stored as given, with no checks for negative, zero or non-finite
        /// numbers.
        /// </summary>
        private double height   = 0;
        private double posX = 0;
        private double posY = 0;

        // Workflow object
        private object workflowObject = null;

        // Kind
        private DesignWorkflowElementKind kind = DesignWorkflowElementKind.None;

        // The design workflow
        private DesignWorkflow designWorkflow;


        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowElement()
        {
        }



        /// <summary>
        /// The design workflow
        /// </summary>
        [XmlIgnore]
        public DesignWorkflow DesignWorkflow
        {
            // Because this is XmlIgnore, it is lost on a serialize/deserialize round trip and must
            // be reassigned before any code dereferences it, such as the name-based sequence link
            // constructor.
            get
            {
                return this.designWorkflow;
            }
            set
            {
                this.designWorkflow = value;
            }
        }
        

        /// <summary>
        /// Workflow object
        /// </summary>
        [XmlElement("workflow", typeof(Workflow))]
        [XmlElement("activity", typeof(WorkflowActivity))]
        [XmlElement("variable", typeof(WorkflowVariable))]
        [XmlElement("attribute", typeof(ObjectAttribute))]
        [XmlElement("state", typeof(WorkflowState))]
        public object WorkflowObject
        {
            // XmlSerializer writes the value under workflow, activity, variable, attribute or
            // state according to its runtime type, and reads it back by element name; an object of
            // any type not listed here cannot be serialized.
            get
            {
                return this.workflowObject;
            }
            set
            {
                this.workflowObject = value;
            }
        }


        /// <summary>
        /// X Position
        /// </summary>
        [XmlElement("posX")]
        public double PosX
        {
            get
            {
                return this.posX;
            }
            set
            {
                this.posX = value;
            }

        }


        /// <summary>
        /// Y Position
        /// </summary>
        [XmlElement("posY")]
        public double PosY
        {
            get
            {
                return this.posY;
            }
            set
            {
                this.posY = value;
            }

        }


        /// <summary>
        /// Kind
        /// </summary>
        [XmlAttribute("kind")]
        public DesignWorkflowElementKind Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }

        }


        /// <summary>
        /// Width
        /// </summary>
        [XmlElement("width")]
        public double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }

        }


        /// <summary>
        /// Height
        /// </summary>
        [XmlElement("height")]
        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }

        }


        /// <summary>
        /// Get the name
        /// </summary>
        public virtual string GetName()
        {
            // WorkflowElement is tested before ObjectAttribute. A null workflow object, or one of
            // any other type, yields the empty string, which link names then embed.
            if (this.workflowObject != null)
            {
                if (workflowObject is WorkflowElement)
                    return ((WorkflowElement)this.workflowObject).Name;
                else if (workflowObject is ObjectAttribute)
                    return ((ObjectAttribute)this.workflowObject).Name;
            }

            return "";
        }


    }



    /// <summary>
    /// Manages a sequence link in the workflow
    /// </summary>
    public class DesignWorkflowSequenceLink : DesignWorkflowElement
    {
        // The name
        private string name;


        // The begin element name
        private string beginActivityName;


        // The end element name
        private string endActivityName;


        // The begin activity
        private DesignWorkflowActivity beginActivity = null;


        // The end activity
        private DesignWorkflowActivity endActivity = null;


        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowSequenceLink()
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowSequenceLink(DesignWorkflow aDesignWorkflow)
            : base(DesignWorkflowElementKind.DesignSequenceLink, aDesignWorkflow, null)
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowSequenceLink(DesignWorkflow aDesignWorkflow, DesignWorkflowActivity aBeginDesignWorkflowActivity, DesignWorkflowActivity aEndDesignWorkflowActivity)
            : base(DesignWorkflowElementKind.DesignSequenceLink, aDesignWorkflow, null)
        {
            // Record both ends
            this.BeginActivity  = aBeginDesignWorkflowActivity;
            // References are stored first, and then each end's name is taken from its GetName, so
            // a null activity leaves that name null.
            this.EndActivity    = aEndDesignWorkflowActivity;

            if (this.BeginActivity != null)
                this.BeginActivityName = this.BeginActivity.GetName();

            if (this.EndActivity != null)
                this.EndActivityName = this.EndActivity.GetName();

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowSequenceLink(DesignWorkflow aDesignWorkflow, string aBeginDesignWorkflowActivityName, string aEndDesignWorkflowActivityName)
            : base(DesignWorkflowElementKind.DesignSequenceLink, aDesignWorkflow, null)
        {
            // Record both ends
            this.BeginActivityName  = aBeginDesignWorkflowActivityName;
            // Names are stored whatever the lookup finds. this.DesignWorkflow is dereferenced here
            // and must be non-null, and each reference is whatever GetDesignActivityWithName
            // returns for its name.
            this.EndActivityName    = aEndDesignWorkflowActivityName;

            // Search for begin and end activities
            this.BeginActivity  = this.DesignWorkflow.GetDesignActivityWithName(aBeginDesignWorkflowActivityName);
            this.EndActivity    = this.DesignWorkflow.GetDesignActivityWithName(aEndDesignWorkflowActivityName);
        }


            /// <summary>
            /// Name
            /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            // Name is serialized but no constructor here sets it, and GetName ignores it, building
            // the link name from the end names instead.
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }

        }


        /// <summary>
        /// The name of the begin activity
        /// </summary>
        [XmlElement("beginActivityName")]
        public string BeginActivityName
        {
            get
            {
                return this.beginActivityName;
            }
            set
            {
                this.beginActivityName = value;
            }
        }


        /// <summary>
        /// The name of the end activity
        /// </summary>
        [XmlElement("endActivityName")]
        public string EndActivityName
        {
            get
            {
                return this.endActivityName;
            }
            set
            {
                this.endActivityName = value;
            }
        }


        /// <summary>
        /// Reference to the begin activity
        /// </summary>
        [XmlIgnore]
        public DesignWorkflowActivity BeginActivity
        {
            // The live references are XmlIgnore, so after deserialization only BeginActivityName
            // and EndActivityName remain and both references stay null until set again.
            get
            {
                return this.beginActivity;
            }
            set
            {
                this.beginActivity = value;    
            }
        }


        /// <summary>
        /// Reference to the end activity
        /// </summary>
        [XmlIgnore]
        public DesignWorkflowActivity EndActivity
        {
            get
            {
                return this.endActivity;
            }
            set
            {
                this.endActivity = value;
            }
        }


        /// <summary>
        /// Get the name
        /// </summary>
        public override string GetName()
        {
            // For example, ends named Start and Check give Link_Start_Check. A null end name
            // concatenates as empty, so a null begin name with end Check gives Link__Check.
            return "Link_"+this.BeginActivityName + "_" + this.EndActivityName;
        }
    }


    /// <summary>
    /// Manages a state in the workflow
    /// </summary>
    public class DesignWorkflowState : DesignWorkflowElement
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DesignWorkflowState()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowState(DesignWorkflow aDesignWorkflow)
            : base(DesignWorkflowElementKind.DesignState, aDesignWorkflow, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowState(DesignWorkflow aDesignWorkflow, WorkflowState aWorkflowState)
            : base(DesignWorkflowElementKind.DesignState, aDesignWorkflow, aWorkflowState)
        {
        }


        /// <summary>
        /// Get the workflow state
        /// </summary>
        public WorkflowState GetWorkflowState()
        {
            // Uses the same cast rule as the other typed getters: null passes through and another
            // type throws InvalidCastException.
            return (WorkflowState)this.WorkflowObject;
        }

    }


    /// <summary>
    /// Manages a variable in the workflow
    /// </summary>
    public class DesignWorkflowVariable : DesignWorkflowElement
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DesignWorkflowVariable()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowVariable(DesignWorkflow aDesignWorkflow) 
            : base(DesignWorkflowElementKind.DesignVariable, aDesignWorkflow, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignWorkflowVariable(DesignWorkflow aDesignWorkflow, WorkflowVariable aWorkflowVariable)
            : base(DesignWorkflowElementKind.DesignVariable, aDesignWorkflow, aWorkflowVariable)
        {
        }


        /// <summary>
        /// Get the workflow variable
        /// </summary>
        public WorkflowVariable GetWorkflowVariable()
        {
            // Uses the same cast rule: null passes through and any non-WorkflowVariable value
            // throws.
            return (WorkflowVariable)this.WorkflowObject;
        }

    }
}
