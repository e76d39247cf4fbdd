/*
 * Holds a trigger's kind for XML serialization, defaulting to a time trigger, alongside nested
 * enums for how periodicity ends and which dependency condition applies.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace pbl_bizLibBpm_blb.classes.definition
{
	[Serializable]
	[XmlType("ActionTrigger", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "actionTrigger", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
	public class ActionTrigger
	{
		#region Private Member Variables

		ActionTriggerKind _kind = ActionTriggerKind.Time;

		#endregion

		#region Constructors

		public ActionTrigger()
		{
		}

		#endregion

		#region Local Types

		public enum ActionTriggerKind
		{
			Time,
			Relative,
			Business
		}

		public enum ActionPeriodicityEndKind
		{
			None,
			Date,
			OccurenceNumber
		}

		public enum DependencyConditionKind
		{
			None,
			Started,
			Processsed
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The value is serialized by member name, so the spelling of the ActionTriggerKind members
		/// is part of the saved XML format.
		/// </summary>
		[XmlElement("kind")]
		public ActionTriggerKind Kind
		{
			get { return _kind; }
			set { _kind = value; }
		}

		#endregion
	}
}
