/*
 * Pairs one source row, with its column values to show, with the list of destination rows
 * estimated for it, each of which carries a mark. Both are serialized as XML elements. The
 * parameterless constructor leaves both null, and the result export reads both for found rows, so
 * they must be set before export.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.classes.crossReferences.results
{
    [XmlRoot(ElementName = ("tableRowCrossReference"), IsNullable = false, Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    [XmlType("TableRowCrossReference", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    public class TableRowCrossReference
    {
        #region Members

        private TableRowReference_Showed mSourceTableRowReference;
        /// <summary>
        /// Holds one line's worth of destination rows: the export appends all of them after the
        /// source values.
        /// </summary>
        private List<TableRowReference_Estimated> mDestinationTableRowReferences;

        #endregion

        #region Constructor

        public TableRowCrossReference()
        { }

        #endregion

        #region Accessors

        [XmlElement("sourceTableRowReference")]
        public TableRowReference_Showed SourceTableRowReference
        {
            get { return mSourceTableRowReference; }
            set { mSourceTableRowReference = value; }
        }

        [XmlArrayItem("destinationTableRowReference")]
        [XmlArray("destinationTableRowReferences")]
        public List<TableRowReference_Estimated> DestinationTableRowReferences
        {
            get { return mDestinationTableRowReferences; }
            set { mDestinationTableRowReferences = value; }
        }

        #endregion
    }
}
