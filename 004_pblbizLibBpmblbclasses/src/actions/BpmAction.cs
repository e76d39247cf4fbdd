/*
 * Describes a business process action as an XML-serializable object made of a profile, a trigger
 * and a list of actors. The constructors guarantee a non-null profile and actor list, but leave
 * the trigger null unless one is passed in. Whether input attributes are compatible is decided by
 * handing the list to the profile, which in turn asks its business task.
 */
using System;
using System.Collections.Generic;
using raldelio.business.entities;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.system.script;
using cor_runtime_syrenix.application.actions;
using pbl_bizLibBpm_blb.classes.workflows.definition;
using cor_runtime_syrenix.sessions;
using System.Xml.Serialization;
using System.Xml.Schema;
using cor_runtime_syrenix.business.users;
using raldelio.business.tasks;
using raldelio.data.global;
using raldelio.business.cases;
using raldelio.data.patterns.common.query;

namespace pbl_bizLibBpm_blb.classes.actions
{
  [Serializable()]
  [XmlRoot("bpmAction", Namespace = "http://www.w3.org/2001/galdevio.xsd", IsNullable = false)]
  [XmlType("BpmAction", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
  public class BpmAction : BaseObject
  {
    /// <summary>
    /// Null by default, and none of the constructors replace a missing trigger.
    /// </summary>
    private BpmActionTrigger myActionTrigger = null;
    [XmlElement("actionTrigger")]
    public BpmActionTrigger ActionTrigger { get { return myActionTrigger; } set { myActionTrigger = value; } }

    private List<BpmActionActor> myActors = new List<BpmActionActor>();
    [XmlArray("Actors"), XmlArrayItem("Actor")]
    public List<BpmActionActor> Actors { get { return myActors; } set { myActors = value; } }

    private BpmActionProfile myActionProfile = new BpmActionProfile();
    [XmlElement("profile")]
    public BpmActionProfile ActionProfile { get { return myActionProfile; } set { myActionProfile = value; } }

    public BpmAction()
      : base("Action_", BasicBusinessEntity.BusinessAction)
    {
    }

    /// <summary>
    /// Null optional arguments fall back to a fresh profile or an empty actor list, so Actors and
    /// ActionProfile start non-null. The public setters can still store null afterwards.
    /// </summary>
    public BpmAction(BpmActionProfile aActionProfile = null, BpmActionTrigger aActionTrigger = null, List<BpmActionActor> someActors = null)
      : this()
    {
      myActionTrigger = aActionTrigger;
      myActors = (someActors != null) ? someActors : new List<BpmActionActor>();
      myActionProfile = (aActionProfile != null) ? aActionProfile : new BpmActionProfile();
    }

    /// <summary>
    /// A profile built from a kind alone has neither a business task nor a workflow set.
    /// </summary>
    public BpmAction(BpmActionProfile.ProfileKind aActionProfileKind, BpmActionTrigger aActionTrigger = null, List<BpmActionActor> someActors = null)
      : this(new BpmActionProfile(aActionProfileKind), aActionTrigger, someActors)
    {
    }

    public bool HasCompatibleInputs(List<ObjectAttribute> someObjectAttributes)
    {
      // Returns false when either the list or the profile is null. For example, a Workflow-kind
      // profile with no business task also yields false, because the profile only consults its
      // business task.
      return (someObjectAttributes != null && myActionProfile != null) ? myActionProfile.HasCompatibleInputs(someObjectAttributes) : false;
    }
  }
}
