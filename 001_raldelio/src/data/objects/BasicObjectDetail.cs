/*
 * Holds a list of named attributes in which names match regardless of letter case, and maps them
 * to and from XML with XmlSerializer. Adding, reading, changing and removing all go through one
 * case-insensitive name search, so a name is stored only once when added through AddAttribute. The
 * two static loaders read XML, may validate it against schemas embedded in the raldelio
 * assembly, and only then deserialize it. They never throw: problems go into a local TaskLog that
 * is merged into the caller's log. SaveXml, ToXml and Clone turn the current attribute list into a
 * file, a string or a new object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using raldelio.data.serialization;
using raldelio.system.tracking;

namespace raldelio.data.objects
{
    [XmlRoot(ElementName = "object.detail", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlType("BasicObjectDetail", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class BasicObjectDetail
    {
        private List<BasicObjectAttribute> iAttributes = new List<BasicObjectAttribute>();

        public BasicObjectDetail() { }

        /// <summary>
        /// Each row gives the name at index 0 and the value at index 1, and any further entries are
        /// ignored. A row shorter than two entries throws IndexOutOfRangeException. Because
        /// AddAttribute keeps the first of any duplicate, {{"Color","red"},{"COLOR","blue"}} stores
        /// only Color=red.
        /// </summary>
        public BasicObjectDetail(string[][] aDetailAttributeTable)
        {
            foreach (string[] lDetailAttribute in aDetailAttributeTable)
            {
                AddAttribute(lDetailAttribute[0], lDetailAttribute[1]);
            }
        }

        [XmlArray("attributes")]
        [XmlArrayItem("attribute")]
        public List<BasicObjectAttribute> Attributes
        {
            // Replaces a null list, for example one assigned through the setter, with an empty
            // list, so readers of this property always get a list.
            get
            {
                if (iAttributes == null)
                {
                    iAttributes = new List<BasicObjectAttribute>();
                }
                return iAttributes;
            }
            set
            {
                iAttributes = value;
            }
        }

        /// <summary>
        /// Returns the attribute now stored under the name. When an attribute whose name differs
        /// only in case already exists, that existing one is returned unchanged and the argument is
        /// discarded. Null input or a null name adds nothing and returns null.
        /// </summary>
        public BasicObjectAttribute AddAttribute(BasicObjectAttribute aBasicObjectAttribute)
        {
            if (aBasicObjectAttribute == null) return null;
            if (aBasicObjectAttribute.Name == null) return null;
            foreach (BasicObjectAttribute lAttribute in iAttributes)
            {
                if (lAttribute.Name == null) continue;
                // Comparing the upper-case forms makes "Size" and "SIZE" the same name.
                if (lAttribute.Name.ToUpper().Equals(aBasicObjectAttribute.Name.ToUpper()))
                {
                    return lAttribute;
                }
            }
            iAttributes.Add(aBasicObjectAttribute);
            return aBasicObjectAttribute;
        }

        /// <summary>
        /// Builds the attribute first, so an existing name still returns the stored attribute and
        /// keeps its old value rather than aValue.
        /// </summary>
        public BasicObjectAttribute AddAttribute(string aName, string aValue)
        {
            BasicObjectAttribute lBasicObjectAttribute = new BasicObjectAttribute(aName, aValue);
            return AddAttribute(lBasicObjectAttribute);
        }

        /// <summary>
        /// Changes an existing attribute only: when no attribute has the name, nothing is created
        /// and the call does nothing.
        /// </summary>
        public void SetAttributeValue(string aName, string aValue)
        {
            BasicObjectAttribute lBasicObjectAttribute = GetAttributeWithName(aName);
            if (lBasicObjectAttribute != null)
            {
                lBasicObjectAttribute.SetValue(aValue);
            }
        }

        /// <summary>
        /// Like the single-value overload, it does nothing when the name is not found.
        /// </summary>
        public void SetAttributeValue(string aName, List<string> someValues)
        {
            BasicObjectAttribute lBasicObjectAttribute = GetAttributeWithName(aName);
            if (lBasicObjectAttribute != null)
            {
                lBasicObjectAttribute.SetValues(someValues);
            }
        }

        public void RemoveAttribute(string aUniqueName)
        {
            // Removes at most one attribute, the first whose name matches regardless of case.
            if (aUniqueName == null) return;
            BasicObjectAttribute lAttribute;
            foreach (BasicObjectAttribute lBasicObjectAttribute in iAttributes)
            {
                lAttribute = lBasicObjectAttribute;
                if (lAttribute.Name == null) continue;
                if (lAttribute.Name.ToUpper().Equals(aUniqueName.ToUpper()))
                {
                    iAttributes.Remove(lAttribute);
                    // Leaving the loop right after the removal is required, because continuing to
                    // enumerate a List that has just changed throws InvalidOperationException.
                    break;
                }
            }
        }

        public bool HasAttributes()
        {
            return iAttributes.Count > 0;
        }

        public BasicObjectAttribute GetAttributeWithName(string aName)
        {
            // Attributes with a null name are skipped. The first match in list order wins, and
            // null comes back when nothing matches.
            if (aName == null) return null;
            foreach (BasicObjectAttribute lAttribute in iAttributes)
            {
                if (lAttribute.Name != null &&
                    lAttribute.Name.ToUpper().Equals(aName.ToUpper()))
                {
                    return lAttribute;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null both when the attribute is missing and, depending on GetValue, possibly
        /// when it exists, so a null result does not prove the name is absent.
        /// </summary>
        public string GetAttributeValue(string aName)
        {
            BasicObjectAttribute lAttribute = GetAttributeWithName(aName);
            if (lAttribute != null)
            {
                return lAttribute.GetValue();
            }
            return null;
        }

        public bool HasAttributeWithName(string aName)
        {
            return GetAttributeWithName(aName) != null;
        }

        /// <summary>
        /// Builds an indented outline. For example, GetTextNode("detail", "") yields "detail\n",
        /// then "\tdetail:attributes\n", then each attribute's own outline with the path
        /// "detail:attributes:attribute" and indent "\t\t".
        /// </summary>
        public string GetTextNode(string aNodeName, string aIndent)
        {
            string lText = "";
            lText += "" + aIndent + aNodeName + "\n";
            lText += "\t" + aIndent + aNodeName + ":attributes\n";
            foreach (BasicObjectAttribute lBasicObjectAttribute in Attributes)
            {
                lText += lBasicObjectAttribute.GetTextNode(aNodeName + ":attributes:attribute", "\t\t" + aIndent);
            }
            return lText;
        }

        /// <summary>
        /// Always returns an object and never null: on validation errors or any exception the
        /// result is a new empty ObjectDetail. The result is an ObjectDetail, not a
        /// BasicObjectDetail.
        /// </summary>
        public static ObjectDetail Load(string aFilePath, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            ObjectDetail lObjectDetail = new ObjectDetail();
            // An independent local log collects this load's problems, so the check below sees only
            // them and not older entries in the caller's log.
            TaskLog lLoadTaskLog = new TaskLog(TaskLog.LogMode.INDEPENDENT);
            try
            {
                XmlReaderSettings lReaderSettings = new XmlReaderSettings();
                // With DTDs prohibited, a document that contains a DTD throws an XmlException
                // here, which the catch below records.
                lReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                XDocument lDocument;
                using (XmlReader lDocumentReader = XmlReader.Create(aFilePath, lReaderSettings))
                {
                    lDocument = XDocument.Load(lDocumentReader);
                }
                if (aIsCheckXml)
                {
                    XmlSchemaSet lSchemas = null;
                    Assembly lAssembly = Assembly.Load("raldelio");
                    List<string> lResourceNames = new List<string>();
                    lResourceNames.Add("raldelio.data.xsd.ObjectDetail.xsd");
                    lResourceNames.Add("raldelio.data.xsd.BasicObjectAttribute.xsd");
                    lResourceNames.Add("raldelio.data.xsd.BasicObjectAttributeValueType.xsd");
                    lResourceNames.Add("raldelio.data.xsd.GlobalBasicObjectAttribute.xsd");
                    lResourceNames.Add("raldelio.data.xsd.GlobalBasicObjectAttributeValue.xsd");
                    lResourceNames.Add("raldelio.data.xsd.GlobalBasicObjectAttributeValueType.xsd");
                    lSchemas = XsdLoader.LoadXmlSchemaSet(lSchemas, lAssembly, lResourceNames);
                    // Each schema violation becomes an EMERGENCY error in the local log, and
                    // validation carries on to report all of them.
                    lDocument.Validate(lSchemas, delegate(object sender, ValidationEventArgs e)
                    {
                        lLoadTaskLog.AddTaskError("Xml String not valid.", TaskResult.TaskResultCriticality.EMERGENCY, "", e.Message);
                    });
                }
                // Deserializing only when the log is clean keeps invalid input from producing a
                // partly filled object.
                if (!(lLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings()))
                {
                    XmlSerializer lSerializer = new XmlSerializer(typeof(ObjectDetail));
                    // The file is opened a second time because the XDocument above was only used
                    // for validation.
                    using (StreamReader lStreamReader = new StreamReader(aFilePath))
                    {
                        lObjectDetail = (ObjectDetail)lSerializer.Deserialize(XmlReader.Create(lStreamReader));
                    }
                }
            }
            catch (Exception lException)
            {
                lLoadTaskLog.AddTaskException(lException,
                                              TaskResult.TaskResultCriticality.EMERGENCY, "");
            }
            // The caller's log is optional. With null, all problem details are lost and only the
            // empty result shows the failure.
            if (aLoadTaskLog != null)
            {
                aLoadTaskLog.AddTaskResults(lLoadTaskLog);
            }
            return lObjectDetail;
        }

        /// <summary>
        /// Same steps as Load, but the XML comes from a string. A null string throws inside the try
        /// and is logged, and an empty ObjectDetail is returned.
        /// </summary>
        public static ObjectDetail LoadFromXmlString(string aXmlString, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            ObjectDetail lObjectDetail = new ObjectDetail();
            TaskLog lLoadTaskLog = new TaskLog(TaskLog.LogMode.INDEPENDENT);
            try
            {
                XmlReaderSettings lReaderSettings = new XmlReaderSettings();
                lReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                XDocument lDocument;
                using (XmlReader lDocumentReader = XmlReader.Create(new StringReader(aXmlString), lReaderSettings))
                {
                    lDocument = XDocument.Load(lDocumentReader);
                }
                if (aIsCheckXml)
                {
                    XmlSchemaSet lSchemas = null;
                    Assembly lAssembly = Assembly.Load("raldelio");
                    List<string> lResourceNames = new List<string>();
                    lResourceNames.Add("raldelio.data.xsd.ObjectDetail.xsd");
                    lResourceNames.Add("raldelio.data.xsd.BasicObjectAttribute.xsd");
                    lResourceNames.Add("raldelio.data.xsd.BasicObjectAttributeValueType.xsd");
                    lResourceNames.Add("raldelio.data.xsd.GlobalBasicObjectAttribute.xsd");
                    lResourceNames.Add("raldelio.data.xsd.GlobalBasicObjectAttributeValue.xsd");
                    lResourceNames.Add("raldelio.data.xsd.GlobalBasicObjectAttributeValueType.xsd");
                    lSchemas = XsdLoader.LoadXmlSchemaSet(lSchemas, lAssembly, lResourceNames);
                    lDocument.Validate(lSchemas, delegate(object sender, ValidationEventArgs e)
                    {
                        lLoadTaskLog.AddTaskError("Xml String not valid.", TaskResult.TaskResultCriticality.EMERGENCY, "", e.Message);
                    });
                }
                if (!(lLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings()))
                {
                    XmlSerializer lSerializer = new XmlSerializer(typeof(ObjectDetail));
                    // A fresh StringReader is needed because the one used for validation has
                    // already been read to its end.
                    StringReader lStringReader = new StringReader(aXmlString);
                    lObjectDetail = (ObjectDetail)lSerializer.Deserialize(XmlReader.Create(lStringReader));
                }
            }
            catch (Exception lException)
            {
                lLoadTaskLog.AddTaskException(lException,
                                              TaskResult.TaskResultCriticality.EMERGENCY, "");
            }
            if (aLoadTaskLog != null)
            {
                aLoadTaskLog.AddTaskResults(lLoadTaskLog);
            }
            return lObjectDetail;
        }

        /// <summary>
        /// Returns true only after serialization finishes. An empty path returns false without
        /// writing, and any exception, such as an invalid path or a denied write, is swallowed and
        /// also gives false.
        /// </summary>
        public bool SaveXml(string aFilePath)
        {
            bool lIsSaved = false;
            StreamWriter lStreamWriter = null;
            try
            {
                if (aFilePath != "")
                {
                    // A path with no directory part, such as "out.xml", gives an empty directory,
                    // so nothing is created and the file lands in the current directory.
                    string lDirectory = Path.GetDirectoryName(aFilePath);
                    if (!string.IsNullOrEmpty(lDirectory) && !Directory.Exists(lDirectory))
                    {
                        Directory.CreateDirectory(lDirectory);
                    }
                    // Serializing with GetType() writes the runtime type, so a derived object is
                    // saved with its own members.
                    XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                    lStreamWriter = new StreamWriter(aFilePath);
                    xmlSerializer.Serialize(lStreamWriter, this);
                    lIsSaved = true;
                }
            }
            catch
            {
                lIsSaved = false;
            }
            finally
            {
                // Closing in finally releases the file handle even when serialization throws
                // partway, which can leave a partial file behind.
                if (lStreamWriter != null) lStreamWriter.Close();
            }
            return lIsSaved;
        }

        /// <summary>
        /// Returns the serialized XML, or an empty string when serialization throws, because the
        /// exception is swallowed.
        /// </summary>
        public string ToXml()
        {
            string lXmlText = "";
            StringWriter lStringWriter = null;
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                lStringWriter = new StringWriter();
                xmlSerializer.Serialize(lStringWriter, this);
                lXmlText = lStringWriter.ToString();
                return lXmlText;
            }
            catch
            {
            }
            finally
            {
                if (lStringWriter != null) lStringWriter.Close();
            }
            return lXmlText;
        }

        /// <summary>
        /// Each attribute is copied through its own Clone and added straight to the list, skipping
        /// AddAttribute's name check, so the copy keeps the same entries in the same order.
        /// </summary>
        public BasicObjectDetail Clone()
        {
            BasicObjectDetail lClone = new BasicObjectDetail();
            foreach (BasicObjectAttribute lBasicObjectAttribute in Attributes)
            {
                lClone.Attributes.Add(lBasicObjectAttribute.Clone());
            }
            return lClone;
        }
    }
}
