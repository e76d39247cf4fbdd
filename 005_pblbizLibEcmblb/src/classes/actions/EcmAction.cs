/*
 * Holds one action made of a profile, an optional trigger and a list of actors, and serializes
 * them to XML under the element names set on its properties. Every constructor first runs the
 * parameterless one, which builds the base object with the "Action_" prefix and its entity kind,
 * and then fills in the parts. A null actor list or profile is replaced by an empty default, while
 * a null trigger stays null. Whether the action accepts a set of attributes is left to its
 * profile.
 */
using System;
using raldelio.data.objects;
using pbl_bizLibBpm_blb.classes.definition;
using pbl_bizLibBpm_blb.classes.actions;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.classes.actions
{
    [Serializable]
    public class EcmAction : BaseObject
    {
        #region Members

        private ActionTrigger mActionTrigger = null;
        private List<ActionActor> mActors = new List<ActionActor>();
        private ActionProfile mActionProfile = new ActionProfile();

        #endregion

        #region Constructor

        public EcmAction() :
            base("Action_", raldelio.business.entities.BasicBusinessEntity.EcmAction)
        { }

        /// <summary>
        /// Its parameters are optional, so a call may pass any subset of the three parts, but a
        /// call with no arguments binds to the parameterless constructor instead.
        /// </summary>
        public EcmAction(ActionProfile aActionProfile = null, ActionTrigger aActionTrigger = null, List<ActionActor> someActors = null) :
            this()
        {
            mActionTrigger = aActionTrigger;
            mActors = someActors != null ? someActors : new List<ActionActor>();
            mActionProfile = aActionProfile != null ? aActionProfile : new ActionProfile();
        }
        /// <summary>
        /// Builds the profile from the given kind and passes it to the constructor above, so the
        /// trigger and actors get the same defaults there.
        /// </summary>
        public EcmAction(ActionProfile.EcmActionProfileKind aActionProfileKind, ActionTrigger aActionTrigger = null, List<ActionActor> someActors = null) :
            this(new ActionProfile(aActionProfileKind), aActionTrigger, someActors)
        { }

        #endregion

        #region Accessors

        [XmlElement("actionTrigger")]
        public ActionTrigger ActionTrigger
        {
            get { return mActionTrigger; }
            set { mActionTrigger = value; }
        }

        [XmlArrayItem("Actor")]
        [XmlArray("Actors")]
        public List<ActionActor> Actors
        {
            get { return mActors; }
            set { mActors = value; }
        }

        [XmlElement("profile")]
        public ActionProfile ActionProfile
        {
            get { return mActionProfile; }
            set { mActionProfile = value; }
        }

        /// <summary>
        /// Returns false for a null attribute list, or when the profile was set to null through the
        /// setter; otherwise the profile's own check gives the answer.
        /// </summary>
        public bool HasCompatibleInputs(List<ObjectAttribute> someObjectAttributes)
        {
            if (someObjectAttributes == null || mActionProfile == null)
                return false;
            else
                return mActionProfile.HasCompatibleInputs(someObjectAttributes);
        }

        #endregion
    }
}
