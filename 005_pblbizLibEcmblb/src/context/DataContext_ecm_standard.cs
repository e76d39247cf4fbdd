using pbl_bizLibEcm_blb.classes.documents;
using pbl_bizLibEcm_blb.classes.schema;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using pbl_bizLibEcm_blb.classes.actions;
using pbl_bizLibEcm_blb.informationKinds.templates;
using raldelio.data.templates;
using raldelio.data.objects;
using raldelio.business.entities;

namespace pbl_bizLibEcm_blb.context
{
	[XmlRoot(ElementName = "dataContext_ecm", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
	[XmlType("DataContext_ecm", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlInclude(typeof(OperationRule_DataMapping_TextTable))]
	[XmlInclude(typeof(OperationRule_Comparison_TextTable))]
	[XmlInclude(typeof(OperationRule_OrganizationRule))]
	[XmlInclude(typeof(DocumentTemplate_TextTable))]
	[XmlInclude(typeof(DocumentTemplate_TextTree))]
	[XmlInclude(typeof(EcmAction))]
	public partial class DataContext_ecm_standard : raldelio.business.context.BusinessDataContext
	{
		#region Attributes

		/// <summary>
		/// EcmActions.
		/// </summary>
		ObservableCollection<EcmAction> _ecmActions;

		/// <summary>
		/// EcmActions for serialization.
		/// </summary>
		List<EcmAction> _ecmActionList;

		/// <summary>
		/// OrganizationRules.
		/// </summary>
		ObservableCollection<OperationRule_OrganizationRule> _organizationRules;

		/// <summary>
		/// OrganizationRules for serialization.
		/// </summary>
		List<OperationRule_OrganizationRule> _organizationRuleList;

		/// <summary>
		/// DataTemplates.
		/// </summary>
		ObservableCollection<BaseDataTemplate> _dataTemplates;

		/// <summary>
		/// DataTemplates for serialization.
		/// </summary>
		List<BaseDataTemplate> _dataTemplateList;

		/// <summary>
		/// BusinessEntities.
		/// </summary>
		ObservableCollection<BusinessEntity> _businessEntities;

		/// <summary>
		/// BusinessEntities for serialization.
		/// </summary>
		List<BusinessEntity> _businessEntityList;

		/// <summary>
		/// Holds the master data attributes that HasMasterDataElementWithId and
		/// GetMasterDataElementWithId search.
		/// </summary>
		ObjectDetail _masterDataDetail = new ObjectDetail();

		/// <summary>
		/// MetaSchema.
		/// </summary>
		pbl_bizLibEcm_blb.classes.schema.MetaSchema _metaSchema = new MetaSchema();

		/// <summary>
		/// DocumentLibrary.
		/// </summary>
		pbl_bizLibEcm_blb.classes.documents.DocumentLibrary _documentLibrary = new DocumentLibrary();

		#endregion Attributes

		#region Constructors
		/// <summary>
		/// Creates a new <see cref="DataContext_ecm_standard"/>
		/// </summary>
		/// <param name="aDataContext">The system data context</param>
		public DataContext_ecm_standard(raldelio.data.context.DataContext aDataContext = null) :
			base()
		{
			// A null argument gets a fresh system DataContext, so the handlers that register parts
			// always have a context to write to.
			this.DataContext = (aDataContext == null) ? (new raldelio.data.context.DataContext()) : aDataContext;

			// The constructor assigns every observable collection through its setter. Each
			// setter mirrors the collection into its serialization list, so _BusinessEntities,
			// _EcmActions, _DataTemplates and _organizationRuleList are non-null by the time
			// RefreshContext copies them back.
			this.DataTemplates = new ObservableCollection<BaseDataTemplate>();
			this.BusinessEntities = new ObservableCollection<BusinessEntity>();

			this.DocumentLibrary = new DocumentLibrary();
			this.MetaSchema = new MetaSchema();
			this.EcmActions = new ObservableCollection<EcmAction>();
			this.OrganizationRules = new ObservableCollection<OperationRule_OrganizationRule>();
			// RefreshContext must run last because it rebuilds each observable collection from the
			// serialization lists filled by the setters above.
			this.RefreshContext();
		}

		/// <summary>
		/// Creates a new <see cref="DataContext_ecm_standard"/>
		/// </summary>
		public DataContext_ecm_standard() :
			this(null)
		{
		}

		#endregion Constructors

		#region Manage Data Container

		#region Manage Information Data

		/// <summary>
		/// The master data container of the data context
		/// </summary>
		[XmlElement("masterDataDetail")]
		public ObjectDetail MasterDataDetail
		{
			get { return this._masterDataDetail; }
			set { this._masterDataDetail = value; }
		}

		#endregion Manage Information Data

		#region Manage Master Data

		/// <summary>
		/// Returns true if MasterDataDetail contains a ObjectAttribute element with the aId.
		/// </summary>
		/// <param name="aId">The element id.</param>
		/// <returns>True if MasterDataDetail contains a ObjectAttribute element with the aId or False.</returns>
		public bool HasMasterDataElementWithId(string aId)
		{
			#region default
			bool tFunctionResult = false;
			#endregion default

			#region Sanity Checks
			#endregion Sanity Checks

			#region Search for element
			// The match is exact and case-sensitive, so an id that GetMasterDataElementWithId
			// finds by case-insensitive match can still return false here. A null aId matches only
			// attributes whose Id is null.
			foreach (ObjectAttribute tMasterDataElement in this.MasterDataDetail.Attributes)
				if (tMasterDataElement.Id == aId)
				{
					tFunctionResult = true;

					break;
				}
			#endregion Search for element

			return (tFunctionResult);
		}

		/// <summary>
		/// Returns the ObjectAttribute.
		/// </summary>
		/// <param name="aId">The element id.</param>
		/// <returns>The ObjectAttribute or null.</returns>
		public ObjectAttribute GetMasterDataElementWithId(string aId)
		{
			#region default
			ObjectAttribute tFunctionResult = null;
			#endregion default

			#region Sanity Checks
			// A null id never matches; attributes with a null Id are skipped in the loop below.
			if (aId == null) return (null);
			#endregion Sanity Checks

			#region Search for element
			// The comparison ignores case and returns the first match in attribute order. With
			// "Abc" and "ABC" both present, only the earlier one is ever returned.
			foreach (ObjectAttribute tMasterDataElement in this.MasterDataDetail.Attributes)
				if ((!(tMasterDataElement.Id == null)) && (tMasterDataElement.Id.ToLower() == aId.ToLower()))
				{
					tFunctionResult = tMasterDataElement;

					break;
				}
			#endregion Search for element

			return (tFunctionResult);
		}
		#endregion Manage Master Data

		#region Manage EcmActions

		/// <summary>
		/// For serialization
		/// </summary>
		[XmlArray("ecmActions")]
		[XmlArrayItem("ecmAction")]
		public List<EcmAction> _EcmActions
		{
			// This list is what XmlSerializer reads and writes. After deserialization it holds the
			// loaded actions until RefreshContext wraps them into EcmActions.
			get { return this._ecmActionList; }
			set { this._ecmActionList = value; }
		}

		/// <summary>
		/// The EcmAction collection.
		/// </summary>
		[XmlIgnore]
		public ObservableCollection<EcmAction> EcmActions
		{
			get
			{
				return (this._ecmActions);
			}
			set
			{
				this._ecmActions = value;
				// Removing before adding keeps a single subscription when the same collection
				// instance is assigned again. Without it the handler would run twice per change.
				this._ecmActions.CollectionChanged -= EcmActions_CollectionChanged;
				this._ecmActions.CollectionChanged += EcmActions_CollectionChanged;

				// Calling the handler directly syncs the serialization list and the context
				// registrations with the new collection's current contents, even though no change
				// event has fired.
				EcmActions_CollectionChanged(null, null);
			}
		}

		/// <summary>
		/// Is called when property EcmActions has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EcmActions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// The serialization list is replaced by a fresh copy on every change, so later edits
			// to the observable collection reach the XML only through this handler.
			this._EcmActions = new List<EcmAction>(this._ecmActions);

			#region Update Context

			// The body runs exactly once, because of the unconditional break. All EcmAction
			// entries are removed before the current ones are added, so actions that were removed
			// from the collection also leave the context.
			while (true)
			{
				this.DataContext.RemovePersistentElements(BasicBusinessEntity.EcmAction.ToString());

				// break immediately !
				break;
			}

			// Every action is registered under its own Id at DomainContext level. An action with a
			// duplicate or null Id is passed to AddDynamicElement as it stands.
			foreach (EcmAction tEcmAction in this._ecmActions)
				this.DataContext.AddDynamicElement(tEcmAction.Id, BasicBusinessEntity.EcmAction.ToString(), tEcmAction, raldelio.data.information.InformationPersistenceLevel.DomainContext);
			#endregion Update Context
		}
		/// <summary>
		/// Returns true if the DataContext contains a EcmAction with the aId.
		/// </summary>
		/// <param name="aId">The EcmAction id.</param>
		/// <returns>True if the DataContext contains a EcmAction with the aId or False.</returns>
		public bool HasEcmActionWithId(string aId)
		{
			#region default
			bool tFunctionResult = false;
			#endregion default

			#region Sanity Checks
			#endregion Sanity Checks

			#region Search
			// This is an exact, case-sensitive comparison, unlike GetEcmActionWithId, which
			// ignores case.
			foreach (EcmAction tEcmAction in this._ecmActions)
				if (tEcmAction.Id == aId) return (true);
			#endregion Search

			return (tFunctionResult);
		}

		/// <summary>
		/// Returns the EcmAction.
		/// </summary>
		/// <param name="aId">The EcmAction id.</param>
		/// <returns>The EcmAction or null.</returns>
		public EcmAction GetEcmActionWithId(string aId)
		{
			#region default
			EcmAction tFunctionResult = null;
			#endregion default

			#region Sanity Checks
			if (aId == null) return (null);
			#endregion Sanity Checks

			#region Search
			// The first action whose Id matches while ignoring case is returned. Actions with a
			// null Id are skipped.
			foreach (EcmAction tEcmAction in this._ecmActions)
				if ((tEcmAction.Id != null) && (tEcmAction.Id.ToLower() == aId.ToLower()))
				{
					tFunctionResult = tEcmAction;

					break;
				}
			#endregion Search

			return (tFunctionResult);
		}

		#endregion Manage EcmActions

		#region Manage Organization Rules
		/// <summary>
		/// For serialization
		/// </summary>
		[XmlArray("organizationRules")]
		[XmlArrayItem("organizationRule")]
		public List<OperationRule_OrganizationRule> _OrganizationRules
		{
			get { return this._organizationRuleList; }
			set { this._organizationRuleList = value; }
		}

		/// <summary>
		/// The organization rules.
		/// </summary>
		[XmlIgnore]
		public ObservableCollection<OperationRule_OrganizationRule> OrganizationRules
		{
			get
			{
				return (this._organizationRules);
			}
			set
			{
				this._organizationRules = value;

				this._organizationRules.CollectionChanged -= OrganizationRules_CollectionChanged;
				this._organizationRules.CollectionChanged += OrganizationRules_CollectionChanged;

				OrganizationRules_CollectionChanged(null, null);
			}
		}

		/// <summary>
		/// Is called when property OrganizationRules has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OrganizationRules_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// This works the same way as EcmActions: the XML list is rebuilt as a copy on each
			// change.
			this._OrganizationRules = new List<OperationRule_OrganizationRule>(this._organizationRules);

			#region Update Context

			while (true)
			{
				// Old OrganizationRule entries are dropped first, so the context mirrors exactly
				// the current rules.
				this.DataContext.RemovePersistentElements(BasicBusinessEntity.OrganizationRule.ToString());

				// break immediately !
				break;
			}

			foreach (OperationRule_OrganizationRule tOperationRule_OrganizationRule in this._organizationRules)
				this.DataContext.AddDynamicElement(tOperationRule_OrganizationRule.Id, BasicBusinessEntity.OrganizationRule.ToString(), tOperationRule_OrganizationRule, raldelio.data.information.InformationPersistenceLevel.DomainContext);

			#endregion Update Context
		}

		/// <summary>
		/// Returns true if the Context contains a OrganizationRule with the aId.
		/// </summary>
		/// <param name="aId">The OrganizationRule id.</param>
		/// <returns>True if the Context contains a OrganizationRule with the aId or False.</returns>
		public bool HasOrganizationRuleWithId(string aId)
		{
			#region default
			bool tFunctionResult = false;
			#endregion default

			#region Sanity Checks
			#endregion Sanity Checks

			#region Search
			// This is an exact, case-sensitive comparison. GetOrganizationRuleWithId ignores case.
			foreach (OperationRule_OrganizationRule tOperationRule_OrganizationRule in this._organizationRules)
				if (tOperationRule_OrganizationRule.Id == aId) return (true);
			#endregion Search

			return (tFunctionResult);
		}

		/// <summary>
		/// Returns the OrganizationRule of the context with the aId.
		/// </summary>
		/// <param name="aId">The OrganizationRule id.</param>
		/// <returns>The OrganizationRule or null.</returns>
		public OperationRule_OrganizationRule GetOrganizationRuleWithId(string aId)
		{
			#region default
			OperationRule_OrganizationRule tFunctionResult = null;
			#endregion default

			#region Sanity Checks
			if (aId == null) return (null);
			#endregion Sanity Checks

			#region Search
			// This is a case-insensitive match, and the first matching rule wins.
			foreach (OperationRule_OrganizationRule tOperationRule_OrganizationRule in this._organizationRules)
				if ((tOperationRule_OrganizationRule.Id != null) && (tOperationRule_OrganizationRule.Id.ToLower() == aId.ToLower()))
				{
					tFunctionResult = tOperationRule_OrganizationRule;

					break;
				}
			#endregion Search

			return (tFunctionResult);
		}
		#endregion Manage Organization Rules
		#endregion Manage Data Container

		#region Manage ecmFramework

		#region Manage MetaSchema

		/// <summary>
		/// The MetaSchema.
		/// </summary>
		[XmlElement("metaSchema")]
		public MetaSchema MetaSchema
		{
			get
			{
				return (this._metaSchema);
			}
			set
			{
				this._metaSchema = value;

				// The handler is invoked directly because MetaSchema raises no change event here.
				// Replacing the schema re-registers it in the context.
				this.MetaSchema_OnChange(this._metaSchema, null);
			}
		}

		/// <summary>
		/// Is called when property MetaSchema has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MetaSchema_OnChange(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			#region Update Context

			while (true)
			{
				// The removal runs before the null check, so assigning a null schema still clears
				// the old MetaSchema registration.
				this.DataContext.RemovePersistentElements(BasicBusinessEntity.MetaSchema.ToString());

				// break immediately !
				break;
			}

			// With no schema, nothing is registered and the context holds no MetaSchema entry.
			if (this._metaSchema == null) return;

			this.DataContext.AddDynamicElement(this._metaSchema.Id, BasicBusinessEntity.MetaSchema.ToString(), this._metaSchema, raldelio.data.information.InformationPersistenceLevel.DomainContext);

			#endregion Update Context
		}

		/// <summary>
		/// Returns the meta object with the given Id.
		/// </summary>
		/// <param name="aId">The id of the searched meta object.</param>
		/// <param name="aParentMetaObject">The parent meta object.</param>
		/// <returns>The meta object with the given Id.</returns>
		public MetaObject GetMetaObjectWithId(string aId, MetaObject aParentMetaObject = null)
		{
			#region Sanity Checks
			if (aId == null) return (null);

			// With no start node given, the search begins at the schema root, which can itself
			// match.
			if (aParentMetaObject == null) aParentMetaObject = this.MetaSchema;

			#region Is aParentMetaObject the searched meta object
			// The search is depth-first and pre-order: a node is tested before its children, and
			// the first match in child order is returned.
			if (aParentMetaObject.Id != null)
				if (aParentMetaObject.Id.ToLower() == aId.ToLower())
					return (aParentMetaObject);
			#endregion Is aParentMetaObject the searched meta object

			// Only groups have children. A plain MetaObject that does not match ends this branch.
			if (!(aParentMetaObject is MetaObjectGroup)) return (null);
			#endregion Sanity Checks

			#region Search in sub meta objects
			foreach (MetaObject tMetaObject in ((MetaObjectGroup)aParentMetaObject).SubMetaObjects)
			{
				MetaObject tSearchedMetaObject = GetMetaObjectWithId(aId, tMetaObject);

				if (!(tSearchedMetaObject == null)) return (tSearchedMetaObject);
			}
			#endregion Search in sub meta objects

			return (null);
		}

		/// <summary>
		/// Deletes the given <see cref="MetaObject"/>.
		/// </summary>
		/// <param name="aMetaObject">The meta object which is to delete.</param>
		/// <returns>True if the meta object is deleted or false.</returns>
		public bool DeleteMetaObject(MetaObject aMetaObject)
		{
			#region Sanity Checks
			// The schema root can never be deleted. Null is rejected the same way.
			if (aMetaObject == null || aMetaObject is MetaSchema) return false;

			// An object without a parent group is not attached anywhere, so there is nothing to
			// remove it from.
			if (aMetaObject.Group == null) return false;
			#endregion Sanity Checks

			return aMetaObject.Group.SubMetaObjects.Remove(aMetaObject);
		}

		/// <summary>
		/// Deletes all <see cref="MetaObject"/> of the given list.
		/// </summary>
		/// <param name="someMetaObjects">The meta objects which are to delete.</param>
		public void DeleteMetaObjects(List<MetaObject> someMetaObjects)
		{
			#region Sanity Checks
			if (someMetaObjects == null) return;
			#endregion Sanity Checks

			// The results are ignored. Objects that cannot be deleted are skipped silently.
			foreach (MetaObject tMetaObject in someMetaObjects)
				this.DeleteMetaObject(tMetaObject);
		}

		/// <summary>
		/// Duplicates the given <see cref="MetaObject"/>
		/// </summary>
		/// <param name="aMetaObject">The meta object which is to duplicate.</param>
		/// <param name="aParentMetaObjectGroup">The parent meta object group of the duplicate.</param>
		/// <returns>The dublitcated meta object.</returns>
		public MetaObject DuplicateMetaObject(MetaObject aMetaObject, MetaObjectGroup aParentMetaObjectGroup = null)
		{
			// The schema root cannot be duplicated, and null yields null.
			if (aMetaObject == null || aMetaObject is MetaSchema) return null;

			MetaObject tCopiedMetaObject = null; 

			// The cast makes MetaObjectGroup's own Clone run for groups rather than the MetaObject
			// one.
			if(aMetaObject is MetaObjectGroup) tCopiedMetaObject = ((MetaObjectGroup)aMetaObject).Clone(aParentMetaObjectGroup);
			else tCopiedMetaObject = aMetaObject.Clone(aParentMetaObjectGroup);

			// The copy's name is prefixed, for example "Orders" becomes "Copy_Orders". Copying a
			// copy gives "Copy_Copy_Orders".
			tCopiedMetaObject.Name = "Copy_" + tCopiedMetaObject.Name;

			return tCopiedMetaObject;
		}

		/// <summary>
		/// Duplicates the given <see cref="MetaObject"/> into the parent meta object groups.
		/// </summary>
		/// <param name="aMetaObject">The meta object which is to duplicate.</param>
		/// <param name="someParentMetaObject">The parent meta object groups of the duplicate.</param>
		/// <returns>The dublitcated meta objects.</returns>
		public List<MetaObject> DuplicateMetaObject(MetaObject aMetaObject, List<MetaObjectGroup> someParentMetaObject)
		{
			List<MetaObject> tDuplicates = new List<MetaObject>();

			#region Sanity Checks
			if (aMetaObject == null) return tDuplicates;
			#endregion Sanity Checks


			// There is one duplicate per target group, in list order. Null entries from rejected
			// sources are kept in the result.
			foreach (MetaObjectGroup tMetaObjectGroup in someParentMetaObject)
			{
				#region Set duplicate parent meta object group
				tDuplicates.Add(DuplicateMetaObject(aMetaObject, tMetaObjectGroup));
				#endregion Set duplicate parent meta object group
			}

			return tDuplicates;
		}

		/// <summary>
		/// Duplicates all <see cref="MetaObject"/> of the given list.
		/// </summary>
		/// <param name="someMetaObjects">The meta objects which are to duplicate.</param>
		/// <param name="aParentMetaObjectGroup">The parent meta object group of the duplicates.</param>
		/// <returns>The dublitcated meta objects.</returns>
		public List<MetaObject> DuplicateMetaObjects(List<MetaObject> someMetaObjects, MetaObjectGroup aParentMetaObjectGroup = null)
		{
			List<MetaObject> tDuplicates = new List<MetaObject>();

			#region Sanity Checks
			if (someMetaObjects == null) return tDuplicates;
			#endregion Sanity Checks

			foreach (MetaObject tMetaObject in someMetaObjects)
			{
				#region Add duplicates to returnlist
				// Each entry is duplicated into the same parent group. A null or schema-root entry
				// adds null to the result, so the result has the same count as the input.
				tDuplicates.Add(this.DuplicateMetaObject(tMetaObject, aParentMetaObjectGroup));
				#endregion Add duplicates to returnlist
			}

			return tDuplicates;
		}
		/// <summary>
		/// Moves all <see cref="MetaObject"/> of the given list into the given <see cref="MetaObjectGroup"/>.
		/// </summary>
		/// <param name="someMetaObjects">The meta objects which are to move.</param>
		/// <param name="aParentMetaObjectGroup">The parent meta object group.</param>
		public void MoveMetaObjects(List<MetaObject> someMetaObjects, MetaObjectGroup aParentMetaObjectGroup)
		{
			#region Sanity Checks
			if (someMetaObjects == null) return;
			#endregion Sanity Checks

			foreach (MetaObject tMetaObject in someMetaObjects)
				this.MoveMetaObject(tMetaObject, aParentMetaObjectGroup);
		}

		/// <summary>
		/// Moves the given <see cref="MetaObject"/> into the given <see cref="MetaObjectGroup"/>,
		/// unless that group is the object itself or lies below it.
		/// </summary>
		/// <returns>True if the meta object was moved.</returns>
		public bool MoveMetaObject(MetaObject aMetaObject, MetaObjectGroup aParentMetaObjectGroup)
		{
			if (aMetaObject == null || aMetaObject.Group == null || aParentMetaObjectGroup == null) return false;
			if (aParentMetaObjectGroup == aMetaObject || aParentMetaObjectGroup.IsDescendantOf(aMetaObject as MetaObjectGroup)) return false;

			aMetaObject.Group.SubMetaObjects.Remove(aMetaObject);
			aMetaObject.Group = aParentMetaObjectGroup;
			aParentMetaObjectGroup.AddSubMetaObject(aMetaObject);
			return true;
		}

		/// <summary>
		/// Creates a new empty <see cref="MetaObjectGroup"/>.
		/// </summary>
		/// <param name="aParentMetaObjectGroup">The parent MetaObjectGroup.</param>
		public MetaObjectGroup CreateMetaObjectGroup(MetaObjectGroup aParentMetaObjectGroup)
		{
			if (aParentMetaObjectGroup == null) return null;

			// Group is set before the object is added, so the new group already knows its parent
			// when it joins the parent's children.
			MetaObjectGroup tMetaObjectGroup = new MetaObjectGroup
			{
				Group = aParentMetaObjectGroup
			};

			aParentMetaObjectGroup.AddSubMetaObject(tMetaObjectGroup);

			return tMetaObjectGroup;
		}

		/// <summary>
		/// Creates a new empty <see cref="MetaObject"/>.
		/// </summary>
		/// <param name="aParentMetaObjectGroup">The parent meta object.</param>
		public MetaObject CreateMetaObject(MetaObjectGroup aParentMetaObjectGroup)
		{
			if (aParentMetaObjectGroup == null) return null;

			// The new object knows its parent before it joins the parent's children, the same as
			// in CreateMetaObjectGroup.
			MetaObject tMetaObject = new MetaObject
			{
				Group = aParentMetaObjectGroup
			};

			aParentMetaObjectGroup.AddSubMetaObject(tMetaObject);

			return tMetaObject;

		}

		/// <summary>
		/// Adds the given <see cref="MetaObject"/> to the given parent <see cref="MetaObjectGroup"/>.
		/// </summary>
		/// <param name="aParentMetaObjectGroup">The parent meta object group to whom the given meta object should be added.</param>
		/// <param name="aMetaObject">The <see cref="MetaObject"/> to add to the given parent <see cref="MetaObjectGroup"/>.</param>
		public void AddMetaObject(MetaObjectGroup aParentMetaObjectGroup, MetaObject aMetaObject)
		{
			#region Sanity Checks
			if (aParentMetaObjectGroup == null || aMetaObject == null) return;
			#endregion Sanity Checks

			// The back-reference is set before adding, so the tree stays navigable in both
			// directions.
			aMetaObject.Group = aParentMetaObjectGroup;

			aParentMetaObjectGroup.AddSubMetaObject(aMetaObject);
		}

		#endregion Manage MetaSchema

		#region Manage DocumentLibrary

		/// <summary>
		/// The DocumentLibrary.
		/// </summary>
		[XmlElement("documentLibrary")]
		public DocumentLibrary DocumentLibrary
		{
			get
			{
				return (this._documentLibrary);
			}
			set
			{
				this._documentLibrary = value;

				// Assigning the library re-registers it in the context, because the setter calls
				// the handler directly.
				this.DocumentLibrary_CollectionChanged(null, null);
			}
		}

		/// <summary>
		/// Is called when property DocumentLibrary has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DocumentLibrary_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			#region Update Context

			while (true)
			{
				// The removal comes first, so assigning null leaves no library registration
				// behind.
				this.DataContext.RemovePersistentElements(BasicBusinessEntity.DocumentLibrary.ToString());

				// break immediately !
				break;
			}

			if (this._documentLibrary == null) return;

			this.DataContext.AddDynamicElement(this._documentLibrary.Id, BasicBusinessEntity.DocumentLibrary.ToString(), this._documentLibrary, raldelio.data.information.InformationPersistenceLevel.DomainContext);

			#endregion Update Context
		}

