/*
 * Holds a list of object attributes and an optional description, and maps them to and from XML
 * under the object.detail root. Lookups match attributes without regard to case, by Name or by
 * UniqueName. AddAttribute replaces an entry with the same name and limits how many attributes
 * there can be. Load and LoadFromXmlString can check the XML against embedded schemas before
 * deserializing, and they report problems to a TaskLog instead of throwing. Check compares this
 * detail with reference details by UniqueName; Repair runs Check and then removes, repairs or adds
 * attributes by update mode; Update runs Repair and then copies values across.
 */
using raldelio.data.@global;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using raldelio.data.serialization;
using raldelio.system;
using raldelio.system.tracking;
using raldelio.system.script;

namespace raldelio.data.objects
{
    [Serializable]
    [XmlRoot(ElementName = "object.detail", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlType(TypeName = "ObjectDetail", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class ObjectDetail
    {
        /// <summary>
        /// Starts as null, so Description stays null until it is set or read from a description
        /// element.
        /// </summary>
        private GlobalObjectAttribute _Description = null;
        /// <summary>
        /// Most methods below read this field directly, but outside code reaches it only through
        /// the Attributes property.
        /// </summary>
        private List<ObjectAttribute> _Attributes = new List<ObjectAttribute>();

        public ObjectDetail()
        {
        }

        /// <summary>
        /// Each row needs at least two entries: the name, then a value stored as a String
        /// attribute; any further entries are ignored. Rows go through AddAttribute, so a later row
        /// with the same name replaces an earlier one, and rows past the cap are dropped without
        /// notice.
        /// </summary>
        public ObjectDetail(string[][] aDetailAttributeTable)
        {
            foreach (string[] lDetailAttributeLine in aDetailAttributeTable)
            {
                AddAttribute(lDetailAttributeLine[0], lDetailAttributeLine[1], ObjectAttributeValueType.String);
            }
        }

        [XmlArray(ElementName = "attributes"), XmlArrayItem(ElementName = "attribute")]
        public List<ObjectAttribute> Attributes
        {
            // Creates a new empty list when the list was set to null, so callers of the property
            // always get a list.
            get { if (_Attributes == null) _Attributes = new List<ObjectAttribute>(); return _Attributes; }
            set { _Attributes = value; }
        }

        [XmlElement(ElementName = "description")]
        public GlobalObjectAttribute Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Returns the attribute it stored, or null when it stored nothing: the argument or its
        /// Name is null, or the name is new and the list is full.
        /// </summary>
        public ObjectAttribute AddAttribute(ObjectAttribute aObjectAttribute)
        {
            if ((aObjectAttribute == null) || (aObjectAttribute.Name == null)) return null;
            // Names are compared after ToUpper, so "Color" and "COLOR" count as the same
            // attribute; an entry with a null Name never matches.
            var lExistingObjectAttribute = (from cObjectAttribute in _Attributes.Cast<ObjectAttribute>()
                where cObjectAttribute.Name != null && cObjectAttribute.Name.ToUpper().Equals(aObjectAttribute.Name.ToUpper())
                select cObjectAttribute).FirstOrDefault();
            // When the name already exists, the old entry is removed and the new one goes at the
            // end, so replacing an attribute also moves it last. The cap applies only to new
            // names: with 48 entries the new one is added, making 49, and with 49 or more it is
            // refused.
            if (lExistingObjectAttribute != null) _Attributes.Remove(lExistingObjectAttribute);
            else if (_Attributes.Count > 48) return null;
            _Attributes.Add(aObjectAttribute);
            return aObjectAttribute;
        }

        /// <summary>
        /// Builds the attribute and passes it to the overload above, so the same replacement rule
        /// and cap apply.
        /// </summary>
        public ObjectAttribute AddAttribute(string aName, object aValue, ObjectAttributeValueType aValueType)
        {
            var lObjectAttribute = new ObjectAttribute(aName, aValue, aValueType);
            return AddAttribute(lObjectAttribute);
        }

        /// <summary>
        /// Looks the attribute up by Name, ignoring case, and does nothing when no attribute has
        /// that name.
        /// </summary>
        public void SetAttributeValue(string aName, object aValue)
        {
            var lObjectAttribute = GetAttributeWithName(aName);
            if (lObjectAttribute != null) lObjectAttribute.SetValue(aValue);
        }

        /// <summary>
        /// Same lookup as the single-value overload, but replaces the values with the whole list.
        /// </summary>
        public void SetAttributeValue(string aName, List<object> someValues)
        {
            var lObjectAttribute = GetAttributeWithName(aName);
            if (lObjectAttribute != null) lObjectAttribute.SetValues(someValues);
        }

        /// <summary>
        /// Unlike the getters, this matches UniqueName, not Name. Only the first match is removed,
        /// so duplicates remain.
        /// </summary>
        public void RemoveAttribute(string aName)
        {
            if (aName == null) return;
            foreach (var lObjectAttribute in _Attributes)
            {
                if (!lObjectAttribute.UniqueName.ToUpper().Equals(aName.ToUpper())) continue;
                // The break right after Remove ends the loop, so the changed list is never
                // enumerated again.
                _Attributes.Remove(lObjectAttribute); break;
            }
        }

        public bool HasAttributes()
        {
            // The double negation cancels out, so this is just true when there is at least one
            // attribute.
            return !(!(_Attributes.Count > 0));
        }

        /// <summary>
        /// Returns each distinct GroupId in the order it first appears. Contains compares exactly,
        /// so ids differing only in case are listed separately, and a null GroupId is listed once.
        /// </summary>
        public List<string> GetGroupIds()
        {
            var lGroupIds = new List<string>();
            foreach (var lObjectAttribute in _Attributes)
            {
                if (lGroupIds.Contains(lObjectAttribute.GroupId)) continue;
                lGroupIds.Add(lObjectAttribute.GroupId);
            }
            return lGroupIds;
        }

        /// <summary>
        /// A null group id gives an empty list, and attributes without a GroupId are skipped.
        /// Matching ignores case, unlike GetGroupIds.
        /// </summary>
        public List<ObjectAttribute> GetAttributesWithGroupId(string aGroupId)
        {
            var lObjectAttributes = new List<ObjectAttribute>();
            if (aGroupId != null)
            {
                foreach (var lObjectAttribute in _Attributes)
                {
                    if (lObjectAttribute.GroupId == null) continue;
                    if (!lObjectAttribute.GroupId.ToUpper().Equals(aGroupId.ToUpper())) continue;
                    lObjectAttributes.Add(lObjectAttribute);
                }
            }
            return lObjectAttributes;
        }

        /// <summary>
        /// Returns the first attribute whose Name matches ignoring case, or null when aName is null
        /// or nothing matches. Most of the name-based methods below rely on this lookup.
        /// </summary>
        public ObjectAttribute GetAttributeWithName(string aName)
        {
            if (aName != null) foreach (var lObjectAttribute in _Attributes)
                    if (lObjectAttribute.Name != null)
                        if (lObjectAttribute.Name.ToUpper().Equals(aName.ToUpper())) return lObjectAttribute;
            return null;
        }

        /// <summary>
        /// Matches UniqueName ignoring case, by comparing uppercased strings with ==; a null
        /// argument returns null.
        /// </summary>
        public ObjectAttribute GetAttributeWithUniqueName(string aUniqueName)
        {
            if (aUniqueName != null) foreach (var lObjectAttribute in _Attributes)
                    if (lObjectAttribute.UniqueName.ToUpper() == aUniqueName.ToUpper()) return lObjectAttribute;
            return null;
        }

        /// <summary>
        /// The attribute of a group with a name, both matched without case; null when none is.
        /// </summary>
        public ObjectAttribute GetAttributeWithIdAndName(string aGroupId, string aName)
        {
            // string.Equals takes nulls, so a null group id or name matches attributes whose
            // GroupId or Name is null, which the ToUpper-based lookups never do.
            return _Attributes.Find(o => string.Equals(o.GroupId, aGroupId, StringComparison.OrdinalIgnoreCase) && string.Equals(o.Name, aName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Passes the expression kind, interpreter and variables to the attribute's GetValue;
        /// returns null when no attribute has the name.
        /// </summary>
        public object GetAttributeValue(string aName, DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter,
                                         Hashtable someInterpretationVariables)
        {
            var lObjectAttribute = GetAttributeWithName(aName);
            if (lObjectAttribute != null) return lObjectAttribute.GetValue(aDataExpressionDefaultKind, aScriptInterpreter, someInterpretationVariables);
            return null;
        }

        /// <summary>
        /// Uses the default DataExpressionKind and no interpreter or variables.
        /// </summary>
        public string GetAttributeStringValue(string aName)
        {
            return GetAttributeStringValue(aName, default(DataExpressionKind), null, null);
        }

        /// <summary>
        /// Returns null both when the name is missing and whenever the attribute's GetStringValue
        /// returns null.
        /// </summary>
        public string GetAttributeStringValue(string aName, DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter,
                                              Hashtable someInterpretationVariables)
        {
            var lObjectAttribute = GetAttributeWithName(aName);
            if (lObjectAttribute != null) return lObjectAttribute.GetStringValue(aDataExpressionDefaultKind, aScriptInterpreter, someInterpretationVariables);
            return null;
        }

        /// <summary>
        /// Same lookup, but returns every string value the attribute holds, or null when the name
        /// is missing.
        /// </summary>
        public List<string> GetAttributeStringValues(string aName, DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter,
                                                     Hashtable someInterpretationVariables)
        {
            var lObjectAttribute = GetAttributeWithName(aName);
            if (lObjectAttribute != null) return lObjectAttribute.GetStringValues(aDataExpressionDefaultKind, aScriptInterpreter, someInterpretationVariables);
            return null;
        }

        public bool HasAttributeWithName(string aName)
        {
            return GetAttributeWithName(aName) == null ? false : true;
        }

        /// <summary>
        /// Walks the other detail's attributes in order and keeps each Name that this detail also
        /// has, ignoring case. A name repeated there is repeated here, and a null argument gives an
        /// empty list.
        /// </summary>
        public List<string> GetCommonObjectAttributeNames(ObjectDetail aObjectDetail)
        {
            var lCommonObjectAttributeNames = new List<string>();
            if (aObjectDetail == null) return lCommonObjectAttributeNames;
            foreach (var lObjectAttribute in aObjectDetail.Attributes)
                if (GetAttributeWithName(lObjectAttribute.Name) != null) lCommonObjectAttributeNames.Add(lObjectAttribute.Name);
            return lCommonObjectAttributeNames;
        }

        /// <summary>
        /// Returns the numbers from 1 to aMaxIndex that no attribute uses as its Index. For
        /// example, max 5 with indexes 2 and 4 gives [1, 3, 5]; a max below 1 gives an empty list.
        /// </summary>
        public List<int> GetAvailableIndexes(int aMaxIndex)
        {
            var lAvailableIndexes = new List<int>();
            for (var i = 1; i <= aMaxIndex; i = i + 1)
                lAvailableIndexes.Add(i);
            // The projection over the attributes runs again for each candidate, so the cost grows
            // with candidates times attributes.
            lAvailableIndexes.RemoveAll(o => (from cObjectAttribute in _Attributes select cObjectAttribute.Index).Contains(o));

            return lAvailableIndexes;
        }

        /// <summary>
        /// Builds an indented text outline: the node name, an attributes line one tab deeper, then
        /// each attribute's own text two tabs deeper under the path name:attributes:attribute.
        /// </summary>
        public string GetTextNode(string aNodeName, string aIndent)
        {
            var aText = "";
            aText = aText + aIndent + aNodeName + "\n";
            aText = aText + "\t" + aIndent + aNodeName + ":attributes\n";
            aText = Attributes.Aggregate(aText, (current, lObjectAttribute) => current + lObjectAttribute.GetTextNode(aNodeName + ":attributes:attribute", "\t\t" + aIndent));
            return aText;
        }

        /// <summary>
        /// Never throws for bad input: parse errors, I/O failures, schema errors and
        /// deserialization failures all go to a local log. In those cases the new, empty
        /// ObjectDetail created here is returned.
        /// </summary>
        public static ObjectDetail Load(string aFilePath, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            var lObjectDetail = new ObjectDetail();
            var lLoadTaskLog = new TaskLog(TaskLog.LogMode.Standard);
            try
            {
                // The file is parsed here for validation and read again below by the serializer,
                // so it is opened twice.
                var lXDocument = XDocument.Load(aFilePath);
                if (aIsCheckXml)
                {
                    XmlSchemaSet lXmlSchemaSet = null;
                    // Six embedded schemas are loaded from the raldelio assembly; the ObjectDetail
                    // schema refers to the attribute and value-type schemas, so they are loaded
                    // together.
                    lXmlSchemaSet = XsdLoader.LoadXmlSchemaSet(lXmlSchemaSet, Assembly.Load("raldelio"), new List<string> { "raldelio.data.xsd.ObjectDetail.xsd", "raldelio.data.xsd.ObjectAttribute.xsd", "raldelio.data.xsd.ObjectAttributeValueType.xsd", "raldelio.data.xsd.GlobalObjectAttribute.xsd", "raldelio.data.xsd.GlobalObjectAttributeValue.xsd", "raldelio.data.xsd.GlobalObjectAttributeValueType.xsd" });
                    // Each validation problem becomes an Error entry and validation continues, so
                    // every problem is collected rather than just the first.
                    lXDocument.Validate(lXmlSchemaSet, delegate(object sender, ValidationEventArgs e) { lLoadTaskLog.AddTaskError("Xml String not valid.", TaskResult.TaskResultCriticality.Error, "", e.Message); });
                }
                // Any error, exception or warning, including one from validation, skips
                // deserialization and returns the empty detail.
                if (!lLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings())
                {
                    // file name can be XML or whatever as you have the XmlSerializer passing the type
                    var serializer = new XmlSerializer(typeof(ObjectDetail));
                    using (var sr = new StreamReader(aFilePath))
                        lObjectDetail = (ObjectDetail)serializer.Deserialize(XmlReader.Create(sr));
                }
            }
            catch (Exception ex)
            {
                lLoadTaskLog.AddTaskException(ex, TaskResult.TaskResultCriticality.Error, "");
            }
            // The local results are added to the caller's log only when one was passed; otherwise
            // they are lost.
            if (aLoadTaskLog != null) aLoadTaskLog.AddTaskResults(lLoadTaskLog);
            return lObjectDetail;
        }

        /// <summary>
        /// Same steps as Load, but reads the XML from a string. A null or malformed string is
        /// caught and logged, and an empty detail is returned.
        /// </summary>
        public static ObjectDetail LoadFromXmlString(string aXmlString, bool aIsCheckXml, TaskLog aLoadTaskLog)
        {
            var lObjectDetail = new ObjectDetail();
            var lLoadTaskLog = new TaskLog(TaskLog.LogMode.Standard);
            try
            {
                var lXDocument = XDocument.Parse(aXmlString);
                if (aIsCheckXml)
                {
                    XmlSchemaSet lXmlSchemaSet = null;
                    lXmlSchemaSet = XsdLoader.LoadXmlSchemaSet(lXmlSchemaSet, Assembly.Load("raldelio"), new List<string> { "raldelio.data.xsd.ObjectDetail.xsd", "raldelio.data.xsd.ObjectAttribute.xsd", "raldelio.data.xsd.ObjectAttributeValueType.xsd", "raldelio.data.xsd.GlobalObjectAttribute.xsd", "raldelio.data.xsd.GlobalObjectAttributeValue.xsd", "raldelio.data.xsd.GlobalObjectAttributeValueType.xsd" });
                    lXDocument.Validate(lXmlSchemaSet, delegate(object sender, ValidationEventArgs e) { lLoadTaskLog.AddTaskError("Xml String not valid.", TaskResult.TaskResultCriticality.Error, "", e.Message); });
                }
                if (!lLoadTaskLog.HasTaskErrorsOrExceptionsOrWarnings())
                {
                    var serializer = new XmlSerializer(typeof(ObjectDetail));
                    // The string is read a second time here because XDocument.Parse above was used
                    // only for validation.
                    var sr = new StringReader(aXmlString);
                    lObjectDetail = (ObjectDetail)serializer.Deserialize(XmlReader.Create(sr));
                }
            }
            catch (Exception ex)
            {
                lLoadTaskLog.AddTaskException(ex, TaskResult.TaskResultCriticality.Error, "");
            }
            if (aLoadTaskLog != null) aLoadTaskLog.AddTaskResults(lLoadTaskLog);
            return lObjectDetail;
        }

        /// <summary>
        /// Returns true after writing and false on any exception, which is swallowed. The writer is
        /// closed in finally on both paths.
        /// </summary>
        public bool SaveXml(string aFilePath)
        {
            StreamWriter sw = null;
            try
            {
                var lSerializer = new XmlSerializer(GetType());
                // Creates the missing parent directory first; a bare file name has no directory
                // part, so nothing is created for it.
                if (aFilePath != "") if (!string.IsNullOrEmpty(Path.GetDirectoryName(aFilePath)) && !Directory.Exists(Path.GetDirectoryName(aFilePath))) Directory.CreateDirectory(Path.GetDirectoryName(aFilePath));
                sw = new StreamWriter(aFilePath);
                lSerializer.Serialize(sw, this);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (sw != null) sw.Close();
            }
        }

        /// <summary>
        /// Serializes to a string; any failure leaves the result as the empty string.
        /// </summary>
        public string ToXml()
        {
            StringWriter sw = null;
            var lObjectDetailXml = "";
            try
            {
                var lSerializer = new XmlSerializer(GetType());
                sw = new StringWriter();
                lSerializer.Serialize(sw, this);
                lObjectDetailXml = sw.ToString();
            }
            catch
            {
            }
            finally
            {
                if (sw != null) sw.Close();
            }
            return lObjectDetailXml;
        }

        /// <summary>
        /// An insertion sort by Index over the attributes of one group; a null group keeps every
        /// attribute. The group comparison is exact and case-sensitive, unlike
        /// GetAttributesWithGroupId.
        /// </summary>
        public List<ObjectAttribute> Sort(string aGroupId)
        {
            var lObjectAttributes = new List<ObjectAttribute>();
            foreach (var lObjectAttribute in _Attributes)
            {
                if (aGroupId != null) if (lObjectAttribute.GroupId != aGroupId) continue;
                var lObjectAttributesIndex = 0;
                foreach (var lObjectDetailAttribute in lObjectAttributes)
                {
                    // Stops only at a strictly larger Index, so equal indexes keep their original
                    // order. For example, indexes 3, 1, 3 give the order 1, 3, 3, with the first 3
                    // still first.
                    if (lObjectAttribute.Index < lObjectDetailAttribute.Index) break;
                    lObjectAttributesIndex = lObjectAttributesIndex + 1;
                }
                // A position past the last element means nothing larger was found, so the
                // attribute is appended.
                if (lObjectAttributesIndex > lObjectAttributes.Count - 1) lObjectAttributes.Add(lObjectAttribute);
                else lObjectAttributes.Insert(lObjectAttributesIndex, lObjectAttribute);
            }
            return lObjectAttributes;
        }

        /// <summary>
        /// Null or empty details return an empty log at once. By default only the Value area is
        /// used, with the Repair_ValueType mode.
        /// </summary>
        public TaskLog Update(List<ObjectDetail> someObjectDetails, List<ObjectAttribute.ObjectAttributeArea> someAttributeAreas = null, List<UpdateMode> someUpdateModes = null)
        {
            var lTaskLog = new TaskLog();
            if (someObjectDetails == null) return lTaskLog;
            if (someObjectDetails.Count == 0) return lTaskLog;
            if (someAttributeAreas == null) someAttributeAreas = new List<ObjectAttribute.ObjectAttributeArea> { ObjectAttribute.ObjectAttributeArea.Value };
            if (someUpdateModes == null) someUpdateModes = new List<UpdateMode> { UpdateMode.Repair_ValueType };
            // Repair runs first and its log becomes the result; the value copying below adds
            // nothing to the log.
            lTaskLog = Repair(someObjectDetails, someAttributeAreas, someUpdateModes);
            // Each local attribute takes the Values of the first attribute in the given details
            // with the same UniqueName, ignoring case. Attributes with no match keep their values.
            foreach (var lObjectAttribute in Attributes)
            {
                var lObjectDetailFound = false;
                foreach (var lObjectDetail in someObjectDetails)
                    if (lObjectDetail != null)
                    {
                        foreach (var lObjectAttributeToInject in lObjectDetail.Attributes)
                            if (lObjectAttributeToInject.UniqueName.ToUpper() == lObjectAttribute.UniqueName.ToUpper())
                            {
                                lObjectAttribute.SetValues(lObjectAttributeToInject.Values); lObjectDetailFound = true; break;
                            }
                        // The inner break leaves only the attribute loop, so this second break
                        // stops the search at the first detail that matched.
                        if (lObjectDetailFound) break;
                    }
            }
            return lTaskLog;
        }

        /// <summary>
        /// Reports differences only and changes nothing. Null or empty details give an empty log,
        /// and null entries in the list are skipped.
        /// </summary>
        public TaskLog Check(List<ObjectDetail> someObjectDetails, List<ObjectAttribute.ObjectAttributeArea> someAttributeAreas)
        {
            var lTaskLog = new TaskLog();
            if (someObjectDetails == null) return lTaskLog;
            if (someObjectDetails.Count == 0) return lTaskLog;
            if (someAttributeAreas == null) someAttributeAreas = new List<ObjectAttribute.ObjectAttributeArea> { ObjectAttribute.ObjectAttributeArea.Value };
            // First pass: each local attribute whose UniqueName is in none of the details is
            // reported as ADDITIONALATTRIBUTE.
            foreach (var lObjectAttribute in Attributes)
            {
                var lInjectObjectDetailFound = false;
                foreach (var lObjectDetail in someObjectDetails)
                    if (lObjectDetail != null)
                    foreach (var lInjectObjectAttribute in lObjectDetail.Attributes)
                        if (lInjectObjectAttribute.UniqueName.ToUpper() == lObjectAttribute.UniqueName.ToUpper())
                        {
                            // This break leaves only the innermost loop, but the flag stays true,
                            // so later details cannot clear it.
                            lInjectObjectDetailFound = true; break;
                        }
                if (lInjectObjectDetailFound) continue;
                lTaskLog.AddTaskError(TaskResult.TaskResultCriticality.Error, "",
                                         "ADDITIONALATTRIBUTE:" + lObjectAttribute.UniqueName);
            }
            // Second pass: each reference attribute is compared with the first local attribute of
            // the same UniqueName, or reported as MISSINGATTRIBUTE when there is none.
            foreach (var lObjectDetail in someObjectDetails)
                if (lObjectDetail != null)
                foreach (var lInjectObjectAttribute in lObjectDetail.Attributes)
                {
                    var lInjectObjectDetailFound = false;
                    foreach (var lObjectAttribute in Attributes)
                        if (lObjectAttribute.UniqueName.ToUpper() == lInjectObjectAttribute.UniqueName.ToUpper())
                        {
                            // Both checks can fire for one attribute, so one pair can log two
                            // errors.
                            if (lObjectAttribute.ValueType != lInjectObjectAttribute.ValueType) lTaskLog.AddTaskError(TaskResult.TaskResultCriticality.Error, "", "VALUETYPENOTMATCHING:" + lInjectObjectAttribute.UniqueName);
                            if (lObjectAttribute.ValueContraintStatement.DefaultValue != lInjectObjectAttribute.ValueContraintStatement.DefaultValue) lTaskLog.AddTaskError(TaskResult.TaskResultCriticality.Error, "", "DEFAUTLVALUENOTMATCHING:" + lInjectObjectAttribute.UniqueName);
                            lInjectObjectDetailFound = true; break;
                        }
                    if (lInjectObjectDetailFound) continue;
                    lTaskLog.AddTaskError(TaskResult.TaskResultCriticality.Error, "",
                                             "MISSINGATTRIBUTE:" + lInjectObjectAttribute.UniqueName);
                }
            return lTaskLog;
        }

        /// <summary>
        /// Starts from Check's log, so the differences are recorded before anything changes. Null
        /// or empty references return that log unchanged.
        /// </summary>
        public TaskLog Repair(List<ObjectDetail> someReferenceObjectDetails, List<ObjectAttribute.ObjectAttributeArea> someAttributeAreas = null, List<UpdateMode> someUpdateModes = null)
        {
            var lTaskLog = Check(someReferenceObjectDetails, someAttributeAreas);
            if (someReferenceObjectDetails == null) return lTaskLog;
            if (someReferenceObjectDetails.Count == 0) return lTaskLog;
            if (someAttributeAreas == null) someAttributeAreas = new List<ObjectAttribute.ObjectAttributeArea> { ObjectAttribute.ObjectAttributeArea.Value };
            if (someUpdateModes == null) someUpdateModes = new List<UpdateMode> { UpdateMode.Repair_ValueType };
            // The non-short-circuit | evaluates both Contains calls; either mode turns on the
            // removal pass.
            if (someUpdateModes.Contains(UpdateMode.Repair_ValueType)
                | someUpdateModes.Contains(UpdateMode.Delete_Attributes))
            {
                var lIndex = 0;
                // Uses an index instead of foreach because attributes are removed while the loop
                // runs.
                while (lIndex < Attributes.Count)
                {
                    var lObjectAttribute = Attributes[lIndex];
                    var lObjectAttributeFoundLocal = false;
                    foreach (var lReferenceObjectDetail in someReferenceObjectDetails)
                        if (lReferenceObjectDetail != null)
                        {
                            foreach (var lReferenceObjectAttribute in lReferenceObjectDetail.Attributes)
                                if (lReferenceObjectAttribute.UniqueName.ToUpper() == lObjectAttribute.UniqueName.ToUpper())
                                {
                                    // A local attribute takes the chosen areas from the first
                                    // reference attribute with the same UniqueName, and the copy's
                                    // results go into the log.
                                    lTaskLog.AddTaskResults(lObjectAttribute.CopyAreasFrom(lReferenceObjectAttribute, someAttributeAreas));
                                    lObjectAttributeFoundLocal = true; break;
                                }
                            if (lObjectAttributeFoundLocal) break;
                        }
                    if (!lObjectAttributeFoundLocal)
                    {
                        // Logged as a message with Error criticality, and the local attribute is
                        // removed.
                        lTaskLog.AddTaskMessage("REMOVEALATTRIBUTE:" + lObjectAttribute.UniqueName, TaskResult.TaskResultCriticality.Error, "");
                        Attributes.RemoveAt(lIndex);
                        // After RemoveAt, the next attribute moves into this slot; the decrement
                        // cancels the increment below so that attribute is not skipped.
                        lIndex = lIndex - 1;
                    }
                    lIndex = lIndex + 1;
                }
            }
            // Reference attributes missing locally are added as clones limited to the chosen
            // areas, under the reference's names. Existing ones are repaired against the first
            // matching reference.
            // AddAttribute's cap and its Name-based replacement still apply to the clones.
            if (someUpdateModes.Contains(UpdateMode.Repair_ValueType) | someUpdateModes.Contains(UpdateMode.Add_Attributes))
                foreach (var lReferenceObjectDetail in someReferenceObjectDetails)
                    if (lReferenceObjectDetail != null)
                        foreach (var lReferenceObjectAttribute in lReferenceObjectDetail.Attributes)
                        {
                            var lObjectAttributeFoundLocal = false;
                            foreach (var lObjectAttributeData in Attributes)
                                if (lObjectAttributeData.UniqueName.ToUpper() == lReferenceObjectAttribute.UniqueName.ToUpper())
                                {
                                    // Local attributes that survived the first pass are repaired
                                    // here as well, once for each reference attribute with the
                                    // same UniqueName.
                                    lTaskLog.AddTaskResults(lObjectAttributeData.Repair(lReferenceObjectAttribute, someAttributeAreas));
                                    lObjectAttributeFoundLocal = true; break;
                                }
                            if (!lObjectAttributeFoundLocal)
                            {
                                lTaskLog.AddTaskMessage("ADDITIONALATTRIBUTE:" + lReferenceObjectAttribute.UniqueName, TaskResult.TaskResultCriticality.Error, "");
                                // Clone is given the areas, so the new attribute carries only the
                                // chosen parts of the reference; its names are then copied so
                                // lookups find it.
                                var lCloneObjectAttribute = lReferenceObjectAttribute.Clone(someAttributeAreas);
                                lCloneObjectAttribute.Name = lReferenceObjectAttribute.Name;
                                lCloneObjectAttribute.UniqueName = lReferenceObjectAttribute.UniqueName;
                                AddAttribute(lCloneObjectAttribute);
                            }
                        }
            return lTaskLog;
        }

        /// <summary>
        /// The attributes are cloned one by one, but Description is assigned directly, so the clone
        /// and the original share the same description object.
        /// </summary>
        public ObjectDetail Clone()
        {
            var lObjectDetailClone = new ObjectDetail { Description = _Description };
            foreach (var lObjectAttributes in Attributes)
                lObjectDetailClone.Attributes.Add(lObjectAttributes.Clone());
            return lObjectDetailClone;
        }
    }
}
