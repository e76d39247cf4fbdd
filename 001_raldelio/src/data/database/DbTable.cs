/*
 * Plain serializable pair of a data module and one table name, written as dbTable in the same XML
 * namespace as DatabaseTable.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.database
{
    [XmlType("DbTable", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot("dbTable", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    [Serializable()]
    public class DbTable
    {

        private string myDataModule = null;
        private string myName = null;

        public string DataModule
        {
            get { return myDataModule; }
            set { myDataModule = value; }
        }

        public string Name
        {
            get { return myName; }
            set { myName = value; }
        }
    }
}
