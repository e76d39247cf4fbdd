/*
 * Holds the settings of a rule that compares rows of a source text-table template with rows of a
 * destination one: two template references, the columns shown on each side, weighted similarity
 * rules, a comparison level and three score thresholds. XML serialization reads and writes each
 * setting through the public properties. UpdateTemplates aligns the rule with two concrete
 * templates: it seeds similarity rules from shared field names when there are none, and otherwise
 * drops rules whose columns are gone. It then prunes the shown-column lists and reseeds either
 * list that is empty. GetGlobalSimilarityRuleWeight and GetComparisonLevelTitle derive values from
 * the stored settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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

using pbl_bizLibEcm_blb.classes.crossReferences;
using pbl_bizLibEcm_blb.classes.crossReferences.algorithms;
using pbl_bizLibEcm_blb.classes.crossReferences.rules;

namespace pbl_bizLibEcm_blb.informationKinds.templates
{
	[Serializable]
	[XmlRoot(ElementName = "operationRule_Comparison_TextTable", IsNullable = false, Namespace = "http://www.w3.org/2001/galdevio.xsd")]
	[XmlType("OperationRule_Comparison_TextTable", Namespace = "http://www.w3.org/2001/galdevio.xsd")]
	public class OperationRule_Comparison_TextTable : OperationRule
	{
		/// <summary>
		/// The constructor sets empty references here, so a freshly built rule has non-null values.
		/// </summary>
		private InformationReference asSourceTemplateReference;
		private InformationReference asDestinationTemplateReference;

		/// <summary>
		/// Columns displayed for each side; UpdateTemplates removes names that the matching
		/// template lacks.
		/// </summary>
		private List<TableColumnReference> asSourceShowedFields;
		private List<TableColumnReference> asDestinationShowedFields;

		/// <summary>
		/// Weighted column pairs used to score a match; GetGlobalSimilarityRuleWeight adds up their
		/// weights.
		/// </summary>
		private List<CrossReferenceSimilarityRule> asSimilarityRules;

		/// <summary>
		/// Selects one of the titles in GetComparisonLevelTitle, which names the values 0, 1 and 2.
		/// </summary>
		private int aiComparisonLevel;
		private float afFoundItemThreshold;
		private float afToBeDefinedItemThreshold;
		private float afBestFoundItemRatio;

		/* Constructors. */
		public OperationRule_Comparison_TextTable()
		{
			this.SourceTemplateReference = new InformationReference();
			this.DestinationTemplateReference = new InformationReference();

			this.SourceShowedFields = new List<TableColumnReference>();
			this.DestinationShowedFields = new List<TableColumnReference>();

			this.SimilarityRules = new List<CrossReferenceSimilarityRule>();

			// Default thresholds, ratio and level; XmlSerializer runs this constructor first, so
			// these values stay in place when their elements are absent from the XML.
			this.ToBeDefinedItemThreshold = 0.80f;
			this.FoundItemThreshold = 0.90f;
			this.BestFoundItemRatio = 0.98f;
			this.ComparisonLevel = 1;
		}

		/* Properties. */
		[XmlElement("sourceTemplateReference")]
		public InformationReference SourceTemplateReference
		{
			get
			{
				return (this.asSourceTemplateReference);
			}
			set
			{
				this.asSourceTemplateReference = value;
			}
		}

		[XmlElement("destinationTemplateReference")]
		public InformationReference DestinationTemplateReference
		{
			get
			{
				return (this.asDestinationTemplateReference);
			}
			set
			{
				this.asDestinationTemplateReference = value;
			}
		}

		[XmlArray("sourceShowedFields"), XmlArrayItem("sourceShowedField")]
		public List<TableColumnReference> SourceShowedFields
		{
			get
			{
				return (this.asSourceShowedFields);
			}
			set
			{
				this.asSourceShowedFields = value;
			}
		}

		[XmlArray("destinationShowedFields"), XmlArrayItem("destinationShowedField")]
		public List<TableColumnReference> DestinationShowedFields
		{
			get
			{
				return (this.asDestinationShowedFields);
			}
			set
			{
				this.asDestinationShowedFields = value;
			}
		}

		[XmlArray("similarityRules"), XmlArrayItem("similarityRule")]
		public List<CrossReferenceSimilarityRule> SimilarityRules
		{
			get
			{
				return (this.asSimilarityRules);
			}
			set
			{
				this.asSimilarityRules = value;
			}
		}

		[XmlElement("comparisonLevel")]
		public int ComparisonLevel
		{
			get
			{
				return (this.aiComparisonLevel);
			}
			set
			{
				this.aiComparisonLevel = value;
			}
		}

		[XmlElement("foundItemThreshold")]
		public float FoundItemThreshold
		{
			get
			{
				return (this.afFoundItemThreshold);
			}
			set
			{
				this.afFoundItemThreshold = value;
			}
		}

		[XmlElement("toBeDefinedItemThreshold")]
		public float ToBeDefinedItemThreshold
		{
			get
			{
				return (this.afToBeDefinedItemThreshold);
			}
			set
			{
				this.afToBeDefinedItemThreshold = value;
			}
		}

		[XmlElement("bestFoundItemRatio")]
		public float BestFoundItemRatio
		{
			get
			{
				return (this.afBestFoundItemRatio);
			}
			set
			{
				this.afBestFoundItemRatio = value;
			}
		}

		/* Methods. */
		public float GetGlobalSimilarityRuleWeight()
		{
			// Sums every rule's Weight: no rules give 0, and three rules seeded by UpdateTemplates
			// at 1.0 each give 3.0.
			return (this.SimilarityRules.Sum(x => x.Weight));
		}

		public GlobalObjectAttribute GetComparisonLevelTitle()
		{
			GlobalObjectAttribute loAttribute = null;

			// Any other level matches no case, and the method returns null, so callers must handle
			// a missing title.
			switch (ComparisonLevel)
			{
				case 0: // Fast
					loAttribute = new GlobalObjectAttribute()
					{
						Values = new List<GlobalObjectAttributeValue>
						{
							new GlobalObjectAttributeValue("en", "Fast: Do not consider spaces and punctuation characters.")
						}
					};
					break;

				case 1: // Medium
					loAttribute = new GlobalObjectAttribute()
					{
						Values = new List<GlobalObjectAttributeValue>
						{
							new GlobalObjectAttributeValue("en", "Medium: Deal with spaces.")
						}
					};
					break;

				case 2: // Optimal
					loAttribute = new GlobalObjectAttribute()
					{
						Values = new List<GlobalObjectAttributeValue>
						{
							new GlobalObjectAttributeValue("en", "Optimal: Deal with spaces and punctuation characters.")
						}
					};
					break;
			}

			return (loAttribute);
		}

		/// <summary>
		/// Returns true when similarity rules or shown columns were added, or when similarity rules
		/// were removed. Returns false with no changes if either argument is not a
		/// DocumentTemplate_TextTable, and that includes null.
		/// </summary>
		public bool UpdateTemplates(BaseDataTemplate aGenericSourceTemplate, BaseDataTemplate aGenericDestinationTemplate)
		{
			bool lbUpdated = false;

			// 1. Check valid data.
			if (aGenericSourceTemplate is DocumentTemplate_TextTable && aGenericDestinationTemplate is DocumentTemplate_TextTable)
			{
				// 2. Create/check source and destination templates.
				DocumentTemplate_TextTable loSourceTemplate = (DocumentTemplate_TextTable)aGenericSourceTemplate;
				DocumentTemplate_TextTable loDestinationTemplate = (DocumentTemplate_TextTable)aGenericDestinationTemplate;

				if (aGenericSourceTemplate == null || aGenericDestinationTemplate == null)
				{
					this.SimilarityRules = new List<CrossReferenceSimilarityRule>();
					return (lbUpdated);
				}

				// 3. Check templates similarity rules.
				if (this.SimilarityRules.Count == 0)
				{
					// 3.1. Record initialization.
					foreach (string lsCommonData in loSourceTemplate.GetCommonDataFieldNames(loDestinationTemplate))
					{
						// The comparison ignores case, so CODE or Id are skipped as well. Each
						// kept name pairs the same column on both sides, using the string
						// comparison at weight 1.0.
						if (lsCommonData.ToLower() != "code" && lsCommonData.ToLower() != "id")
						{
							this.SimilarityRules.Add(new CrossReferenceSimilarityRule()
							{
								Algorithm = CrossReferenceAlgorithm.StringCompareAlgorithm,
								SourceTableColumnReference = new TableColumnReference(lsCommonData),
								DestinationTableColumnReference = new TableColumnReference(lsCommonData),
								Weight = 1.0f
							});
							lbUpdated = true;
						}
					}
				}
				else
				{
					// 3.3. Template mapping references (validation by session).
					for (int i = 0; i < this.SimilarityRules.Count; i++)
					{
						CrossReferenceSimilarityRule loSimilarityRule = this.SimilarityRules[i];
						ObjectAttribute loDataField = null;

						if (loSimilarityRule.SourceTableColumnReference != null)
						{
							loDataField = loSourceTemplate.GetDataFieldWithName(loSimilarityRule.SourceTableColumnReference.ColumnName);
						}
						if (loDataField == null)
						{
							this.SimilarityRules.RemoveAt(i);
							// Stepping i back after RemoveAt stops the next item, now shifted into
							// slot i, from being skipped. With rules A, B, C and B removed at i =
							// 1, i drops to 0 and the loop then checks C at 1.
							i--;
							lbUpdated = true;
						}
						else
						{
							if (loSimilarityRule.DestinationTableColumnReference != null)
							{
								loDataField = loDestinationTemplate.GetDataFieldWithName(loSimilarityRule.DestinationTableColumnReference.ColumnName);
							}
							if (loDataField == null)
							{
								this.SimilarityRules.RemoveAt(i);
								i--;
								lbUpdated = true;
							}
						}
					}
				}
				// 3.4. No common fields displayed.
				for (int i = 0; i < this.SourceShowedFields.Count; i++)
				{
					TableColumnReference loField = this.SourceShowedFields[i];
					ObjectAttribute loDataField = loSourceTemplate.GetDataFieldWithName(loField.ColumnName);
					if (loDataField == null)
					{
						this.SourceShowedFields.RemoveAt(i);
						i--;
					}
				}
				for (int i = 0; i < this.DestinationShowedFields.Count; i++)
				{
					TableColumnReference loField = this.DestinationShowedFields[i];
					ObjectAttribute loDataField = loDestinationTemplate.GetDataFieldWithName(loField.ColumnName);
					if (loDataField == null)
					{
						this.DestinationShowedFields.RemoveAt(i);
						i--;
					}
				}

				// An empty list receives the template's first detail attribute. Math.Min limits
				// the loop to one pass, and a template with no attributes adds nothing.
				if (this.SourceShowedFields.Count == 0 && loSourceTemplate != null)
				{
					// 3.3. The first field.
					for (int i = 0; i < Math.Min(loSourceTemplate.Detail.Attributes.Count, 1); i++)
					{
						this.SourceShowedFields.Add(new TableColumnReference()
						{
							ColumnName = loSourceTemplate.Detail.Attributes[i].Name
						});
						lbUpdated = true;
					}
				}
				// The destination side is filled the same way, from its own first attribute.
				if (this.DestinationShowedFields.Count == 0 && loDestinationTemplate != null)
				{
					// 3.4. The first field.
					for (int i = 0; i < Math.Min(loDestinationTemplate.Detail.Attributes.Count, 1); i++)
					{
						this.DestinationShowedFields.Add(new TableColumnReference()
						{
							ColumnName = loDestinationTemplate.Detail.Attributes[i].Name
						});
						lbUpdated = true;
					}
				}
			}

			return (lbUpdated);
		}
	}
}
