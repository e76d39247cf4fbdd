/*
 * Holds the serializable rules an object attribute's value must satisfy, and checks a string value
 * against them. CheckValue runs its checks in a fixed order: required, forbidden, allowed,
 * type-specific parse and bounds, then a custom regex or a built-in text format. Every violation
 * goes into one TaskLog; the checks do not stop at the first failure. Each entry gets either a
 * bare numeric code or an 'ERROR_...:' code built from the caller's result id. Its Kind is Error
 * or Information, depending on the matching criticity property. GetErrorLabelFromCode turns the
 * numeric codes back into English labels, so the two only line up when CheckValue was called with
 * a null result id.
 */
using System;
using raldelio.system.tracking;
using raldelio.data.@global;


namespace raldelio.data.objects {
	/// <summary>
	/// Plain data holder serialized through XmlSerializer: each public property maps to a child
	/// element or array. The field initializers are the defaults a freshly constructed statement
	/// starts from, and they stay in place for any element a deserialized document leaves out.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName="objectAttributeValue.constraintStatement", IsNullable=false, Namespace="http://www.w3.org/2001/dkm.xsd")]
	[System.Xml.Serialization.XmlType("ObjectAttributeValueConstraintStatement", Namespace="http://www.w3.org/2001/dkm.xsd")]
	public class ObjectAttributeValueConstraintStatement {
		/// <summary>
		/// Lower bound kept as text and parsed in CheckValue according to the value type. Null
		/// means no lower bound, and text that fails to parse for that type is ignored rather than
		/// reported.
		/// </summary>
		private string fieldMinValue;
		/// <summary>
		/// Upper bound as text, handled the same way as the lower bound: null or unparsable text
		/// means no upper limit is enforced.
		/// </summary>
		private string fieldMaxValue;
		private bool fieldIsZeroValueForbidden;
		private bool fieldIsValueRequired;
		private bool fieldIsUnique;
		/// <summary>
		/// Starts at None (0), so no built-in text pattern applies until one is chosen.
		/// </summary>
		private ObjectAttributeValueConstraintStatement.TextFormatKind fieldTextFormat;
		/// <summary>
		/// Starts empty, and an empty list means CheckValue accepts any value here.
		/// </summary>
		private System.Collections.Generic.List<string> fieldAllowedValues = new System.Collections.Generic.List<string>();
		private System.Collections.Generic.List<string> fieldForbiddenValues = new System.Collections.Generic.List<string>();
		/// <summary>
		/// -1 disables the String length check. Any value of 0 or more is a maximum character
		/// count, so 0 rejects every non-empty string.
		/// </summary>
		private int fieldSize = -1;
		private int fieldMaxValueNumber = 1;
		private string fieldDefaultValue = "";
		private string fieldFormat = "";
		/// <summary>
		/// -1 disables the decimal check, and so does 0, since CheckValue only tests values above
		/// zero.
		/// </summary>
		private int fieldMaxDecimalNumber = -1;
		private string fieldValidationScript = "";
		/// <summary>
		/// When non-empty, this pattern replaces the built-in TextFormat pattern in CheckValue.
		/// </summary>
		private string fieldValidationRegex = "";
		/// <summary>
		/// All criticities start at High, so until one is lowered every violation is logged with
		/// Kind Error.
		/// </summary>
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldAllowedValueConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldForbiddenValueConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldRequiredConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldSizeConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldMaxValueConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldMinValueConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldMaxValueNumberConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldZeroValueForbiddenConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldValueRequiredConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldValueTypeConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldUnicityConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldFormatConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldMaxDecimalConstraintCriticity = InformationCriticity.High;
		private ObjectAttributeValueConstraintStatement.InformationCriticity fieldValidationConstraintCriticity = InformationCriticity.High;
		private System.Collections.Generic.List<AdvancedObjectAttributeValueConstraint> fieldAdvancedConstraints = new System.Collections.Generic.List<AdvancedObjectAttributeValueConstraint>();

		public ObjectAttributeValueConstraintStatement() {
		}

