/*
 * Keeps a text-table document template whose fields are ObjectAttributes in Detail.Attributes and
 * whose variants are BaseObjects told apart mainly by Name. Field lookups scan that list by name,
 * index or per-variant title label, comparing upper-cased text. Variant helpers generate, find and
 * rename variants, and a rename also re-keys each field's Title and Description so label lookups
 * keep working. The query builders turn the field list into one SELECT over all fields and one
 * numeric-check query per field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.business.entities;
using raldelio.data.database;
using raldelio.data.objects;
using raldelio.data.templates;
using raldelio.system.script;
using raldelio.system.tracking;
using cor_bizLibDatabase_blb.classes;
using pbl_bizLibBpm_blb.classes;

namespace pbl_bizLibEcm_blb.informationKinds.templates
{
	/// <summary>
	/// General template for document containing bill of materials, error, purpose...
	/// </summary>
	[Serializable]
	[XmlType("DocumentTemplate_TextTable", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "documentTemplate_TextTable", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
	
	public class DocumentTemplate_TextTable : raldelio.data.templates.DocumentTemplate
	{
		//=========================================================================================
		///  <summary>
		///  variants of document's specific blueprints
		///  </summary>
		private List<BaseObject> variants;
		///  <summary>
		///  Contains the detail of the document
		///  </summary>
		private ObjectDetail detail;
		///  <summary>
		///  What criticity to assign when a field of the template is found missing on the delivered document?
		///  </summary>
		private raldelio.data.objects.ObjectAttributeValueConstraintStatement.InformationCriticity notFoundFieldConstraintCriticity;
		private bool isCaseSensitive;

		/// <summary>
		/// A new template starts with Fatal criticity, case sensitivity off, and exactly one valid
		/// variant named "Variant" and titled "Default".
		/// </summary>
		public DocumentTemplate_TextTable()
		{
			variants = new List<BaseObject>();
			detail = new ObjectDetail();

			this.notFoundFieldConstraintCriticity = raldelio.data.objects.ObjectAttributeValueConstraintStatement.InformationCriticity.Fatal;
			this.isCaseSensitive = false;

			this.variants = new List<BaseObject> { new BaseObject("Variant", BasicBusinessEntity.Valid) {Title = new raldelio.data.global.GlobalObjectAttribute("Default"), Description = new raldelio.data.global.GlobalObjectAttribute("Default variant")} };
		}

		#region Properties

		[XmlArray("variants")]
		[XmlArrayItem("variant")]
		public List<BaseObject> Variants
		{
			get
			{
				return variants;
			}
			set
			{
				variants = value;
			}
		}
		
		[XmlElement("detail")]
		public ObjectDetail Detail
		{
			get
			{
				return detail;
			}
			set
			{
				detail = value;
			}
		}

		[XmlElement("notFoundFieldConstraintCriticity")]
		public raldelio.data.objects.ObjectAttributeValueConstraintStatement.InformationCriticity NotFoundFieldConstraintCriticity
		{
			get
			{
				return notFoundFieldConstraintCriticity;
			}
			set
			{
				notFoundFieldConstraintCriticity = value;
			}
		}

		[XmlElement("isCaseSensitive")]
		public bool IsCaseSensitive
		{
			get
			{
				return isCaseSensitive;
			}
			set
			{
				isCaseSensitive = value;
			}
		}
		#endregion

		/// <summary>
		/// Tries "Variant_1", "Variant_2" and so on, and returns the first name no variant has. For
		/// example, with variants named Variant_1 and Variant_3 it returns Variant_2.
		/// </summary>
		public string GenerateVariantId()
		{
			string commonName = "Variant_";
			int counter = 1;

			string sResult;
			// The assignment inside the condition leaves sResult holding the last tried name,
			// which is the free one once the loop stops.
			while (HasVariantWithId(sResult = commonName + counter))
			{
				counter++;
			}
			return sResult;
		}
		/// <summary>
		/// Despite the parameter name, this compares against variant Name, not Id, with an exact
		/// case-sensitive match.
		/// </summary>
		public bool HasVariantWithId(string aId)
		{
			foreach (BaseObject variantTemp in variants)
			{
				if (variantTemp.Name == aId)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Matches on Id and returns the first hit, or null. GetVariantWithName does the same on
		/// Name.
		/// </summary>
		public BaseObject GetVariantWithId(string aId)
		{
			foreach (BaseObject variantTemp in variants)
			{
				if (variantTemp.Id == aId)
				{
					return variantTemp;
				}
			}
			return null;
		}
		public BaseObject GetVariantWithName(string aName)
		{
			foreach (BaseObject variantTemp in variants)
			{
				if (variantTemp.Name == aName)
				{
					return variantTemp;
				}
			}
			return null;
		}
		/// <summary>
		/// Ids come back in list order, one per variant, with no removal of duplicates or nulls.
		/// </summary>
		public List<string> GetVariantIds()
		{
			List<string> ids = new List<string>();

			foreach (BaseObject variantTemp in variants)
			{
				ids.Add(variantTemp.Id);
			}
			return ids;
		}

		/// <summary>
		/// Both bounds are inclusive, and each index costs a full scan of the fields. For example,
		/// with fields at indexes 1 and 3, the range 1 to 4 gives [2, 4]. A start above the end
		/// gives an empty list.
		/// </summary>
		public List<int> GetAvailableIndexes(int aStartIndex, int aEndIndex)
		{
			List<int> availableIndexes = new List<int>();

			for (int index = aStartIndex; index <= aEndIndex; index++)
			{
				if (GetDataFieldWithIndex(index) == null)
				{
					availableIndexes.Add(index);
				}
			}

			return availableIndexes;
		}

		/// <summary>
		/// A null name gives null. Fields with a null Name are skipped, and the first upper-cased
		/// match wins, so "amount" finds a field named "Amount".
		/// </summary>
		public ObjectAttribute GetDataFieldWithName(string aName)
		{
			ObjectAttribute dataFieldReturned = null;
			if (aName == null)
			{
				return null;
			}
			foreach (ObjectAttribute dataFieldTemp in detail.Attributes)
			{
				if (dataFieldTemp.Name != null && dataFieldTemp.Name.ToUpper() == aName.ToUpper())
				{
					dataFieldReturned = dataFieldTemp;
					break;
				}
				dataFieldReturned = null;
			}
			return dataFieldReturned;
		}
		/// <summary>
		/// Returns the names of aTemplate's fields that also exist here by the same
		/// case-insensitive match, spelled as in aTemplate. A null template gives an empty list.
		/// </summary>
		public List<String> GetCommonDataFieldNames(DocumentTemplate_TextTable aTemplate)
		{
			List<String> commonFieldNames = new List<String>();

			if (aTemplate == null)
			{
				return commonFieldNames;
			}

			foreach (ObjectAttribute dataField in aTemplate.Detail.Attributes)
			{
				if (GetDataFieldWithName(dataField.Name)!=null)
				{
					commonFieldNames.Add(dataField.Name);
				}
			}
			return commonFieldNames;
		}
		/// <summary>
		/// Returns the first field whose Index equals aIndex, or null. GetAvailableIndexes relies
		/// on this null to detect gaps.
		/// </summary>
		public ObjectAttribute GetDataFieldWithIndex(int aIndex)
		{
			ObjectAttribute dataFieldReturned = null;
			foreach (ObjectAttribute field in detail.Attributes)
			{
				if (field.Index == aIndex)
				{
					dataFieldReturned = field;
					break;
				}
				dataFieldReturned = null;
			}
			return dataFieldReturned;
		}
		/**
		* Get the corresponding Data Field Template in the default template corresponding to the given local Data Field Template
		* @param variantId	Variant id
		* @param label	Data Field Template local id
		* @return Data Field Template corresponding in the default template
		*/
		public ObjectAttribute GetDataFieldWithLabel(string aVariantId, String aLabel)
		{
			// A null argument, or a variant id that names none of the Variants, gives null before
			// any field is searched.
			if ((aVariantId == null) || (aLabel == null))
			{
				return null;
			}
			// The variant id is looked up by Name, the same key UpdateVariantId renames and
			// GetLabel is keyed by.
			BaseObject variant = GetVariantWithName(aVariantId);
			if (variant == null)
			{
				return null;
			}

			ObjectAttribute dataFieldReturned = null;
			foreach (ObjectAttribute dataFieldTemp in detail.Attributes)
			{
				// Compares the field's title label for this variant, upper-cased on both sides,
				// and stops at the first match.
				if (dataFieldTemp.Title != null && dataFieldTemp.Title.GetLabel(aVariantId).ToUpper() == aLabel.ToUpper())
				{
					dataFieldReturned = dataFieldTemp;
					break;
				}
			}

			return dataFieldReturned;
		}

		/// <summary>
		/// Builds a SELECT listing every field by Name, aliased to its own Name, in attribute
		/// order. Top takes aLineMaxNumber, which defaults to -1.
		/// </summary>
		public DbDataQuery GetSelectDbDataQuery(DbConnectionManager aDbConnectionManager, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables, ref TaskLog aTaskLog, int aLineMaxNumber = -1)
		{
			DbDataQuery dataQuery = null;
			DbDataQuerySimple tableDataQuery = new DbDataQuerySimple();
			tableDataQuery.Type = DbDataQueryType.SELECT;
			{
				tableDataQuery.Fields = new List<DbDataField>();
				tableDataQuery.Top = aLineMaxNumber;
				dataQuery = tableDataQuery;
			}
			foreach (ObjectAttribute field in this.Detail.Attributes)
			{
				DbDataField cur_field = new DbDataField(field.Name, field.ValueType);
				{
					cur_field.Alias = field.Name;
				}
				dataQuery.Fields.Add(cur_field);
			}
			return dataQuery;
		}

		/// <summary>
		/// Produces one query per field, in attribute order. Each query selects the column named by
		/// the field's default title label plus a "#ROWINDEX" expression that yields 1 when
		/// ISNUMERIC accepts that column's value and 0 otherwise.
		/// </summary>
		public List<DbDataQuery> GetCheckDbDataQueries(DbConnectionManager aDbConnectionManager, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables, ref TaskLog aTaskLog, int aLineMaxNumber)
		{
			List<DbDataQuery> checkDbQueries = new List<DbDataQuery>();

			foreach (ObjectAttribute field in this.Detail.Attributes)
			{
				DbDataQuerySimple tableDataQuery = new DbDataQuerySimple();
				{
					tableDataQuery.Fields = new List<DbDataField>();
					{
						DbDataField fieldTitle = new DbDataField();
						{
							fieldTitle.Name = field.Title.GetLabel();
						}
						tableDataQuery.Fields.Add(fieldTitle);
					}
					{
						// Check if the value is a non empty number
						DbDataField fieldAlias = new DbDataField();
						fieldAlias.Alias = "#ROWINDEX";
						{
							// Doubling ']' keeps the label valid inside T-SQL bracket quoting, so
							// "Qty]x" becomes [Qty]]x]. A null label becomes an empty one.
							string escapedLabel = (field.Title.GetLabel() ?? "").Replace("]", "]]");
							fieldAlias.Value = new DataExpression(){Literal = "CASE WHEN ISNUMERIC([" + escapedLabel + "]) = 1 THEN 1 ELSE 0 END AS [" + escapedLabel + "]"} ;
						}
						fieldAlias.ValueType = ObjectAttributeValueType.Integer;
						tableDataQuery.Fields.Add(fieldAlias);
					}
				}
				checkDbQueries.Add(tableDataQuery);
			}
			return checkDbQueries;
		}
		/// <summary>
		/// If no variant has the old name, nothing changes. Otherwise the variant is renamed, and
		/// each field's Title and Description labels are re-keyed from the old id to the new one,
		/// so GetDataFieldWithLabel keeps working with the new id.
		/// </summary>
		public void UpdateVariantId(string aOldId, string aNewId)
		{
			BaseObject variant = GetVariantWithName(aOldId);
			if (variant != null)
			{
				variant.Name = aNewId;
			}
			else
			{
				return;
			}

			foreach (ObjectAttribute dataField in Detail.Attributes)
			{
				if (dataField.Title != null)
				{
					dataField.Title.UpdateKey(aOldId, aNewId);
				}
				if (dataField.Description != null)
				{
					dataField.Description.UpdateKey(aOldId, aNewId);
				}
			}
		}
		/// <summary>
		/// Renumbers fields 1 to n in list order, so indexes 2, 5 and 9 become 1, 2 and 3.
		/// </summary>
		public void UpdateFieldIndexes()
		{
			int currentIndex = 1;
			foreach (ObjectAttribute dataField in Detail.Attributes)
			{
				dataField.Index = currentIndex++;
			}

		}
		/// <summary>
		/// Always returns an empty TaskLog.
		/// </summary>
		public raldelio.system.tracking.TaskLog Check()
		{
			return new raldelio.system.tracking.TaskLog();
		}

		/// <summary>
		/// Detail is cloned, but the new Variants list holds the same BaseObject instances, so
		/// renaming a variant through the copy also renames it in the source. Criticity and case
		/// sensitivity are not copied and take the constructor defaults.
		/// </summary>
		public DocumentTemplate_TextTable Clone()
		{
			DocumentTemplate_TextTable docAO = new DocumentTemplate_TextTable
			{
				Name = Name,
				Description = Description,
				Detail = detail.Clone(),
				Variants = new List<BaseObject>(variants)
			};

				return docAO;
		}

		/// <summary>
		/// Hides the base static method and passes this type, so the XML is deserialized as a
		/// DocumentTemplate_TextTable.
		/// </summary>
		public new static BaseDataTemplate LoadFromXmlString(string aXmlString)
		{
			return BaseDataTemplate.LoadFromXmlString(aXmlString, typeof(DocumentTemplate_TextTable));
		}
	}
}
