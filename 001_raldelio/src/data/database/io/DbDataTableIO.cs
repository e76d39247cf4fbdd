/*
 * Describes an I/O definition for one table of a data module, identified by Id. Primary and
 * secondary key definitions each pair a table field with a file field, and a DataExpression is
 * held under ExportWhereClause. Four lookup methods answer whether a field name belongs to the
 * primary or secondary keys, on either the table side or the file side.
 */
namespace raldelio.data.database.io {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using raldelio.system.script;
    
    
    public class DbDataTableIO {
        
        private string id;
        
        private string dataTable;
        
        private string dataModule;
        
        /// <summary>
        /// Created lazily by the PrimaryKeyFields getter, which has no setter, so the list is
        /// filled in place.
        /// </summary>
        private System.Collections.Generic.List<DbIODataKeyFieldDefinition> primaryKeyFields;
        
        private System.Collections.Generic.List<DbIODataKeyFieldDefinition> secondaryKeyFields;
        
        /// <summary>
        /// Only stored and returned here; nothing in this class evaluates it.
        /// </summary>
        private DataExpression exportWhereClause;
        
        public DbDataTableIO() {
        }
        
        public string Id {
            get {
                return id;
            }
            set {
                id = value;
            }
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
        public System.Collections.Generic.List<DbIODataKeyFieldDefinition> PrimaryKeyFields {
            get {
                if ((primaryKeyFields == null)) {
                    primaryKeyFields = new System.Collections.Generic.List<DbIODataKeyFieldDefinition>();
                }
                return primaryKeyFields;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<DbIODataKeyFieldDefinition> SecondaryKeyFields {
            get {
                if ((secondaryKeyFields == null)) {
                    secondaryKeyFields = new System.Collections.Generic.List<DbIODataKeyFieldDefinition>();
                }
                return secondaryKeyFields;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DataExpression ExportWhereClause {
            get {
                return exportWhereClause;
            }
            set {
                exportWhereClause = value;
            }
        }
        
        /// <summary>
        /// Reads the primary key list through the PrimaryKeyFields property, so a list that was
        /// never accessed is created empty first. The same holds for the
        /// three methods below and their lists.
        /// </summary>
        public bool IsPrimaryTableFieldKey(string aFieldName) {
            foreach (DbIODataKeyFieldDefinition keyField in PrimaryKeyFields) {
                // Entries without a table field are skipped, so a key defined only on the file
                // side never matches here.
                if ((keyField.TableField == null)) {
                    continue;
                }
                // The comparison ignores case through ToUpper on both sides: a key whose table
                // field is named OrderId matches "ORDERID". aFieldName must not be null, because
                // ToUpper is called on it.
                if (keyField.TableField.Name.ToUpper().Equals(aFieldName.ToUpper())) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Mirrors IsPrimaryTableFieldKey but checks the file-side field of each primary key pair.
        /// </summary>
        public bool IsPrimaryFileFieldKey(string aFieldName) {
            foreach (DbIODataKeyFieldDefinition keyField in PrimaryKeyFields) {
                if ((keyField.FileField == null)) {
                    continue;
                }
                if (keyField.FileField.Name.ToUpper().Equals(aFieldName.ToUpper())) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Same lookup over the secondary keys' table-side fields; a name can be both a primary and
        /// a secondary key, since the two lists are never cross-checked.
        /// </summary>
        public bool IsSecondaryTableFieldKey(string aFieldName) {
            foreach (DbIODataKeyFieldDefinition keyField in SecondaryKeyFields) {
                if ((keyField.TableField == null)) {
                    continue;
                }
                if (keyField.TableField.Name.ToUpper().Equals(aFieldName.ToUpper())) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Secondary keys, file side; the entries skipped for a null FileField may still match in
        /// IsSecondaryTableFieldKey.
        /// </summary>
        public bool IsSecondaryFileFieldKey(string aFieldName) {
            foreach (DbIODataKeyFieldDefinition keyField in SecondaryKeyFields) {
                if ((keyField.FileField == null)) {
                    continue;
                }
                if (keyField.FileField.Name.ToUpper().Equals(aFieldName.ToUpper())) {
                    return true;
                }
            }
            return false;
        }
    }
}
