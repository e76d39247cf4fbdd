using System;
using System.Xml;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.data;
using raldelio.business.tasks;

namespace pbl_bizLibBpm_blb.classes.workflows.definition
{
	/// <summary>
	/// Variável de um processo de negócio.
	/// </summary>
	[Serializable()]
	[XmlType("WorkflowVariable", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "workflowVariable", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
	public class WorkflowVariable : WorkflowElement
	{
		#region Propriedsades
		
		/// <summary>
		/// Valor da variável
		/// </summary>
		private ObjectAttribute myValue;
		
		/// <summary>
		/// Valor da variável
		/// </summary>
		[XmlElement("value")]
		public ObjectAttribute Value
		{
			get { return myValue; }
			set { myValue = value; }
		}
		
		#endregion

		#region Construtores
		
		/// <summary>
		/// Inicia uma nova instância de WorkflowVariable.
		/// </summary>
		public WorkflowVariable() : base()
		{
			Name = "Variable_" + DateTime.Now.Ticks.ToString();
			Value = new ObjectAttribute(ObjectAttributeValueType.Text);
		}

		/// <summary>
		/// Inicia uma nova instância de WorkflowVariable.
		/// </summary>
		public WorkflowVariable(Workflow aWorkflow) : this()
		{
			this.Workflow = aWorkflow;
		}
		
		#endregion
	}
}
