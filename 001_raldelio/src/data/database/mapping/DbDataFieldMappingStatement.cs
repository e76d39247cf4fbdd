/*
 * Holds a list of field mappings and finds those whose source or target field has a given name.
 * Which field counts as source or target comes from each mapping's GetSourceField and
 * GetTargetField, which treat None and Both like Field1ToField2.
 */
namespace raldelio.data.database.mapping {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    
    public class DbDataFieldMappingStatement {
        
        private System.Collections.Generic.List<DbDataFieldMapping> dataFieldMappings;
        
        public DbDataFieldMappingStatement() {
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<DbDataFieldMapping> DataFieldMappings {
            get {
                return dataFieldMappings;
            }
            set {
                dataFieldMappings = value;
            }
        }
        
        /// <summary>
        /// DataFieldMappings must be assigned first, because the loop reads the field directly. The
        /// method returns every match in list order, possibly several. For example, a mapping with
        /// Field1 Name, Field2 CUSTNAME and direction Field2ToField1 is found by a Source lookup
        /// for "custname". aMappedFieldKind None leaves mappedField null, so the result is empty.
        /// </summary>
        public System.Collections.Generic.List<DbDataFieldMapping> GetFieldMappings(string aFieldName, DbDataMappedFieldKind aMappedFieldKind) {
            System.Collections.Generic.List<DbDataFieldMapping> statements = new System.Collections.Generic.List<DbDataFieldMapping>();
            foreach (DbDataFieldMapping mapping in dataFieldMappings) {
                DbDataField mappedField = null;
                switch (aMappedFieldKind) {
                    case DbDataFieldMappingStatement.DbDataMappedFieldKind.Source:
                        mappedField = mapping.GetSourceField();
                        break;
                    case DbDataFieldMappingStatement.DbDataMappedFieldKind.Target:
                        mappedField = mapping.GetTargetField();
                        break;
                }
                // Skips mappings whose chosen side is unset or unnamed rather than failing on
                // them.
                if ((mappedField == null)) {
                    continue;
                }
                if ((mappedField.Name == null)) {
                    continue;
                }
                // Case-insensitive match; aFieldName must not be null.
                if ((mappedField.Name.ToUpper() == aFieldName.ToUpper())) {
                    statements.Add(mapping);
                    continue;
                }
            }
            return statements;
        }
        
        public enum DbDataMappedFieldKind {
            
            None = 0,
            
            Source = 1,
            
            Target = 2,
        }
    }
}
