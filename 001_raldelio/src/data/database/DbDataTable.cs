namespace raldelio.data.database {
    using System.IO;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using raldelio.data.information;
    using raldelio.system.script;
    using raldelio.system.tracking;
    
    
    /// <summary>
    /// Defines a DataTable item within the database. DataModule properties refers to instances of DataModuleInstance which have to be declared within a DataInformation-Project. The Name proeprty values refers to a particular DataTable within the refered DataModule.
    /// </summary>
    [XmlRoot(ElementName="dbDataTable", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable=false)]
    [XmlType("DbDataTable", Namespace="http://www.w3.org/2001/dkm.xsd")]
    public class DbDataTable : InformationCarrier {
        
        private string dataModule;
        
        private string name;
        
        public DbDataTable() : 
                base(InformationCarrierKind.Task) {
        }
        
        public string DataModule {
            get {
                return dataModule;
            }
            set {
                dataModule = value;
            }
        }
        
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }
        
        /// <summary>
        /// This static functions creates and returns a DbDataTable from a string that represents a simple DataTable declaration.
        /// </summary>
        /// <param name="aStringValue">Source declaration should look like this: dataModule=DkmDataModuleName;dataTable=TableName</param>
        /// <returns></returns>
        public static DbDataTable LoadFromParamString(string aStringValue) {
            // Each key is looked up twice, once to test for null and once to assign. A missing key
            // leaves that property null, so an empty or unmatched string gives an empty table
            // rather than null.
            DbDataTable aDbDataTable = new DbDataTable();
            if ((null != StringParser.GetParameterValue(aStringValue, "dataTable", false))) {
                aDbDataTable.Name = StringParser.GetParameterValue(aStringValue, "dataTable", false);
            }
            if ((null != StringParser.GetParameterValue(aStringValue, "dataModule", false))) {
                aDbDataTable.DataModule = StringParser.GetParameterValue(aStringValue, "dataModule", false);
            }
            return aDbDataTable;
        }
        
        public static InformationCarrier LoadFromXmlString(string aXmlString) {
            DbDataTable dbDataTable = null;
            try {
                // The parsed document is not used further; a parse failure jumps to the catch, so
                // text that is not well-formed never reaches the serializer.
                XDocument xDocument = XDocument.Parse(aXmlString);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DbDataTable));
                StringReader stringReader = new StringReader(aXmlString);
                dbDataTable = ((DbDataTable)(xmlSerializer.Deserialize(XmlReader.Create(stringReader))));
            }
            catch {
            }
            return dbDataTable;
        }
        
        /// <summary>
        /// Always returns an empty log; nothing is checked or changed.
        /// </summary>
        public override TaskLog Repair() {
            TaskLog results = new TaskLog();
            return results;
        }
    }
}