		/// <summary>
		/// Returns the DocumentCollection of the parent DocumentCollection with the given id.
		/// </summary>
		/// <param name="aId">The id of the documentCollection which is to search.</param>
		/// <param name="aParentDocumentCollection">The parent DocumentCollection.</param>
		/// <returns>The DocumentCollection or null.</returns>
		public DocumentCollection GetDocumentCollectionWithId(string aId, DocumentCollection aParentDocumentCollection = null)
		{
			#region Sanity Checks
			if (aId == null) return (null);

			// When a start collection is given, it is tested first, ignoring case.
			if ((aParentDocumentCollection != null) && (aParentDocumentCollection.Id != null) && (aParentDocumentCollection.Id.ToLower() == aId.ToLower()))
				return (aParentDocumentCollection);
			#endregion Sanity Checks

			#region Search in sub collections
			// The search is depth-first and pre-order, and the first match in sub-collection order
			// is returned.
			if(aParentDocumentCollection != null)
				foreach (DocumentCollection tDocumentCollection in aParentDocumentCollection.SubCollections)
				{
					DocumentCollection tSearchedDocumentCollection = GetDocumentCollectionWithId(aId, tDocumentCollection);

					if (tSearchedDocumentCollection != null) return (tSearchedDocumentCollection);
				}
			else //Search in DocCont.DocLib
				foreach (DocumentCollection tDocumentCollection in this.DocumentLibrary.Root.SubCollections)
				{
					DocumentCollection tSearchedDocumentCollection = GetDocumentCollectionWithId(aId, tDocumentCollection);

					if (tSearchedDocumentCollection != null) return (tSearchedDocumentCollection);
				}
			#endregion Search in sub collections

			return (null);
		}

