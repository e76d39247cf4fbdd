using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.data;
using raldelio.business.tasks;
using raldelio.data.references;
using System.Linq;

namespace pbl_bizLibBpm_blb.classes.workflows.definition
{
	/// <summary>
	/// Atividade que compõe um processo de negócio.
	/// </summary>
	[Serializable (), XmlRootAttribute(ElementName = "workflowActivity", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd"), XmlTypeAttribute("WorkflowActivity", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	public class WorkflowActivity : WorkflowElement
	{
		/// <summary>
		/// Tipos de atividades.
		/// </summary>
		[Serializable (), XmlTypeAttribute("WorkflowActivityKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
		public enum WorkflowActivityKind
		{
			None = 0,
			Begin = 1,
			BeginKind = Begin,
			If = 2,
			While = 3,
			BusinessTask = 4,
			End = 5
		}
		
		/// <summary>
		/// Nome único da atividade dentro do processo de negócio.
		/// </summary>
		private string myUniqueName;
		/// <summary>
		/// Tipo da atividade.
		/// </summary>
		private WorkflowActivityKind myActivityKind;
		/// <summary>
		/// Id da tarefa de negócio da atividade.
		/// </summary>
		private string myBusinessTaskId;
		/// <summary>
		/// Tipo da fonte da referência da informação da tarefa de negócio.
		/// </summary>
		private DataSourceKind myBusinessTaskSourceKind;
		/// <summary>
		/// Estado do processo após a execução da tarefa de negócio.
		/// </summary>
		private string myOnProcessedWorkflowState;
		/// <summary>
		/// Entradas de dados.
		/// </summary>
		private List<ObjectAttribute> myInputs;
		/// <summary>
		/// Saídas de dados.
		/// </summary>
		private List<ObjectAttribute> myOutputs;

		/// <summary>
		/// Inicia uma nova instância de WorkflowActivity.
		/// </summary>
		public WorkflowActivity() : base()
		{
			Name = "Activity_" + DateTime.Now.Ticks.ToString();
		}
		
		/// <summary>
		/// Inicia uma nova instância de WorkflowActivity.
		/// </summary>
		public WorkflowActivity(Workflow aWorkflow, BusinessTask aBusinessTask) 
		{
			Workflow = aWorkflow;
			if (aBusinessTask != null)
			{
				BusinessTaskId = aBusinessTask.UniqueName;
				BusinessTaskSourceKind = aBusinessTask.SourceKind;
				Description = aBusinessTask.Description;
			}
		}
		
		/// <summary>
		/// Inicia uma nova instância de WorkflowActivity.
		/// </summary>
		public WorkflowActivity(Workflow workflow) 
		{
			this.Workflow = workflow;
		}

		/// <summary>
		/// Nome único da atividade dentro do processo de negócio.
		/// </summary>
		[XmlElement("uniqueName")]
		public string UniqueName
		{
			get { return myUniqueName; }
			set { myUniqueName = value; }
		}

		/// <summary>
		/// Tipo da atividade.
		/// </summary>
		[XmlElement("kind")]
		public WorkflowActivityKind ActivityKind
		{
			get { return myActivityKind; }
			set { myActivityKind = value; }
		}

		/// <summary>
		/// Id da tarefa de negócio da atividade.
		/// </summary>
		[XmlElement("businessTaskId")]
		public string BusinessTaskId
		{
			get { return myBusinessTaskId; }
			set { myBusinessTaskId = value; }
		}

		/// <summary>
		/// Tipo da fonte da referência da informação da tarefa de negócio.
		/// </summary>
		[XmlElement("businessTaskSourceKind")]
		public DataSourceKind BusinessTaskSourceKind
		{
			get { return myBusinessTaskSourceKind; }
			set { myBusinessTaskSourceKind = value; }
		}

		/// <summary>
		/// Estado do processo após a execução da tarefa de negócio.
		/// </summary>
		[XmlElement("onProcessedWorkflowState")]
		public string OnProcessedWorkflowState
		{
			get { return myOnProcessedWorkflowState; }
			set { myOnProcessedWorkflowState = value; }
		}

		/// <summary>
		/// Entradas de dados.
		/// </summary>
		[XmlArray("inputs"), XmlArrayItemAttribute("input")]
		public List<ObjectAttribute> Inputs
		{
			get
			{
				if (myInputs == null)
					myInputs = new List<ObjectAttribute>();
				return myInputs;
			}
			set { myInputs = value; }
		}

		/// <summary>
		/// Saídas de dados.
		/// </summary>
		[XmlArray("outputs"), XmlArrayItemAttribute("output")]
		public List<ObjectAttribute> Outputs
		{
			get
			{
				if (myOutputs == null)
					myOutputs = new List<ObjectAttribute>();
				return myOutputs;
			}
			set { myOutputs = value; }
		}
		
		/// <summary>
		/// Atribui uma tarefa de negócio à atividade e automaticamente atualiza todos os atributos da atividade.
		/// </summary>
		public void SetBusinessTask(BusinessTask aBusinessTask)
		{
			if (aBusinessTask != null)
			{
				myBusinessTaskId = aBusinessTask.UniqueName;
				myBusinessTaskSourceKind = aBusinessTask.SourceKind;
				// Entradas.
				Inputs.Clear();
				foreach (ObjectAttribute zInput in aBusinessTask.Inputs)
				{
					List<ObjectAttribute.ObjectAttributeArea> zAreas = new List<ObjectAttribute.ObjectAttributeArea>();
					zAreas.Add(ObjectAttribute.ObjectAttributeArea.All);
					ObjectAttribute zClone = zInput.Clone(zAreas);
					zClone.UniqueName = zInput.UniqueName;
					AddInput(zClone);
				}
				// Saídas.
				Outputs.Clear();
				foreach (ObjectAttribute zOutput in aBusinessTask.Outputs)
				{
					List<ObjectAttribute.ObjectAttributeArea> zAreas = new List<ObjectAttribute.ObjectAttributeArea>();
					zAreas.Add(ObjectAttribute.ObjectAttributeArea.All);
					ObjectAttribute zClone = zOutput.Clone(zAreas);
					zClone.UniqueName = zOutput.UniqueName;
					AddOutput(zClone);
				}
			}
		}

		/// <summary>
		/// Adiciona uma nova entrada de dados. O nome da entrada é definido automaticamente.
		/// </summary>
		public void AddInput(ObjectAttribute aWorkflowActivityInput)
		{
			Inputs.Add(aWorkflowActivityInput);
			if (this.Workflow == null)
				return;
			aWorkflowActivityInput.Name = this.Workflow.GetGeneratedId(WorkflowElementKind.ActivityInput);
		}

		/// <summary>
		/// Remove uma entrada de dados.
		/// </summary>
		public void RemoveInput(ObjectAttribute aWorkflowActivityInput)
		{
			Inputs.Remove(aWorkflowActivityInput);
		}

		/// <summary>
		/// Adiciona uma nova saída de dados. O nome da saída é definido automaticamente.
		/// </summary>
		public void AddOutput(ObjectAttribute aWorkflowActivityOutput)
		{
			Outputs.Add(aWorkflowActivityOutput);
			if (this.Workflow == null)
				return;
			aWorkflowActivityOutput.Name = this.Workflow.GetGeneratedId(WorkflowElementKind.ActivityOutput);
		}

		/// <summary>
		/// Remove uma saída de dados.
		/// </summary>
		public void RemoveOutput(ObjectAttribute aWorkflowActivityOutput)
		{
			Outputs.Remove(aWorkflowActivityOutput);
		}

		/// <summary>
		/// Retorna a entrada de dados cujo nome corresponda ao parâmetro informado.
		/// </summary>
		public ObjectAttribute GetInputWithName(string aName)
		{
			if (aName == null)
				return null;
			foreach (ObjectAttribute objectAttribute in Inputs)
			{
				if(objectAttribute.Name!=null)
					if (objectAttribute.Name.ToUpper().Equals(aName.ToUpper()))
						return objectAttribute;
			}
			return null;
		}

		/// <summary>
		/// Retorna o valor, no índice correspondente, de uma entrada de dados cujo nome corresponda ao parâmetro informado.
		/// </summary>
		public string GetStringValueOfInputWithName(string aName, int aIndex)
		{
			string zResult = "";
			ObjectAttribute zInput = GetInputWithName(aName);
			if ((zInput != null) && ((aIndex >= 0) && (aIndex < zInput.Values.Count)))
				zResult = zInput.Values[aIndex];
			return zResult;
		}

		/// <summary>
		/// Retorna a saída de dados cujo nome corresponda ao parâmetro informado.
		/// </summary>
		public ObjectAttribute GetOutputWithName(string aName)
		{
			if (aName == null)
				return null;
			foreach (ObjectAttribute objectAttribute in Outputs)
			{
				if(objectAttribute.Name!=null)
					if (objectAttribute.Name.ToUpper().Equals(aName.ToUpper()))
						return objectAttribute;
			}
			return null;
		}

		/// <summary>
		/// Retorna o valor, no índice correspondente, de uma saída de dados cujo nome corresponda ao parâmetro informado.
		/// </summary>
		public string GetStringValueOfOutputWithName(string aName, int aIndex)
		{
			string zResult = "";
			ObjectAttribute zOutput = GetOutputWithName(aName);
			if ((zOutput != null) && ((aIndex >= 0) && (aIndex < zOutput.Values.Count)))
				zResult = zOutput.Values[aIndex];
			return zResult;
		}
	}
}
