using System;
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.classes.crossReferences
{
    /// <summary>
    /// Names a column of a table file.
    /// </summary>
    [Serializable]
    [XmlType("TableColumnReference", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    [XmlInclude(typeof(TableColumnReference_Valued))]
    public class TableColumnReference
    {
        public TableColumnReference()
        {
        }

        public TableColumnReference(string aColumnName)
        {
            ColumnName = aColumnName;
        }

        [XmlAttribute("columnName")]
        public string ColumnName { get; set; }
    }

    /// <summary>
    /// A column of a table file with its value in one row.
    /// </summary>
    [XmlType("TableColumnReference_Valued", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    public class TableColumnReference_Valued : TableColumnReference
    {
        public TableColumnReference_Valued()
        {
        }

        public TableColumnReference_Valued(string aColumnName, string aValue) : base(aColumnName)
        {
            Value = aValue;
        }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// A row of a table file, by its index.
    /// </summary>
    [XmlType("TableRowReference", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    public class TableRowReference
    {
        [XmlAttribute("rowIndex")]
        public int RowIndex { get; set; }
    }
}
