using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using pbl_bizLibEcm_blb.classes.schema;
using pbl_bizLibEcm_blb.context;
using raldelio.data.objects;

namespace pbl_bizLibEcm_blb.classes.documents
{
    /// <summary>
    /// A document of the library: an attribute bound to a meta object (in a variant) and listed in
    /// collections. In XML the meta object is kept by its id, and the collections list the
    /// documents by id; BuildTree links them again.
    /// </summary>
    [Serializable]
    [XmlType("Document", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class Document : ObjectAttribute
    {
        private ObservableCollection<DocumentCollection> myCollections = new ObservableCollection<DocumentCollection>();
        private string myMetaObjectId;

        [XmlIgnore]
        public ObservableCollection<DocumentCollection> Collections
        {
            get { return myCollections; }
            set { myCollections = value; }
        }

        [XmlIgnore]
        public MetaObject MetaObject { get; set; }

        [XmlElement("metaObjectId")]
        public string MetaObjectId
        {
            get { return (MetaObject != null) ? MetaObject.Id : myMetaObjectId; }
            set { myMetaObjectId = value; }
        }

        [XmlElement("variantId")]
        public string VariantId { get; set; }

        public void UpdateMetaObject(MetaObject aMetaObject, string aVariantId)
        {
            MetaObject = aMetaObject;
            VariantId = aVariantId;
        }
    }

    /// <summary>
    /// A collection of documents in the tree of the library, bound to a meta object group.
    /// </summary>
    [Serializable]
    [XmlType("DocumentCollection", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class DocumentCollection : BaseObject
    {
        private ObservableCollection<DocumentCollection> mySubCollections = new ObservableCollection<DocumentCollection>();
        private ObservableCollection<Document> myDocuments = new ObservableCollection<Document>();
        private string[] myDocumentIds = new string[0];
        private string myMetaObjectId;

        public DocumentCollection() : base("DocumentCollection_", raldelio.business.entities.BasicBusinessEntity.Document)
        {
        }

        [XmlIgnore]
        public DocumentCollection Parent { get; set; }

        [XmlArray("subCollections"), XmlArrayItem("subCollection")]
        public ObservableCollection<DocumentCollection> SubCollections
        {
            get { return mySubCollections; }
            set { mySubCollections = value; }
        }

        [XmlIgnore]
        public ObservableCollection<Document> Documents
        {
            get { return myDocuments; }
            set { myDocuments = value; }
        }

        [XmlArray("documentIds"), XmlArrayItem("documentId")]
        public string[] DocumentIds
        {
            get { return myDocuments.Select(o => o.Id).ToArray(); }
            set { myDocumentIds = value; }
        }

        [XmlIgnore]
        public MetaObjectGroup MetaObject { get; set; }

        [XmlElement("metaObjectId")]
        public string MetaObjectId
        {
            get { return (MetaObject != null) ? MetaObject.Id : myMetaObjectId; }
            set { myMetaObjectId = value; }
        }

        [XmlElement("variantId")]
        public string VariantId { get; set; }

        public void UpdateMetaObject(MetaObjectGroup aMetaObjectGroup, string aVariantId)
        {
            MetaObject = aMetaObjectGroup;
            VariantId = aVariantId;
        }

        public void AddSubDocumentCollection(DocumentCollection aDocumentCollection)
        {
            aDocumentCollection.Parent = this;
            if (!mySubCollections.Contains(aDocumentCollection)) mySubCollections.Add(aDocumentCollection);
        }

        public bool IsDescendantOf(DocumentCollection aDocumentCollection)
        {
            for (DocumentCollection tParent = Parent; tParent != null; tParent = tParent.Parent)
            {
                if (tParent == aDocumentCollection) return true;
            }
            return false;
        }

        /// <summary>
        /// The meta object groups bound by the sub-collections.
        /// </summary>
        public ObservableCollection<MetaObject> GetSubMetaObjectGroups()
        {
            return new ObservableCollection<MetaObject>(mySubCollections.Where(o => o.MetaObject != null).Select(o => o.MetaObject));
        }

        /// <summary>
        /// The meta objects bound by the documents.
        /// </summary>
        public ObservableCollection<MetaObject> GetSubMetaObjects()
        {
            return new ObservableCollection<MetaObject>(myDocuments.Where(o => o.MetaObject != null).Select(o => o.MetaObject));
        }

        /// <summary>
        /// A copy under the given parent, with copies of the sub-collections; documents are shared.
        /// </summary>
        public DocumentCollection Clone(DocumentCollection aParentDocumentCollection)
        {
            DocumentCollection tClone = new DocumentCollection()
            {
                Name = Name, Title = new raldelio.data.global.GlobalObjectAttribute(Title), Description = new raldelio.data.global.GlobalObjectAttribute(Description),
                Parent = aParentDocumentCollection, MetaObject = MetaObject, VariantId = VariantId,
                Documents = new ObservableCollection<Document>(myDocuments)
            };
            foreach (Document tDocument in myDocuments) tDocument.Collections.Add(tClone);
            foreach (DocumentCollection tSubCollection in mySubCollections) tClone.SubCollections.Add(tSubCollection.Clone(tClone));
            return tClone;
        }

        /// <summary>
        /// Links again, after an XML load, the parents, the documents of the library and the meta
        /// objects of the schema.
        /// </summary>
        public void BuildTree(DataContext_ecm_standard aDataContext)
        {
            if (aDataContext != null)
            {
                MetaObject = aDataContext.GetMetaObjectWithId(myMetaObjectId) as MetaObjectGroup ?? MetaObject;
                foreach (string tDocumentId in myDocumentIds)
                {
                    Document tDocument = aDataContext.GetDocumentWithId(tDocumentId);
                    if (tDocument == null || myDocuments.Contains(tDocument)) continue;
                    myDocuments.Add(tDocument);
                    tDocument.Collections.Add(this);
                    tDocument.MetaObject = aDataContext.GetMetaObjectWithId(tDocument.MetaObjectId) ?? tDocument.MetaObject;
                }
            }
            foreach (DocumentCollection tSubCollection in mySubCollections)
            {
                tSubCollection.Parent = this;
                tSubCollection.BuildTree(aDataContext);
            }
        }
    }

    /// <summary>
    /// The documents of a project (a flat list) and the tree of their collections.
    /// </summary>
    [Serializable]
    [XmlType("DocumentLibrary", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class DocumentLibrary : BaseObject
    {
        private DocumentCollection myRoot = new DocumentCollection();
        private ObservableCollection<Document> myDocuments = new ObservableCollection<Document>();

        public DocumentLibrary() : base("DocumentLibrary_", raldelio.business.entities.BasicBusinessEntity.DocumentLibrary)
        {
        }

        [XmlElement("root")]
        public DocumentCollection Root
        {
            get { return myRoot; }
            set { myRoot = value; }
        }

        [XmlArray("documents"), XmlArrayItem("document")]
        public ObservableCollection<Document> Documents
        {
            get { return myDocuments; }
            set { myDocuments = value; }
        }
    }
}
