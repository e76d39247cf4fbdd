using raldelio.data.objects;
using pbl_bizLibBpm_blb.classes.workflows.definition;

namespace pbl_bizLibBpm_blb.classes.workflows.design
{
	/// <summary>
	/// The constructors of a design element: its kind, its design workflow and the workflow object
	/// it designs; without one, an element of an activity, state, variable, input or output kind
	/// designs a new object of that kind.
	/// </summary>
	public abstract partial class DesignWorkflowElement
	{
		public DesignWorkflowElement(DesignWorkflowElementKind aKind, DesignWorkflow aDesignWorkflow)
			: this(aKind, aDesignWorkflow, null)
		{
		}

		public DesignWorkflowElement(DesignWorkflowElementKind aKind, DesignWorkflow aDesignWorkflow, object aWorkflowObject)
		{
			Kind = aKind;
			DesignWorkflow = aDesignWorkflow;
			WorkflowObject = aWorkflowObject ?? NewWorkflowObject(aKind);
		}

		private static object NewWorkflowObject(DesignWorkflowElementKind aKind)
		{
			switch (aKind)
			{
				case DesignWorkflowElementKind.DesignActivity: return new WorkflowActivity();
				case DesignWorkflowElementKind.DesignState: return new WorkflowState();
				case DesignWorkflowElementKind.DesignVariable: return new WorkflowVariable();
				case DesignWorkflowElementKind.DesignActivityInput:
				case DesignWorkflowElementKind.DesignActivityOutput: return new ObjectAttribute();
			}
			return null;
		}
	}
}