		/// <summary>
		/// MemberwiseClone copies fields shallowly. The clone shares the AllowedValues,
		/// ForbiddenValues and AdvancedConstraints list instances with this object, so adding to
		/// one object's list changes the other's.
		/// </summary>
		public ObjectAttributeValueConstraintStatement Clone() {
			return ((ObjectAttributeValueConstraintStatement)(this.MemberwiseClone()));
		}

		/// <summary>
		/// The string form lets one property hold number, integer, date or time bounds; CheckValue
		/// decides how to parse it from the value type it is given.
		/// </summary>
		[System.Xml.Serialization.XmlElement("minValue")]
		public string MinValue {
			get {
				return this.fieldMinValue;
			}
			set {
				this.fieldMinValue = value;
			}
		}

		[System.Xml.Serialization.XmlElement("maxValue")]
		public string MaxValue {
			get {
				return this.fieldMaxValue;
			}
			set {
				this.fieldMaxValue = value;
			}
		}

		[System.Xml.Serialization.XmlElement("maxValueNumber")]
		public int MaxValueNumber {
			get {
				return this.fieldMaxValueNumber;
			}
			set {
				this.fieldMaxValueNumber = value;
			}
		}

		[System.Xml.Serialization.XmlElement("defaultValue")]
		public string DefaultValue {
			get {
				return this.fieldDefaultValue;
			}
			set {
				this.fieldDefaultValue = value;
			}
		}

		[System.Xml.Serialization.XmlElement("isZeroValueForbidden")]
		public bool IsZeroValueForbidden {
			get {
				return this.fieldIsZeroValueForbidden;
			}
			set {
				this.fieldIsZeroValueForbidden = value;
			}
		}

		[System.Xml.Serialization.XmlElement("isValueRequired")]
		public bool IsValueRequired {
			get {
				return this.fieldIsValueRequired;
			}
			set {
				this.fieldIsValueRequired = value;
			}
		}

		[System.Xml.Serialization.XmlElement("isUnique")]
		public bool IsUnique {
			get {
				return this.fieldIsUnique;
			}
			set {
				this.fieldIsUnique = value;
			}
		}

		/// <summary>
		/// Maximum character count for String values; see the field default for the meaning of -1
		/// and 0.
		/// </summary>
		[System.Xml.Serialization.XmlElement("size")]
		public int Size {
			get {
				return this.fieldSize;
			}
			set {
				this.fieldSize = value;
			}
		}

		[System.Xml.Serialization.XmlElement("format")]
		public string Format {
			get {
				return this.fieldFormat;
			}
			set {
				this.fieldFormat = value;
			}
		}

		[System.Xml.Serialization.XmlElement("textFormat")]
		public ObjectAttributeValueConstraintStatement.TextFormatKind TextFormat {
			get {
				return this.fieldTextFormat;
			}
			set {
				this.fieldTextFormat = value;
			}
		}

		/// <summary>
		/// Math.Round accepts only 0 to 15 digits, so a value above 15 makes the decimal check in
		/// CheckValue throw.
		/// </summary>
		[System.Xml.Serialization.XmlElement("maxDecimalNumber")]
		public int MaxDecimalNumber {
			get {
				return this.fieldMaxDecimalNumber;
			}
			set {
				this.fieldMaxDecimalNumber = value;
			}
		}

		[System.Xml.Serialization.XmlElement("validationScript")]
		public string ValidationScript {
			get {
				return this.fieldValidationScript;
			}
			set {
				this.fieldValidationScript = value;
			}
		}

		/// <summary>
		/// Matched with Regex.IsMatch, which is unanchored: a pattern without ^ and $ passes any
		/// value that merely contains a match.
		/// </summary>
		[System.Xml.Serialization.XmlElement("validationRegex")]
		public string ValidationRegex {
			get {
				return this.fieldValidationRegex;
			}
			set {
				this.fieldValidationRegex = value;
			}
		}

