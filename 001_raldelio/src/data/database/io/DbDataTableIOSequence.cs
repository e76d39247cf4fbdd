/*
 * Groups a list of DbDataTableIO ids under its own Id, storing only the id strings and not the
 * definitions they name.
 */
namespace raldelio.data.database.io {
    using System.Collections.Generic;
    using System.ComponentModel;
    
    
    public class DbDataTableIOSequence {
        
        private string id;
        
        private System.Collections.Generic.List<string> dataTableIOIds;
        
        public DbDataTableIOSequence() {
        }
        
        public string Id {
            get {
                return id;
            }
            set {
                id = value;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<string> DataTableIOIds {
            // Created on first read and has no setter, so the list is never null and is filled in
            // place, keeping the order of insertion.
            get {
                if ((dataTableIOIds == null)) {
                    dataTableIOIds = new System.Collections.Generic.List<string>();
                }
                return dataTableIOIds;
            }
        }
    }
}