		/// <summary>
		/// Returns the Document of the DocumentCollections with the given id.
		/// </summary>
		/// <param name="aId">The id of the Document which is to search.</param>
		/// <returns>The Document or null.</returns>
		public Document GetDocumentWithId(string aId)
		{
			#region Sanity Checks
			if (aId == null) return null;
			#endregion Sanity Checks

			// The match is exact and case-sensitive, and only the library's flat Documents list is
			// searched. A document that sits only in a collection and not in that list is not
			// found.
			return this.DocumentLibrary.Documents.Where(doc => doc.Id == aId).FirstOrDefault();
		}

		#region Ops on DocumentCollections

		/// <summary>
		/// Deletes the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocumentCollection">The DocumentCollection which is to delete.</param>
		/// <returns>True if the document collection is deleted or false.</returns>
		public bool DeleteDocumentCollection(DocumentCollection aDocumentCollection)
		{
			#region Sanity Checks
			if (aDocumentCollection == null) return false;
			#endregion Sanity Checks

			// Documents are unlinked from this collection before the parent check. A parentless
			// collection therefore loses its document links even though false is returned.
			foreach (Document tDocument in aDocumentCollection.Documents)
				tDocument.Collections.Remove(aDocumentCollection);

			if (aDocumentCollection.Parent == null) return false;

			// The collection's own Documents list is left as it is, and only the back-references
			// on the documents are removed.
			return aDocumentCollection.Parent.SubCollections.Remove(aDocumentCollection);
		}

