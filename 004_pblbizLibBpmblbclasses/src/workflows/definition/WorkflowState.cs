/*
 * Defines a business process state element whose constructors name it "State_" plus the current
 * clock ticks; the second constructor also links the state to its owning workflow.
 */
using System;
using System.Xml.Serialization;

namespace pbl_bizLibBpm_blb.classes.workflows.definition
{
	/// <summary>
	/// Estado em que um processo de negócio pode estar.
	/// </summary>
	[Serializable()]
	[XmlType("WorkflowState", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "workflowState", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
	public class WorkflowState : WorkflowElement
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor, and any name attribute read from XML
		/// replaces the generated name afterwards.
		/// </summary>
		public WorkflowState() : base()
		{
			Name = "State_" + DateTime.Now.Ticks.ToString();
		}

		public WorkflowState(Workflow aWorkflow) : base()
		{
			Name = "State_" + DateTime.Now.Ticks.ToString();
			this.Workflow = aWorkflow;
		}
	}
}
