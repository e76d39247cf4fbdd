/*
 * Models a tree of schema nodes that is written to XML: MetaObject leaves, MetaObjectGroup
 * containers and a MetaSchema root. Each live collection (Actions, SubMetaObjects) is an
 * ObservableCollection mirrored into a plain list (_ActionIds, _SubMetaObjects), and the mirror is
 * what XmlSerializer writes; change handlers rebuild the mirror on each change. After
 * deserialization only the mirrors are filled, so BuildTree must be called on the root to set the
 * Group back-links, refill SubMetaObjects and, given a data context, resolve business entities and
 * actions by id. Clone and Protect walk the same tree recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using raldelio.data.global;
using cor_bizLibDatabase_blb.classes;
using pbl_bizLibEcm_blb.context;
using pbl_bizLibEcm_blb.classes.actions;
using pbl_bizLibBpm_blb;
using raldelio.data.objects;
using raldelio.business.entities;

namespace pbl_bizLibEcm_blb.classes.schema
{
	/// <summary>
	/// XmlInclude lets the serializer write and read MetaObjectGroup instances wherever a
	/// MetaObject is declared, such as the items of _SubMetaObjects.
	/// </summary>
	[Serializable]
	[XmlRootAttribute("metaObject", Namespace = "http://www.w3.org/2001/galdevio.xsd", IsNullable = false)]
	[XmlTypeAttribute("MetaObject", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
	[XmlInclude(typeof(MetaObjectGroup))]
	public class MetaObject : BaseObject
	{
		#region enums

		/// <summary>
		/// Kind is XmlIgnore, so it is not read back from XML; each class's constructor sets it
		/// instead.
		/// </summary>
		public enum MetaObjectKind
		{
			Object,
			Group,
			Schema
		}

		#endregion
		#region constructors

		public MetaObject()
			: this("MetaObject_")
		{
		}

		public MetaObject(string aNamePreffix)
			: base(aNamePreffix, BasicBusinessEntity.MetaObject)
		{
			_Kind = MetaObjectKind.Object;

			// Hooking here keeps _ActionIds in step with adds and removes on the initial
			// collection; the Actions setter hooks any replacement collection.
			Actions.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnActionsChanged);
		}

		#endregion

		#region properites

		private MetaObjectKind _Kind = MetaObjectKind.Object;
		[XmlIgnore]
		public MetaObjectKind Kind
		{
			get
			{
				return _Kind;
			}

			set
			{
				_Kind = value;
				RaizePropertyChanged("Kind");
			}
		}

		private string _businessEntityId;
		[XmlElement("businessEntityId")]
		public string BusinessEntityId
		{
			get
			{
				return _businessEntityId;
			}

			set
			{
				_businessEntityId = value;
			}
		}

		private int _MinOccurences = 0;
		[XmlElement("minOccurences")]
		public int MinOccurences
		{
			get
			{
				return _MinOccurences;
			}

			set
			{
				// Negative input is clamped, so setting -3 stores 0.
				_MinOccurences = (value < 0) ? 0 : value;
				RaizePropertyChanged("MinOccurences");
			}
		}

		/// <summary>
		/// MaxOccurences has no clamping and defaults to -1.
		/// </summary>
		private int _MaxOccurences = -1;
		[XmlElement("maxOccurences")]
		public int MaxOccurences
		{
			get
			{
				return _MaxOccurences;
			}

			set
			{
				_MaxOccurences = value;
				RaizePropertyChanged("MaxOccurences");
			}
		}

		/// <summary>
		/// Group is not serialized; BuildTree restores this back-link after loading.
		/// </summary>
		private MetaObjectGroup _Group = null;
		[XmlIgnore]
		public MetaObjectGroup Group
		{
			get
			{
				return _Group;
			}

			set
			{
				_Group = value;
				RaizePropertyChanged("Group");
			}
		}

		private ObjectDetail _Detail = new ObjectDetail();
		[XmlElement("detail")]
		public ObjectDetail Detail
		{
			get
			{
				return _Detail;
			}

			set
			{
				_Detail = value;
				RaizePropertyChanged("Detail");
			}
		}
		
		private string _imageFileName = null;
		[XmlElement("imageFileName")]
		public string ImageFileName
		{
			get
			{
				return _imageFileName;
			}

			set
			{
				_imageFileName = value;
				RaizePropertyChanged("ImageFileName");
			}
		}

		private BusinessEntity _businessEntity = null;
		[XmlIgnore]
		public BusinessEntity BusinessEntity
		{
			get
			{
				return _businessEntity;
			}

			set
			{
				_businessEntity = value;
				// Assigning an entity also rewrites the serialized id (null for a null entity);
				// setting BusinessEntityId alone does not change the entity.
				BusinessEntityId= (BusinessEntity != null) ? BusinessEntity.Id : null;
				RaizePropertyChanged("BusinessEntity");
			}
		}

		/// <summary>
		/// Written to XML in place of Actions; BuildTree reads it after loading to look the actions
		/// up again.
		/// </summary>
		private List<string> _actionIds;
		[XmlArray("actionIds")]
		[XmlArrayItem("actionId")]
		public List<string> _ActionIds
		{
			get
			{
				return _actionIds;
			}

			set
			{
				_actionIds = value;
			}
		}

		private ObservableCollection<EcmAction> _Actions = new ObservableCollection<EcmAction>();
		[XmlIgnore]
		public ObservableCollection<EcmAction> Actions
		{
			get
			{
				return _Actions;
			}

			set
			{
				// Skipping the same instance avoids attaching the change handler to it a second
				// time.
				if (_Actions == value)
					return;
				_Actions = value;
				_Actions.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnActionsChanged);
				UpdateActionIds();
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// The copy keeps only name, title, description and occurrence limits; the business entity,
		/// actions, detail and image are not copied. With no parent given, the copy joins this
		/// object's own group, so one of the two must be non-null.
		/// </summary>
		public virtual MetaObject Clone(MetaObjectGroup aParentMetaObjectGroup = null)
		{
			if (aParentMetaObjectGroup == null)
				aParentMetaObjectGroup = Group;
			MetaObject l_metaObject = new MetaObject()
			{
				Name = this.Name,
				Description = new GlobalObjectAttribute(this.Description),
				Title = new GlobalObjectAttribute(this.Title),
				Group = aParentMetaObjectGroup,
				MaxOccurences = this.MaxOccurences,
				MinOccurences = this.MinOccurences
			};
			aParentMetaObjectGroup.SubMetaObjects.Add(l_metaObject);
			return l_metaObject;
		}

		/// <summary>
		/// Walks the Group links upward from the direct parent, so it is true for the parent or any
		/// ancestor and false for the object itself or a null argument.
		/// </summary>
		public bool IsDescendantOf(MetaObjectGroup aParentMetaObjectGroup)
		{
			for (MetaObjectGroup l_currentParent = Group; l_currentParent != null; l_currentParent = l_currentParent.Group)
			{
				if (l_currentParent == aParentMetaObjectGroup)
					return true;
			}
			return false;
		}

		private void UpdateActionIds()
		{
			// A null action becomes an empty id, so the list keeps one entry per action in the
			// same order.
			_ActionIds = (Actions != null)
				? Actions.Select(l_action => (l_action != null) ? l_action.Id : "").ToList()
				: new List<string>();
			RaizePropertyChanged("Actions");
		}

		private void OnActionsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateActionIds();
		}
		/// <summary>
		/// For a group, recursion calls Protect with its default of true on every child, so the
		/// whole subtree is protected; a plain object or a non-recursive call stops after the base
		/// step.
		/// </summary>
		public override void Protect(bool aIsRecursive = true)
		{
			base.Protect(aIsRecursive);
			MetaObjectGroup l_curMetaObjectGroup = this as MetaObjectGroup;
			if ((aIsRecursive == false) || (l_curMetaObjectGroup == null))
				return;
			foreach (MetaObject l_subMetaObject in (this as MetaObjectGroup).SubMetaObjects)
				l_subMetaObject.Protect();
		}
		#endregion	

	}

	[Serializable]
	[XmlRootAttribute("metaObjectGroup", Namespace = "http://www.w3.org/2001/galdevio.xsd", IsNullable = false)]
	[XmlTypeAttribute("MetaObjectGroup", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
	public class MetaObjectGroup : MetaObject
	{
		#region constructors

		/// <summary>
		/// XmlSerializer uses this parameterless constructor when it reads a group.
		/// </summary>
		public MetaObjectGroup()
			: base("MetaObjectGroup_")
		{
			Kind = MetaObjectKind.Group;
			SubMetaObjects = new ObservableCollection<MetaObject>();
			DoesAllowGenericSubGroups = true;
			DoesAllowGenericSubObjects = true;
		}

		/// <summary>
		/// MetaSchema comes through this constructor, which leaves the generic-sub flags at their
		/// field defaults.
		/// </summary>
		public MetaObjectGroup(string aNamePreffix)
			: base(aNamePreffix)
		{
			Kind = MetaObjectKind.Group;
			SubMetaObjects = new ObservableCollection<MetaObject>();
			MinOccurences = 0;
			MaxOccurences = -1;
			ImageFileName = null;
		}

		#endregion

		#region properites

		/// <summary>
		/// Serialized mirror of SubMetaObjects, rebuilt as a new list on every change to the
		/// collection.
		/// </summary>
		private List<MetaObject> _metaObjectList;
		[XmlArray("subMetaObjects")]
		[XmlArrayItem("subMetaObject")]
		public List<MetaObject> _SubMetaObjects
		{
			get
			{
				return _metaObjectList;
			}
			set
			{
				_metaObjectList = value;
			}
		}

		private ObservableCollection<MetaObject> _subMetaObjectCollection = null;

		[XmlIgnore]
		public ObservableCollection<MetaObject> SubMetaObjects
		{
			get
			{
				return _subMetaObjectCollection;
			}

			set
			{
				if (_subMetaObjectCollection == value)
					return;
				_subMetaObjectCollection = value;
				// This list is the copy written to XML; it follows every change of the collection.
				_metaObjectList = new List<MetaObject>(_subMetaObjectCollection);
				// The handler is attached to each new collection so later adds and removes refresh
				// the mirror.
				_subMetaObjectCollection.CollectionChanged += OnSubMetaObjectsChanged;
				RaizePropertyChanged("SubMetaObjects");
			}
		}

		private bool _AllowGenericSubGroups = true;
		[XmlElement("DoesAllowGenericSubGroups")]
		public bool DoesAllowGenericSubGroups 
		{
			get 
			{
				return _AllowGenericSubGroups;
			}
			set
			{
				_AllowGenericSubGroups = value;
			}
		}

		private bool _AllowGenericSubObjects = true;
		[XmlElement("DoesAllowGenericSubObjects")]
		public bool DoesAllowGenericSubObjects
		{
			get
			{
				return _AllowGenericSubObjects;
			}
			set
			{
				_AllowGenericSubObjects = value;
			}
		}
		#endregion

		#region methods

		public void AddSubMetaObject(MetaObject aMetaObject)
		{
			if (aMetaObject == null)
				return;
			if (SubMetaObjects != null)
				SubMetaObjects.Add(aMetaObject);
			// The sort key puts groups before objects, then orders by name: group "Zeta" gives
			// "A_Zeta", which sorts before object "Alpha" as "B_Alpha". Assigning through the
			// setter rehooks the handler and refreshes the mirror.
			SubMetaObjects = new ObservableCollection<MetaObject>(SubMetaObjects.OrderBy(p => ((p is MetaObjectGroup) ? "A_" : "B_") + p.Name));
		}

		public void BuildTree(DataContext_ecm_standard aDataContext = null)
		{
			// The field is set directly rather than through the setter, so the deserialized
			// _SubMetaObjects list is kept while children are re-added. Each Add below makes the
			// handler assign a new list rather than change the old one, so the foreach over the
			// original list is not disturbed.
			_subMetaObjectCollection = new ObservableCollection<MetaObject>();
			_subMetaObjectCollection.CollectionChanged += OnSubMetaObjectsChanged;
			if (aDataContext != null)
				BusinessEntity = aDataContext.GetBusinessEntityWithId(BusinessEntityId);
			if (_SubMetaObjects == null)
				return;
			foreach (MetaObject l_curMetaObject in _SubMetaObjects)
			{
				l_curMetaObject.Group = this;
				SubMetaObjects.Add(l_curMetaObject);
				// A child group resolves its own entity at the start of its BuildTree, so the
				// entity and action lookup below is only for plain objects.
				if (l_curMetaObject is MetaObjectGroup)
				{
					(l_curMetaObject as MetaObjectGroup).BuildTree(aDataContext);
					continue;
				}
				// Without a data context, only the structure and back-links are rebuilt.
				if (aDataContext == null)
					continue;
				l_curMetaObject.BusinessEntity = aDataContext.GetBusinessEntityWithId(l_curMetaObject.BusinessEntityId);

				if (l_curMetaObject._ActionIds == null)
					continue;
				foreach (string l_actionId in l_curMetaObject._ActionIds)
				{
					EcmAction l_action = aDataContext.GetEcmActionWithId(l_actionId);
					// Ids with no matching action are skipped, and Contains stops duplicates when
					// an id repeats or BuildTree runs again.
					if ((l_action != null) && (!l_curMetaObject.Actions.Contains(l_action)))
						l_curMetaObject.Actions.Add(l_action);
				}
			}
		}

		/// <summary>
		/// Copies the collection into a fresh list, which keeps the XML mirror equal to the live
		/// children.
		/// </summary>
		private void OnSubMetaObjectsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			_metaObjectList = new List<MetaObject>(_subMetaObjectCollection);
		}

		/// <summary>
		/// This method hides MetaObject.Clone rather than overriding it, so a call through a
		/// MetaObject reference runs the base version and copies no children. The cast below
		/// reaches this version for child groups. The generic-sub flags are not copied and take
		/// their constructor value, true.
		/// </summary>
		public MetaObjectGroup Clone(MetaObjectGroup aParentMetaObjectGroup = null)
		{
			if (aParentMetaObjectGroup == null)
				aParentMetaObjectGroup = Group;
			MetaObjectGroup l_thisMetaObjectGroupClone = new MetaObjectGroup()
			{
				Name = this.Name,
				Title = new GlobalObjectAttribute(this.Title),
				Description = new GlobalObjectAttribute(this.Description),
				Group = aParentMetaObjectGroup,
				MaxOccurences = this.MaxOccurences,
				MinOccurences = this.MinOccurences
			};
			// The clone joins its parent before its children are cloned, and each child's Clone
			// adds itself to the clone.
			aParentMetaObjectGroup.SubMetaObjects.Add(l_thisMetaObjectGroupClone);
			foreach (MetaObject l_curMetaObject in SubMetaObjects)
			{
				if (l_curMetaObject is MetaObjectGroup)
					(l_curMetaObject as MetaObjectGroup).Clone(l_thisMetaObjectGroupClone);
				else
					l_curMetaObject.Clone(l_thisMetaObjectGroupClone);
			}
			return l_thisMetaObjectGroupClone;
		}

		#endregion

	}

	[Serializable]
	[XmlRootAttribute("metaSchema", Namespace = "http://www.w3.org/2001/galdevio.xsd", IsNullable = false)]
	[XmlTypeAttribute("MetaSchema", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
	public class MetaSchema :
		MetaObjectGroup
	{

		#region constructors

		/// <summary>
		/// The root of a tree, marked with Kind Schema and given a default title.
		/// </summary>
		public MetaSchema()
			: base("MetaSchema_")
		{
			Kind = MetaObjectKind.Schema;
			Title.SetValue("My schema");
		}

		#endregion
	}
}
