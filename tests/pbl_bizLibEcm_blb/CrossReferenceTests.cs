using System.Collections.Generic;
using pbl_bizLibEcm_blb.classes.crossReferences.algorithms;
using pbl_bizLibEcm_blb.classes.crossReferences.rules;
using pbl_bizLibEcm_blb.informationKinds.templates;
using raldelio.data.global;
using raldelio.data.objects;
using Xunit;

namespace Backend.Tests.pbl_bizLibEcm_blb
{
    public class CrossReferenceTests
    {
        [Fact]
        public void PartialMatchesScoreBelowOrAtAnExactMatch()
        {
            Assert.InRange(CrossReferenceHelper_GlobalSimilarity.Estimate("abc", "zabc"), 0.01f, 1f);
            Assert.Equal(1f, CrossReferenceHelper_GlobalSimilarity.Estimate("abc", "abcabc"));
            Assert.Equal(1f, CrossReferenceHelper_WordMatching.Estimate("ada bob", "Ada Bob Carl"));
            Assert.True(CrossReferenceHelper_WordMatching.Estimate("doc", "DOCUMENT x") > 0);
        }

        [Fact]
        public void LevelTwoCleansTheSpacesThatPunctuationLeaves()
        {
            Assert.Equal(1f, CrossReferenceHelper_Exactitude.Estimate("Acme Corp.", "Acme Corp", 2));
            Assert.Equal(1f, CrossReferenceHelper_GlobalSimilarity.Estimate("Acme, Corp.", "Acme Corp", 2));
            Assert.Equal(1f, CrossReferenceHelper_WordMatching.Estimate("Acme, Corp.", "Acme Corp", 2));
        }

        [Fact]
        public void RulesCountFractionalWeightsAndEveryCommonField()
        {
            DocumentTemplate_TextTable source = new DocumentTemplate_TextTable();
            DocumentTemplate_TextTable destination = new DocumentTemplate_TextTable();
            foreach (string name in new[] { "Name", "City" })
            {
                source.Detail.Attributes.Add(new ObjectAttribute(name, ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute(name) });
                destination.Detail.Attributes.Add(new ObjectAttribute(name, ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute(name) });
            }
            OperationRule_Comparison_TextTable rule = new OperationRule_Comparison_TextTable();

            rule.UpdateTemplates(source, destination);
            rule.SimilarityRules[0].Weight = 0.5f;

            Assert.Equal(2, rule.SimilarityRules.Count);
            Assert.Equal(1.5f, rule.GetGlobalSimilarityRuleWeight());
        }
    }
}
