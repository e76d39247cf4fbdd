namespace raldelio.data.database.mapping {
    using System.ComponentModel;
    
    
    /// <summary>
    /// A DataFieldMapping represents a mapping between two DataFields that can either refer to table columns or raw input field names that do not exist within the table but have to be transformed before written to a database object model, or database objact raw input which has to be transformed to be written within an instance of a database object model. This means a field mapping maps a database table field to an entity model property or entity model property specific input field as well as the mapping happens on the other way around. A mapping can also performed between raw string input and entity model property. A common entity import from a CSV file for example performs mappings between raw input from a CSV line and the entity model properties. Therefore mapping names are not used in relation to table columns but table raldelio.io.reader input data names like CSV Column field names.
    /// </summary>
    public class DbDataFieldMapping {
        
        private DbDataField dbDataField1;
        
        private DbDataField dbDataField2;
        
        /// <summary>
        /// The default direction makes DbDataField1 the source and DbDataField2 the target.
        /// </summary>
        private DbDataFieldMappingDirection direction = DbDataFieldMapping.DbDataFieldMappingDirection.Field1ToField2;
        
        public DbDataFieldMapping() {
        }
        
        public DbDataFieldMappingDirection Direction {
            get {
                return direction;
            }
            set {
                direction = value;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DbDataField DbDataField1 {
            get {
                return dbDataField1;
            }
            set {
                dbDataField1 = value;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DbDataField DbDataField2 {
            get {
                return dbDataField2;
            }
            set {
                dbDataField2 = value;
            }
        }
        
        /// <summary>
        /// None and Both fall back to the Field1ToField2 reading, so only Field2ToField1 swaps the
        /// roles. Values outside the enum return null.
        /// </summary>
        public DbDataField GetSourceField() {
            DbDataField returnField = null;
            switch (direction) {
                case DbDataFieldMapping.DbDataFieldMappingDirection.None:
                case DbDataFieldMapping.DbDataFieldMappingDirection.Both:
                case DbDataFieldMapping.DbDataFieldMappingDirection.Field1ToField2:
                    return dbDataField1;
                case DbDataFieldMapping.DbDataFieldMappingDirection.Field2ToField1:
                    return dbDataField2;
            }
            return returnField;
        }
        
        /// <summary>
        /// The mirror of GetSourceField. For any defined direction it returns the field
        /// GetSourceField does not, so source and target are never the same slot.
        /// </summary>
        public DbDataField GetTargetField() {
            DbDataField returnField = null;
            switch (direction) {
                case DbDataFieldMapping.DbDataFieldMappingDirection.None:
                case DbDataFieldMapping.DbDataFieldMappingDirection.Both:
                case DbDataFieldMapping.DbDataFieldMappingDirection.Field1ToField2:
                    return dbDataField2;
                case DbDataFieldMapping.DbDataFieldMappingDirection.Field2ToField1:
                    return dbDataField1;
            }
            return returnField;
        }
        
        public enum DbDataFieldMappingDirection {
            
            None = 0,
            
            Both = 1,
            
            Field1ToField2 = 2,
            
            Field2ToField1 = 3,
        }
    }
}