		/// <summary>
		/// Serialized as an allowedValues element with one add.value child per entry. The getter
		/// recreates the list when it was set to null, so CheckValue can enumerate it without a
		/// null check.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("add.value")]
		[System.Xml.Serialization.XmlArray("allowedValues")]
		public System.Collections.Generic.List<string> AllowedValues {
			get {
				if ((this.fieldAllowedValues == null)) {
					this.fieldAllowedValues = (new System.Collections.Generic.List<string>());
				}
				return this.fieldAllowedValues;
			}
			set {
				this.fieldAllowedValues = value;
			}
		}

		/// <summary>
		/// Same layout and null guard as AllowedValues, under a forbiddenValues element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("add.value")]
		[System.Xml.Serialization.XmlArray("forbiddenValues")]
		public System.Collections.Generic.List<string> ForbiddenValues {
			get {
				if ((this.fieldForbiddenValues == null)) {
					this.fieldForbiddenValues = (new System.Collections.Generic.List<string>());
				}
				return this.fieldForbiddenValues;
			}
			set {
				this.fieldForbiddenValues = value;
			}
		}

		/// <summary>
		/// Only High, or its aliases Error and Fatal, makes CheckValue log a violation as an Error;
		/// None and Low give Information.
		/// </summary>
		[System.Xml.Serialization.XmlElement("allowedValueCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity AllowedValueConstraintCriticity {
			get {
				return this.fieldAllowedValueConstraintCriticity;
			}
			set {
				this.fieldAllowedValueConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("forbiddenValueCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity ForbiddenValueConstraintCriticity {
			get {
				return this.fieldForbiddenValueConstraintCriticity;
			}
			set {
				this.fieldForbiddenValueConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("isRequiredCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity RequiredConstraintCriticity {
			get {
				return this.fieldRequiredConstraintCriticity;
			}
			set {
				this.fieldRequiredConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("sizeCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity SizeConstraintCriticity {
			get {
				return this.fieldSizeConstraintCriticity;
			}
			set {
				this.fieldSizeConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("maxValueCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity MaxValueConstraintCriticity {
			get {
				return this.fieldMaxValueConstraintCriticity;
			}
			set {
				this.fieldMaxValueConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("minValueCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity MinValueConstraintCriticity {
			get {
				return this.fieldMinValueConstraintCriticity;
			}
			set {
				this.fieldMinValueConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("maxValueNumberCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity MaxValueNumberConstraintCriticity {
			get {
				return this.fieldMaxValueNumberConstraintCriticity;
			}
			set {
				this.fieldMaxValueNumberConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("zeroValueForbiddenCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity ZeroValueForbiddenConstraintCriticity {
			get {
				return this.fieldZeroValueForbiddenConstraintCriticity;
			}
			set {
				this.fieldZeroValueForbiddenConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("valueRequiredCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity ValueRequiredConstraintCriticity {
			get {
				return this.fieldValueRequiredConstraintCriticity;
			}
			set {
				this.fieldValueRequiredConstraintCriticity = value;
			}
		}

		/// <summary>
		/// Shared by all five parse failures: number, integer, boolean, date and time.
		/// </summary>
		[System.Xml.Serialization.XmlElement("valueTypeCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity ValueTypeConstraintCriticity {
			get {
				return this.fieldValueTypeConstraintCriticity;
			}
			set {
				this.fieldValueTypeConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("unicityCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity UnicityConstraintCriticity {
			get {
				return this.fieldUnicityConstraintCriticity;
			}
			set {
				this.fieldUnicityConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("formatCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity FormatConstraintCriticity {
			get {
				return this.fieldFormatConstraintCriticity;
			}
			set {
				this.fieldFormatConstraintCriticity = value;
			}
		}

		[System.Xml.Serialization.XmlElement("maxDecimalCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity MaxDecimalConstraintCriticity {
			get {
				return this.fieldMaxDecimalConstraintCriticity;
			}
			set {
				this.fieldMaxDecimalConstraintCriticity = value;
			}
		}

		/// <summary>
		/// Applies both to the custom ValidationRegex and to the built-in Email and StrongPassword
		/// patterns.
		/// </summary>
		[System.Xml.Serialization.XmlElement("validationCriticity")]
		public ObjectAttributeValueConstraintStatement.InformationCriticity ValidationConstraintCriticity {
			get {
				return this.fieldValidationConstraintCriticity;
			}
			set {
				this.fieldValidationConstraintCriticity = value;
			}
		}

		/// <summary>
		/// Unlike the two value lists, the getter has no null guard and returns whatever was last
		/// assigned.
		/// </summary>
		[System.Xml.Serialization.XmlArray("advancedConstraints")]
		[System.Xml.Serialization.XmlArrayItem("add.constraint")]
		public System.Collections.Generic.List<AdvancedObjectAttributeValueConstraint> AdvancedConstraints {
			get {
				return this.fieldAdvancedConstraints;
			}
			set {
				this.fieldAdvancedConstraints = value;
			}
		}

		/// <summary>
		/// Maps a numeric code from CheckValue to a label set with one entry keyed 'en'. For codes
		/// that describe a limit, a non-empty aComment is quoted into the message. Null, empty or
		/// unknown codes return null, and so do the 'ERROR_...:' codes CheckValue produces when
		/// given a result id, since no case matches them. Example: '231' with comment '10' gives
		/// "Value has too many characters. Value should contain '10' characters maximum."
		/// </summary>
		public static GlobalObjectAttribute GetErrorLabelFromCode(string aErrorCode, string aComment = "") {
			GlobalObjectAttribute aLabel = null;
			if ((string.IsNullOrEmpty(aErrorCode) == false)) {
				// ToUpper changes nothing for the purely numeric cases below, so matching is
				// effectively exact.
				switch (aErrorCode.ToUpper()) {
					// 201 has no limit to mention, so aComment is not used.
					case "201" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = "Value required."
								}
					})});
						break;
					};
					// 206 is shared by the number, integer, date and time upper-bound checks;
					// aComment would carry the bound.
					case "206" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = ("Too large value." + (string.IsNullOrEmpty(aComment) ? "" : string.Format(" Value should be lower than '{0}'.", aComment)))
								}
					})});
						break;
					};
					// 220 to 224 are the parse failures for number, integer, boolean, date and
					// time, and none of them uses aComment.
					case "220" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = "Value must be a number."
								}}
							)});
						break;
					};
					case "221" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = "Value must be a long integer."
								}})
						});
						break;
					};
					case "222" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = "Value must be a boolean."
								}})
						});
						break;
					};
					case "223" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = "Value must be a date."
								}})
						});
						break;
					};
					case "224" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = "Value must be a time."
								}})
						});
						break;
					};
					// 231 is logged only for String values longer than Size.
					case "231" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = ("Value has too many characters." + (string.IsNullOrEmpty(aComment) ? "" : string.Format(" Value should contain '{0}' characters maximum.", aComment)))
								}})
						});
						break;
					};
					// For 202 and 203, aComment is inserted as one quoted string, so a list of
					// values must already be joined into a single string.
					case "202" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = ("Value forbidden." + (string.IsNullOrEmpty(aComment) ? "" : string.Format(" Values '{0}' are forbidden.", aComment)))
								}
					})});
						break;
					};
					case "203" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = ("Value not allowed" + (string.IsNullOrEmpty(aComment) ? "" : string.Format(" Only values '{0}' are allowed.", aComment)))
								}
					})});
						break;
					};
					// 205 mirrors 206 for the lower bound of every ordered type.
					case "205" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = ("Too small value." + (string.IsNullOrEmpty(aComment) ? "" : string.Format(" Value should be greater than '{0}'.", aComment)))
								}})
						});
						break;
					};
					// 232 is logged only for Number values with more decimals than
					// MaxDecimalNumber.
					case "232" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = ("Value has too many decimals." + (string.IsNullOrEmpty(aComment) ? "" : string.Format(" Maximum '{0}' decimals are allowed.", aComment)))
								}
					})});
						break;
					};
					// 233 covers both the custom regex and the built-in text formats.
					case "233" : {
						aLabel = (new GlobalObjectAttribute() {
							Values = (new System.Collections.Generic.List<GlobalObjectAttributeValue>() {
								new GlobalObjectAttributeValue() {
									Key = "en", 
									Label = ("Value has bad format." + (string.IsNullOrEmpty(aComment) ? "" : string.Format(" Format value should be '{0}'.", aComment)))
								}})
						});
						break;
					};
				}
			}
			
			// Stays null when the code is null, empty or matches no case.
			return aLabel;
		}

		/// <summary>
		/// Runs every applicable check on aValue and returns a log with one entry per violation; an
		/// empty log means the value passed. A null aResultId gives bare numeric codes; otherwise
		/// each code is an 'ERROR_&lt;CHECK&gt;:' prefix followed by aResultId. aCultureInfo must
		/// be non-null for Number values, because its NumberFormat is read directly.
		/// </summary>
		public TaskLog CheckValue(string aValue, ObjectAttributeValueType aValueType, System.Globalization.CultureInfo aCultureInfo, string aResultId) {
			// The log collects entries across all the checks below; nothing returns early.
			TaskLog aLog = (new TaskLog(TaskLog.LogMode.AllMode));
			// Null and empty both count as missing. Besides the allowed-values check below, this
			// is the only check that can fire on an empty value, since the type, size and format
			// checks need a non-empty string.
			if ((this.IsValueRequired && string.IsNullOrEmpty(aValue))) {
				// Every entry is added with criticality Absolute and an empty second argument.
				// Only the Kind set afterwards differs, and it comes from the criticity of that
				// check.
				aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "201" : ("ERROR_VALUEREQUIRED:" + aResultId))).Kind = ((this.ValueRequiredConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
			}
			// The forbidden and allowed lists still apply to an empty string, so '' is rejected
			// with 203 whenever AllowedValues is non-empty and lacks ''.
			if ((aValue != null)) {
				// Comparison is ordinal and case-sensitive. One entry is logged per matching item,
				// so a value listed twice in ForbiddenValues yields two 202 entries.
				foreach (string aForbiddenValue in this.ForbiddenValues) {
					if ((aValue == aForbiddenValue)) {
						aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "202" : ("ERROR_VALUEFORBIDDEN:" + aResultId))).Kind = ((this.ForbiddenValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
					}
				}
				// An empty AllowedValues list turns this check off; otherwise the value must
				// appear exactly as stored. Example: list ['A','B'] and value 'a' gives 203.
				if (((this.AllowedValues.Count > 0) 
							&& (this.AllowedValues.Contains(aValue) == false))) {
					aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "203" : ("ERROR_VALUENOTALLOWED:" + aResultId))).Kind = ((this.AllowedValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
				}
			}
			if ((string.IsNullOrEmpty(aValue) == false)) {
				// Each type case parses first. A parse failure logs that type's code and skips its
				// bound checks. A value type with no case below goes straight to the format
				// checks.
				switch (aValueType) {
					case ObjectAttributeValueType.Number : {
						double aParsedValue = default(double);
						// NumberStyles.Number accepts a sign, group separators and the culture's
						// decimal separator, but no exponent. Example: with an en-US culture
						// '1,234.5' parses to 1234.5, while '1e3' fails with 220.
						if ((Double.TryParse(aValue, System.Globalization.NumberStyles.Number, aCultureInfo.NumberFormat, out aParsedValue) == false)) {
							aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "220" : ("ERROR_VALUETYPE_NUMBER:" + aResultId))).Kind = ((this.ValueTypeConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
						}
						else {
							double aBoundValue = default(double);
							// Bounds use the same culture and style. A value equal to MinValue or
							// MaxValue passes, since only strictly smaller or larger values are
							// logged. A bound that does not parse is skipped without any entry.
							if ((this.MinValue != null)) {
								if ((Double.TryParse(MinValue, System.Globalization.NumberStyles.Number, aCultureInfo.NumberFormat, out aBoundValue) 
											&& (aParsedValue < aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "205" : ("ERROR_MINVALUE:" + aResultId))).Kind = ((this.MinValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
							if ((this.MaxValue != null)) {
								if ((Double.TryParse(MaxValue, System.Globalization.NumberStyles.Number, aCultureInfo.NumberFormat, out aBoundValue) 
											&& (aParsedValue > aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "206" : ("ERROR_MAXVALUE:" + aResultId))).Kind = ((this.MaxValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
							// Detects extra decimals by rounding. With MaxDecimalNumber 2, 3.14159
							// rounds to 3.14, which differs, so 232 is logged; 3.1 rounds to
							// itself and passes.
							if (((0 < MaxDecimalNumber) 
										&& (Math.Round(aParsedValue, MaxDecimalNumber) != aParsedValue))) {
								aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "232" : ("ERROR_MAXDECIMALNUMBER:" + aResultId))).Kind = ((this.MaxDecimalConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
							}
						}
						break;
					};
					case ObjectAttributeValueType.Integer : {
						int aParsedValue = default(int);
						// Uses the Int32.TryParse overload without a provider, so the current
						// thread culture applies, and values outside the 32-bit range fail with
						// 221.
						if ((Int32.TryParse(aValue, out aParsedValue) == false)) {
							aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "221" : ("ERROR_VALUETYPE_LONG:" + aResultId))).Kind = ((this.ValueTypeConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
						}
						else {
							int aBoundValue = default(int);
							if ((this.MinValue != null)) {
								// Bounds go through the same overload; a bound that is not a valid
								// Int32 is ignored.
								if ((Int32.TryParse(this.MinValue, out aBoundValue) 
											&& (aParsedValue < aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "205" : ("ERROR_MINVALUE:" + aResultId))).Kind = ((this.MinValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
							if ((this.MaxValue != null)) {
								if ((Int32.TryParse(this.MaxValue, out aBoundValue) 
											&& (aParsedValue > aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "206" : ("ERROR_MAXVALUE:" + aResultId))).Kind = ((this.MaxValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
						}
						break;
					};
					case ObjectAttributeValueType.Boolean : {
						bool aParsedValue = default(bool);
						// Boolean.TryParse accepts 'True' or 'False' in any letter case, with
						// surrounding whitespace; '1' or 'yes' give 222.
						if ((Boolean.TryParse(aValue, out aParsedValue) == false)) {
							aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "222" : ("ERROR_VALUETYPE_BOOLEAN:" + aResultId))).Kind = ((this.ValueTypeConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
						}
						break;
					};
					case ObjectAttributeValueType.Date : {
						DateTime aParsedValue = default(DateTime);
						// The value is parsed with aCultureInfo, or the current culture if it is
						// null. The bounds below use the DateTime.TryParse overload without a
						// provider, so they are read in the current thread culture.
						if ((DateTime.TryParse(aValue, aCultureInfo, System.Globalization.DateTimeStyles.None, out aParsedValue) == false)) {
							aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "223" : ("ERROR_VALUETYPE_DATE:" + aResultId))).Kind = ((this.ValueTypeConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
						}
						else {
							DateTime aBoundValue = default(DateTime);
							if ((this.MinValue != null)) {
								// Comparison is on the full DateTime, so a time part in either
								// string affects the result.
								if ((DateTime.TryParse(this.MinValue, out aBoundValue) 
											&& (aParsedValue < aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "205" : ("ERROR_MINVALUE:" + aResultId))).Kind = ((this.MinValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
							if ((this.MaxValue != null)) {
								if ((DateTime.TryParse(this.MaxValue, out aBoundValue) 
											&& (aParsedValue > aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "206" : ("ERROR_MAXVALUE:" + aResultId))).Kind = ((this.MaxValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
						}
						break;
					};
					case ObjectAttributeValueType.Time : {
						TimeSpan aParsedValue = default(TimeSpan);
						// Time values use TimeSpan syntax and are parsed with aCultureInfo:
						// '14:30' is 14 hours 30 minutes, and '1.02:00:00' is one day and two
						// hours. The bounds again use the overload without a provider.
						if ((TimeSpan.TryParse(aValue, aCultureInfo, out aParsedValue) == false)) {
							aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "224" : ("ERROR_VALUETYPE_TIME:" + aResultId))).Kind = ((this.ValueTypeConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
						}
						else {
							TimeSpan aBoundValue = default(TimeSpan);
							if ((this.MinValue != null)) {
								if ((TimeSpan.TryParse(this.MinValue, out aBoundValue) 
											&& (aParsedValue < aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "205" : ("ERROR_MINVALUE:" + aResultId))).Kind = ((this.MinValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
							if ((this.MaxValue != null)) {
								if ((TimeSpan.TryParse(this.MaxValue, out aBoundValue) 
											&& (aParsedValue > aBoundValue))) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "206" : ("ERROR_MAXVALUE:" + aResultId))).Kind = ((this.MaxValueConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
						}
						break;
					};
					case ObjectAttributeValueType.String : {
						// Example: with Size 5, 'abcdef' (6 characters) gives 231 and 'abcde'
						// passes.
						if ((-1 < this.Size)) {
							if ((this.Size < aValue.Length)) {
								aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "231" : ("ERROR_SIZE:" + aResultId))).Kind = ((this.SizeConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
							}
						}
						break;
					};
				}
				// A custom pattern replaces the TextFormat check entirely, so setting
				// ValidationRegex turns off the Email or StrongPassword pattern.
				if (string.IsNullOrEmpty(ValidationRegex) == false) {
					// Any exception from the match, such as the one raised for an invalid pattern,
					// is caught and discarded, and no format entry is logged.
					try {
						if ((System.Text.RegularExpressions.Regex.IsMatch(aValue, ValidationRegex) == false)) {
							aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "233" : ("ERROR_FORMAT:" + aResultId))).Kind = ((this.ValidationConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
						}
					}
					catch {
					}
				}
				else {
					// Reached only when ValidationRegex is empty; TextFormat None adds no check.
					switch (this.TextFormat) {
						case TextFormatKind.Email : {
							// Built-in email pattern anchored at both ends. It accepts a quoted or
							// dotted local part, then either a bracketed numeric address or a host
							// name ending in a 2 to 6 letter label.
							string aFormat = "^(?(\")(\".+?\"@)|(([0-9a-zA-Z]((\\.(?!\\.))|[-!#\\$%&\'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-" +
							"9a-zA-Z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-zA-Z][-\\w]*[" +
							"0-9a-zA-Z]\\.)+[a-zA-Z]{2,6}))$";
							try {
								if ((System.Text.RegularExpressions.Regex.IsMatch(aValue, aFormat) == false)) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "233" : ("ERROR_FORMAT:" + aResultId))).Kind = ((this.ValidationConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
							catch {
							}
							break;
						};
						case TextFormatKind.StrongPassword : {
							// Requires 6 to 12 characters drawn only from ASCII letters, digits
							// and '@', with at least one uppercase letter and one digit. Example:
							// 'Abc123' passes, 'abc123' fails for lack of an uppercase letter, and
							// 'Abc 123' fails because of the space.
							string aFormat = "^(?=.*[A-Z])(?=.*\\d)[a-zA-Z0-9@]{6,12}$";
							try {
								if ((System.Text.RegularExpressions.Regex.IsMatch(aValue, aFormat) == false)) {
									aLog.AddTaskError(TaskResult.TaskResultCriticality.Absolute, "", ((aResultId == null) ? "233" : ("ERROR_FORMAT:" + aResultId))).Kind = ((this.ValidationConstraintCriticity == InformationCriticity.High) ? TaskResult.TaskResultKind.Error : TaskResult.TaskResultKind.Information);
								}
							}
							catch {
							}
							break;
						};
					}
				}
			}
			// Returned whether or not any entry was added.
			return aLog;
		}

		/// <summary>
		/// Only three distinct values exist, and the alias names map onto them. Error and Fatal are
		/// both High and behave the same in CheckValue, while None, NoAction, Low and Warning all
		/// produce Information entries.
		/// </summary>
		public enum InformationCriticity {
			None = 0,
			NoAction = None,
			Low = 1,
			Warning = Low,
			High = 2,
			Error = High,
			Fatal = High,
		}
		/// <summary>
		/// Selects a built-in pattern for CheckValue when ValidationRegex is empty; None, the
		/// default, applies no pattern.
		/// </summary>
		public enum TextFormatKind {
			None = 0,
			Email = 1,
			StrongPassword = 2,
		}
	}
}
