using System;
using System.Xml;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.data;
using raldelio.business.tasks;
using raldelio.data.global;

namespace pbl_bizLibBpm_blb.classes.workflows.definition
{
	/// <summary>
	/// Elemento de um processo de negócio.
	/// </summary>
	[Serializable()]
	public abstract class WorkflowElement
	{
		/// <summary>
		/// Tipos de elemento de processo de negócio.
		/// </summary>
		[Serializable (), XmlTypeAttribute("WorkflowElementKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
		public enum WorkflowElementKind
		{
			None = 0,
			Workflow,
			WorkflowInput,
			WorkflowOutput,
			Activity,
			ActivityInput,
			Input = ActivityInput,
			ActivityOutput,
			Output = ActivityOutput,
			SequenceLink,
			State,
			Variable
		}

		/// <summary>
		/// Processo de negócio que contém este elemento.
		/// </summary>
		private Workflow myWorkflow;
		/// <summary>
		/// Nome do elemento.
		/// </summary>
		private string myName;
		/// <summary>
		/// Título do elemento.
		/// </summary>
		private GlobalObjectAttribute myTitle;
		/// <summary>
		/// Descrição do elemento.
		/// </summary>
		private GlobalObjectAttribute myDescription;
		/// <summary>
		/// Tipo do elemento.
		/// </summary>
		private WorkflowElementKind myKind;

		/// <summary>
		/// Inicia uma nova instância de WorkflowElement.
		/// </summary>
		public WorkflowElement()
		{
		}
		
		/// <summary>
		/// Nome do elemento.
		/// </summary>
		[XmlAttribute("name")]
		public string Name
		{
			get { return myName; }
			set { myName = value; }
		}
		
		/// <summary>
		/// Tipo do elemento.
		/// </summary>
		[XmlAttribute("kind")]
		public WorkflowElementKind Kind
		{
			get { return myKind; }
			set { myKind = value; }
		}

		/// <summary>
		/// Título do elemento.
		/// </summary>
		[XmlElement("title")]
		public GlobalObjectAttribute Title
		{
			get { return myTitle; }
			set { myTitle = value; }
		}

		/// <summary>
		/// Descrição do elemento.
		/// </summary>
		[XmlElement("description")]
		public GlobalObjectAttribute Description
		{
			get { return myDescription; }
			set { myDescription = value; }
		}

		/// <summary>
		/// Processo de negócio que contém este elemento.
		/// </summary>
		[XmlIgnore()]
		public Workflow Workflow
		{
			get { return myWorkflow; }
			set { myWorkflow = value; }
		}
	}
}
