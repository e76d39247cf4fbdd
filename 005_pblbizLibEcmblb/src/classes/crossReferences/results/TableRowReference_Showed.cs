/*
 * Extends a row reference with the list of column values to show for that row. The result export
 * writes these values tab-separated in list order. The constructor starts the list empty, so a new
 * row adds nothing to an export line; setting the list to null later would make that export return
 * false.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.classes.crossReferences.results
{
    [XmlRoot(ElementName = ("tableRowReference_Showed"), IsNullable = false, Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    [XmlType("TableRowReference_Showed", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    [XmlInclude(typeof(TableRowReference_Showed))]
    public class TableRowReference_Showed : TableRowReference
    {
        #region Members

        private List<TableColumnReference_Valued> mRowShowedColumns;

        #endregion

        #region Constructor

        public TableRowReference_Showed() :
            base()
        {
            do
            {
                RowShowedColumns = new List<TableColumnReference_Valued>();
            } while (false);
        }

        #endregion

        #region Accessors

        [XmlArrayItem("rowShowedColumn")]
        [XmlArray("rowShowedColumns")]
        public List<TableColumnReference_Valued> RowShowedColumns
        {
            get { return mRowShowedColumns; }
            set { mRowShowedColumns = value; }
        }

        #endregion
    }
}
