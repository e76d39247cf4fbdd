using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.data;
using raldelio.business.tasks;

namespace pbl_bizLibBpm_blb.classes.workflows.definition
{
	/// <summary>
	/// Ramo de atividades de um processo de negócio.
	/// </summary>
	[Serializable()]
	[XmlType("WorkflowSequenceBranch", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "workflowSequenceBranch", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
	public class WorkflowSequenceBranch : WorkflowElement
	{
		#region Propriedades

		/// <summary>
		/// Atividades contidas no ramo.
		/// </summary>
		private List<WorkflowActivity> myActivities = new List<WorkflowActivity>();
		
		/// <summary>
		/// Atividades contidas no ramo.
		/// </summary>
		[XmlArray("activities"), XmlArrayItem("activity")]
		public List<WorkflowActivity> Activities
		{
			get { return myActivities; }
			set { myActivities = value; }
		}
		
		/// <summary>
		/// Lista de sub-ramos.
		/// </summary>
		private List<WorkflowSequenceBranch> mySubBranches = new List<WorkflowSequenceBranch>();
		
		/// <summary>
		/// Lista de sub-ramos.
		/// </summary>
		[XmlArray("subBranches"), XmlArrayItem("subBranch")]
		public List<WorkflowSequenceBranch> SubBranches
		{
			get { return mySubBranches; }
			set { mySubBranches = value; }
		}
		
		/// <summary>
		/// Lista de referências de sub-ramos.
		/// </summary>
		private List<string> mySubBranchReferences = new List<string>();
		
		/// <summary>
		/// Lista de referências de sub-ramos.
		/// </summary>
		[XmlArray("subBranchReferences"), XmlArrayItem("subBranchReference")]
		public List<string> SubBranchReferences
		{
			get { return mySubBranchReferences; }
			set { mySubBranchReferences = value; }
		}
		
		#endregion

		#region Construtores
		
		/// <summary>
		/// Inicia uma nova instância de WorkflowSequenceBranch.
		/// </summary>
		public WorkflowSequenceBranch() : base()
		{
			Name = "Branch_" + DateTime.Now.Ticks.ToString();
		}
		
		#endregion
		
		#region Métodos

		/// <summary>
		/// Retorna a lista de atividades do ramo, incluindo as atividades dos sub-ramos.
		/// </summary>
		public List<WorkflowActivity> GetActivities()
		{
			List<WorkflowActivity> zResult = new List<WorkflowActivity>();
			zResult = new List<WorkflowActivity>(Activities);
			foreach(WorkflowSequenceBranch zBranch in mySubBranches)
				zResult.AddRange(zBranch.GetActivities());
			return zResult;
		}
		
		/// <summary>
		/// Retorna a atividade que tem um determinado nome no ramo. Levando em conta os sub-ramos.
		/// </summary>
		public WorkflowActivity GetActivity(string aActivityName, bool aIsWholeWorkflow)
		{
			List<WorkflowActivity> zActivities = GetActivities();
			if(aIsWholeWorkflow)
			    zActivities = this.Workflow.SequenceBranch.GetActivities();
			foreach (WorkflowActivity zActivity in zActivities)
				if (zActivity.Name.ToUpper() == aActivityName.ToUpper())
					return zActivity;
			return null;
		}

		/// <summary>
		/// Retorna o índice da atividade do ramo, levando em conta os sub-ramos.
		/// </summary>
		public int GetActivityIndex(string aActivityName)
		{
			List<WorkflowActivity> zActivities = this.Workflow.SequenceBranch.GetActivities();
			WorkflowActivity zActivity = GetActivity(aActivityName, true);
			if (zActivity != null)
				return zActivities.IndexOf(zActivity);
			else
				return -1;
		}
		
		/// <summary>
		/// Adiciona um ramo a lista de sub-ramos.
		/// </summary>
		public WorkflowSequenceBranch AddSubBranch()
		{
			WorkflowSequenceBranch zResult = new WorkflowSequenceBranch();
			SubBranches.Add(zResult);
			return zResult;
		}
		
		/// <summary>
		/// Adiciona uma atividade de inicio ao ramo e retorna esta atividade.
		/// </summary>
		public WorkflowActivity AddBeginActivity()
		{
			WorkflowActivity zResult = new WorkflowActivity()
			{
				Workflow = Workflow,
				ActivityKind = WorkflowActivity.WorkflowActivityKind.Begin
			};
			myActivities.Add(zResult);
			return zResult;
		}
		
		/// <summary>
		/// Adiciona uma atividade ao ramo.
		/// </summary>
		public void AddActivity(WorkflowActivity aActivity)
		{
			if (aActivity == null)
				return;
			myActivities.Add(aActivity);
		}
		
		#endregion
	}
}
