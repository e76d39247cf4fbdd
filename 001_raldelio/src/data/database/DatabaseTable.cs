/*
 * Describes a database table as an information carrier made of a data module and a list of table
 * names, and checks it for completeness. The public Name property is only a view of the first
 * entry in the names list. LoadFromXmlString parses the input once with DTD processing prohibited
 * and only deserializes if that parse succeeds; any failure yields null. Check collects warnings
 * and errors into a TaskLog, choosing its rules by the inherited ObjectKind. IsExisting also
 * writes Configuration.InformationFormatUniqueName for the interface kind, so calling it changes
 * the configuration as well as returning a result.
 */
using raldelio.data.information;
using raldelio.data.settings;
using raldelio.system.tracking;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace raldelio.data.database
{

    /// <summary>
    /// The serialized root element is databaseTable in the namespace given here, and
    /// LoadFromXmlString deserializes against this same type, so XML with another root or namespace
    /// fails to load and returns null.
    /// </summary>
    [XmlType("DatabaseTable", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot("databaseTable", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    [Serializable()]
    public class DatabaseTable : InformationCarrier
    {
        public DatabaseTable()
            : base(InformationCarrierKind.ICKIND_INTERFACE)
        {
        }


        #region Administration properties

        private string myDataModule = null;
        /// <summary>
        /// Holds every table name; Name reads index 0, and IsExisting treats a non-empty list as
        /// proof of existence for the CINTERFACE kind.
        /// </summary>
        private List<string> myNames = new List<string>();

        public string DataModule
        {
            get { return myDataModule; }
            set { myDataModule = value; }
        }

        /// <summary>
        /// Ignored by the serializer so that a name is written only once, through Names.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            // Returns "" rather than null when the list is null or empty, so callers can call
            // string methods on the result without a null check.
            get
            {
                if (myNames != null && myNames.Count > 0)
                {
                    return myNames[0];
                }
                else
                {
                    return "";
                }
            }
            // Replaces the whole list instead of changing the first entry: with Names {"A","B"},
            // setting Name to "C" leaves Names as {"C"}.
            set
            {
                myNames = new List<string>
                {
                    value
                };
            }
        }

        /// <summary>
        /// Serialized as a names element that holds one name element per entry.
        /// </summary>
        [XmlArray("names")]
        [XmlArrayItem("name")]
        public List<string> Names
        {
            get { return myNames; }
            set { myNames = value; }
        }

        #endregion


        #region Administration

        /// <summary>
        /// Resets the module to "" rather than null and empties the names, so afterwards Name
        /// returns "" and IsExisting is false for the CINTERFACE kind.
        /// </summary>
        public override void InitializePath()
        {
            myDataModule = "";
            myNames = new List<string>();
        }

        public static InformationCarrier LoadFromXmlString(string aXmlString)
        {
            DatabaseTable myObjectRef = null;
            StringReader myXmlStringReader = null;

            try
            {
                // This first parse acts as a gate: a DTD in the input makes it throw because DTDs
                // are prohibited and no resolver is set, so deserialization never runs.
                XmlReaderSettings myTestSettings = new XmlReaderSettings();
                myTestSettings.DtdProcessing = DtdProcessing.Prohibit;
                myTestSettings.XmlResolver = null;
                XDocument myXmlTestDocument = XDocument.Load(XmlReader.Create(new StringReader(aXmlString), myTestSettings));

                XmlSerializer mySerializer = new XmlSerializer(typeof(DatabaseTable));
                // A second StringReader is needed because the first one was read to the end by
                // XDocument.Load.
                myXmlStringReader = new StringReader(aXmlString);
                myObjectRef = (DatabaseTable)mySerializer.Deserialize(XmlReader.Create(myXmlStringReader));
            }
            catch (Exception myException)
            {
                // Malformed XML, a DTD or a wrong root all end here; the message goes only to
                // debug output and the method returns null.
                Debug.WriteLine(myException.Message);
            }
            finally
            {
                if (myXmlStringReader != null)
                {
                    myXmlStringReader.Close();
                }
            }
            return myObjectRef;
        }

        /// <summary>
        /// Returns a new empty table whatever aStringValue holds.
        /// </summary>
        public static DatabaseTable LoadFromParamString(string aStringValue)
        {
            DatabaseTable myObjectRef = new DatabaseTable();
            return myObjectRef;
        }

        /// <summary>
        /// Rules by kind: CINTERFACE warns on missing names and may also check existence,
        /// SINTERFACE adds nothing, and every other kind reports missing names as an error. When
        /// aIsConfigurationChecked is true, the format name and the settings definition are then
        /// checked for every kind.
        /// </summary>
        public TaskLog Check(bool aIsTableExistence = true, bool aIsConfigurationChecked = true)
        {
            TaskLog myResult = new TaskLog();

            switch (ObjectKind)
            {
                case InformationCarrierObjectKind.OBJECT_KIND_CINTERFACE:
                    {
                        // Although this is only a warning, it has STOP criticality; with
                        // aIsTableExistence true, empty names also fail IsExisting, so the log
                        // gets both this warning and the error below.
                        if (myNames == null || myNames.Count == 0)
                        {
                            myResult.AddTaskWarning(
                                "Table missing.",
                                TaskResult.TaskResultCriticality.RESULT_CRITICALITY_STOP,
                                "",
                                "");
                        }

                        if (aIsTableExistence && !IsExisting())
                        {
                            myResult.AddTaskError(
                                "Table names not found.",
                                TaskResult.TaskResultCriticality.RESULT_CRITICALITY_STOP,
                                "",
                                "");
                        }
                    }
                    break;

                case InformationCarrierObjectKind.OBJECT_KIND_SINTERFACE:
                    break;

                // Existence is not checked here, so for the interface kind Check never triggers
                // the configuration update that IsExisting performs.
                default:
                    {
                        if (myNames == null || myNames.Count == 0)
                        {
                            myResult.AddTaskError(
                                "Table name missing.",
                                TaskResult.TaskResultCriticality.RESULT_CRITICALITY_STOP,
                                "",
                                "");
                        }
                    }
                    break;
            }

            if (aIsConfigurationChecked)
            {
                if (Configuration == null)
                {
                    myResult.AddTaskError(
                        "Configuration missing.",
                        TaskResult.TaskResultCriticality.RESULT_CRITICALITY_STOP,
                        "",
                        "");
                }
                else
                {
                    if (String.IsNullOrEmpty(Configuration.InformationFormatUniqueName))
                    {
                        myResult.AddTaskError(
                            "Format missing.",
                            TaskResult.TaskResultCriticality.RESULT_CRITICALITY_STOP,
                            "",
                            "");
                    }

                    // Only when the reference and its object are both present are the settings
                    // definition's own validity results merged into this log.
                    if (Configuration.SettingsDefinitionReference == null || Configuration.SettingsDefinitionReference.Object == null)
                    {
                        myResult.AddTaskError(
                            "No format settings definied.",
                            TaskResult.TaskResultCriticality.RESULT_CRITICALITY_STOP,
                            "",
                            "");
                    }
                    else
                    {
                        myResult.AddTaskResults((Configuration.SettingsDefinitionReference.Object as SettingsDefinition).CheckValidity());
                    }
                }
            }

            return myResult;
        }

        public bool IsExisting()
        {
            switch (ObjectKind)
            {
                case InformationCarrierObjectKind.OBJECT_KIND_CINTERFACE:
                    // For this kind, having at least one name counts as existing; nothing outside
                    // the object is consulted.
                    return myNames != null && myNames.Count > 0;

                case InformationCarrierObjectKind.OBJECT_KIND_INTERFACE:
                    // Requires the inherited Object and DataModule to be non-null, and
                    // Configuration must be non-null in both branches because it is written either
                    // way.
                    bool myResultI = (Object != null) && (DataModule != null);
                    if (myResultI)
                    {
                        // Only the module is upper-cased: DataModule "sales" and Name "Orders"
                        // give "/MODULE_SALES/DATALAYER_TAB/DATALAYER_TAB_Orders".
                        Configuration.InformationFormatUniqueName = string.Concat(
                            "/MODULE_",
                            DataModule.ToUpper(),
                            "/DATALAYER_TAB/DATALAYER_TAB_",
                            Name);
                    }
                    else
                    {
                        Configuration.InformationFormatUniqueName = null;
                    }

                    return myResultI;
            }

            // Every other kind, SINTERFACE included, is reported as not existing.
            return false;
        }

        public override TaskLog Repair()
        {
            return base.Repair();
        }

        #endregion
    }
}
