/*
 * Holds the kind of event that starts an action, serialized as the kind element. Time is used
 * unless another kind is assigned.
 */
using System;
using raldelio.business.entities;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.system.script;
using cor_runtime_syrenix.application.actions;
using pbl_bizLibBpm_blb.classes.workflows.definition;
using cor_runtime_syrenix.sessions;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace pbl_bizLibBpm_blb.classes.actions
{
  [Serializable()]
  [XmlRoot(ElementName = "bpmActionTrigger", Namespace = "http://www.w3.org/2001/galdevio.xsd", IsNullable = false)]
  [XmlType("BpmActionTrigger", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
  public class BpmActionTrigger
  {
    /// <summary>
    /// Action trigger kind enumeration
    /// </summary>
    public enum ActionTriggerKind
    {
      Time,
      Relative,
      Business
    }

    /// <summary>
    /// DependencyConditionKind and ActionPeriodicityEndKind both list None first, so a
    /// default-initialized value of either is None.
    /// </summary>
    public enum DependencyConditionKind
    {
      None,
      Started,
      Processsed
    }

    public enum ActionPeriodicityEndKind
    {
      None,
      Date,
      OccurenceNumber
    }

    private ActionTriggerKind myKind = ActionTriggerKind.Time;
    /// <summary>
    /// Property holding the action trigger kind
    /// </summary>
    [XmlElement("kind")]
    public ActionTriggerKind Kind { get { return myKind; } set { myKind = value; } }

    /// <summary>
    /// Public parameterless constructor, which XmlSerializer needs to rebuild the object.
    /// </summary>
    public BpmActionTrigger()
    {
    }
  }
}