		/// <summary>
		/// Deletes all <see cref="DocumentCollection"/> of the given list.
		/// </summary>
		/// <param name="someDocumentCollections">The document collections which are to delete.</param>
		public void DeleteDocumentCollections(List<DocumentCollection> someDocumentCollections)
		{
			#region Sanity Checks
			if (someDocumentCollections == null) return;
			#endregion Sanity Checks

			foreach (DocumentCollection tDocumentCollections in someDocumentCollections)
				this.DeleteDocumentCollection(tDocumentCollections);
		}

		/// <summary>
		/// Dublicates the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocumentCollection">The DocumentCollection which is to duplicate.</param>
		/// <param name="aParentDocumentCollection">The parent DocumentCollection.</param>
		/// <returns>The dublitcated DocumentCollection.</returns>
		public DocumentCollection DuplicateDocumentCollection(DocumentCollection aDocumentCollection, DocumentCollection aParentDocumentCollection)
		{
			#region Sanity Checks
			// A collection without parent, as the library's root, gets no copy, as it is not deleted.
			if (aDocumentCollection == null || aParentDocumentCollection == null) return null;
			#endregion Sanity Checks

			// The clone receives the target parent. The copy's name comes from the source, for
			// example "Invoices" becomes "Copy_Invoices".
			DocumentCollection tCopiedDocumentCollection = aDocumentCollection.Clone(aParentDocumentCollection);

			tCopiedDocumentCollection.Name = "Copy_" + aDocumentCollection.Name;

			aParentDocumentCollection.SubCollections.Add(tCopiedDocumentCollection);

			return tCopiedDocumentCollection;
		}

		/// <summary>
		/// Duplicates the given <see cref="DocumentCollection"/> into the parent collections.
		/// </summary>
		/// <param name="aDocumentCollection">The DocumentCollection which is to duplicate.</param>
		/// <param name="someParentDocumentCollection">The parent ocument collections.</param>
		/// <returns>The dublitcated DocumentCollections.</returns>
		public List<DocumentCollection> DuplicateDocumentCollections(DocumentCollection aDocumentCollection, List<DocumentCollection> someParentDocumentCollection)
		{
			List<DocumentCollection> tDuplicates = new List<DocumentCollection>();

			#region Sanity Checks
			if (someParentDocumentCollection == null) return tDuplicates;
			#endregion Sanity Checks

			foreach (DocumentCollection tDocumentCollection in someParentDocumentCollection)
			{
				#region Add duplicates to returnlist
				// Each target parent gets its own copy. Null copies are left out, so the result
				// can be shorter than the list of targets.
				DocumentCollection tCopiedDocumentCollection = DuplicateDocumentCollection(aDocumentCollection, tDocumentCollection);

				if(tCopiedDocumentCollection != null) tDuplicates.Add(tCopiedDocumentCollection);
				#endregion Add duplicates to returnlist
			}

			return tDuplicates;
		}

