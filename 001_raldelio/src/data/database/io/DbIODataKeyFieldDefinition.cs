namespace raldelio.data.database.io {
    using System.ComponentModel;
    
    
    /// <summary>
    /// A KeyField mappings definition represents a primary key column field definition in a database table for this data query. A primary key mapping is always a one/to/one mapping.
    /// </summary>
    public class DbIODataKeyFieldDefinition {
        
        /// <summary>
        /// TableField is the table column and FileField the matching file field. Either may be
        /// null; the key lookups in DbDataTableIO skip an entry whose side is null.
        /// </summary>
        private DbDataField tableField;
        
        private DbDataField fileField;
        
        public DbIODataKeyFieldDefinition() {
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DbDataField TableField {
            get {
                return tableField;
            }
            set {
                tableField = value;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DbDataField FileField {
            get {
                return fileField;
            }
            set {
                fileField = value;
            }
        }
    }
}
