/*
 * Provides the shared base for saved model objects: identity, display text, dates, specification
 * levels and a protection flag, all written to XML except the business entity kind. Each new
 * instance gets a fresh GUID id and a generated name. Most setters raise PropertyChanged through
 * RaizePropertyChanged. Title and description labels fall back from a requested variant to a
 * default variant and then to the name. Update and Clone carry over only title and description.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

using raldelio.business.entities;
using raldelio.data.global;
using raldelio.data.information;

namespace raldelio.data.objects
{
    [Serializable]
    [XmlRoot("baseObject", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable=false)]
    [XmlType("BaseObject", Namespace="http://www.w3.org/2001/dkm.xsd")]
    public class BaseObject : System.ComponentModel.INotifyPropertyChanged
    {
        #region Variables

        private Boolean isProtected;

        /// <summary>
        /// Every instance, including one being deserialized, first receives a new GUID;
        /// XmlSerializer replaces it when an id attribute is present.
        /// </summary>
        private String id = NewGuid();
        private String namePreffix = "Object";
        private String name = "";
        private GlobalObjectAttribute title = new GlobalObjectAttribute();
        private GlobalObjectAttribute description = new GlobalObjectAttribute();
        /// <summary>
        /// Both dates start as the construction time in year, month, day order with milliseconds,
        /// and are stored as text rather than as DateTime.
        /// </summary>
        private String creationDate = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
        private String lastModificationDate = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");

        /// <summary>
        /// A new object starts with All, which Has treats as admitting every level except None.
        /// </summary>
        private List<InformationSpecificationLevel> specificationLevels = new List<InformationSpecificationLevel>() { InformationSpecificationLevel.All };

        [XmlIgnore]
        private BasicBusinessEntity basicBusinessEntity = BasicBusinessEntity.Change;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public BaseObject() : this(null, BasicBusinessEntity.None)
        {
        }

        /// <summary>
        /// A null or empty prefix keeps "Object". The name joins the prefix to the current tick
        /// count, for example "Node" followed by the tick digits, so objects built within the same
        /// tick get the same name while their ids still differ.
        /// </summary>
        public BaseObject(String aNamePreffix, BasicBusinessEntity aBasicBusinessEntity)
        {
            if (!String.IsNullOrEmpty(aNamePreffix))
            {
                namePreffix = aNamePreffix;
            }

            BasicBusinessEntity = aBasicBusinessEntity;

            name = namePreffix + DateTime.Now.Ticks.ToString();
        }

        #endregion

        #region Properties

        [XmlAttribute("id")]
        public String Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                RaizePropertyChanged("Id");
            }
        }

        [XmlAttribute("name")]
        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaizePropertyChanged("Name");
            }
        }
                 
        [XmlElement("title")]
        public GlobalObjectAttribute Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                RaizePropertyChanged("Title");
            }
        }

        [XmlElement("description")]
        public GlobalObjectAttribute Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                RaizePropertyChanged("Description");
            }
        }

        [XmlElement("creationDate")]
        public String CreationDate
        {
            get
            {
                return creationDate;
            }
            set
            {
                creationDate = value;
                RaizePropertyChanged("CreationDate");
            }
        }

        [XmlElement("lastModificationDate")]
        public String LastModificationDate
        {
            get
            {
                return lastModificationDate;
            }
            set
            {
                lastModificationDate = value;
                RaizePropertyChanged("LastModificationDate");
            }
        }

        [XmlElement("SpecificationLevels")]
        public List<InformationSpecificationLevel> SpecificationLevels
        {
            get
            {
                return specificationLevels;
            }
            set
            {
                specificationLevels = value;
                RaizePropertyChanged("SpecificationLevels");
            }
        }

        /// <summary>
        /// Unlike the other serialized properties, setting this raises no PropertyChanged.
        /// </summary>
        [XmlElement("isProtected")]
        public Boolean IsProtected
        {
            get
            {
                return isProtected;
            }
            set
            {
                isProtected = value;
            }
        }

        [XmlIgnore]
        public BasicBusinessEntity BasicBusinessEntity
        {
            get
            {
                return basicBusinessEntity;
            }
            set
            {
                basicBusinessEntity = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stamps the modification date in the same year, month, day form with milliseconds as the
        /// initial stamp and assigns it through
        /// the property, so PropertyChanged fires. Callers must invoke this themselves, because
        /// Update does not.
        /// </summary>
        public void DeclareUpdate()
        {
            LastModificationDate = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
        }

        /// <summary>
        /// Replaces title and description with new GlobalObjectAttribute instances built from the
        /// source's ones. A null argument changes nothing, and id, name, dates and levels are never
        /// taken from the source.
        /// </summary>
        public void Update(BaseObject aUpdateBaseObject)
        {
            if (aUpdateBaseObject != null)
            {
                Title = new GlobalObjectAttribute(aUpdateBaseObject.Title);
                Description = new GlobalObjectAttribute(aUpdateBaseObject.Description);
            }
        }

        /// <summary>
        /// Passing None or All, or having a null list, first discards the current list, so the
        /// result holds only that single level. Otherwise the level is appended, duplicates
        /// included. For example, on the default [All], adding X gives [All, X], which still admits
        /// every level through Has.
        /// </summary>
        public void AddSpecificationLevel(InformationSpecificationLevel aInformationSpecificationLevel)
        {
            if (specificationLevels == null || aInformationSpecificationLevel == InformationSpecificationLevel.None || aInformationSpecificationLevel == InformationSpecificationLevel.All)
            {
                specificationLevels = new List<InformationSpecificationLevel>();
            }

            specificationLevels.Add(aInformationSpecificationLevel);
        }

        /// <summary>
        /// This version sets only this object's flag.
        /// </summary>
        public virtual void Protect(Boolean aIsRecursive = true)
        {
            IsProtected = true;
        }

        public static String NewGuid()
        {
            return System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Tries the requested variant, then the default variant, and finally the object's name
        /// when both labels are null or empty; with the default arguments both lookups use "*".
        /// </summary>
        public String GetTitleLabel(String aVariantName = "*", String aDefaultVariantName = "*")
        {
            String tLabel = title.GetLabel(aVariantName);

            if (String.IsNullOrEmpty(tLabel))
            {
                tLabel = title.GetLabel(aDefaultVariantName);

                if (String.IsNullOrEmpty(tLabel))
                {
                    tLabel = name;
                }
            }

            return tLabel;
        }

        /// <summary>
        /// Uses the same fallback chain as GetTitleLabel, ending at the name rather than at any
        /// title text.
        /// </summary>
        public String GetDescriptionLabel(String aVariantName = "*", String aDefaultVariantName = "*")
        {
            String tLabel = description.GetLabel(aVariantName);

            if (String.IsNullOrEmpty(tLabel))
            {
                tLabel = description.GetLabel(aDefaultVariantName);

                if (String.IsNullOrEmpty(tLabel))
                {
                    tLabel = name;
                }
            }

            return tLabel;
        }

        /// <summary>
        /// Returns a fresh BaseObject with its own new id, name and dates and the default levels.
        /// Only title and description are carried over, built from this object's ones.
        /// </summary>
        public virtual BaseObject Clone()
        {
            return new BaseObject() { Description = new GlobalObjectAttribute(Description), Title = new GlobalObjectAttribute(Title)
            };
        }

        /// <summary>
        /// The null check skips raising the event when no handler is attached.
        /// </summary>
        protected void RaizePropertyChanged(String aPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(aPropertyName));
            }
        }

        #endregion
    }
}
