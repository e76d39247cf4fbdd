/*
 * Holds a rule that maps rows into an output text-table template: input template references, an
 * output template reference and a mapping statement whose attributes each define one output
 * column. GetSelectDbDataQuery turns the statement into a select query with one field per
 * attribute. Repair and UpdateOutputTemplate both fill in an embedded output reference when none
 * is set, then align the statement with the output template's detail attributes. Repair checks the
 * existing statement, while UpdateOutputTemplate rebuilds it. Clone copies the rule with a new
 * input list and a cloned statement.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml.Serialization;

using cor_bizLibDatabase_blb.classes;

using raldelio;
using raldelio.data;
using raldelio.data.information;
using raldelio.data.@global;
using raldelio.data.objects;
using raldelio.data.database;
using raldelio.data.templates;

using raldelio.system;
using raldelio.system.script;
using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes;

namespace pbl_bizLibEcm_blb.informationKinds.templates
{
	[Serializable]
	[XmlRoot(ElementName = "operationRule_DataMapping_TextTable", IsNullable = false, Namespace = "http://www.w3.org/2001/galdevio.xsd")]
	[XmlType("OperationRule_DataMapping_TextTable", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
	public class OperationRule_DataMapping_TextTable : OperationRule
	{
		private List<InformationReference> aoInputTemplateReferences;
		private InformationReference aoOutputTemplateReference;

		private ObjectDetail aoMappingStatement = new ObjectDetail();

		/* Constructors. */
		public OperationRule_DataMapping_TextTable()
		{
			this.InputTemplateReferences = new List<InformationReference>();
			this.OutputTemplateReference = new InformationReference();
		}

		/* Properties. */
		[XmlElement("inputTemplateReference")]
		public List<InformationReference> InputTemplateReferences
		{
			get
			{
				return (this.aoInputTemplateReferences);
			}
			set
			{
				this.aoInputTemplateReferences = value;
			}
		}

		[XmlElement("outputTemplateReference")]
		public InformationReference OutputTemplateReference
		{
			get
			{
				return (this.aoOutputTemplateReference);
			}
			set
			{
				this.aoOutputTemplateReference = value;
			}
		}

		[XmlElement("mapping.statement")]
		public ObjectDetail MappingStatement
		{
			get
			{
				return (this.aoMappingStatement);
			}
			set
			{
				this.aoMappingStatement = value;
			}
		}

		/* Methods. */
		public DbDataQuery GetSelectDbDataQuery(DbConnectionManager aDbConnectionManager, ScriptInterpreter aScriptInterpreter, 
												Hashtable someInterpretationVariables, ref TaskLog aTaskLog, int aLineMaxNumber = -1)
		{
			DbDataQuery loSelect = null;

			DbDataQueryAdvanced loSelectAdvanced = new DbDataQueryAdvanced();
			loSelectAdvanced.Type = DbDataQueryType.Select;
			loSelectAdvanced.Fields = new List<DbDataField>();
			// Top receives aLineMaxNumber unchanged, so the default of -1 is passed straight into
			// the query.
			loSelectAdvanced.Top = aLineMaxNumber;
			loSelect = loSelectAdvanced;

			if (this.MappingStatement != null)
			{
				foreach (ObjectAttribute loAttribute in this.MappingStatement.Attributes)
				{
					// An attribute whose script is %skip(), ignoring case and surrounding spaces,
					// produces no column; an attribute with a null script still produces one.
					if (loAttribute.Script == null || loAttribute.Script.ToLower().Trim() != "%skip()")
					{
						DbDataField loField = new DbDataField(loAttribute.Name, loAttribute.ValueType);
						loField.Alias = loAttribute.Name;
						// Each column's value is the attribute's script evaluated with the given
						// interpreter and variables. The alias repeats the attribute name, so the
						// result column keeps that name.
						loField.Value = new DataExpression(loAttribute.GetStringValue(DataExpressionKind.Script, aScriptInterpreter, someInterpretationVariables));
						loSelect.Fields.Add(loField);
					}
				}
			}
			else
			{
				// With no statement at all, the query selects every column through a single IsAll
				// field.
				DbDataField loField = new DbDataField();
				loField.IsAll = true;
				loSelect.Fields.Add(loField);
			}

			return (loSelect);
		}

		/// <summary>
		/// Returns the statement's repair log, or an empty TaskLog when aOutputTemplate is null.
		/// The reference is filled in before that check, with an empty ObjectId when the template
		/// is null.
		/// </summary>
		public TaskLog Repair(DocumentTemplate_TextTable aOutputTemplate)
		{
			if (this.OutputTemplateReference == null)
			{
				this.OutputTemplateReference = new InformationReference();
				this.OutputTemplateReference.DataSourceKind = DataSourceKind.embeddedTemplate;
				this.OutputTemplateReference.ObjectId = (aOutputTemplate == null) ? "" : aOutputTemplate.Id;
			}
			// Without an output template there is nothing to repair the statement against.
			if (aOutputTemplate == null) return (new TaskLog());

			// The output template's detail attributes are gathered into one ObjectDetail, the
			// single source the statement is checked against across the four listed attribute
			// areas.
			ObjectDetail loInputTemplateDetail = new ObjectDetail();
			foreach (ObjectAttribute loAttribute in aOutputTemplate.Detail.Attributes)
			{
				loInputTemplateDetail.AddAttribute(loAttribute);
			}

			return (this.MappingStatement.Repair(new List<ObjectDetail>() { loInputTemplateDetail }, new List<ObjectAttribute.ObjectAttributeArea>
				{ ObjectAttribute.ObjectAttributeArea.Detail, ObjectAttribute.ObjectAttributeArea.AdditionalData,
					ObjectAttribute.ObjectAttributeArea.Data, ObjectAttribute.ObjectAttributeArea.Calculated }));
		}

		public void UpdateOutputTemplate(DocumentTemplate_TextTable aOutputTemplate)
		{
			if (this.OutputTemplateReference == null)
			{
				this.OutputTemplateReference = new InformationReference();
				this.OutputTemplateReference.DataSourceKind = DataSourceKind.embeddedTemplate;
				this.OutputTemplateReference.ObjectId = (aOutputTemplate == null) ? "" : aOutputTemplate.Id;
			}

			// Unlike Repair, this discards the existing statement and rebuilds it from the output
			// template's attributes; a null template leads to an update from an empty detail.
			this.MappingStatement = new ObjectDetail();
			ObjectDetail loInputTemplateDetail = new ObjectDetail();
			if (aOutputTemplate != null) foreach (ObjectAttribute loAttribute in aOutputTemplate.Detail.Attributes)
			{
				loInputTemplateDetail.AddAttribute(loAttribute);
			}
			this.MappingStatement.Update(new List<ObjectDetail>() { loInputTemplateDetail });
		}

		public void UpdateInputTemplates(List<DocumentTemplate_TextTable> someInputTemplates)
		{
		}

		/// <summary>
		/// The input list is new but holds the same reference objects. OutputTemplateReference is
		/// the same object as in this rule, so changes made to it show in both rules.
		/// </summary>
		public OperationRule_DataMapping_TextTable Clone()
		{
			OperationRule_DataMapping_TextTable loOperationRule = new OperationRule_DataMapping_TextTable()
																  {
																	  Name = this.Name,
																	  Description = this.Description,
																	  InputTemplateReferences = new List<InformationReference>(this.InputTemplateReferences),
																	  OutputTemplateReference = this.OutputTemplateReference,
																	  MappingStatement = this.aoMappingStatement.Clone()
																  };

			return (loOperationRule);
		}

		/// <summary>
		/// The new modifier hides the inherited LoadFromXmlString so that this type is the one
		/// deserialized.
		/// </summary>
		static public new BaseDataTemplate LoadFromXmlString(string aXmlString)
		{
			return (BaseDataTemplate.LoadFromXmlString(aXmlString, typeof(OperationRule_DataMapping_TextTable)));
		}
	}
}
