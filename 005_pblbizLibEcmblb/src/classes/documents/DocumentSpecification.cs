/*
 * Holds which document collections a document belongs to, a relative path to a sub-collection and
 * mapped element values, all stored as XML. The live CollectionRoots objects are not written to
 * XML. Every change to them rebuilds the serialized list of root ids, whether the whole collection
 * is replaced or items are added or removed in place, so the id list follows the current roots.
 * After deserialization only the ids, the path and the element values are restored, and
 * CollectionRoots is the empty collection made by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.system.script;
using raldelio.data;
using raldelio.data.database;
using raldelio.data.mapping;
using System.Collections.Specialized;

namespace pbl_bizLibEcm_blb.classes.documents
{
    [Serializable]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "DocumentSpecification")]
    [XmlRoot(Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false, ElementName = "documentSpecification")]
    public class DocumentSpecification : BaseObject
    {
        /// <summary>
        /// XmlIgnore keeps the collection objects out of the XML, and _CollectionRootIds stands in
        /// for them there.
        /// </summary>
        [XmlIgnore()]
        public ObservableCollection<DocumentCollection> CollectionRoots
        {
            get
            {
                return this.listDocumenCollection_;
            }
            set
            {
                // Assigning the same instance again does nothing, so the handler is not attached
                // twice to one collection.
                if (this.listDocumenCollection_ != value)
                {
                    if ((this.listDocumenCollection_ != null))
                    {
                        this.listDocumenCollection_.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.ListDocumenCollection__CollectionChanged);
                    }
                    this.listDocumenCollection_ = value;
                    if ((this.listDocumenCollection_ != null))
                    {
                        // Subscribing here makes in-place adds and removes on the new collection
                        // refresh the ids too.
                        this.listDocumenCollection_.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.ListDocumenCollection__CollectionChanged);
                    }
                    // This also runs when value is null, and that resets the ids to an empty list.
                    this.OnListDocumenCollection_Changed();
                }
            }
        }

        /// <summary>
        /// This is the stored form of CollectionRoots. Ids set here directly are overwritten the
        /// next time the roots change.
        /// </summary>
        [XmlArray("CollectionRootIds")]
        [XmlArrayItem("CollectionRootId")]
        public List<string> _CollectionRootIds
        {
            get
            {
                return this.collectionRootIds_;
            }
            set
            {
                this.collectionRootIds_ = value;
            }
        }

        [XmlElement("SubCollectionRelativePath")]
        public DataExpression SubCollectionRelativePath
        {
            get
            {
                return this.subCollectionRelativePath_;
            }
            set
            {
                if ((this.subCollectionRelativePath_ != value))
                {
                    this.subCollectionRelativePath_ = value;
                }
            }
        }

        [XmlArray("ElementValues")]
        [XmlArrayItem("ElementValue")]
        public List<ObjectMappingElement> ElementValues
        {
            get
            {
                return this.elementValues_;
            }
            set
            {
                if ((this.elementValues_ != value))
                {
                    this.elementValues_ = value;
                }
            }
        }

        private void OnListDocumenCollection_Changed()
        {
            if ((this.listDocumenCollection_ != null))
            {
                // For example, roots [A with Id "1", null, B with Id "2"] give ids ["1", "", "2"].
                // A null entry keeps its slot, so positions match the roots.
                collectionRootIds_ = listDocumenCollection_.Select(x=> x != null ? x.Id : "").ToList();
            }
            else {
                collectionRootIds_ = new List<string>();
            }
            this.RaizePropertyChanged("CollectionRoots");
        }

        private void ListDocumenCollection__CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnListDocumenCollection_Changed();
        }

        /// <summary>
        /// The field initializer creates the collection without going through the property setter,
        /// so the handler is attached here instead. The ids stay null until the roots first change
        /// or deserialization sets them.
        /// </summary>
        public DocumentSpecification()
        {
            this.listDocumenCollection_.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.ListDocumenCollection__CollectionChanged);
            
        }
        
        private List<String> collectionRootIds_;

        private List<String> id_ = new List<String>();

        private ObservableCollection<DocumentCollection> listDocumenCollection_ = new ObservableCollection<DocumentCollection>();

        private DataExpression subCollectionRelativePath_ = new DataExpression();

        private List<ObjectMappingElement> elementValues_ = new List<ObjectMappingElement>();

        /// <summary>
        /// Links the roots again, after an XML load, to the collections of the context's library.
        /// </summary>
        public void BuildRootCollections(pbl_bizLibEcm_blb.context.DataContext_ecm_standard aDataContext)
        {
            if (aDataContext == null || _CollectionRootIds == null) return;
            CollectionRoots = new ObservableCollection<DocumentCollection>(_CollectionRootIds.Select(o => aDataContext.GetDocumentCollectionWithId(o)).Where(o => o != null));
        }
    }
}