		/// <summary>
		/// Duplicates the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocumentCollection">The DocumentCollection which is to duplicate.</param>
		/// <returns>The dublitcated DocumentCollection.</returns>
		public DocumentCollection DuplicateDocumentCollection(DocumentCollection aDocumentCollection)
		{
			#region Sanity Checks
			if (aDocumentCollection == null) return null;
			#endregion Sanity Checks

			// The copy is placed next to the source, under the source's own parent.
			return DuplicateDocumentCollection(aDocumentCollection, aDocumentCollection.Parent);
		}

		/// <summary>
		/// Duplicates the given <see cref="DocumentCollection"/>s into the given parent collection.
		/// </summary>
		/// <param name="someDocumentCollections">The DocumentCollections which are to duplicate.</param>
		/// <param name="aParentDocumentCollection">The parent collection.</param>
		/// <returns>The dublitcated DocumentCollections.</returns>
		public List<DocumentCollection> DuplicateDocumentCollections(List<DocumentCollection> someDocumentCollections, DocumentCollection aParentDocumentCollection)
		{
			List<DocumentCollection> tDuplicates = new List<DocumentCollection>();

			#region Sanity Checks
			if (someDocumentCollections == null) return tDuplicates;
			#endregion Sanity Checks

			foreach (DocumentCollection tDocumentCollection in someDocumentCollections)
			{
				#region Add duplicates to returnlist
				DocumentCollection tCopiedDocumentCollection = DuplicateDocumentCollection(tDocumentCollection, aParentDocumentCollection);

				if (tCopiedDocumentCollection != null) tDuplicates.Add(tCopiedDocumentCollection);
				#endregion Add duplicates to returnlist
			}

			return tDuplicates;
		}

		/// <summary>
		/// Dublicates all <see cref="DocumentCollection"/> of the given list.
		/// </summary>
		/// <param name="someDocumentCollections">The document collections which are to duplicate.</param>
		public List<DocumentCollection> DuplicateDocumentCollections(List<DocumentCollection> someDocumentCollections)
		{
			List<DocumentCollection> tDuplicates = new List<DocumentCollection>();

			#region Sanity Checks
			if (someDocumentCollections == null) return tDuplicates;
			#endregion Sanity Checks

			foreach (DocumentCollection tDocumentCollection in someDocumentCollections)
			{
				#region Add duplicates to returnlist
				DocumentCollection tCopiedDocumentCollection = DuplicateDocumentCollection(tDocumentCollection);

				if (tCopiedDocumentCollection != null) tDuplicates.Add(tCopiedDocumentCollection);
				#endregion Add duplicates to returnlist
			}

			return tDuplicates;
		}

		/// <summary>
		/// Moves the given <see cref="DocumentCollection"/> to the given destination <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocumentCollection">The <see cref="DocumentCollection"/> which is to moved.</param>
		/// <param name="aDestinationDocumentCollection">The <see cref="DocumentCollection"/> to which the given <see cref="DocumentCollection"/>should be moved.</param>
		/// <returns>True if the given <see cref="DocumentCollection"/> was moved.</returns>
		public bool MoveDocumentCollection(DocumentCollection aDocumentCollection, DocumentCollection aDestinationDocumentCollection)
		{
			#region Sanity Checks
			// A collection without a parent cannot be detached, so it is not moved.
			if (aDocumentCollection == null || aDocumentCollection.Parent == null) return false;

			if (aDestinationDocumentCollection == null) return false;

			// Moving a collection into itself or into one of its descendants would create a cycle
			// in the tree, so both cases are refused.
			if (aDestinationDocumentCollection == aDocumentCollection || aDestinationDocumentCollection.IsDescendantOf(aDocumentCollection)) return false;

			// The move is refused when the destination already holds a group bound to the same
			// meta object. This keeps one sub-group per meta object.
			if (aDestinationDocumentCollection.GetSubMetaObjectGroups().Contains(aDocumentCollection.MetaObject)) return false;
			#endregion Sanity Checks

			// The collection is detached from its old parent before Parent is reassigned. After
			// the reassignment the old parent could no longer be reached through it.
			aDocumentCollection.Parent.SubCollections.Remove(aDocumentCollection);

			aDocumentCollection.Parent = aDestinationDocumentCollection;

			// This checks whether the destination contains itself, not whether it contains the
			// moved collection.
			if(!aDestinationDocumentCollection.SubCollections.Contains(aDestinationDocumentCollection))
				aDestinationDocumentCollection.SubCollections.Add(aDocumentCollection);

			return true;
		}

		/// <summary>
		/// Moves all <see cref="DocumentCollection"/> of the given list to the given destination <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="someDocumentCollections">The <see cref="DocumentCollection"/> which are to moved.</param>
		/// <param name="aDestinationDocumentCollection">The <see cref="DocumentCollection"/> to which the given <see cref="DocumentCollection"/>should be moved.</param>
		/// <returns>True if the given <see cref="DocumentCollection"/> was moved.</returns>
		public bool MoveDocumentCollections(List<DocumentCollection> someDocumentCollections, DocumentCollection aDestinationDocumentCollection)
		{
			#region Sanity Checks
			if (someDocumentCollections == null) return false;

			bool tFunctionResult = false;
			#endregion Sanity Checks

			foreach (DocumentCollection tDocumentCollection in someDocumentCollections)
				tFunctionResult |= this.MoveDocumentCollection(tDocumentCollection, aDestinationDocumentCollection);

			return tFunctionResult;
		}

		#endregion

		#region Ops on Documents

		/// <summary>
		/// Creates a new empty <see cref="DocumentCollection"/>.
		/// </summary> 
		/// <param name="aParentDocumentCollection">The parent document collection.</param>
		/// <param name="aMetaObjectGroup">The <see cref="MetaObjectGroup"/> to which the new created <see cref="DocumentCollection"/> is bound.</param>
		/// <param name="aVariantId">The meta object variant binding. Default "*" is all.</param>
		/// <returns>The new created <see cref="DocumentCollection"/>.</returns>
		public DocumentCollection CreateDocumentCollection(DocumentCollection aParentDocumentCollection, MetaObjectGroup aMetaObjectGroup = null, string aVariantId = "*")
		{
			DocumentCollection tDocumentCollection = new DocumentCollection();

			// The binding is set before the collection is attached. "*" binds it to all variants.
			tDocumentCollection.UpdateMetaObject(aMetaObjectGroup, aVariantId);

			// A null parent attaches the new collection to the library's root.
			this.AddDocumentCollection(tDocumentCollection, aParentDocumentCollection);

			return tDocumentCollection;
		}

		/// <summary>
		/// Sets the given parent <see cref="DocumentCollection"/> to the given parent <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aToAddDocumentCollection">The <see cref="DocumentCollection"/> to whom the given parent <see cref="DocumentCollection"/> should be set.</param>
		/// <param name="aParentDocumentCollection">The parent <see cref="DocumentCollection"/> to be set to the given <see cref="DocumentCollection"/>.</param>
		public void AddDocumentCollection(DocumentCollection aToAddDocumentCollection, DocumentCollection aParentDocumentCollection)
		{
			#region Sanity Checks
			if (aToAddDocumentCollection == null) return;
			#endregion Sanity Checks			

			// The collection is detached from any previous parent first, so it is never listed
			// under two parents.
			if (aToAddDocumentCollection.Parent != null) aToAddDocumentCollection.Parent.SubCollections.Remove(aToAddDocumentCollection);

			while (true)
			{
				aToAddDocumentCollection.Parent = aParentDocumentCollection;

				break;
			}

			// With no parent the collection goes under the library's root.
			if (aParentDocumentCollection != null) aParentDocumentCollection.AddSubDocumentCollection(aToAddDocumentCollection);
			else this.DocumentLibrary.Root.AddSubDocumentCollection(aToAddDocumentCollection);			
		}

