/*
 * Adds a float mark to a shown row; it is serialized as the "mark" element and stays 0 until set.
 * Its constructor runs the base constructor first, so the list of shown columns starts empty
 * rather than null. It is the type of each destination row that a cross reference lists.
 */
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.classes.crossReferences.results
{
    [XmlRoot(ElementName = ("estimatedTableRowReference"), IsNullable = false, Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    [XmlType("TableRowReference_Estimated", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    public class TableRowReference_Estimated : TableRowReference_Showed
    {
        #region Members

        private float mMark;

        #endregion

        #region Constructor

        public TableRowReference_Estimated() :
            base()
        {
            Mark = 0;
        }

        #endregion

        #region Accessors

        [XmlElement("mark")]
        public float Mark
        {
            get { return mMark; }
            set { mMark = value; }
        }

        #endregion
    }
}
