/*
 * Describes one attribute of an object: its value type, the kind of carrier that holds its value
 * (plain text, or a repository file, folder, data table or email written as XML), the constraints
 * on its values, and an optional configuration. The serializer attributes map all of these to XML.
 * Values are always kept as strings in one list. SetValue, SetValues and AddValue pass each new
 * value through StringifyValue and the allowed/forbidden check of the constraint statement, and
 * store the default value when the check fails. Getters turn the text back into objects with
 * ParseStringifiedValue, or evaluate it as a script expression. Clone, CopyAreasFrom and Repair
 * copy groups of fields chosen by ObjectAttributeArea; Repair also trims values and adds or drops
 * the configuration to match its requirement level, and Check gathers value, configuration and
 * metadata findings into a TaskLog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using raldelio.system;
using raldelio.data;
using raldelio.data.information;
using raldelio.data.controls;
using raldelio.data.objects;
using raldelio.data.configuration;
using raldelio.data.repository;
using raldelio.data.database;
using raldelio.data.emails;
using raldelio.system.script;
using raldelio.system.tracking;
using raldelio.business.dictionaries;
using raldelio.business.entities;

namespace raldelio.data.objects
{
	/// <summary>
	/// Specification des informations referencees dans les attributs
	/// </summary>
	[Serializable]
	[XmlRoot(ElementName = "attribute", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlType("ObjectAttribute", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	public class ObjectAttribute : BaseObject
	{
		/// <summary>
		/// Position of the attribute; -1 until an index is assigned, and copied only under the
		/// Indexation area.
		/// </summary>
		private int myIndex = -1;
		private string myGroupId = "";
		private bool myIsGlobal = false;
		private string myUniqueName = "";
		/// <summary>
		/// Decides how values are turned into text and back: Simple and None go by the value type,
		/// while File, Folder, Table and Email go through XML.
		/// </summary>
		private InformationCarrierKind myInformationCarrierKind = InformationCarrierKind.Simple;
		private string myInformationKindUniqueName = "";
		private List<string> myAvailableInformationFormatUniqueNames = new List<string>();
		/// <summary>
		/// Can become null through the setter or deserialization; the ValueSpecificationLevels
		/// getter then reports a single Specified level.
		/// </summary>
		private List<InformationSpecificationLevel> myValueSpecificationLevels = new List<InformationSpecificationLevel>();
		private InformationConfigurationStatement myConfiguration = new InformationConfigurationStatement();
		/// <summary>
		/// Supplies the allowed, forbidden and default values and MaxValueNumber that every value
		/// setter and getter reads; Clone, CopyAreasFrom and Repair hand this same instance to
		/// another attribute rather than copying it.
		/// </summary>
		private ObjectAttributeValueConstraintStatement myValueContraintStatement = new ObjectAttributeValueConstraintStatement();
		private ObjectDetail myPropertyStatement = new ObjectDetail();
		private InformationRequirementLevel myPropertyStatementRequirementLevel = InformationRequirementLevel.Optionnal;
		/// <summary>
		/// Every value is kept here as text, including carriers written as XML; the Values getter
		/// recreates the list when it is null.
		/// </summary>
		private List<string> myValues = new List<string>();
		/// <summary>
		/// A non-empty script takes priority over the stored values in GetStringValue.
		/// </summary>
		private string myScript = "";
		private bool myIsAllocatable = false;
		private bool myIsReferenceable = false;
		/// <summary>
		/// Repair drops this whenever IsReferenceable is false, and when it is set, Repair marks a
		/// file or folder value as a reference.
		/// </summary>
		private InformationReference myValueReference = null;
		private InformationInheritanceLevel myInheritanceLevel;
		private List<string> myDesignOptions = new List<string>();
		/// <summary>
		/// Mandatory or Recommended makes Repair create a configuration; Forbidden or Optionnal
		/// makes it drop one.
		/// </summary>
		private InformationRequirementLevel myConfigurationRequirementLevel = InformationRequirementLevel.Optionnal;
		/// <summary>
		/// Has no initializer, so it holds the enum's default value unless a constructor or the
		/// setter assigns it.
		/// </summary>
		private ObjectAttributeValueType myValueType;
		private string myControlWidth = "";
		private DataControlType myControlType = null;
		private bool myIsValueList = false;

		/// <summary>
		/// Passes the name prefix and entity on to BaseObject; the value type keeps its default.
		/// </summary>
		public ObjectAttribute(string aNamePreffix, BasicBusinessEntity aBasicBusinessEntity)
			: base(aNamePreffix, aBasicBusinessEntity)
		{
		}

		/// <summary>
		/// Parameterless form, as XmlSerializer requires, and the one Clone starts from; it uses
		/// the Attribute_ prefix and no business entity.
		/// </summary>
		public ObjectAttribute()
			: base("Attribute_", BasicBusinessEntity.None)
		{
		}

		public ObjectAttribute(ObjectAttributeValueType aValueType)
			: this()
		{
			myValueType = aValueType;
		}

		public ObjectAttribute(string aName, ObjectAttributeValueType aValueType)
			: this( aValueType )
		{
			Name = aName ;
		}

		public ObjectAttribute(string aName, object aObject, ObjectAttributeValueType aValueType)
			: this( aValueType )
		{
			Name = aName ;

			// The carrier kind is taken from an InformationCarrier before stringifying, so
			// StringifyValue can choose the XML form that matches the object.
			if( aObject is InformationCarrier )
			{
				myInformationCarrierKind = ((InformationCarrier)aObject).Kind ;
			}

			// The single value is stored directly, without the allowed/forbidden check that
			// SetValue applies.
			myValues = new List<string>() ;
			myValues.Add( StringifyValue( aObject ) ) ;
			myValueType = aValueType ;
		}

		/// <summary>
		/// Unique name of the attribute
		/// </summary>
		[XmlAttribute("uniqueName")]
		public string UniqueName
		{
			get
			{
				// Returns Name whenever the stored unique name is null or empty, so a clone, which
				// does not copy the unique name, reports its Name here.
				if (!string.IsNullOrEmpty(myUniqueName))
				{
					return myUniqueName;
				}

				return Name;
			}

			set
			{
				myUniqueName = value;
			}
		}

		/// <summary>
		/// Value constraint
		/// </summary>
		[XmlElement("valueContraintStatement")]
		public ObjectAttributeValueConstraintStatement ValueContraintStatement
		{
			// Returned by reference, so changing its lists changes the rules for every attribute
			// that shares it after Clone or CopyAreasFrom.
			get
			{
				return myValueContraintStatement;
			}
			set
			{
				myValueContraintStatement = value;
			}
		}

		/// <summary>
		/// Value type
		/// </summary>
		[XmlElement("valueType")]
		public ObjectAttributeValueType ValueType
		{
			get
			{
				// Decides how simple values are stringified and parsed; changing it leaves the
				// stored text as it is, so Repair may then remove entries that no longer parse
				// under the new type.
				return myValueType;
			}
			set
			{
				myValueType = value;
			}
		}

		/// <summary>
		/// Tells if the value is a list
		/// </summary>
		[XmlElement("IsValueList")]
		public bool IsValueList
		{
			get
			{
				return myIsValueList;
			}
			set
			{
				myIsValueList = value;
			}
		}

		/// <summary>
		/// Kind name of the referenced object
		/// </summary>
		[XmlElement("informationKindUniqueName")]
		public string InformationKindUniqueName
		{
			get
			{
				return myInformationKindUniqueName;
			}
			set
			{
				myInformationKindUniqueName = value;
			}
		}

		/// <summary>
		/// Kind of the expected information carrier
		/// </summary>
		[XmlElement("informationCarrierKind")]
		public InformationCarrierKind InformationCarrierKind
		{
			get
			{
				// Changing the kind does not convert the stored values; the next parse reads the
				// existing text under the new kind.
				return myInformationCarrierKind;
			}
			set
			{
				myInformationCarrierKind = value;
			}
		}

		/// <summary>
		/// List of the available formats for the referenced object
		/// </summary>
		[XmlArrayItem("availableInformationFormatUniqueName")]
		[XmlArray("availableInformationFormatUniqueNames")]
		public List<string> AvailableInformationFormatUniqueNames
		{
			get
			{
				// The list itself is returned; Clone, CopyAreasFrom and Repair copy it into a new
				// list rather than sharing it.
				return myAvailableInformationFormatUniqueNames;
			}
			set
			{
				myAvailableInformationFormatUniqueNames = value;
			}
		}

		/// <summary>
		/// Tells if the information carrier is referenceable
		/// </summary>
		[XmlElement("isReferenceable")]
		public bool IsReferenceable
		{
			get
			{
				return myIsReferenceable;
			}
			set
			{
				myIsReferenceable = value;
			}
		}

		/// <summary>
		/// Reference to the contained information carrier
		/// </summary>
		[XmlElement("valueReference")]
		public InformationReference ValueReference
		{
			get
			{
				// Check runs the reference's own check before checking the value.
				return myValueReference;
			}
			set
			{
				myValueReference = value;
			}
		}

		/// <summary>
		/// Script
		/// </summary>
		[XmlElement("script")]
		public string Script
		{
			get
			{
				return myScript;
			}
			set
			{
				myScript = value;
			}
		}

		/// <summary>
		/// Attribute group identifier
		/// </summary>
		[XmlElement("groupId")]
		public string GroupId
		{
			get
			{
				return myGroupId;
			}
			set
			{
				myGroupId = value;
			}
		}

		/// <summary>
		/// Index
		/// </summary>
		[XmlAttribute("index")]
		public int Index
		{
			get
			{
				return myIndex;
			}
			set
			{
				myIndex = value;
			}
		}

		/// <summary>
		/// Inheritance level in design
		/// </summary>
		[XmlElement("inheritanceLevel")]
		public InformationInheritanceLevel InheritanceLevel
		{
			get
			{
				return myInheritanceLevel;
			}
			set
			{
				myInheritanceLevel = value;
			}
		}

		/// <summary>
		/// Meta data of the attribute
		/// </summary>
		[XmlElement("propertyStatement")]
		public ObjectDetail PropertyStatement
		{
			get
			{
				// A null statement is reported by Check only when
				// PropertyStatementRequirementLevel is Mandatory.
				return myPropertyStatement;
			}
			set
			{
				myPropertyStatement = value;
			}
		}


		/// <summary>
		/// Meta data requirement level
		/// </summary>
		[XmlElement("propertyStatementRequirementLevel")]
		public InformationRequirementLevel PropertyStatementRequirementLevel
		{
			get
			{
				return myPropertyStatementRequirementLevel;
			}
			set
			{
				myPropertyStatementRequirementLevel = value;
			}
		}

		/// <summary>
		/// Current values
		/// </summary>
		[XmlArrayItem("add.value")]
		[XmlArray("values")]
		public List<string> Values
		{
			get
			{
				// Recreated as an empty list when null, for example after a null assignment, so
				// callers can enumerate or add without a null test.
				if( myValues == null )
				{
					myValues = new List<string>() ;
				}

				return myValues;
			}
			set
			{
				myValues = value;
			}
		}


		/// <summary>
		/// Current level of specification of the attribute
		/// </summary>
		[XmlArrayItem("add.level")]
		[XmlArray("valueSpecificationLevels")]
		public List<InformationSpecificationLevel> ValueSpecificationLevels
		{
			get
			{
				if( myValueSpecificationLevels == null )
				{
					// This fallback list is built fresh on each call and is not stored, so
					// anything added to it is lost until a real list is assigned.
					List<InformationSpecificationLevel> valueSpecificationLevels = new List<InformationSpecificationLevel>() ;
					valueSpecificationLevels.Add( InformationSpecificationLevel.Specified ) ;

					return valueSpecificationLevels ;
				}
				return myValueSpecificationLevels;
			}
			set
			{
				myValueSpecificationLevels = value;
			}
		}

		/// <summary>
		/// The design options of the attribute
		/// </summary>
		[XmlArray("designOptions")]
		[XmlArrayItem("add.option")]
		public List<string> DesignOptions
		{
			get
			{
				return myDesignOptions;
			}
			set
			{
				myDesignOptions = value;
			}
		}

		/// <summary>
		/// Configuration of the referenced object
		/// </summary>
		[XmlElement("configuration")]
		public InformationConfigurationStatement Configuration
		{
			get
			{
				// Null means the attribute is not configured; Repair sets or clears it according
				// to ConfigurationRequirementLevel.
				return myConfiguration;
			}
			set
			{
				myConfiguration = value;
			}
		}

		/// <summary>
		/// Configuration requirement level
		/// </summary>
		[XmlElement("configurationRequirementLevel")]
		public InformationRequirementLevel ConfigurationRequirementLevel
		{
			get
			{
				return myConfigurationRequirementLevel;
			}
			set
			{
				myConfigurationRequirementLevel = value;
			}
		}

		/// <summary>
		/// Tells if the value is allocatable
		/// </summary>
		[XmlElement("isAllocatable")]
		public bool IsAllocatable
		{
			get
			{
				return myIsAllocatable;
			}
			set
			{
				myIsAllocatable = value;
			}
		}

		/// <summary>
		/// Tells if the value is transverses several tasks
		/// </summary>
		[XmlElement("isGlobal")]
		public bool IsGlobal
		{
			get
			{
				return myIsGlobal ;
			}
			set
			{
				myIsGlobal = value ;
			}
		}

		/// <summary>
		/// Control width
		/// </summary>
		[XmlElement("controlWidth")]
		public string ControlWidth
		{
			get
			{
				return myControlWidth;
			}
			set
			{
				myControlWidth = value;
			}
		}

		/// <summary>
		/// Copied by reference under the View area by Clone, CopyAreasFrom and Repair.
		/// </summary>
		[XmlElement("controlType")]
		public DataControlType ControlType
		{
			get
			{
				return myControlType;
			}
			set
			{
				myControlType = value;
			}
		}

		/// <summary>
		/// Clears the attribute. The constraint statement is cleared on a copy of its own, as a clone
		/// shares it with the attribute it was made from.
		/// </summary>
		public void Clear()
		{
			myValues = new List<string>();
			// The cloned statement is reset below, so an attribute that still holds the old
			// statement keeps its default, allowed and forbidden values.
			myValueContraintStatement = myValueContraintStatement.Clone();
			myValueContraintStatement.DefaultValue = "";
			// Both lists are replaced with new empty ones rather than emptied in place.
			myValueContraintStatement.AllowedValues = new List<string>();
			myValueContraintStatement.ForbiddenValues = new List<string>();
		}

		/// <summary>
		/// Clears the values
		/// </summary>
		public void ClearValues()
		{
			myValues = new List<string>();
		}

		/// <summary>
		/// Initialize the value depending on the type of object
		/// </summary>
		public void InitializeValue()
		{
			// For File, Folder and Table this leaves one blank carrier value, which AddValue
			// writes as XML; Simple, Email and None end with no values. The blank value still goes
			// through the allowed-values check, so a non-empty AllowedValues list that lacks its
			// XML stores the default value instead.
			ClearValues();

			switch (InformationCarrierKind)
			{
				case InformationCarrierKind.File:
				{
					AddValue(new RepositoryFile());
					break;
				}

				case InformationCarrierKind.Folder:
				{
					AddValue(new RepositoryFolder());
					break;
				}

				case InformationCarrierKind.Table:
				{
					AddValue(new DbDataTable());
					break;
				}
			}
		}

		/// <summary>
		/// Sets the current value
		/// </summary>
		public void SetValue(object aValue)
		{
			// The value is stringified first, so the constraint lists are compared as text.
			// Example: with AllowedValues [red, blue], SetValue(green) leaves Values holding only
			// the stringified default, whereas an empty AllowedValues list accepts anything that
			// is not forbidden.
			string newValue = (StringifyValue(aValue));
			myValues = new List<string>();

			// A value passes when AllowedValues is empty or contains it, and ForbiddenValues does
			// not contain it.
			if ((myValueContraintStatement.AllowedValues.Contains(newValue) || (myValueContraintStatement.AllowedValues.Count == 0)) &&
				((myValueContraintStatement.ForbiddenValues.Contains(newValue) == false) || (myValueContraintStatement.ForbiddenValues.Count == 0)))
			{
				myValues.Add(newValue);
			}
			else
			{
				myValues.Add(StringifyValue(myValueContraintStatement.DefaultValue));
			}
		}

		/// <summary>
		/// Sets the current value
		/// </summary>
		public void SetValue(string aValue)
		{
			// The string overload compares and stores the text exactly as given, without
			// StringifyValue, and it too replaces the whole list with one entry.
			myValues = new List<string>();

			if ((myValueContraintStatement.AllowedValues.Contains(aValue) || (myValueContraintStatement.AllowedValues.Count == 0)) &&
				((myValueContraintStatement.ForbiddenValues.Contains(aValue) == false) || (myValueContraintStatement.ForbiddenValues.Count == 0)))
			{
				myValues.Add(aValue);
			}
			else
			{
				myValues.Add(StringifyValue(myValueContraintStatement.DefaultValue));
			}
		}

		/// <summary>
		/// Sets the current values
		/// </summary>
		public void SetValues(List<object> someValues)
		{
			// Each value is checked on its own, and a rejected one is replaced by the default
			// rather than dropped, so the result has as many entries as the input. Example: [a, x,
			// b] with ForbiddenValues [x] and default d gives [a, d, b]. A null list throws when
			// foreach enumerates it.
			myValues = new List<string>() ;

			foreach(object value in someValues)
			{
				string newValue = StringifyValue( value );

				if( ( myValueContraintStatement.AllowedValues.Contains( newValue ) || ( myValueContraintStatement.AllowedValues.Count == 0 ) ) &&
					( ( myValueContraintStatement.ForbiddenValues.Contains( newValue ) == false ) || ( myValueContraintStatement.ForbiddenValues.Count == 0 ) ) )
				{
					myValues.Add( newValue );
				}
				else
				{
					myValues.Add( StringifyValue( myValueContraintStatement.DefaultValue ) );
				}
			}
		}

		/// <summary>
		/// Sets the current values
		/// </summary>
		public void SetValues(List<string> someValues)
		{
			// Uses the same per-item rule as the object overload, but compares and stores the
			// strings unchanged.
			myValues = new List<string>() ;

			foreach(string value in someValues)
			{
				if( ( myValueContraintStatement.AllowedValues.Contains( value ) || ( myValueContraintStatement.AllowedValues.Count == 0 ) ) &&
					( ( myValueContraintStatement.ForbiddenValues.Contains( value ) == false ) || ( myValueContraintStatement.ForbiddenValues.Count == 0 ) ) )
				{
					myValues.Add( value ) ;
				}
				else
				{
					myValues.Add( StringifyValue( myValueContraintStatement.DefaultValue ) );
				}
			}
		}

		/// <summary>
		/// Adds an additionnal value
		/// </summary>
		public void AddValue(object aValue)
		{
			// Appends without replacing the list and without reading MaxValueNumber, so the list
			// can hold more entries than that limit; a rejected value still appends the default.
			string newValue = (StringifyValue(aValue));

			if ((myValueContraintStatement.AllowedValues.Contains(newValue) || (myValueContraintStatement.AllowedValues.Count == 0)) &&
				((myValueContraintStatement.ForbiddenValues.Contains(newValue) == false) || (myValueContraintStatement.ForbiddenValues.Count == 0)))
			{
				myValues.Add(newValue);
			}
			else
			{
				myValues.Add(StringifyValue(myValueContraintStatement.DefaultValue));
			}
		}

		/// <summary>
		/// Sets the current value as the default one
		/// </summary>
		public void SetDefaultValue(object aValue)
		{
			// A default that fails the constraint check is stored as an empty string; the previous
			// default is not kept.
			string newValue = (StringifyValue(aValue));

			if ((myValueContraintStatement.AllowedValues.Contains(newValue) || (myValueContraintStatement.AllowedValues.Count == 0)) &&
				((myValueContraintStatement.ForbiddenValues.Contains(newValue) == false) || (myValueContraintStatement.ForbiddenValues.Count == 0)))
			{
				myValueContraintStatement.DefaultValue = newValue;
			}
			else
			{
				myValueContraintStatement.DefaultValue = "";
			}
		}

		/// <summary>
		/// Switches the position of the values
		/// </summary>
		public void SwitchValues(object aValue1, object aValue2)
		{
			// Each value is located by its first occurrence as text, and nothing changes unless
			// both are found. Example: switching a and c in [a, b, c] gives [c, b, a].
			string value1 = StringifyValue(aValue1);
			string value2 = StringifyValue(aValue2);
			int index1 = myValues.IndexOf(value1);
			int index2 = myValues.IndexOf(value2);
			if ((index1 > -1) && (index2 > -1))
			{

				myValues[index1] = value2;
				myValues[index2] = value1;
			}

		}

		/// <summary>
		/// Updates a value
		/// </summary>
		public void UpdateValue(object aValue1, object aValue2)
		{
			string value1 = StringifyValue(aValue1);
			string value2 = StringifyValue(aValue2);
			// Only the first entry equal to the old text is replaced, and the new text skips the
			// allowed/forbidden check.
			if (myValues.IndexOf(value1) > -1)
			{
				myValues[myValues.IndexOf(value1)] = value2;
			}

		}

		/// <summary>
		/// Removes a value
		/// </summary>
		public void RemoveValue(object aValue)
		{
			// List.Remove drops only the first match, so duplicates of the same text remain.
			string value = StringifyValue(aValue);
			if (myValues.Contains(value))
			{
				myValues.Remove(value);
			}

		}

		/// <summary>
		/// Tells if the attribute is configured
		/// </summary>
		public bool IsConfigured()
		{
			// Only tests that a configuration object exists, not whether its template or settings
			// are filled.
			return ( myConfiguration != null ) ;
		}

		/// <summary>
		/// Tells if the attribute can be configured
		/// </summary>
		public bool IsConfigurable()
		{
			// True only for requirement levels other than Forbidden and Optionnal, such as
			// Mandatory and Recommended, which are the levels for which Repair makes sure a
			// configuration exists.
			return ( myConfigurationRequirementLevel != InformationRequirementLevel.Forbidden ) && ( myConfigurationRequirementLevel != InformationRequirementLevel.Optionnal ) ;
		}

		/// <summary>
		/// Tells if the attribute can be specified out of design
		/// </summary>
		public bool IsValueSpecificableOutOfDesign()
		{
			// Reads through the ValueSpecificationLevels getter, so a null list counts as
			// Specified alone and gives false.
			return ( ValueSpecificationLevels.Contains( InformationSpecificationLevel.Rejected ) ||
					 ValueSpecificationLevels.Contains( InformationSpecificationLevel.Updatable ) ) ;
		}

		/// <summary>
		/// Gets the preferred kind of data expression to retieve the value
		/// </summary>
		public DataExpressionKind GetExpressionKind(DataExpressionKind aDataExpressionDefaultKind)
		{
			// With String as the default kind, no values gives String and any value gives Script.
			// With any other default, an empty script gives Script and a script gives String.
			switch( aDataExpressionDefaultKind )
			{
				case DataExpressionKind.String :
				{
					if( Values.Count == 0 )
					{
						return DataExpressionKind.String ;
					}
					else
					{
						return DataExpressionKind.Script ;
					}
				}

				default :
				{
					if( myScript == "" )
					{
						return DataExpressionKind.Script ;
					}

					return DataExpressionKind.String ;
				}
			}
		}

		/// <summary>
		/// Retrieves value
		/// </summary>
		public object GetValue()
		{
			// Reads the stored values as plain text, with no script interpreter and no variables.
			return GetValue( DataExpressionKind.String, null, null ) ;
		}

		/// <summary>
		/// Retrieves value
		/// </summary>
		public object GetValue(DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables)
		{
			object returned = null;

			// The String kind parses the stored text directly; any other kind evaluates the first
			// stored value as a script expression through DataExpression.
			switch (aDataExpressionDefaultKind)
			{
				case DataExpressionKind.String :
				{
					// For a simple carrier any MaxValueNumber other than 1, including 0 or -1, returns
					// a List<object>; exactly 1, or a carrier that keeps a single value, returns a
					// single parsed object.
					if( ( myValueContraintStatement.MaxValueNumber != 1 ) && ( myInformationCarrierKind == InformationCarrierKind.Simple ) )
					{
						// Example: Integral type, MaxValueNumber 3, Values [4, 7] gives a list
						// holding the ints 4 and 7; with no values the list holds the parsed
						// default alone.
						List<object> objects = new List<object>();

						foreach (string value in Values)
						{
							object newValue = ParseStringifiedValue(value);
							// A null result, or an empty one for the List value type, falls back
							// to the parsed default for that entry only.
							if ((newValue == null) || ((myValueType == ObjectAttributeValueType.List) && (newValue.ToString() == "")))
							{
								newValue = ParseStringifiedValue(myValueContraintStatement.DefaultValue);
							}
							objects.Add(newValue);
						}

						if (objects.Count == 0)
						{
							objects.Add(ParseStringifiedValue(myValueContraintStatement.DefaultValue));
						}
						// Returns before the shared fallback below, which applies only to single
						// results.
						return objects;
					}
					else
					{
						// With no values, returned stays null and is replaced by the default
						// below.
						if (myValues.Count > 0)
						{
							returned = ParseStringifiedValue(myValues[0]);
						}
					}
					break ;
				}

				default :
				{
					if (myValues.Count > 0)
					{
						// Without an interpreter, the DataExpression overload that takes only the
						// variables is used.
						if (aScriptInterpreter == null)
						{
							returned = new DataExpression("", myValues[0]).GetValue( DataExpressionKind.Script, someInterpretationVariables );
						}
						else
						{
							returned = new DataExpression("", myValues[0]).GetValue(DataExpressionKind.Script, aScriptInterpreter, someInterpretationVariables);
						}
					}

					break ;
				}
			}

			// Example: Integral type, no values and default 5 returns the int 5, while an empty
			// default makes Int32.Parse throw FormatException.
			if ((returned == null) || ((myValueType == ObjectAttributeValueType.List) && (returned.ToString() == "")))
			{
				returned = ParseStringifiedValue(myValueContraintStatement.DefaultValue);
			}

			return returned;
		}

		/// <summary>
		/// Retrieves value in modeling mode
		/// </summary>
		public object GetValue(DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables, Type aObjectType)
		{
			// Goes through GetStringValue, so a non-empty script takes priority over the stored
			// values, and only that one string is parsed.
			string stringValue = GetStringValue(aDataExpressionDefaultKind, aScriptInterpreter, someInterpretationVariables);

			return ParseStringifiedValue(stringValue);
		}

		/// <summary>
		/// Retrieves array of value in modeling mode
		/// </summary>
		public List<object> GetValues(DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables, Type aObjectType)
		{
			List<object> returned = new List<object>() ;

			// Each string from GetStringValues is parsed with the attribute's own type and carrier
			// kind; for kinds other than String this is a single evaluated value.
			List<string> stringValues = GetStringValues(aDataExpressionDefaultKind, aScriptInterpreter, someInterpretationVariables);

			foreach(string stringValue in stringValues)
			{
				returned.Add( ParseStringifiedValue( stringValue ) );
			}

			return returned;
		}

		/// <summary>
		/// Retrieves value
		/// </summary>
		public string GetStringValue(DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables)
		{
			string returned = null;

			// A non-empty script is evaluated whatever aDataExpressionDefaultKind is, and its
			// result is converted with ToString.
			if (string.IsNullOrEmpty(myScript) == false)
			{
				returned = new DataExpression("", myScript).GetValue(DataExpressionKind.Script, aScriptInterpreter, someInterpretationVariables).ToString();
			}
			else
			{
				switch (aDataExpressionDefaultKind)
				{
					case DataExpressionKind.String :
					{
						// With no values, returned stays null; only an empty first value falls
						// back to the default, so null can reach the caller.
						if (myValues.Count > 0)
						{
							returned = myValues[0];
						}
						if( returned == "" )
						{
							returned = myValueContraintStatement.DefaultValue ;
						}
						break ;
					}

					default :
					{
						if (myValues.Count > 0)
						{
							if (aScriptInterpreter == null)
							{
								returned = new DataExpression("", myValues[0]).GetValue(DataExpressionKind.Script, someInterpretationVariables).ToString();
							}
							else
							{
								returned = new DataExpression("", myValues[0]).GetValue(DataExpressionKind.Script, aScriptInterpreter, someInterpretationVariables).ToString();
							}
						}

						break ;
					}
				}
			}

			// Covers an empty script result or an empty evaluated value; a null result is returned
			// as null.
			if (returned == "")
			{
				returned = myValueContraintStatement.DefaultValue;
			}

			return returned;
		}

		/// <summary>
		/// Retrieves value
		/// </summary>
		public List<string> GetStringValues(DataExpressionKind aDataExpressionDefaultKind, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables)
		{
			List<string> returned = new List<string>();

			switch (aDataExpressionDefaultKind)
			{
				case DataExpressionKind.String :
				{
					// MaxValueNumber caps how many values are read. Example: Values a, empty, c
					// with a cap of 2 gives [a, default]. A cap of 0 or below reads nothing, so
					// the default alone is returned.
					int count = Math.Min(Values.Count, myValueContraintStatement.MaxValueNumber);

					for (int index = 0; index < count; index++)
					{
						string returnedValue = Values[index];
						if (returnedValue == "")
						{
							returnedValue = myValueContraintStatement.DefaultValue;
						}
						returned.Add(returnedValue);
					}

					if (returned.Count == 0)
					{
						returned.Add(myValueContraintStatement.DefaultValue);
					}
					break;
				}

				default :
				{
					// Other kinds yield exactly one entry, evaluated by GetStringValue.
					returned.Add( GetStringValue( aDataExpressionDefaultKind, aScriptInterpreter, someInterpretationVariables ) );
					break ;
				}

			}

			return returned;
		}

		/// <summary>
		/// Tells the textual value
		/// </summary>
		private string StringifyValue(object aObject)
		{
			// A null object becomes an empty string.
			string stringValue = "";

			object value = aObject;

			if ( value == null )
			{
				return stringValue ;
			}

			// XML is used only when the carrier kind and the object's type agree; a mismatched
			// object falls through to ToString.
			if ( ( InformationCarrierKind == InformationCarrierKind.File ) && ( value is RepositoryFile ) )
			{
				stringValue += ( ( RepositoryFile ) aObject ).ToXml() ;
			}
			else if ( ( InformationCarrierKind == InformationCarrierKind.Folder ) && ( value is RepositoryFolder ) )
			{
				stringValue += ( ( RepositoryFolder ) aObject ).ToXml() ;
			}
			else if ( ( InformationCarrierKind == InformationCarrierKind.Table ) && ( value is DbDataTable ) )
			{
				stringValue += ( ( DbDataTable ) aObject ).ToXml() ;
			}
			else if ( myValueType == ObjectAttributeValueType.Date && value is DateTime )
			{
				// Dates are written as year, month and day, a space, then hour:minute:second,
				// which is the form ParseStringifiedValue and CheckStringValueType try first.
				stringValue += ( ( DateTime ) aObject ).ToString( "yyyyMMdd HH:mm:ss" ) ;
			}
			else if ( myValueType == ObjectAttributeValueType.Boolean && value is Boolean )
			{
				// Lower-case true or false, which ParseStringifiedValue reads back through its
				// case-insensitive TRUE test.
				stringValue += ( ( Boolean ) aObject ) ? "true" : "false" ;
			}
			else
			{
				stringValue += value.ToString() ;
			}

			return stringValue ;
		}

		/// <summary>
		/// Parses the stringified value
		/// </summary>
		private object ParseStringifiedValue(string aValue, DynamicBusinessDictionary aDynamicBusinessDictionary = null)
		{
			object returned = null ;

			// Carrier kinds other than Simple and None rebuild the object from its XML; a kind
			// that the switch does not list leaves null.
			if ( ( InformationCarrierKind != InformationCarrierKind.Simple ) &&
				 ( InformationCarrierKind != InformationCarrierKind.None ) )
			{
				switch ( InformationCarrierKind )
				{
					case InformationCarrierKind.File :
					{
						returned = RepositoryFile.LoadFromXmlString(aValue);
						break;
					}

					case InformationCarrierKind.Folder :
					{
						returned = RepositoryFolder.LoadFromXmlString(aValue);
						break;
					}

					case InformationCarrierKind.Table :
					{
						returned = DbDataTable.LoadFromXmlString(aValue);
						break;
					}

					case InformationCarrierKind.Email :
					{
						returned = Email.LoadFromXmlString(aValue);
						break;
					}
				}
			}
			else
			{
				if( myValueType == ObjectAttributeValueType.Date )
				{
					// The written form yyyyMMdd HH:mm:ss is read first; other text goes to Parse,
					// which throws FormatException on text it cannot read.
					DateTime written ;
					// TryParseExact reads with the invariant culture; only text that does not
					// match the written form goes to DateTime.Parse, which uses the current
					// culture.
					returned = DateTime.TryParseExact( aValue, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out written ) ? written : DateTime.Parse( aValue ) ;
				}
				else if ( myValueType == ObjectAttributeValueType.Boolean )
				{
					// Anything other than TRUE or %TRUE(), ignoring case, is false, so an empty or
					// unrecognised string gives false rather than an error.
					returned = ( aValue.ToUpper().Equals( "%TRUE()" ) || aValue.ToUpper().Equals( "TRUE" ) ) ;
				}
				else if( myValueType == ObjectAttributeValueType.Decimal )
				{
					// Uses the current culture, whereas CheckStringValueType checks decimals with
					// en-US rules; text that is not a number throws FormatException.
					returned = Double.Parse( aValue, NumberStyles.AllowExponent | NumberStyles.AllowTrailingSign | NumberStyles.Number ) ;
				}
				else if ( myValueType == ObjectAttributeValueType.Integral )
				{
					// Integer style allows surrounding white space and a leading sign; text
					// outside the Int32 range throws OverflowException.
					returned = Int32.Parse( aValue, NumberStyles.Integer );
				}
				else
				{
					// Other value types, List among them, keep the text unchanged.
					returned = aValue ;
				}
			}

			return returned ;
		}

		/// <summary>
		/// Creates a new value
		/// </summary>
		private object CreateNewValue()
		{
			// Gives a blank starting value for each type: a new carrier object, DateTime.MinValue,
			// false, a boxed int -1 for both numeric types, or an empty string.
			object returned = null ;

			if ( ( InformationCarrierKind != InformationCarrierKind.Simple ) &&
				 ( InformationCarrierKind != InformationCarrierKind.None ) )
			{
				switch ( InformationCarrierKind )
				{
					case InformationCarrierKind.File :
					{
						return new RepositoryFile();
					}

					case InformationCarrierKind.Folder :
					{
						return new RepositoryFolder();
					}

					case InformationCarrierKind.Table :
					{
						return new DbDataTable();
					}

					case InformationCarrierKind.Email :
					{
						return new Email();
					}

					default :
					{
						return null;
					}
				}
			}
			else
			{
				if( myValueType == ObjectAttributeValueType.Date )
				{
					returned = DateTime.MinValue ;
				}
				else if ( myValueType == ObjectAttributeValueType.Boolean )
				{
					returned = false ;
				}
				else if( myValueType == ObjectAttributeValueType.Decimal )
				{
					returned = -1 ;
				}
				else if ( myValueType == ObjectAttributeValueType.Integral )
				{
					returned = -1 ;
				}
				else
				{
					returned = "" ;
				}
			}

			return returned ;
		}

		/// <summary>
		/// Copies the chosen areas from the given attribute onto this one and returns an empty log.
		/// </summary>
		public TaskLog CopyAreasFrom(ObjectAttribute aObjectAttribute, List<ObjectAttributeArea> someAttributeAreas)
		{
			// The log is created but nothing is added to it.
			TaskLog taskLog = new TaskLog();

			// A null area list means every area.
			if( someAttributeAreas == null )
			{
				List<ObjectAttributeArea> areas = new List<ObjectAttributeArea> ();
				areas.Add ( ObjectAttributeArea.All ) ;

				someAttributeAreas = areas ;
			}

			// Enum aliases share values, so passing Name, Title or Description selects this whole
			// block.
			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Identification ) )
			{
				Name = aObjectAttribute.Name;
				Title = aObjectAttribute.Title;
				Description = aObjectAttribute.Description;
				Id = aObjectAttribute.Id;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Indexation ) )
			{
				GroupId = aObjectAttribute.GroupId;
				Index = aObjectAttribute.Index;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Information ) )
			{
				// Configuration, ValueSpecificationLevels and, below, ValueContraintStatement are
				// shared with the source, while the format names and values are copied into new
				// lists; IsReferenceable, ValueReference and DesignOptions are not transferred
				// here.
				Configuration = aObjectAttribute.Configuration;
				ConfigurationRequirementLevel = aObjectAttribute.ConfigurationRequirementLevel;
				InheritanceLevel = aObjectAttribute.InheritanceLevel;
				AvailableInformationFormatUniqueNames = new List<string>(aObjectAttribute.AvailableInformationFormatUniqueNames) ;
				InformationKindUniqueName = aObjectAttribute.InformationKindUniqueName;
				InformationCarrierKind = aObjectAttribute.InformationCarrierKind;
				ValueSpecificationLevels = aObjectAttribute.ValueSpecificationLevels;
				IsAllocatable = aObjectAttribute.IsAllocatable;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.ValueContraints ) )
			{
				ValueContraintStatement = aObjectAttribute.ValueContraintStatement;
				ValueType = aObjectAttribute.ValueType;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Values ) )
			{
				Values = new List<string>(aObjectAttribute.Values);
				Script = aObjectAttribute.Script;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.View ) )
			{
				ControlType = aObjectAttribute.ControlType;
				ControlWidth = aObjectAttribute.ControlWidth;
			}

			return taskLog;
		}

		/// <summary>
		/// Repairs attributes
		/// </summary>
		public TaskLog Repair(ObjectAttribute aObjectAttribute = null, List<ObjectAttributeArea> someAttributeAreas = null)
		{
			TaskLog taskLog = new TaskLog();

			// A null area list means every area.
			if( someAttributeAreas == null )
			{
				List<ObjectAttributeArea> areas = new List<ObjectAttributeArea>() ;
				areas.Add( ObjectAttributeArea.All ) ;

				someAttributeAreas = areas ;
			}

			// Without a template, the copy steps are skipped and only the consistency steps below
			// run.
			if( aObjectAttribute != null )
			{
				if ( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Identification ) )
				{
					Name = aObjectAttribute.Name;
					Title = aObjectAttribute.Title;
					Description = aObjectAttribute.Description;
					Id = aObjectAttribute.Id;
				}

				if ( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Indexation ) )
				{
					GroupId = aObjectAttribute.GroupId;
					Index = aObjectAttribute.Index;
				}

				if ( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Information ) )
				{
					// Unlike CopyAreasFrom, an existing configuration is repaired in place from
					// the template's rather than replaced; a missing one is handled later by the
					// requirement-level step.
					if ( Configuration != null )
					{
						Configuration.Repair( aObjectAttribute.Configuration ) ;
					}

					ConfigurationRequirementLevel = aObjectAttribute.ConfigurationRequirementLevel;
					InheritanceLevel = aObjectAttribute.InheritanceLevel;
					AvailableInformationFormatUniqueNames = new List<string>(aObjectAttribute.AvailableInformationFormatUniqueNames) ;
					InformationKindUniqueName = aObjectAttribute.InformationKindUniqueName;
					InformationCarrierKind = aObjectAttribute.InformationCarrierKind;
					ValueSpecificationLevels = aObjectAttribute.ValueSpecificationLevels;
					IsAllocatable = aObjectAttribute.IsAllocatable;
					// IsReferenceable is copied here, which CopyAreasFrom does not do.
					IsReferenceable = aObjectAttribute.IsReferenceable;
				}

				if ( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.ValueContraints ) )
				{
					ValueContraintStatement = aObjectAttribute.ValueContraintStatement;
					ValueType = aObjectAttribute.ValueType;
				}

				if ( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Values ) )
				{
					Values = new List<string>(aObjectAttribute.Values);
					Script = aObjectAttribute.Script;
				}

				if ( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.View ) )
				{
					ControlType = aObjectAttribute.ControlType;
					ControlWidth = aObjectAttribute.ControlWidth;
				}
			}

			// Keeps the configuration's information kind in line with the attribute's own; names
			// that differ only in case are left alone, and a null on either side skips the step.
			if ((someAttributeAreas.Contains(ObjectAttributeArea.All) || someAttributeAreas.Contains(ObjectAttributeArea.Information)) &&
				( Configuration != null ) )
			{
				if (Configuration.InformationKindUniqueName != null && InformationKindUniqueName != null && Configuration.InformationKindUniqueName.ToLower() != InformationKindUniqueName.ToLower() )
				{
					Configuration.InformationKindUniqueName = InformationKindUniqueName;
				}
			}

			int index = 0 ;

			if ( myInformationCarrierKind == InformationCarrierKind.Simple )
			{
				// Stays -1 when there is no constraint statement, which turns the count limit off.
				int maxValueNumber = -1 ;

				if( myValueContraintStatement != null )
				{
					maxValueNumber = myValueContraintStatement.MaxValueNumber ;
				}

				index = 0 ;

				while( index < myValues.Count )
				{
					// Removes values that fail the type check and, when the limit is above 1,
					// values whose index exceeds it. Stepping the index back after RemoveAt makes
					// the loop examine the element that slid into the freed slot.
					if( ( maxValueNumber > 1 ) && ( index > maxValueNumber ) || ( CheckStringValueType( myValues[index] ) == false ) )
					{
						myValues.RemoveAt( index ) ;
						index -= 1 ;
					}

					index += 1 ;
				}
			}
			else
			{
				// The index is 0 here, so values are removed from the front and the last stored
				// value is the one kept.
				while ( myValues.Count > 1 )
				{
					myValues.RemoveAt( index ) ;
				}

				// GetValue parses that value from XML, and falls back to the parsed default when
				// there is none.
				object value = GetValue() ;

				switch( myInformationCarrierKind )
				{
					case InformationCarrierKind.File :
					{
						// A missing file value is replaced by a blank RepositoryFile, an existing
						// one is repaired, and a set ValueReference turns it into a reference
						// file.
						if ( value == null )
						{
							value = new RepositoryFile() ;
						}
						else
						{
							( ( RepositoryFile ) value ).Repair() ;
						}

						if ( myValueReference != null )
						{
							( ( RepositoryFile ) value ).FileKind = RepositoryFile.RepositoryFileKind.Reference;
						}

						break ;
					} 

					case InformationCarrierKind.Folder :
					{
						// Folders follow the same steps as files: create if missing, otherwise
						// repair, and mark as a reference when ValueReference is set.
						if ( value == null )
						{
							value = new RepositoryFolder() ;
						}
						else
						{
							( ( RepositoryFolder ) value ).Repair() ;
						}

						if ( myValueReference != null )
						{
							( ( RepositoryFolder ) value ).FolderKind = RepositoryFolder.RepositoryFolderKind.Reference;
						}

						break ;
					} 

					case InformationCarrierKind.Table :
					{
						// Tables are created or repaired but never marked as references.
						if ( value == null )
						{
							value = new DbDataTable() ;
						}
						else
						{
							( ( DbDataTable ) value ).Repair() ;
						}

						break ;
					} 
				}

				// SetValue writes the object back as XML and applies the constraint check; an
				// Email value is passed through without any repair.
				SetValue( value ) ;
			}

			// Runs after the area copies, so a template that sets IsReferenceable to false also
			// clears the reference.
			if ( ( IsReferenceable == false ) && ( myValueReference != null ) )
			{
				myValueReference = null ;
			}

			// Removal comes before creation: a configuration is dropped for the Forbidden and
			// Optionnal levels and created for Mandatory and Recommended, cloning the template's
			// when there is one.
			if ( ( myConfigurationRequirementLevel == InformationRequirementLevel.Forbidden ) || ( myConfigurationRequirementLevel == InformationRequirementLevel.Optionnal ) )
			{
				if ( myConfiguration != null ) 
				{
					myConfiguration = null ;
				}
			}

			if ( ( ( myConfigurationRequirementLevel == InformationRequirementLevel.Mandatory ) || ( myConfigurationRequirementLevel == InformationRequirementLevel.Recommended ) ) &&
				( myConfiguration == null ) )
			{
				if ( aObjectAttribute != null )
				{
					if (aObjectAttribute.Configuration != null)
					{
						myConfiguration = aObjectAttribute.Configuration.Clone();
					}
					else
					{
						myConfiguration = new InformationConfigurationStatement() ;
					}
				}
				else
				{
					myConfiguration = new InformationConfigurationStatement() ;
				}
			}

			// Design options follow the template whatever the area list holds.
			if ( aObjectAttribute != null )
			{
				myDesignOptions = new List<string>(aObjectAttribute.DesignOptions);
			}

			return taskLog;
		}

		/// <summary>
		/// Checks attributes
		/// </summary>
		public TaskLog Check(List<ObjectAttributeCheckArea> someObjectAttributeCheckAreas = null, DynamicBusinessDictionary aDynamicBusinessDictionary = null, string aResultId = null, bool aIsFileExistenceChecked = false )
		{
			TaskLog taskLog = new TaskLog();

			// A null area list means every check area.
			if( someObjectAttributeCheckAreas == null )
			{
				List<ObjectAttributeCheckArea> areas = new List<ObjectAttributeCheckArea>();
				areas.Add(ObjectAttributeCheckArea.All);

				someObjectAttributeCheckAreas = areas;
			}

			if (someObjectAttributeCheckAreas.Contains(ObjectAttributeCheckArea.All) || someObjectAttributeCheckAreas.Contains(ObjectAttributeCheckArea.Values))
			{
				if( myValueReference != null )
				{
					// The reference check runs before the value check, so its results come first
					// in the log.
					taskLog.AddTaskResults( myValueReference.Check( null ) ) ;
				}

				CheckValue( taskLog, aResultId, aIsFileExistenceChecked ) ;
			}

			if (someObjectAttributeCheckAreas.Contains(ObjectAttributeCheckArea.All) || someObjectAttributeCheckAreas.Contains(ObjectAttributeCheckArea.Configuration))
			{
				CheckConfiguration( taskLog , aDynamicBusinessDictionary ) ;
			}

			if (someObjectAttributeCheckAreas.Contains(ObjectAttributeCheckArea.All) || someObjectAttributeCheckAreas.Contains(ObjectAttributeCheckArea.MetaData))
			{
				CheckPropertyStatement( taskLog ) ;
			}

			return taskLog;
		}

		/// <summary>
		/// Checks the value of the attribute
		/// </summary>
		private void CheckValue(TaskLog aTaskLog, string aResultId, bool aIsFileExistenceChecked = false )
		{
			// Only Simple, File and Folder carriers are checked; Table, Email and None add nothing
			// to the log.
			switch (myInformationCarrierKind)
			{
				case InformationCarrierKind.Simple:
				{
					foreach (string stringValue in myValues )
					{
						// Each stored string is validated by the constraint statement with en-US
						// formatting rules.
						aTaskLog.AddTaskResults( myValueContraintStatement.CheckValue( stringValue, myValueType, new CultureInfo("en-US"), aResultId ) ) ;
					}
					break;
				}

				case InformationCarrierKind.File:
				{
					// GetValue parses the first value through RepositoryFile.LoadFromXmlString; a
					// null result is logged as a critical construction error whose code carries
					// aResultId when one is given and is 501 otherwise.
					RepositoryFile value = ( RepositoryFile ) GetValue();

					if (value == null)
					{
						aTaskLog.AddTaskError("Bad information carrier kind.", TaskResult.TaskResultCriticality.Critical, "", "Bad information carrier kind: value is not a repository file.", (aResultId != null) ? "ERROR_BADINFORMATIONCARRIERKIND:" + aResultId : "501").Kind= TaskResult.TaskResultKind.Construction;
					}
					else
					{
						aTaskLog.AddTaskResults(value.Check(aIsFileExistenceChecked, false));
					}
					break;
				}

				case InformationCarrierKind.Folder:
				{
					// Same handling as the file case, parsed as a RepositoryFolder.
					RepositoryFolder value = (RepositoryFolder) GetValue();

					if (value == null)
					{
						aTaskLog.AddTaskError("Bad information carrier kind.", TaskResult.TaskResultCriticality.Critical, "", "Bad information carrier kind: value is not a repository folder.", ( aResultId != null ) ? "ERROR_BADINFORMATIONCARRIERKIND:" + aResultId : "501" ).Kind= TaskResult.TaskResultKind.Construction;
					}
					else
					{
						aTaskLog.AddTaskResults(value.Check(aIsFileExistenceChecked, false));
					}
					break;
				}
			}
		}

		/// <summary>
		/// Checks the configuration of the attribute
		/// </summary>
		private void CheckConfiguration( TaskLog aTaskLog , DynamicBusinessDictionary aDynamicBusinessDictionary )
		{
			// The branches form a single else-if chain, so at most one of the missing or forbidden
			// findings is logged, and the dictionary checks run only when none of them applies.
			if ( myConfigurationRequirementLevel == InformationRequirementLevel.Mandatory && myConfiguration == null )
			{
				aTaskLog.AddTaskError( "Configuration missing.", TaskResult.TaskResultCriticality.Critical, "", "Configuration missing.", "CONFIGURATIONMISSING" );
			}
			else if ((myConfigurationRequirementLevel == InformationRequirementLevel.Mandatory) &&
				( myConfiguration != null ) &&
				( myConfiguration.TemplateDefinitionObject == null ) &&
				( myConfiguration.TemplateDefinitionReference == null ))
			{
				aTaskLog.AddTaskError( "Configuration template missing.", TaskResult.TaskResultCriticality.Critical, "", "Configuration template missing.", "CONFIGURATIONMISSING" );
			}
			else if ( ( myConfiguration != null ) && ( myConfiguration.SettingsRequirementLevel == InformationRequirementLevel.Mandatory ) && ( myConfiguration.SettingsDefinitionObject == null && myConfiguration.SettingsDefinitionReference == null ) )
			{
				aTaskLog.AddTaskError( "Configuration settings missing.", TaskResult.TaskResultCriticality.Critical, "", "Configuration settings missing.", "CONFIGURATIONMISSING" );
			}
			else if ( myConfigurationRequirementLevel == InformationRequirementLevel.Forbidden &&
						   myConfiguration != null && 
						   ( myConfiguration.TemplateDefinitionObject != null ||
							myConfiguration.TemplateDefinitionReference != null ) )
			{
				aTaskLog.AddTaskWarning( "Attribute configured while configuration is not possible.", TaskResult.TaskResultCriticality.Critical, "", "Configuration is not allowed." );
			}
			else if ( myConfigurationRequirementLevel == InformationRequirementLevel.Forbidden &&
							myConfiguration != null &&
						   ( myConfiguration.SettingsDefinitionObject != null ||
							 myConfiguration.SettingsDefinitionReference != null ) )
			{
				aTaskLog.AddTaskWarning( "Attribute settings configured while settings configuration is not possible.", TaskResult.TaskResultCriticality.Critical, "", "Configuration is not allowed." );
			}
			else if ( ( aDynamicBusinessDictionary != null ) &&
				( myConfiguration != null ) &&
				( string.IsNullOrEmpty( myConfiguration.InformationKindUniqueName ) == false ) )
			{
				// An unknown kind gives a warning; a known kind compares the configured template
				// and settings objects with the classes the dictionary names, resolved through
				// Type.GetType.
				InformationKind knownInformationKind = aDynamicBusinessDictionary.GetInformationKindWithUniqueName( myConfiguration.InformationKindUniqueName, null ) ;
				if ( knownInformationKind == null )
				{
					aTaskLog.AddTaskWarning( "The information kind configured is unknown.", TaskResult.TaskResultCriticality.Critical, "", "The information kind '" + myConfiguration.InformationKindUniqueName + "' definied is unknown." );
				}
				else
				{
					if ( myConfiguration.TemplateDefinitionObject != null )
					{
						// Type.GetType returns null for a name it cannot resolve, and null never
						// equals the object's type, so such a name is reported as a mismatch.
						Type templateType = Type.GetType( knownInformationKind.TemplateClassName ) ;
						if ( templateType != myConfiguration.TemplateDefinitionObject.GetType() )
						{
							aTaskLog.AddTaskError( "The template class configured is not the one expected.", TaskResult.TaskResultCriticality.Critical, "", "The template class '" + myConfiguration.InformationKindUniqueName + "' definied is not the proper one." );
						}
						else
						{
							// Only a template of the expected class is checked for validity.
							aTaskLog.AddTaskResults( myConfiguration.TemplateDefinitionObject.CheckValidity() ) ;
						}
					}

					if ( myConfiguration.SettingsDefinitionObject != null )
					{
						// The settings class is looked up through the configured format of the
						// kind, so an unknown format name gives a warning before any type
						// comparison.
						InformationFormat format = knownInformationKind.GetFormatWithUniqueName( myConfiguration.InformationFormatUniqueName ) ;
						if ( format == null )
						{
							aTaskLog.AddTaskWarning("The information kind format configured is unknown.", TaskResult.TaskResultCriticality.Critical, "", "The format '" + myConfiguration.InformationFormatUniqueName + "' of the information kind '" + myConfiguration.InformationKindUniqueName + "' definied for the attribute '" + Name + "' is unknown.");
						}
						else
						{
							Type settingsType = Type.GetType( format.SettingsClassName ) ;
							if ( settingsType != myConfiguration.SettingsDefinitionObject.GetType() )
							{
								aTaskLog.AddTaskError( "The settings class configured is not the one expected.", TaskResult.TaskResultCriticality.Critical, "", "The settings class '" + myConfiguration.InformationKindUniqueName + "' definied is not the proper one." );
							}
							else
							{
								aTaskLog.AddTaskResults( myConfiguration.SettingsDefinitionObject.CheckValidity() ) ;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks the properties of the attribute
		/// </summary>
		private void CheckPropertyStatement( TaskLog aTaskLog )
		{
			// A null statement is reported only at the Mandatory level; other levels accept it.
			if ( myPropertyStatementRequirementLevel == InformationRequirementLevel.Mandatory && myPropertyStatement == null )
			{
				aTaskLog.AddTaskError( "Meta data missing.", TaskResult.TaskResultCriticality.Critical, "", "Meta data missing.", "METADATAMISSING" );
			}
		}

		/// <summary>
		/// Checks the values of the attribute
		/// </summary>
		public bool CheckStringValueType()
		{
			// An empty list passes. For non-Simple carriers GetValue is called once per stored
			// value, and each call parses the first value, not the current string.
			bool check = true ;

			foreach(string stringValue in myValues)
			{
				if ( InformationCarrierKind != InformationCarrierKind.Simple )
				{
					object value = GetValue() ;
					check &= ( value != null ) ;
				}
				else
				{
					check &= CheckStringValueType( stringValue ) ;
				}
			}

			return check ;
		}

		/// <summary>
		/// Checks the types of the attribute
		/// </summary>
		public bool CheckStringValueType( string aString )
		{
			// Only Simple carriers are checked; every other kind, and value types other than the
			// four below, return true.
			CultureInfo cultureInfo = new CultureInfo("en-US");

			switch ( myInformationCarrierKind )
			{
				case InformationCarrierKind.Simple :
				{
					switch ( myValueType )
					{
						case ObjectAttributeValueType.Boolean :
						{
							bool parsed = false ;
							// Boolean.TryParse accepts only true or false in any case, so the
							// %TRUE() form read by ParseStringifiedValue fails here, and Repair
							// then removes it.
							if ( Boolean.TryParse( aString, out parsed ) == false )
							{
								return false ;
							}

							break ;
						}

						case ObjectAttributeValueType.Date :
						{
							DateTime parsed ;
							// Accepts the written form first, then anything DateTime.TryParse
							// reads under the current culture.
							if ( DateTime.TryParseExact( aString, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed ) == false && DateTime.TryParse( aString, out parsed ) == false )
							{
								return false ;
							}

							break ;
						}

						case ObjectAttributeValueType.Decimal :
						{
							double parsed ;
							// Decimals are read with en-US number formatting here, while
							// ParseStringifiedValue uses the current culture.
							if ( Double.TryParse( aString, NumberStyles.AllowExponent | NumberStyles.AllowTrailingSign | NumberStyles.Number, cultureInfo.NumberFormat, out parsed ) == false )
							{
								return false ;
							}

							break ;
						}

						case ObjectAttributeValueType.Integral :
						{
							Int32 parsed ;
							// Int32.TryParse uses the current culture and fails on text outside
							// the Int32 range.
							if ( Int32.TryParse( aString, out parsed ) == false )
							{
								return false ;
							}
							break ;
						}
					}

					break ;
				}

			}

			return true ;
		}

		/// <summary>
		/// Clones
		/// </summary>
		public ObjectAttribute Clone()
		{
			// Calls the list overload with null, which clones every area.
			return Clone( null ) ;
		}

		/// <summary>
		/// Clones
		/// </summary>
		public ObjectAttribute Clone( List<ObjectAttributeArea> someAttributeAreas = null )
		{
			if( someAttributeAreas == null )
			{
				List<ObjectAttributeArea> areas = new List<ObjectAttributeArea> () ;
				areas.Add ( ObjectAttributeArea.All ) ;
				someAttributeAreas = areas ;
			}

			// Fields outside the chosen areas keep the parameterless constructor's defaults.
			ObjectAttribute clone = new ObjectAttribute ();

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Identification ) )
			{
				clone.Name = Name;
				clone.Title = Title;
				clone.Description = Description;
				clone.Id = Id;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Indexation ) )
			{
				clone.GroupId = GroupId;
				clone.Index = Index;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Information ) )
			{
				// Configuration, ValueSpecificationLevels, ValueContraintStatement, ValueReference
				// and ControlType are shared by reference, while the string lists are copied.
				// IsReferenceable, PropertyStatement, its requirement level, IsGlobal, IsValueList
				// and the stored unique name are not carried over.
				clone.Configuration = Configuration;
				clone.ConfigurationRequirementLevel = ConfigurationRequirementLevel;
				clone.InheritanceLevel = InheritanceLevel;
				clone.AvailableInformationFormatUniqueNames = new List<string>(AvailableInformationFormatUniqueNames) ;
				clone.InformationKindUniqueName = InformationKindUniqueName;
				clone.InformationCarrierKind = InformationCarrierKind;
				clone.ValueSpecificationLevels = ValueSpecificationLevels;
				clone.IsAllocatable = IsAllocatable;
				// DesignOptions travel with the Information area here, unlike in CopyAreasFrom.
				clone.DesignOptions = new List<string>( DesignOptions ) ;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.ValueContraints ) )
			{
				clone.ValueType = ValueType;
				clone.ValueContraintStatement = ValueContraintStatement;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.Values ) )
			{
				clone.Values = new List<string>(Values);
				clone.Script = Script;
				clone.ValueReference = ValueReference;
			}

			if( someAttributeAreas.Contains( ObjectAttributeArea.All ) || someAttributeAreas.Contains( ObjectAttributeArea.View ) )
			{
				clone.ControlType = ControlType;
				clone.ControlWidth = ControlWidth;
			}

			return clone ;
		}

		/// <summary>
		/// Builds an indented text outline. Example: node attr with an empty indent gives a line
		/// attr, then tab-indented attr:name, attr:valueType and attr:values lines, and one
		/// attr:values:value line, indented by two tabs, per stored value.
		/// </summary>
		public string GetTextNode(string aNodeName, string aIndent)
		{
			string text = "";

			text += aIndent + aNodeName + "\n";
			text += "\t" + aIndent + aNodeName + ":name=\"" + Name + "\"\n";
			text += "\t" + aIndent + aNodeName + ":valueType=\"" + myValueType + "\"\n";
			text += "\t" + aIndent + aNodeName + ":values" + "\n";

			foreach (string stringValue in Values)
			{
				text += "\t\t" + aIndent + aNodeName + ":values:value=\"" + stringValue + "\"\n";
			}

			return text;
		}

		/// <summary>
		/// Gets setting's value in configuration
		/// </summary>
		public string GetSettingString( string aName )
		{
			// Returns an empty string when there is no configuration or no settings object.
			if ( ( Configuration != null ) && ( Configuration.SettingsDefinitionObject != null ) )
			{
				return Configuration.SettingsDefinitionObject.GetSettingString( aName ) ;
			}

			return "" ;
		}

		/// <summary>
		/// Gets setting's value in configuration
		/// </summary>
		public object GetSettingObject( string aName )
		{
			// Yields null through the null-conditional chain when the configuration or its
			// settings object is missing.
			return Configuration?.SettingsDefinitionObject?.GetSettingObject( aName ) ;
		}

		/// <summary>
		/// Aliases share the value of the area they follow, so Name, Title and Description all
		/// select Identification and Detail means All; the Contains tests on area lists cannot tell
		/// aliases apart.
		/// </summary>
		public enum ObjectAttributeArea
		{
			All,
			Detail = All,
			Identification,
			Name = Identification,
			Title = Identification,
			Description = Identification,
			Indexation,
			Information,
			AdditionalData = Information,
			ValueContraints,
			Type = ValueContraints,
			Required = ValueContraints,
			Values,
			Value = Values,
			Runtime_Value = Values,
			Data = Values,
			Calculated = Values,
			View
		}

		/// <summary>
		/// AttributeValue equals Values and IntrinsicChecking equals MetaData by value, so Check
		/// treats each pair the same.
		/// </summary>
		public enum ObjectAttributeCheckArea
		{
			All,
			Values,
			AttributeValue = Values,
			Configuration,
			MetaData,
			IntrinsicChecking = MetaData
		}
	}
}
