/*
 * Pairs a user contact with an actor role for one participant of an action, serialized under the
 * bpmActionActor element with the BpmActionActor type name.
 */
using System;
using raldelio.business.entities;
using cor_runtime_syrenix.application.actions;
using cor_runtime_syrenix.business.users;
using System.Xml.Serialization;
using System.Xml.Schema;
using raldelio.data.global;
using raldelio.data.context;
using raldelio.data.objects;

namespace pbl_bizLibBpm_blb.classes.actions
{
  [Serializable]
  [XmlRoot(ElementName = "bpmActionActor", Namespace = "http://www.w3.org/2001/galdevio.xsd", IsNullable = false)]
  [XmlType("BpmActionActor", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
  public class ActionActor : BaseObject
  {
    /// <summary>
    /// Both the contact and the role start null and are set only through the properties.
    /// </summary>
    private UserContact myUserContact = null;
    [XmlElement("userContact")]
    public UserContact UserContact { get { return myUserContact; } set { myUserContact = value; } }

    private BpmActionActorRole myRole = null;
    [XmlElement("role")]
    public BpmActionActorRole Role { get { return myRole; } set { myRole = value; } }

    public ActionActor()
    {
    }

  }
}
