/*
 * Describes where a piece of information comes from and checks that description before it is used.
 * An InformationReference holds a source kind plus the fields that locate data in that source:
 * file path, inline string, field name or index, object id, XPath and business entity name.
 * Everything except the query is written to XML. Check reads the kind and path to build a TaskLog
 * of problems. The extension class beside it decides whether a list of specification levels admits
 * a given level.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

using raldelio.system;
using raldelio.system.script;
using raldelio.data.information;
using raldelio.data.database;
using raldelio.system.tracking;
using raldelio.business.entities;
using System.Linq;

namespace raldelio.data.information
{
    [Serializable]
    [XmlRoot(ElementName="information.reference", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable=false)]
    [XmlType("InformationReference", Namespace="http://www.w3.org/2001/dkm.xsd")]
    public class InformationReference
    {
        #region Variables

        /// <summary>
        /// Selects which branch Check runs; a default-constructed reference keeps the enum's
        /// default value.
        /// </summary>
        private DataSourceKind dataSourceKind;
        /// <summary>
        /// Held in memory only, because the XmlIgnore on its property keeps it out of the
        /// serialized form.
        /// </summary>
        private DbDataQuerySimple dataQuery;

        private string filePath = "";
        private string dataString = "";
        private string dataFieldName = "";
        /// <summary>
        /// Starts at -1, unlike the string locators, which all start empty.
        /// </summary>
        private int dataFieldIndex = -1;
        private string objectId = "";
        private string xPath = "";
        private string dataBusinessEntity = "";

        #endregion

        #region Constructor

        /// <summary>
        /// Needed by XmlSerializer, which requires a parameterless constructor; the source kind
        /// then comes from the dataSourceKind element or stays at its default.
        /// </summary>
        public InformationReference()
        {
        }

        public InformationReference(DataSourceKind aDataSourceKind)
        {
            dataSourceKind = aDataSourceKind;
        }

        #endregion

        #region Properties

        [XmlElement("dataFieldIndex")]
        public int DataFieldIndex
        {
            get
            {
                return dataFieldIndex;
            }
            set
            {
                dataFieldIndex = value;
            }
        }

        [XmlElement("dataBusinessEntity")]
        public string DataBusinessEntity
        {
            get
            {
                return dataBusinessEntity;
            }
            set
            {
                dataBusinessEntity = value;
            }
        }

        [XmlElement("xPath")]
        public string XPath
        {
            get
            {
                return xPath;
            }
            set
            {
                xPath = value;
            }
        }

        [XmlElement("dataSourceKind")]
        public DataSourceKind DataSourceKind
        {
            get
            {
                return dataSourceKind;
            }
            set
            {
                dataSourceKind = value;
            }
        }

        [XmlElement("filePath")]
        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
            }
        }

        [XmlElement("dataString")]
        public string DataString
        {
            get
            {
                return dataString;
            }
            set
            {
                dataString = value;
            }
        }

        [XmlElement("dataFieldName")]
        public string DataFieldName
        {
            get
            {
                return dataFieldName;
            }
            set
            {
                dataFieldName = value;
            }
        }

        [XmlElement("objectId")]
        public string ObjectId
        {
            get
            {
                return objectId;
            }
            set
            {
                objectId = value;
            }
        }

        [XmlIgnore]
        public DbDataQuerySimple DataQuery
        {
            get
            {
                return dataQuery;
            }
            set
            {
                dataQuery = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validates the reference according to its source kind and returns the collected errors
        /// instead of throwing. Without aResultId each error gets a short numeric code; with one
        /// the code becomes a prefixed key ending in that id. For example, aResultId "R1" with an
        /// empty path gives "ERROR_REFERENCEMISSINGFILEPATH:R1". Kinds other than the two handled
        /// here return an empty log.
        /// </summary>
        public TaskLog Check(string aResultId = null)
        {
            TaskLog taskLog = new TaskLog();

            switch(dataSourceKind)
            {
                case DataSourceKind.File:
                    // Any exception raised inside this block is caught and recorded as an error
                    // entry, so it never reaches the caller.
                    try
                    {
                        if (String.IsNullOrEmpty(filePath))
                        {
                            taskLog.AddTaskError(
                                "File path missing in reference.",
                                TaskResult.TaskResultCriticality.Frozen,
                                "",
                                "The file path is missing in reference.",
                                aResultId == null ? "701" : "ERROR_REFERENCEMISSINGFILEPATH:" + aResultId);
                        }
                        else
                        {
                            // Only existence is tested, at the moment of the call; the file is not
                            // opened or read here.
                            if (!File.Exists(filePath))
                            {
                                taskLog.AddTaskError(
                                    "File not existing in reference.",
                                    TaskResult.TaskResultCriticality.Frozen,
                                    "",
                                    "Could not find the file path specified in the reference.",
                                    aResultId == null ? "702" : "ERROR_REFERENCEFILENOTEXISTING:" + aResultId);
                            }
                        }
                    }
                    catch
                    {
                        taskLog.AddTaskError(
                            "Bad file path missing in reference.",
                            TaskResult.TaskResultCriticality.Frozen,
                            "",
                            "The file path specified in reference is not correct.",
                            aResultId == null ? "702" : "ERROR_REFERENCEMISSINGFILEPATH:" + aResultId);
                    }

                    break;
                // For this kind only the emptiness of filePath is tested; the file's existence is
                // not checked.
                case DataSourceKind.File_JsonInXml:

                    if (String.IsNullOrEmpty(filePath))
                    {
                        taskLog.AddTaskError(
                            "Empty text in reference.",
                            TaskResult.TaskResultCriticality.Frozen,
                            "",
                            "The text is empty in reference.",
                            aResultId == null ? "703" : "WARNING_REFERENCETEXTMISSING:" + aResultId);
                    }

                    break;
                default:

                    break;

            }            

            return taskLog;
        }

        #endregion
    }    

    /// <summary>
    /// Interprets lists of specification levels in which All acts as a wildcard.
    /// </summary>
    public static class InformationSpecificationLevelExtention {

        /// <summary>
        /// Returns false for None whatever the list holds; otherwise returns true if the list
        /// contains All or the level itself. For example, [All] admits every level except None, [A]
        /// admits only A, and an empty list admits nothing. Because None short-circuits, a null
        /// list throws only for other levels.
        /// </summary>
        public static Boolean Has(this List<InformationSpecificationLevel> someInformationSpecificationLevels, InformationSpecificationLevel aInformationSpecificationLevel) {        
            return (aInformationSpecificationLevel != InformationSpecificationLevel.None)&&((someInformationSpecificationLevels.Contains(InformationSpecificationLevel.All))||(someInformationSpecificationLevels.Contains(aInformationSpecificationLevel)));
        }         
    }
}
