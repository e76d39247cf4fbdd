/*
 * Stores one text attribute as a list of key/label pairs, where each key names a language variant
 * and the key "*" marks the default label. The constructors fill the list from a fixed set of
 * seven upper-case field names, read either as columns of a DataRow or as properties of any
 * object, and store the entries under lower-case keys. Lookups, replacements and removals all go
 * through the same case-insensitive key match, so "de" and "DE" address the same entry. Instances
 * round-trip through XmlSerializer: ToXml writes one out, while Load and LoadFromXmlString parse
 * the XML, can validate it against embedded schemas, and deserialize only when nothing was logged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

/*This is the class to hold the object attributes
 *This is a non generated class: <customUsings><customUsing>GlobalObjectAttribute.cs</customUsing></customUsings>
 */

namespace raldelio.data.global
{
    /// <summary>
    /// Serialized by XmlSerializer as a globalObjectAttribute root element in the namespace given
    /// here, with its entries under a values element.
    /// </summary>
    [Serializable]
    [XmlType("GlobalObjectAttribute", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
    [XmlRoot(ElementName = "globalObjectAttribute", IsNullable = false, Namespace = "http://www.w3.org/2001/galdevio.xsd")]
    public class GlobalObjectAttribute
    {
        /// <summary>
        /// Upper-case names of the table columns or object properties that the DataRow and object
        /// constructors read, one per language variant; every constructor sets it, so it is never
        /// null after construction.
        /// </summary>
        private string[] fieldNameArray;
        public GlobalObjectAttribute()
        {
            fieldNameArray = new string[] { "DE", "DU", "EN", "ES", "FR", "IT", "PO" };
            mValues = new List<GlobalObjectAttributeValue>();
        }
        /// <summary>
        /// Creates an attribute holding only a default entry under the key "*".
        /// </summary>
        public GlobalObjectAttribute(string aValue)
        {
            fieldNameArray = new string[] { "DE", "DU", "EN", "ES", "FR", "IT", "PO" };
            mValues = new List<GlobalObjectAttributeValue>();
            AddValue(new GlobalObjectAttributeValue("*", aValue));
        } 
        /// <summary>
        /// Creates an attribute with a single entry under the given variant key; the key is stored
        /// as passed, without changing its case.
        /// </summary>
        public GlobalObjectAttribute(string aVariantName, string aValue)
        {
            fieldNameArray = new string[] { "DE", "DU", "EN", "ES", "FR", "IT", "PO" };
            mValues = new List<GlobalObjectAttributeValue>();
            AddValue(new GlobalObjectAttributeValue(aVariantName, aValue));
        }
        /// <summary>
        /// A null row gives an empty attribute; otherwise the row must have a column for each of
        /// the seven names, because the DataRow indexer throws for an unknown column.
        /// </summary>
        public GlobalObjectAttribute(System.Data.DataRow aDataRow)
        {
            fieldNameArray = new string[] { "DE", "DU", "EN", "ES", "FR", "IT", "PO" };
            mValues = new List<GlobalObjectAttributeValue>();
            if (aDataRow == null) return;
            foreach (string tFieldName in fieldNameArray)
            {
                // DBNull columns are skipped, so a row with DE = "Haus" and every other column
                // DBNull yields one entry, with key "de" and label "Haus".
                if(aDataRow[tFieldName] != DBNull.Value)
                {
                    AddValue(new GlobalObjectAttributeValue(tFieldName.ToLower(), aDataRow[tFieldName.ToUpper()].ToString()));
                }
            }
        }
        /// <summary>
        /// Copies the labels of another attribute; a null one gives an empty attribute.
        /// </summary>
        public GlobalObjectAttribute(GlobalObjectAttribute aGlobalObjectAttribute) : this()
        {
            if (aGlobalObjectAttribute == null) return;
            foreach (GlobalObjectAttributeValue tGlobalObjectAttributeValue in aGlobalObjectAttribute.Values)
            {
                mValues.Add(tGlobalObjectAttributeValue.Clone());
            }
        }
        /// <summary>
        /// Reads a public property named after each field; properties the object lacks are skipped,
        /// and a null object gives an empty attribute.
        /// </summary>
        public GlobalObjectAttribute(object aObject)
        {
            fieldNameArray = new string[] { "DE", "DU", "EN", "ES", "FR", "IT", "PO" };
            mValues = new List<GlobalObjectAttributeValue>();
            if (aObject == null) return;
            foreach (string tFieldName in fieldNameArray)
            {
                PropertyInfo tPropertyInfo = aObject.GetType().GetProperty(tFieldName);
                if(tPropertyInfo != null)
                {
                    // The property must be of type string or this cast throws; a null property
                    // value is still added as an entry with a null label.
                    string tValue = (string)tPropertyInfo.GetValue(aObject, null);
                    AddValue(new GlobalObjectAttributeValue(tFieldName.ToLower(), tValue));
                }
            }
        }
        #region localObjectAttributes
        /// <summary>
        /// Backing list in insertion order; lookups scan it from the front, so when two entries
        /// share a key, the first one wins.
        /// </summary>
        List<GlobalObjectAttributeValue> mValues;
        /// <summary>
        /// Setting the property copies the given items into a new list, so later changes to the
        /// caller's list do not reach this attribute; setting null throws.
        /// </summary>
        [XmlArray("values"), XmlArrayItem("add.value")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual List<GlobalObjectAttributeValue> Values { get { return mValues; } set { mValues = new List<GlobalObjectAttributeValue>(value); } }
        #endregion

        #region helpers
        /// <summary>
        /// Null values are ignored; entries already using the new value's key are removed first
        /// only when a "*" entry is present at the time of the call.
        /// </summary>
        public void AddValue(GlobalObjectAttributeValue aGlobalObjectAttributeValue)
        {
            if (aGlobalObjectAttributeValue != null)
            {
                if(HasKey("*"))
                {
                    this.RemoveValue(aGlobalObjectAttributeValue.Key);
                }
                this.mValues.Add(aGlobalObjectAttributeValue);
            }
        }
        /// <summary>
        /// Replaces every entry whose key matches aKey regardless of case, then appends the new
        /// pair at the end of the list.
        /// </summary>
        public void AddValue(string aKey, string aLabel)
        {
            if (this.HasKey(aKey)) this.RemoveValue(aKey);
            this.mValues.Add(new GlobalObjectAttributeValue(aKey, aLabel));
        }
        /// <summary>
        /// Replaces the default label: all "*" entries are dropped and a single new one goes to the
        /// end of the list.
        /// </summary>
        public void SetValue(string aLabel)
        {
            if (this.HasKey("*")) this.RemoveValue("*");
            this.mValues.Add(new GlobalObjectAttributeValue("*", aLabel));
        }
        public void AppendValue(string aLabel)
        {
            if (this.HasKey("*"))
            {
                this.SetValue(aLabel + this.GetLabel());
            }
            else
            {
                // With no default entry yet, the given label simply becomes the default.
                this.mValues.Add(new GlobalObjectAttributeValue("*", aLabel));
            }
        }
        /// <summary>
        /// Removes only the first entry equal to the given object, as List.Remove does.
        /// </summary>
        public void RemoveValue(GlobalObjectAttributeValue aGlobalObjectAttributeValue)
        {
            this.mValues.Remove(aGlobalObjectAttributeValue);
        }
        /// <summary>
        /// Rescans from the front after each removal until no entry matches, so duplicate keys are
        /// all removed.
        /// </summary>
        public void RemoveValue(string aKey)
        {
            GlobalObjectAttributeValue tGlobalObjectAttributeValue = null;
            while ((tGlobalObjectAttributeValue = this.getValueByKey(aKey)) != null)
            {
                this.mValues.Remove(tGlobalObjectAttributeValue);
            }
        }
        /// <summary>
        /// Renames matching keys in place, so labels are kept; if aNewKey already exists, both
        /// entries stay and lookups return whichever comes first in the list.
        /// </summary>
        public void UpdateKey(string aOldKey, string aNewKey)
        {
            //update keys and do not lose their content:
            if (this.mValues != null && aOldKey != null)
            {
                foreach (GlobalObjectAttributeValue tGlobalObjectAttributeValue in this.mValues)
                {
                    if (tGlobalObjectAttributeValue.Key != null && tGlobalObjectAttributeValue.Key.ToLower() == aOldKey.ToLower())
                    {
                        tGlobalObjectAttributeValue.Key = aNewKey;
                    }
                }
            }
        }
        /// <summary>
        /// Keeps only entries whose key appears in someKeys, compared with exact case; a null list
        /// keeps everything, and an empty list removes everything.
        /// </summary>
        public void ClearValues(List<string> someKeys)
        {
            if (someKeys == null) return;
            for (int i = 0; i < this.Values.Count; i++)
            {
                if (!someKeys.Contains(this.Values[i].Key))
                {
                    // Decrementing i after RemoveAt makes the loop recheck the same index, which
                    // now holds the next entry. For example, with keys de, EN, * and someKeys
                    // ["de"], i = 1 removes EN, drops back to 0 and then moves to 1, which removes
                    // "*".
                    this.Values.RemoveAt(i--);
                }
            }
        }
        /// <summary>
        /// Returns every culture known to the runtime; it does not depend on this instance or on
        /// fieldNameArray.
        /// </summary>
        public static System.Globalization.CultureInfo[] GetAllUICultureInformation()
        {
            return CultureInfo.GetCultures(CultureTypes.AllCultures);
        }
        /// <summary>
        /// Returns each key once, in lower case and in first-seen order, so "DE" and "de" collapse
        /// into "de".
        /// </summary>
        public List<string> GetExistingKeys()
        {
            List<string> tExistingKeys = new List<string>();
            foreach (GlobalObjectAttributeValue tGlobalObjectAttributeValue in this.Values)
            {
                if (tExistingKeys.Contains(tGlobalObjectAttributeValue.Key.ToLower()))
                {
                    continue;
                }
                else
                {
                    tExistingKeys.Add(tGlobalObjectAttributeValue.Key.ToLower());
                }
            }
            return tExistingKeys;
        }
        /// <summary>
        /// Returns the label of the first entry whose key matches case-insensitively, or an empty
        /// string when none does.
        /// </summary>
        public string GetLabel(string aKey)
        {
            GlobalObjectAttributeValue tGlobalObjectAttributeValue = getValueByKey(aKey);
            if (tGlobalObjectAttributeValue != null) return tGlobalObjectAttributeValue.Label;
            return "";
        }
        public string GetLabel()
        {
            GlobalObjectAttributeValue tGlobalObjectAttributeValue = getValueByKey("*");
            if (tGlobalObjectAttributeValue != null) return tGlobalObjectAttributeValue.Label;
            return "";
        }
        /// <summary>
        /// Matches keys by comparing their upper-case forms; a null key finds nothing, and entries
        /// with a null key are skipped.
        /// </summary>
        private GlobalObjectAttributeValue getValueByKey(string aKey)
        {
            if (aKey == null) return null;
            foreach (GlobalObjectAttributeValue tGlobalObjectAttributeValue in this.Values)
            {
                if (tGlobalObjectAttributeValue.Key != null && tGlobalObjectAttributeValue.Key.ToUpper().Equals(aKey.ToUpper()))
                {
                    return tGlobalObjectAttributeValue;
                }
            }
            return null;
        }
        /// <summary>
        /// Uses the same case-insensitive match as getValueByKey, but only reports whether a match
        /// exists.
        /// </summary>
        public bool HasKey(string aKey)
        {
            if (aKey == null) return false;
            foreach (GlobalObjectAttributeValue tGlobalObjectAttributeValue in this.Values)
            {
                if (tGlobalObjectAttributeValue.Key != null && tGlobalObjectAttributeValue.Key.ToUpper().Equals(aKey.ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds indented plain text: with aNodeName "title" and an empty indent, it starts with
        /// "title\n\ttitle:values\n", and each value then writes its own lines two tabs deeper.
        /// </summary>
        public string GetTextNode(string aNodeName, string aIndent)
        {
            string tXmlElementString = "";
            tXmlElementString += "" + aIndent + aNodeName + "\n";
            tXmlElementString += "\t" + aIndent + aNodeName + ":values\n";
            foreach (GlobalObjectAttributeValue tGlobalObjectAttributeValue in this.Values)
            {
                tXmlElementString += tGlobalObjectAttributeValue.GetTextNode(aNodeName + ":values", "\t\t" + aIndent);
            }
            return tXmlElementString;
        }
        /// <summary>
        /// Any serialization failure is swallowed and gives an empty string; the writer is closed
        /// in the finally block either way.
        /// </summary>
        public string ToXml()
        {
            string tString = "";
            StringWriter tStringWriter = null;
            try
            {
                //Setup XML serialization.
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                tStringWriter = new StringWriter();
                //Open a stream for serialization.
                xmlSerializer.Serialize(tStringWriter, this);
                //Assign the result to the string.
                tString = tStringWriter.ToString();
            }
            catch
            {
            }
            finally
            {
                if (tStringWriter != null) tStringWriter.Close();
            }
            return tString;
        }
        #endregion
        #region static helpers
        /// <summary>
        /// Returns null when loading fails; all problems go into aLoadTaskLog, including exceptions
        /// thrown while reading the file.
        /// </summary>
        public static GlobalObjectAttribute Load(string aFilePath, bool aIsCheckXml, raldelio.system.tracking.TaskLog aLoadTaskLog)
        {
            GlobalObjectAttribute tGlobalObjectAttribute = null;
            try
            {
                XDocument tXDocument;
                // The file is first parsed with DTDs prohibited and no resolver, so that malformed
                // XML fails here before any deserialization.
                using (XmlReader tXmlReader = XmlReader.Create(aFilePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    tXDocument = XDocument.Load(tXmlReader);
                }
                if(aIsCheckXml)
                {
                    XmlSchemaSet tXmlSchemaSet = null;
                    System.Reflection.Assembly tXsdAssembly = System.Reflection.Assembly.Load("raldelio");
                    List<string> tXsdResourceNames = new List<string>();
                    tXsdResourceNames.Add("raldelio.data.xsd.TaskLog.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.TaskResult.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.Task.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.GlobalObjectAttribute.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.GlobalObjectAttributeValue.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.ObjectDetail.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.ObjectAttribute.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.ObjectAttributeValueType.xsd");
                    tXmlSchemaSet = raldelio.data.serialization.XsdLoader.LoadXmlSchemaSet(tXmlSchemaSet, tXsdAssembly, tXsdResourceNames);
                    // Every schema violation adds one critical error to the caller's log;
                    // validation continues over the whole document, so several errors can be
                    // logged.
                    tXDocument.Validate(tXmlSchemaSet, delegate (object sender, ValidationEventArgs e)
                    {
                        aLoadTaskLog.AddTaskError("File '" + aFilePath + "' not valid.", raldelio.system.tracking.TaskResult.TaskResultCriticality.CriticalError, "", e.Message);
                    });
                }
                // The check is made on the caller's log itself, unlike LoadFromXmlString, which
                // collects everything in a fresh log of its own.
                if (!(aLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings()))
                {
                    XmlSerializer tXmlSerializer = new XmlSerializer(typeof(GlobalObjectAttribute));
                    using (StreamReader tStreamReader = new StreamReader(aFilePath))
                    using (XmlReader tDeserializeXmlReader = XmlReader.Create(tStreamReader))
                    {
                        // The file is read a second time here, because the serializer works from the
                        // file path and not from the parsed XDocument.
                        tGlobalObjectAttribute = (GlobalObjectAttribute)tXmlSerializer.Deserialize(tDeserializeXmlReader);
                    }
                }
            }
            catch (Exception exception)
            {
                aLoadTaskLog.AddTaskException(exception, raldelio.system.tracking.TaskResult.TaskResultCriticality.CriticalError, "");
            }
            return tGlobalObjectAttribute;
        }
        /// <summary>
        /// Works like Load on an XML string; problems are collected in a local log that is merged
        /// into aLoadTaskLog only when the caller passes one, so a null log is allowed.
        /// </summary>
        public static GlobalObjectAttribute LoadFromXmlString(string aXmlString, bool aIsCheckXml, raldelio.system.tracking.TaskLog aLoadTaskLog)
        {
            GlobalObjectAttribute tGlobalObjectAttribute = null;
            raldelio.system.tracking.TaskLog tTaskLog = new raldelio.system.tracking.TaskLog(raldelio.system.tracking.TaskLog.LogMode.Default);
            try
            {
                XDocument tXDocument;
                using (XmlReader tXmlReader = XmlReader.Create(new StringReader(aXmlString), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    tXDocument = XDocument.Load(tXmlReader);
                }
                if (aIsCheckXml)
                {
                    XmlSchemaSet tXmlSchemaSet = null;
                    System.Reflection.Assembly tXsdAssembly = System.Reflection.Assembly.Load("raldelio");
                    List<string> tXsdResourceNames = new List<string>();
                    tXsdResourceNames.Add("raldelio.data.xsd.TaskLog.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.TaskResult.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.Task.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.GlobalObjectAttribute.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.GlobalObjectAttributeValue.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.ObjectDetail.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.ObjectAttribute.xsd");
                    tXsdResourceNames.Add("raldelio.data.xsd.ObjectAttributeValueType.xsd");
                    tXmlSchemaSet = raldelio.data.serialization.XsdLoader.LoadXmlSchemaSet(tXmlSchemaSet, tXsdAssembly, tXsdResourceNames);
                    tXDocument.Validate(tXmlSchemaSet, delegate (object sender, ValidationEventArgs e)
                    {
                        tTaskLog.AddTaskError("Xml String not valid.", raldelio.system.tracking.TaskResult.TaskResultCriticality.CriticalError, "", e.Message);
                    });
                }
                // Deserialization runs only when parsing and optional validation left no errors,
                // exceptions or warnings in the local log; otherwise null is returned.
                if (!(tTaskLog.HasTaskErrorsOrExceptionsOrWarnings()))
                {
                    XmlSerializer tXmlSerializer = new XmlSerializer(typeof(GlobalObjectAttribute));
                    StringReader tStringReader = new StringReader(aXmlString);
                    tGlobalObjectAttribute = (GlobalObjectAttribute)tXmlSerializer.Deserialize(XmlReader.Create(tStringReader));
                }
            }
            catch (Exception exception)
            {
                tTaskLog.AddTaskException(exception, raldelio.system.tracking.TaskResult.TaskResultCriticality.CriticalError, "");
            }
            // The merge runs after the catch block, so exceptions reach the caller's log as well.
            if (aLoadTaskLog != null) { aLoadTaskLog.AddTaskResults(tTaskLog); }
            return tGlobalObjectAttribute;
        }
        #endregion
        #region clone
        /// <summary>
        /// Copies each entry through GlobalObjectAttributeValue.Clone into a new instance, so edits
        /// to the copy's entries do not touch this one; the copies are added through AddValue, so
        /// its key handling applies to them.
        /// </summary>
        public GlobalObjectAttribute Clone()
        {
            GlobalObjectAttribute tGlobalObjectAttribute = new GlobalObjectAttribute();
            foreach (GlobalObjectAttributeValue tGlobalObjectAttributeValue in mValues)
            {
                tGlobalObjectAttribute.AddValue(tGlobalObjectAttributeValue.Clone());
            }
            return tGlobalObjectAttribute;
        }
        #endregion
    }
}
