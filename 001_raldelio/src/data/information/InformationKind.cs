/*
 * Groups the formats that belong to one kind of information, together with the template class name
 * and template kind that are serialized, and a business library name and unique name kept only in
 * memory. The format list is exposed through a get-only property that XmlSerializer fills by
 * adding items to the existing list, and three lookups search it by unique name, name or id. Each
 * lookup compares case-insensitively by upper-casing both sides, returns the first match in list
 * order, and returns null for a null argument or when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using raldelio.data.objects;
using raldelio.data.templates;
using raldelio.data.repository;
using raldelio.data.information;

namespace raldelio.data.information
{
    [XmlType("InformationKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "informationKind", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class InformationKind : BaseObject
    {
        private String _businessLibraryName; //attribute
        private List<InformationFormat> _formats = new List<InformationFormat>();
        private String _templateClassName;
        private BaseDataTemplate.BaseDataTemplateKind _dataTemplateKind;
        /// <summary>
        /// Starts as an empty string so reading it never yields null before it is assigned.
        /// </summary>
        private String _uniqueName = "";


        public InformationKind():base()
        {
        }

        #region normal properties

        [XmlIgnore()]
        public String BusinessLibraryName
        {
            get
            {
                return _businessLibraryName;
            }
            set
            {
                _businessLibraryName = value;
            }

        }

        [XmlIgnore()]
        public String UniqueName
        {
            get
            {
                return _uniqueName;
            }
            set
            {
                _uniqueName = value;
            }
        }


        [XmlElement("dataTemplateKind")]
        public BaseDataTemplate.BaseDataTemplateKind DataTemplateKind
        {
            get
            {
                return _dataTemplateKind;
            }
            set
            {
                _dataTemplateKind = value;
            }
        }

        [XmlElement("templateClassName")]
        public String TemplateClassName
        {
            get
            {
                return _templateClassName;
            }
            set
            {
                _templateClassName = value;
            }
        }

        #endregion

        #region searchproperties

  
        /// <summary>
        /// No setter exists, so callers and the serializer add to this list instead of replacing
        /// it.
        /// </summary>
        [XmlArray("formats"), XmlArrayItem("format")]
        public List<InformationFormat> Formats
        {
            get
            {
                // Rebuilds the list if the field is ever null, so the lookups always have a
                // collection to iterate.
                if (_formats == null)
                {
                    _formats = new List<InformationFormat>();
                }
                return _formats;
            }
        }

        /// <summary>This function give back the default format with the nmme that is set
        /// i.e. : the first one that has the name the of the objects</summary>
        public InformationFormat GetFormatWithUniqueName(String aUniqueName)
        {
            // A null argument is answered before the loop, since calling ToUpper on it would
            // throw.
            if (aUniqueName == null)
            {
                return null;
            }
            
            foreach (InformationFormat myitem in this.Formats)
            {
                // For example, a format with unique name "Pdf" matches an argument of "PDF" or
                // "pdf"; when two formats share a name, the earlier one in the list wins.
                if (myitem.UniqueName.ToUpper() == aUniqueName.ToUpper())
                {
                    return myitem; 
                }
            }
            return null;
        }


        public InformationFormat GetFormatWithName(String aName)
        {
            if (aName == null)
            {
                return null;
            }

            foreach (InformationFormat myitem in this.Formats)
            {
                if (myitem.Name.ToUpper() == aName.ToUpper())
                {
                    return myitem;
                }
            }
            return null;
        }


        /// <summary>This function give back the first format that has the given id</summary>
        public InformationFormat GetFormatWithId(String aId)
        {
            if (aId == null)
            {
                return null;
            }

            // Ids are matched the same way as names, ignoring letter case.
            foreach (InformationFormat myitem in this.Formats)
            {
                if (myitem.Id.ToUpper() == aId.ToUpper())
                {
                    return myitem;
                }
            }
            return null;
        }



        #endregion


    }


}
