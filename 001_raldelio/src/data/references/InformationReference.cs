/*
 * Describes where a piece of information comes from: a source-kind tag plus one field for each
 * kind of source (file path, data string, script, object id, query, live object, XPath and
 * others), marked up so XmlSerializer can write and read it. Reset, Clone and Check all work on
 * the same private fields. Check reads mySourceKind first and then validates only the one field
 * that kind needs, so the kind must be set before Check can report on the matching field. Each
 * problem found becomes one entry in a new TaskLog, which is returned to the caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using raldelio.system.tracking;

namespace raldelio.data.references
{
    /// <summary>
    /// Serialized as the information.reference element. Only the field that matches SourceKind
    /// matters to Check; the other fields keep their starting values, which are empty strings, -1
    /// and null.
    /// </summary>
    [Serializable()]
    [XmlType("InformationReference", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "information.reference", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class InformationReference
    {

        /// <summary>
        /// Has no initializer, so after the parameterless constructor it holds None (0).
        /// </summary>
        private InformationReferenceSourceKind mySourceKind;
        private string myFilePath = "";
        private string myDataString = "";
        private string myDataFieldName = "";
        private int myDataFieldIndex = -1;
        private string myObjectId = "";
        private raldelio.data.database.query.DbDataQuerySimple myDataQuery;
        private object myObject;
        private string myXPath = "";
        private string myDataBusinessEntity = "";
        private string myScript = "";

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild an instance while
        /// reading XML.
        /// </summary>
        public InformationReference()
        {
        }

        public InformationReference(
                InformationReferenceSourceKind aDataSourceKind)
        {

            mySourceKind = aDataSourceKind;
        }

        /// <summary>
        /// XmlIgnore keeps the live object out of the XML, so after a write and read Object is null
        /// and only ObjectId remains.
        /// </summary>
        [XmlIgnore]
        public object Object
        {
            get { return myObject; }
            set { myObject = value; }
        }

        [XmlElement("dataFieldIndex")]
        public int DataFieldIndex
        {
            get { return myDataFieldIndex; }
            set { myDataFieldIndex = value; }
        }
        [XmlElement("dataBusinessEntity")]
        public string DataBusinessEntity
        {
            get { return myDataBusinessEntity; }
            set { myDataBusinessEntity = value; }
        }
        [XmlElement("xPath")]
        public string XPath
        {
            get { return myXPath; }
            set { myXPath = value; }
        }
        [XmlElement("sourceKind")]
        public InformationReferenceSourceKind SourceKind
        {
            get { return mySourceKind; }
            set { mySourceKind = value; }
        }
        [XmlElement("filePath")]
        public string FilePath
        {
            get { return myFilePath; }
            set { myFilePath = value; }
        }
        [XmlElement("dataString")]
        public string DataString
        {
            get { return myDataString; }
            set { myDataString = value; }
        }
        [XmlElement("dataFieldName")]
        public string DataFieldName
        {
            get { return myDataFieldName; }
            set { myDataFieldName = value; }
        }
        [XmlElement("objectId")]
        public string ObjectId
        {
            get { return myObjectId; }
            set { myObjectId = value; }
        }
        [XmlElement("dataQuery")]
        public raldelio.data.database.query.DbDataQuerySimple DataQuery
        {
            get { return myDataQuery; }
            set { myDataQuery = value; }
        }
        [XmlElement("script")]
        public string Script
        {
            get { return myScript; }
            set { myScript = value; }
        }

        #region "functions"

        /// <summary>
        /// Sets only the kind and the object id. The kind becomes None, for which Check adds no
        /// error. ObjectId becomes null rather than empty, but IsNullOrEmpty treats both the same.
        /// Every other field keeps its value.
        /// </summary>
        public void Reset()
        {

            this.SourceKind = InformationReferenceSourceKind.None;
            this.ObjectId = null;
        }

        /// <summary>
        /// Assigns every property straight across, so DataQuery and Object are not deep-copied
        /// here. The method is virtual, but this version always builds a plain
        /// InformationReference, so a derived type that does not override it loses its own fields.
        /// </summary>
        public virtual InformationReference Clone()
        {

            InformationReference lDocumentReference = new InformationReference();

            lDocumentReference.DataBusinessEntity = this.DataBusinessEntity;
            lDocumentReference.DataFieldIndex = this.DataFieldIndex;
            lDocumentReference.DataFieldName = this.DataFieldName;
            lDocumentReference.DataQuery = this.DataQuery;
            lDocumentReference.SourceKind = this.SourceKind;
            lDocumentReference.DataString = this.DataString;
            lDocumentReference.FilePath = this.FilePath;
            lDocumentReference.Object = this.Object;
            lDocumentReference.ObjectId = this.ObjectId;
            lDocumentReference.Script = this.Script;
            lDocumentReference.XPath = this.XPath;

            return lDocumentReference;
        }

        #endregion

        #region "Checks"

        /// <summary>
        /// Starts from a new TaskLog, so when no error is added the log holds nothing from earlier
        /// calls. When aResultId is null each error gets a numeric code from 701 to 704. Otherwise
        /// it gets a key plus the id: for example, aResultId "A1" with TextFile and an empty path
        /// gives "ERROR_REFERENCEMISSINGFILEPATH:A1". Kinds that have no case here, such as
        /// XmlFile, Database or WebService, reach default and get no error.
        /// </summary>
        public TaskLog Check(string aResultId = null)
        {

            TaskLog lTaskLog = new TaskLog();
            switch (mySourceKind)
            {
                // A missing script is reported with the same code 704 and the same key as a
                // missing XmlString data string.
                case InformationReferenceSourceKind.DkMScript:
                    if (string.IsNullOrEmpty(myScript))
                    {
                        lTaskLog.AddTaskError("Script missing in reference.",
                                        TaskResult.TaskResultCriticality.High,
                                        "",
                                        "The script is empty in reference.",
                                        (aResultId == null) ? "704" :
                            "WARNING_REFERENCEDATASTRINGMISSING:" + aResultId);
                    }
                    break;
                case InformationReferenceSourceKind.DynamicDataContext:
                    if (string.IsNullOrEmpty(this.myObjectId))
                    {
                        lTaskLog.AddTaskError("Object ID missing in reference.",
                                        TaskResult.TaskResultCriticality.High,
                                        "",
                                        "The object ID is empty in reference.",
                                        (aResultId == null) ? "704" :
                            "WARNING_OBJECTIDMISSING:"+aResultId);
                    }
                    break;
                case InformationReferenceSourceKind.TextFile:
                    // Anything thrown while testing the path is caught and turned into one error
                    // with code 702 and the missing-path key, so Check itself does not throw here.
                    try
                    {
                        if (string.IsNullOrEmpty(this.myFilePath))
                        {
                            lTaskLog.AddTaskError(
                                    "File path missing in reference.",
                                    TaskResult.TaskResultCriticality.High,
                                    "",
                                    "The file path is missing in reference.",
                                    (aResultId == null) ? "701" :
                                "ERROR_REFERENCEMISSINGFILEPATH:" + aResultId);
                        }
                        else
                        {
                            // File.Exists also returns false for a directory, an invalid path or a
                            // file the process cannot reach, so all of these produce the "not
                            // existing" error.
                            if (!File.Exists(this.myFilePath))
                            {
                                lTaskLog.AddTaskError("File not existing in reference.",
                                    TaskResult.TaskResultCriticality.High,
                                    "",
                                    "Could not find the file path specified in the reference.",
                                    (aResultId == null) ? "702" :
                            "ERROR_REFERENCEFILENOTEXISTING:" + aResultId);
                            }
                        }
                    }
                    catch
                    {
                        lTaskLog.AddTaskError("Bad file path missing in reference.",
                                    TaskResult.TaskResultCriticality.High,
                                    "",
                                    "The file path specified in reference is not correct.",
                                    (aResultId == null) ? "702" :
                        "ERROR_REFERENCEMISSINGFILEPATH:" + aResultId);
                    }
                    break;
                case InformationReferenceSourceKind.XmlString:
                    if (string.IsNullOrEmpty(this.myDataString))
                    {
                        lTaskLog.AddTaskError("Data string missing in reference.",
                                        TaskResult.TaskResultCriticality.High,
                                        "",
                                        "The data string is empty in reference.",
                                        (aResultId == null) ? "704" :
                            "WARNING_REFERENCEDATASTRINGMISSING:" + aResultId);
                    }
                    break;
                // An empty TextString gets its own code, 703, apart from the 704 used for
                // XmlString.
                case InformationReferenceSourceKind.TextString:
                    if (string.IsNullOrEmpty(this.myDataString))
                    {
                        lTaskLog.AddTaskError("Empty text in reference.",
                                        TaskResult.TaskResultCriticality.High,
                                        "",
                                        "The text is empty in reference.",
                                        (aResultId == null) ? "703" :
                            "WARNING_REFERENCETEXTMISSING:" + aResultId);

                    }
                    break;
                default:
                    break;
            }
            return lTaskLog;
        }

        #endregion


    }
}