		/// <summary>
		/// Sets the given parent <see cref="DocumentCollection"/> to all <see cref="DocumentCollection"/> of the given list.
		/// </summary>
		/// <param name="someToAddDocumentCollections">The <see cref="DocumentCollection"/>s to whom the given parent <see cref="DocumentCollection"/> should be set.</param>
		/// <param name="aParentDocumentCollection">The parent <see cref="DocumentCollection"/> to be set to the given <see cref="DocumentCollection"/>.</param>
		public void AddDocumentCollections(List<DocumentCollection> someToAddDocumentCollections, DocumentCollection aParentDocumentCollection = null)
		{
			#region Sanity Checks
			if (someToAddDocumentCollections == null) return;
			#endregion Sanity Checks

			foreach (DocumentCollection tDocumentCollection in someToAddDocumentCollections)
				this.AddDocumentCollection(tDocumentCollection, aParentDocumentCollection);
		}

		/// <summary>
		/// Creates and adds a new <see cref="Document"/> to the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocumentCollection">The document collection.</param>
		/// <param name="aMetaObject">The <see cref="MetaObject"/> to which the new created <see cref="Document"/> is bound.</param>
		/// <param name="aVariantId">The meta object variant binding. Default is "*" all.</param>
		/// <returns>The new created document.</returns>
		public Document CreateDocument(DocumentCollection aDocumentCollection, MetaObject aMetaObject = null, string aVariantId = "*")
		{
			Document tDocument = new Document();

			// The default name is rewritten, so "Attribute" becomes "Document" wherever it occurs
			// in it.
			tDocument.Name = tDocument.Name.Replace("Attribute", "Document");

			tDocument.UpdateMetaObject(aMetaObject, aVariantId);

			// The document is always stored in the library's flat list, even when
			// aDocumentCollection is null and no collection link follows.
			this.DocumentLibrary.Documents.Add(tDocument);

			this.CopyDocumentToDocumentCollection(tDocument, aDocumentCollection);

			return tDocument;
		}

		/// <summary>
		/// Adds the given <see cref="Document"/> to the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocument">The document which is to add.</param>
		/// <param name="aDocumentCollection">The document collection to which the document is to added.</param>
		public void AddDocument(Document aDocument, DocumentCollection aDocumentCollection)
		{
			#region Sanity Checks
			if (aDocument == null) return;
			#endregion Sanity Checks

			while (true)
			{
				// The library list is not checked for duplicates, so adding the same document
				// twice lists it twice.
				this.DocumentLibrary.Documents.Add(aDocument);

				break;
			}

			this.CopyDocumentToDocumentCollection(aDocument, aDocumentCollection);
		}

		/// <summary>
		/// Deletes the given <see cref="Document"/>.
		/// </summary>
		/// <param name="aDocument">The document which is to delete.</param>
		/// <returns>True if the document is deleted or false.</returns>
		public bool DeleteDocument(Document aDocument)
		{
			#region Sanity Checks
			if (aDocument == null) return false;
			#endregion Sanity Checks

			// Every collection drops the document before the library does, so no collection keeps
			// a reference to a document that has left the library. The document's own Collections
			// list is left unchanged.
			foreach (DocumentCollection tDocumentCollection in aDocument.Collections)
				tDocumentCollection.Documents.Remove(aDocument);

			return this.DocumentLibrary.Documents.Remove(aDocument);
		}

		/// <summary>
		/// Deletes all <see cref="Document"/> of the given list.
		/// </summary>
		/// <param name="someDocuments">The document collections which are to delete.</param>
		public void DeleteDocuments(List<Document> someDocuments)
		{
			#region Sanity Checks
			if (someDocuments == null) return;
			#endregion Sanity Checks

			foreach (Document tDocument in someDocuments)
				this.DeleteDocument(tDocument);
		}

		/// <summary>
		/// Removes the given <see cref="Document"/> from the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocument">The document which is to remove from document collection.</param>
		/// <param name="aDocumentCollection">The document collection from the document is to remove.</param>
		/// <returns>True if the document is removed or false.</returns>
		public bool RemoveDocumentFromCollection(Document aDocument, DocumentCollection aDocumentCollection)
		{
			#region Sanity Checks
			if (aDocument == null) return false;
			#endregion Sanity Checks

			// Both sides of the link are removed. The return value reflects only the collection
			// side.
			aDocument.Collections.Remove(aDocumentCollection);			

			return aDocumentCollection.Documents.Remove(aDocument);
		}

		/// <summary>
		/// Removes all <see cref="Document"/>s of the given list from the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="someDocuments">The documents which are to remove.</param>
		/// <param name="aDocumentCollection">The document collection from the documents are to remove.</param>
		public void RemoveDocumentsFromCollection(List<Document> someDocuments, DocumentCollection aDocumentCollection)
		{
			#region Sanity Checks
			if (someDocuments == null) return;
			#endregion Sanity Checks

			foreach (Document tDocument in someDocuments)
				this.RemoveDocumentFromCollection(tDocument, aDocumentCollection);
		}

		/// <summary>
		/// Removes all collections of the given <see cref="Document"/>.
		/// </summary>
		/// <param name="aDocument">The document where all document collections are to remove.</param>
		public void ResetCollectionsOfDocument(Document aDocument)
		{
			#region Sanity Checks
			if (aDocument == null) return;
			#endregion Sanity Checks

			// The collections are cleared from their side first, while the document's list is
			// still intact to iterate. Then the document's own list is emptied.
			foreach (DocumentCollection tDocumentCollection in aDocument.Collections)
				tDocumentCollection.Documents.Remove(aDocument);

			aDocument.Collections.Clear();
		}

		/// <summary>
		/// Removes all collections of all <see cref="Document"/> of the given list.
		/// </summary>
		/// <param name="someDocuments">The documents where all document collections are to remove.</param>
		public void ResetCollectionsOfDocuments(List<Document> someDocuments)
		{
			#region Sanity Checks
			if (someDocuments == null) return;
			#endregion Sanity Checks

			foreach (Document tDocument in someDocuments)
				this.ResetCollectionsOfDocument(tDocument);
		}

		/// <summary>
		/// Copies the given <see cref="Document"/> to the given <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocument">The document which is to copy to the document collection.</param>
		/// <param name="aDocumentCollection">The document collection to where the given document is to copy.</param>
		public void CopyDocumentToDocumentCollection(Document aDocument, DocumentCollection aDocumentCollection)
		{
			#region Sanity Checks
			if (aDocument == null || aDocumentCollection == null) return;

			// The link already exists, so adding it again would list the document twice on both
			// sides.
			if (aDocument.Collections.Contains(aDocumentCollection)) return;
			#endregion Sanity Checks

			// The link is two-way: the document lists the collection and the collection lists the
			// document, and both are kept in step.
			aDocument.Collections.Add(aDocumentCollection);
			aDocumentCollection.Documents.Add(aDocument);
		}

		/// <summary>
		/// Copies the given <see cref="Document"/>s to all given <see cref="DocumentCollection"/>s .
		/// </summary>
		/// <param name="someDocuments">The documents which are to copy to the document collections.</param>
		/// <param name="someDocumentCollections">The document collections to where the given documents are to copy.</param>
		public void CopyDocumentsToDocumentCollections(List<Document> someDocuments, List<DocumentCollection> someDocumentCollections)
		{
			#region Sanity Checks
			if (someDocuments == null) return;
			#endregion Sanity Checks

			// Every document is linked to every collection. With 2 documents and 3 collections
			// that makes 6 links, and existing ones are skipped.
			foreach (Document tDocument in someDocuments)
				foreach (DocumentCollection tDocumentCollection in someDocumentCollections)
					CopyDocumentToDocumentCollection(tDocument, tDocumentCollection);
		}
		/// <summary>
		/// Dublicates the given <see cref="Document"/> into the given parent <see cref="DocumentCollection"/> without adding it into documentlibrary.
		/// </summary>
		/// <param name="aDocument">The document which is to duplicate.</param>
		/// <param name="aParentDocumentCollection">The parent document collection in which the given document should add.</param>
		///<returns>The dublitcated Document.</returns>
		public Document DuplicateDocument(Document aDocument, DocumentCollection aParentDocumentCollection)
		{
			#region Sanity Checks
			if (aDocument == null) return null;
			#endregion Sanity Checks

			// The copy and the given collection list each other; the library's Documents list does
			// not receive it.
			Document tCopiedDocument = new Document()
			{
				Name = "Copy_" + aDocument.Name
			};
			CopyDocumentToDocumentCollection(tCopiedDocument, aParentDocumentCollection);
			
			return tCopiedDocument;
		}

