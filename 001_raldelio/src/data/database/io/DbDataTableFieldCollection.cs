/*
 * Names a table within a data module together with a list of field names, held as plain strings.
 */
namespace raldelio.data.database.io {
    using System.Collections.Generic;
    using System.ComponentModel;
    
    
    public class DbDataTableFieldCollection {
        
        private string dataTable;
        
        private string dataModule;
        
        private System.Collections.Generic.List<string> fields;
        
        public DbDataTableFieldCollection() {
        }
        
        public string DataTable {
            get {
                return dataTable;
            }
            set {
                dataTable = value;
            }
        }
        
        public string DataModule {
            get {
                return dataModule;
            }
            set {
                dataModule = value;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<string> Fields {
            get {
                if ((fields == null)) {
                    fields = new System.Collections.Generic.List<string>();
                }
                return fields;
            }
        }
    }
}
