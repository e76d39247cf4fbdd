/*
 * Defines what an action runs: either a business task or a workflow, selected by Kind, together
 * with a priority. The constructor that takes a task or a workflow stores that reference and sets
 * the matching kind, while the kind-only constructor leaves both references null. Clone copies
 * everything except the workflow. Input compatibility is decided only by the business task,
 * whatever Kind says.
 */
using System;
using System.Collections.Generic;
using raldelio.business.entities;
using raldelio.data.context;
using raldelio.data.objects;
using raldelio.system.log;
using raldelio.system.script;
using raldelio.system.tracking;
using cor_runtime_syrenix.application.actions;
using pbl_bizLibBpm_blb.classes.casts;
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
  [XmlRoot(ElementName = "bpmActionProfile", Namespace = "http://www.w3.org/2001/galdevio.xsd", IsNullable = false)]
  [XmlType("BpmActionProfile", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
  public class BpmActionProfile : BaseObject
  {
    #region Public types

    /// <summary>
    /// Action profile kind enumeration
    /// </summary>
    public enum ProfileKind
    {
      BusinessTask,
      Workflow
    }

    #endregion

    #region Private members

    /// <summary>
    /// Kind is not checked against these references, so both, one or neither may be set, as the
    /// kind-only constructor shows.
    /// </summary>
    BusinessTask myBusinessTask = null;
    Workflow myWorkflow = null;
    /// <summary>
    /// Defaults are Low priority and BusinessTask kind.
    /// </summary>
    ActionPriority myPriority = ActionPriority.Low;
    ProfileKind myKind = ProfileKind.BusinessTask;

    #endregion

    #region Prublic members

    [XmlElement("kind")]
    public ProfileKind Kind { get { return myKind; } set { myKind = value; } }

    [XmlElement("businessTask")]
    public BusinessTask BusinessTask { get { return myBusinessTask; } set { myBusinessTask = value; } }

    [XmlElement("workflow")]
    public Workflow Workflow { get { return myWorkflow; } set { myWorkflow = value; } }

    [XmlElement("priority")]
    public ActionPriority Priority { get { return myPriority; } set { myPriority = value; } }

    #endregion

    public BpmActionProfile()
      : base("ActionProfile_", BasicBusinessEntity.BusinessActionProfile)
    {
    }

    public BpmActionProfile(BusinessTask aBusinessTask)
      : this()
    {
      myBusinessTask = aBusinessTask;
      myKind = ProfileKind.BusinessTask;
    }

    public BpmActionProfile(Workflow aWorkflow)
      : this()
    {
      myWorkflow = aWorkflow;
      myKind = ProfileKind.Workflow;
    }

    public BpmActionProfile(ProfileKind aActionProfileKind)
      : this()
    {
      myKind = aActionProfileKind;
    }

    /// <summary>
    /// Title and Description go through GlobalObjectAttribute's copy constructor, and the business
    /// task through its own Clone. The workflow is dropped, so cloning a Workflow-kind profile
    /// gives Kind Workflow with a null Workflow.
    /// </summary>
    public BpmActionProfile Clone()
    {
      BpmActionProfile lResult = new BpmActionProfile();

      lResult.Title = new GlobalObjectAttribute(this.Title);
      lResult.Description = new GlobalObjectAttribute(this.Description);
      lResult.BusinessTask = (this.BusinessTask != null) ? this.BusinessTask.Clone() : null;
      lResult.Workflow = null;
      lResult.Priority = this.Priority;
      lResult.Kind = this.Kind;

      return lResult;
    }

    public bool HasCompatibleInputs(List<ObjectAttribute> someObjectAttributes)
    {
      // Returns false for a null list or when no business task is set, even if Kind is Workflow.
      return (someObjectAttributes != null && myBusinessTask != null) ? myBusinessTask.HasCompatibleInputs(someObjectAttributes) : false;
    }
  }
}