		/// <summary>
		/// Dublicates all <see cref="Document"/>s of the given list into the given parent <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="someDocuments">The documents which are to duplicate.</param>
		/// <param name="aParentDocumentCollection">The parent document collection in which the given documents should add.</param>
		public void DuplicateDocuments(List<Document> someDocuments, DocumentCollection aParentDocumentCollection)
		{
			#region Sanity Checks
			if (someDocuments == null) return;
			#endregion Sanity Checks

			// Each copy is linked both ways to the given collection by DuplicateDocument.
			foreach (Document tDocument in someDocuments)
				DuplicateDocument(tDocument, aParentDocumentCollection);			
		}

		/// <summary>
		/// Moves the given <see cref="Document"/> to the given destination <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="aDocument">The <see cref="Document"/> which is to moved.</param>
		/// <param name="aSourceDocumentCollection">The source <see cref="DocumentCollection"/> from which the given <see cref="Document"/>should be moved.</param>
		/// <param name="aDestinationDocumentCollection">The destination <see cref="DocumentCollection"/> to which the given <see cref="Document"/>should be moved.</param>
		/// <returns>True if the given <see cref="Document"/> was moved.</returns>
		public bool MoveDocumentToDocumentCollection(Document aDocument, DocumentCollection aSourceDocumentCollection, DocumentCollection aDestinationDocumentCollection)
		{
			#region Sanity Checks
			if (aDocument == null || aSourceDocumentCollection == null || aDestinationDocumentCollection == null) return false;

			// The move is refused when the destination already has a sub meta object equal to the
			// document's meta object.
			if (aDestinationDocumentCollection.GetSubMetaObjects().Contains(aDocument.MetaObject)) return false;
			#endregion Sanity Checks

			// The document is unlinked from the source on both sides before it is linked to the
			// destination.
			aDocument.Collections.Remove(aSourceDocumentCollection);
			aSourceDocumentCollection.Documents.Remove(aDocument);

			// The Contains checks keep a document that was already in the destination from being
			// listed twice.
			if(!aDocument.Collections.Contains(aDestinationDocumentCollection)) aDocument.Collections.Add(aDestinationDocumentCollection);
			if (!aDestinationDocumentCollection.Documents.Contains(aDocument)) aDestinationDocumentCollection.Documents.Add(aDocument);

			return true;
		}

		/// <summary>
		/// Moves all <see cref="Document"/> of the given list to the given destination <see cref="DocumentCollection"/>.
		/// </summary>
		/// <param name="someDocuments">The <see cref="Document"/> which are to moved.</param>
		/// <param name="aSourceDocumentCollection">The source <see cref="DocumentCollection"/> from which the given <see cref="Document"/>s should be moved.</param>
		/// <param name="aDestinationDocumentCollection">The destination <see cref="DocumentCollection"/> to which the given <see cref="Document"/> s should be moved.</param>
		/// <returns>True if the given <see cref="Document"/> s was moved.</returns>
		public bool MoveDocumentsToDocumentCollection(List<Document> someDocuments, DocumentCollection aSourceDocumentCollection, DocumentCollection aDestinationDocumentCollection)
		{
			#region Sanity Checks
			if (someDocuments == null) return false;

			bool tFunctionResult = false;
			#endregion Sanity Checks

			foreach (Document tDocument in someDocuments)
				tFunctionResult |= this.MoveDocumentToDocumentCollection(tDocument, aSourceDocumentCollection, aDestinationDocumentCollection);

			return tFunctionResult;
		}

		/// <summary>
		/// Moves all <see cref="Document"/> of the given list to all given destination <see cref="DocumentCollection"/>s.
		/// </summary>
		/// <param name="someDocuments">The <see cref="Document"/> which are to moved.</param>
		/// <param name="aSourceDocumentCollection">The source <see cref="DocumentCollection"/> from which the given <see cref="Document"/>s should be moved.</param>
		/// <param name="someDestinationDocumentCollections">The destination <see cref="DocumentCollection"/> s to which the given <see cref="Document"/>s should be moved.</param>
		/// <returns>True if the given <see cref="Document"/> s was moved.</returns>
		public bool MoveDocumentsToDocumentCollections(List<Document> someDocuments, DocumentCollection aSourceDocumentCollection, List<DocumentCollection> someDestinationDocumentCollections)
		{
			#region Sanity Checks
			if (someDocuments == null) return false;

			bool tFunctionResult = false;
			#endregion Sanity Checks

			// After the first destination, the documents are no longer in the source, but they are
			// still unlinked from the source and linked to each further destination. They end up
			// in every destination.
			foreach (DocumentCollection tDestinationDocumentCollection in someDestinationDocumentCollections)			
					tFunctionResult |= this.MoveDocumentsToDocumentCollection(someDocuments, aSourceDocumentCollection, tDestinationDocumentCollection);

			return tFunctionResult;
		}

		#endregion Ops on Documents

		#endregion Manage DocumentLibrary

		#endregion Manage ecmFramework

		#region ClassTemplates

		/// <summary>
		/// For serialization
		/// </summary>
		[XmlArray("dataTemplates")]
		[XmlArrayItem("dataTemplate")]
		public List<BaseDataTemplate> _DataTemplates
		{
			// This is the XML image of DataTemplates. It is replaced by a copy whenever
			// DataTemplates changes.
			get { return this._dataTemplateList; }
			set { this._dataTemplateList = value; }
		}

		/// <summary>
		/// The DataTemplates.
		/// </summary>
		[XmlIgnore]
		public ObservableCollection<BaseDataTemplate> DataTemplates
		{
			get
			{
				return (this._dataTemplates);
			}
			set
			{
				this._dataTemplates = value;

				this._dataTemplates.CollectionChanged -= DataTemplates_CollectionChanged;
				this._dataTemplates.CollectionChanged += DataTemplates_CollectionChanged;

				// Direct invocation syncs the XML list and the context entries for the newly
				// assigned collection.
				DataTemplates_CollectionChanged(null, null);
			}
		}

		/// <summary>
		/// Is called when property DataTemplates has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DataTemplates_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			this._DataTemplates = new List<BaseDataTemplate>(this._dataTemplates);

			#region Update Context

			while (true)
			{
				// Existing DataTemplate entries are cleared first, so the context matches the
				// current templates exactly.
				this.DataContext.RemovePersistentElements(BasicBusinessEntity.DataTemplate.ToString());

				// break immediately !
				break;
			}

			foreach (BaseDataTemplate tDataTemplate in this._dataTemplates)
				this.DataContext.AddDynamicElement(tDataTemplate.Id, BasicBusinessEntity.DataTemplate.ToString(), tDataTemplate, raldelio.data.information.InformationPersistenceLevel.DomainContext);

