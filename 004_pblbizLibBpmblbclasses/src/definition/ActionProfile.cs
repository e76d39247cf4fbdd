/*
 * Describes, as XML-serializable data, an action that runs either a business task or a workflow at
 * a given priority. The kind records which of the two applies. Every constructor chains to the
 * parameterless one, so the base setup always runs before a task, workflow or kind is stored.
 * Clone copies the instance through the public properties, and the input check hands off to the
 * held business task.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;

using cor_runtime_syrenix.application.actions;

using raldelio.data.objects;
using raldelio.data.@global;
using raldelio.system.tasks;
using raldelio.business.tasks;
using pbl_bizLibBpm_blb.classes.workflows.definition;

namespace pbl_bizLibBpm_blb.classes.definition
{
	[Serializable]
	[XmlType("ActionProfile", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "actionProfile", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
	public class ActionProfile : BaseObject
	{
		#region Private Member Variables

		BusinessTask _businessTask = null;
		Workflow _workflow = null;
		ActionPriority _priority = ActionPriority.Normal;
		EcmActionProfileKind _kind = EcmActionProfileKind.BusinessTask;

		#endregion

		#region Constructors

		/// <summary>
		/// The profile is created as a business action profile entity.
		/// </summary>
		public ActionProfile() : base("ActionProfile_", raldelio.business.entities.BasicBusinessEntity.BusinessActionProfile)
		{
		}

		public ActionProfile(BusinessTask aBusinessTask)
			: this()
		{
			_businessTask = aBusinessTask;

			// Kind is set together with the task so the serialized kind matches the filled-in
			// element; the workflow stays null.
			_kind = EcmActionProfileKind.BusinessTask;
		}

		public ActionProfile(Workflow aWorkflow)
			: this()
		{
			_workflow = aWorkflow;

			_kind = EcmActionProfileKind.Workflow;
		}

		public ActionProfile(EcmActionProfileKind aActionProfileKind)
			: this()
		{
			// Neither a task nor a workflow is set here; the caller assigns the matching one
			// through the properties.
			_kind = aActionProfileKind;
		}

		#endregion

		#region Local Types

		public enum EcmActionProfileKind
		{
			BusinessTask = 0,
			Workflow = 1
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// XmlSerializer writes enum values by member name, so renaming a member stops previously
		/// saved XML from being read.
		/// </summary>
		[XmlElement("kind")]
		public EcmActionProfileKind Kind
		{
			get { return _kind; }
			set { _kind = value; }
		}

		[XmlElement("businessTask")]
		public BusinessTask BusinessTask
		{
			get { return _businessTask; }
			set { _businessTask = value; }
		}

		[XmlElement("workflow")]
		public Workflow Workflow
		{
			get { return _workflow; }
			set { _workflow = value; }
		}

		[XmlElement("priority")]
		public ActionPriority Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// This method clones the current instance.
		/// </summary>
		public ActionProfile Clone()
		{
			// Description and title are wrapped in new GlobalObjectAttribute instances, and the
			// task goes through its own Clone rather than being shared by reference.
			return new ActionProfile()
			{
				Description = new GlobalObjectAttribute(this.Description),
				Title = new GlobalObjectAttribute(this.Title),
				BusinessTask = (this.BusinessTask == null ? null : this.BusinessTask.Clone()),
				Workflow = null,
				Priority = this.Priority,
				Kind = this.Kind
			};
		}

		#region HasCompatibleInputs

		/// <summary>
		/// This method determines if the business task has compatible inputs
		/// with the provided object attributes.
		/// </summary>
		public bool HasCompatibleInputs(List<ObjectAttribute> someObjectAttributes)
		{
			// A profile that holds only a workflow, or a null list, always yields false; an empty
			// list is still passed on to the task.
			if (someObjectAttributes == null || this._businessTask == null)
				return false;

			return this._businessTask.HasCompatibleInputs(someObjectAttributes);
		}

		#endregion

		#endregion
	}
}
