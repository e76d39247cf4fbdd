using System;
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.classes.crossReferences.rules
{
    /// <summary>
    /// How two values are compared.
    /// </summary>
    public enum CrossReferenceAlgorithm
    {
        StringCompareAlgorithm
    }

    /// <summary>
    /// Compares a column of the source table with a column of the destination table by an
    /// algorithm; its weight counts in the global score of a row.
    /// </summary>
    [Serializable]
    [XmlType("CrossReferenceSimilarityRule", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    public class CrossReferenceSimilarityRule
    {
        [XmlElement("algorithm")]
        public CrossReferenceAlgorithm Algorithm { get; set; }

        [XmlElement("sourceTableColumnReference")]
        public TableColumnReference SourceTableColumnReference { get; set; }

        [XmlElement("destinationTableColumnReference")]
        public TableColumnReference DestinationTableColumnReference { get; set; }

        /// <summary>
        /// The level of the string compare: 0 exactitude, 1 global similarity, 2 word matching.
        /// </summary>
        [XmlElement("algorithmLevel")]
        public int AlgorithmLevel { get; set; }

        [XmlElement("weight")]
        public float Weight { get; set; }
    }
}