			#endregion Update Context			
		}

		/// <summary>
		/// Returns true if the Context contains a DataTemplate with the aId.
		/// </summary>
		/// <param name="aId">The DataTemplate id.</param>
		/// <returns>True if the Context contains a DataTemplate with the aId or False.</returns>
		public bool HasDataTemplateWithId(string aId)
		{
			#region default
			bool tFunctionResult = false;
			#endregion default

			#region Search for element
			// This is an exact, case-sensitive comparison. GetDataTemplateWithId ignores case.
			foreach (BaseDataTemplate tBaseDataTemplate in this._dataTemplates)
				if (tBaseDataTemplate.Id == aId)
				{
					tFunctionResult = true;

					break;
				}
			#endregion Search for element

			return (tFunctionResult);
		}

		/// <summary>
		/// Returns the DataTemplate of the context with the aId.
		/// </summary>
		/// <param name="aId">The DataTemplate id.</param>
		/// <returns>The DataTemplate or null.</returns>
		public BaseDataTemplate GetDataTemplateWithId(string aId)
		{
			#region default
			BaseDataTemplate tFunctionResult = null;
			#endregion default

			#region Sanity Checks
			if (aId == null) return (null);
			#endregion Sanity Checks

			#region Search for element
			// The first template whose Id matches while ignoring case is returned.
			foreach (BaseDataTemplate tBaseDataTemplate in this._dataTemplates)
				if ((tBaseDataTemplate.Id != null) && (tBaseDataTemplate.Id.ToLower() == aId.ToLower()))
				{
					tFunctionResult = tBaseDataTemplate;

					break;
				}
			#endregion Search for element

			return (tFunctionResult);
		}

		/// <summary>
		/// Adds an DataTemplate.
		/// </summary>
		/// <param name="aTemplate">The <see cref="BaseDataTemplate"/>.</param>
		public void AddDataTemplate(BaseDataTemplate aTemplate)
		{
			#region Sanity Checks
			if (aTemplate == null) return;
			#endregion Sanity Checks

			// This goes through the observable collection, so the change handler updates the XML
			// list and the context registration.
			this.DataTemplates.Add(aTemplate);
		}

		/// <summary>
		/// Updates the DataTemplate.
		/// </summary>
		/// <param name="aTemplate">The <see cref="BaseDataTemplate"/> which should be updated.</param>
		/// <returns>True if the DataTemplate was updated.</returns>
		public bool UpdateTemplate(BaseDataTemplate aTemplate)
		{
			#region Sanity Checks
			if (aTemplate == null) return false;

			bool tFunctionResult = false;
			#endregion Sanity Checks

			// Every comparison table that has a source reference is updated from the templates its
			// two references resolve to by id. A reference that resolves to nothing passes null.
			foreach (BaseDataTemplate tBaseDataTemplate in this._dataTemplates)
				if (tBaseDataTemplate is OperationRule_Comparison_TextTable)
				{
					OperationRule_Comparison_TextTable tComparisonTable = (OperationRule_Comparison_TextTable)tBaseDataTemplate;

					if(tComparisonTable.SourceTemplateReference != null)
					{
						var tSourceTemplate = GetDataTemplateWithId(tComparisonTable.SourceTemplateReference.ObjectId);

						// The destination reference is read without a null check, so it has to be
						// set whenever the source reference is.
						var tDestinationTemplate = GetDataTemplateWithId(tComparisonTable.DestinationTemplateReference.ObjectId);

						// The result is true if any comparison table reported an update.
						tFunctionResult |= tComparisonTable.UpdateTemplates(tSourceTemplate, tDestinationTemplate);
					}
				}

			return tFunctionResult;
		}
		#endregion ClassTemplates

		#region Manage BusinessEntities

		/// <summary>
		/// For serialization
		/// </summary>
		[XmlArray("businessEntities")]
		[XmlArrayItem("businessEntity")]
		public List<raldelio.business.entities.BusinessEntity> _BusinessEntities
		{
			// This is the XML image of BusinessEntities. It is rebuilt as a copy on every change.
			get { return this._businessEntityList; }
			set { this._businessEntityList = value; }
		}

		/// <summary>
		/// The BusinessEntities.
		/// </summary>
		[XmlIgnore]
		public ObservableCollection<raldelio.business.entities.BusinessEntity> BusinessEntities
		{
			get
			{
				return (this._businessEntities);
			}
			set
			{
				this._businessEntities = value;

				this._businessEntities.CollectionChanged -= BusinessEntities_CollectionChanged;
				this._businessEntities.CollectionChanged += BusinessEntities_CollectionChanged;

				// Direct invocation syncs the XML list and the context entries for the new
				// collection.
				BusinessEntities_CollectionChanged(null, null);
			}
		}

		/// <summary>
		/// Is called when property BusinessEntities has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BusinessEntities_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			this._BusinessEntities = new List<BusinessEntity>(this._businessEntities);

			#region Update Context

			while (true)
			{
				// Old BusinessEntity entries are removed before the current entities are
				// registered by Id.
				this.DataContext.RemovePersistentElements(BasicBusinessEntity.BusinessEntity.ToString());

				// break immediately !
				break;
			}

			foreach (BusinessEntity tBusinessEntity in this._businessEntities)
				this.DataContext.AddDynamicElement(tBusinessEntity.Id, BasicBusinessEntity.BusinessEntity.ToString(), tBusinessEntity, raldelio.data.information.InformationPersistenceLevel.DomainContext);

			#endregion Update Context
		}

		/// <summary>
		/// Returns true if the Context contains a BusinessEntity with the aId.
		/// </summary>
		/// <param name="aId">The BusinessEntity id.</param>
		/// <returns>True if the Context contains a BusinessEntity with the aId or False.</returns>
		public bool HasBusinessEntityWithId(string aId)
		{
			#region default
			bool tFunctionResult = false;
			#endregion default

			#region Search for element
			// This is an exact, case-sensitive comparison. GetBusinessEntityWithId ignores case.
			foreach (BusinessEntity tBusinessEntity in this.BusinessEntities)
				if (tBusinessEntity.Id == aId)
				{
					tFunctionResult = true;

					break;
				}
			#endregion Search for element

			return (tFunctionResult);
		}

		/// <summary>
		/// Returns the BusinessEntity of the context with the aId.
		/// </summary>
		/// <param name="aId">The BusinessEntity id.</param>
		/// <returns>The BusinessEntity or null.</returns>
		public BusinessEntity GetBusinessEntityWithId(string aId)
		{
			#region default
			BusinessEntity tFunctionResult = null;
			#endregion default

			#region Sanity Checks
			if (aId == null) return (null);
			#endregion Sanity Checks

			#region Search for element
			// This is a case-insensitive match, and the first matching entity wins.
			foreach (BusinessEntity tBusinessEntity in this.BusinessEntities)
				if ((tBusinessEntity.Id != null) && (tBusinessEntity.Id.ToLower() == aId.ToLower()))
				{
					tFunctionResult = tBusinessEntity;

					break;
				}
			#endregion Search for element

			return (tFunctionResult);
		}
		#endregion Manage BusinessEntities

		#region Sanity, Update an other context
		/// <summary>
		/// Refreshes the context. Updates all containing elements.
		/// </summary>		
		public void RefreshContext()
		{
			// Each observable collection is rebuilt from its serialization list. After
			// deserialization this turns the loaded lists into live collections and registers them
			// in the context.
			this.BusinessEntities = new ObservableCollection<BusinessEntity>(this._BusinessEntities);
			this.EcmActions = new ObservableCollection<EcmAction>(this._EcmActions);
			this.DataTemplates = new ObservableCollection<BaseDataTemplate>(this._DataTemplates);			
			// The schema tree is rebuilt before the document library, so the library's tree is
			// built with a context whose schema is already in place.
			this.MetaSchema.BuildTree(this);			
			this.DocumentLibrary.Root.BuildTree(this);
			// Organization rules are rebuilt and refreshed last, so every other part is already
			// rebuilt when Refresh receives this context.
			this.OrganizationRules = new ObservableCollection<OperationRule_OrganizationRule>(this._organizationRuleList);

			foreach (var tOrgaRule in this.OrganizationRules)
				tOrgaRule.Refresh(this);
		}
		/// <summary>
		/// Protects the context so it can't change.
		/// </summary>
		public void Protect()
		{
			// Each part is protected in turn. Organization rules and master data are not covered
			// by this loop or the calls below.
			foreach (raldelio.data.templates.BaseDataTemplate tBaseDataTemplate in this.DataTemplates)
				tBaseDataTemplate.Protect();

			foreach (raldelio.business.entities.BusinessEntity tBusinessEntity in this.BusinessEntities)
				tBusinessEntity.Protect();

			this.MetaSchema.Protect();

			this.DocumentLibrary.Protect();

			foreach (EcmAction tEcmAction in this.EcmActions)
				tEcmAction.Protect();
		}


		#endregion Sanity, Update an other context
	}
}
