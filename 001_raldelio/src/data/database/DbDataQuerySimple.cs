/*
 * Describes a single-table query as plain data. The query type, data module and table name are
 * stored through the base class, and this class adds distinct and top options plus lists of id
 * fields, from statements and order-by statements. All three lists start empty and are filled
 * through their properties, which designers serialize by content.
 */
namespace raldelio.data.database {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using raldelio.data.information;
    
    
    [Serializable]
    public class DbDataQuerySimple : DbDataQuery {
        
        private bool isDistinct;
        
        /// <summary>
        /// Starts at -1; the shown code changes it only through the Top setter.
        /// </summary>
        private int top = -1;
        
        /// <summary>
        /// The initializers give empty lists, but the setters accept null, which is why
        /// GetIdFieldWithBoundFieldName checks idFields for null.
        /// </summary>
        private System.Collections.Generic.List<DbDataField> idFields = new System.Collections.Generic.List<DbDataField>();
        
        private System.Collections.Generic.List<DbDataQueryFromStatement> fromClause = new System.Collections.Generic.List<DbDataQueryFromStatement>();
        
        private System.Collections.Generic.List<DbDataQueryOrderByStatement> orderByStatements = new System.Collections.Generic.List<DbDataQueryOrderByStatement>();
        
        public DbDataQuerySimple() {
        }
        
        public DbDataQuerySimple(DbDataQueryType aType, string aDataModule, string aDataTable) {
            this.Type = aType;
            this.DataModule = aDataModule;
            this.DataTable = aDataTable;
        }
        
        public bool IsDistinct {
            get {
                return isDistinct;
            }
            set {
                isDistinct = value;
            }
        }
        
        public int Top {
            get {
                return top;
            }
            set {
                top = value;
            }
        }
        
        /// <summary>
        /// Content visibility makes designer serialization write the list's items rather than
        /// replace the list reference.
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<DbDataField> IdFields {
            get {
                return idFields;
            }
            set {
                idFields = value;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<DbDataQueryFromStatement> FromClause {
            get {
                return fromClause;
            }
            set {
                fromClause = value;
            }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<DbDataQueryOrderByStatement> OrderByStatements {
            get {
                return orderByStatements;
            }
            set {
                orderByStatements = value;
            }
        }
        
        /// <summary>
        /// Compares case-insensitively, testing each field's Alias before its Name and returning
        /// the first hit in list order. For example, "cust_id" finds a field with Alias CUST_ID.
        /// The method returns null for a null argument, a null list or no match.
        /// </summary>
        public DbDataField GetIdFieldWithBoundFieldName(string aBoundFieldName) {
            if (((aBoundFieldName != null) 
                        && (idFields != null))) {
                foreach (DbDataField idField in idFields) {
                    if (((idField.Alias != null) 
                                && idField.Alias.ToUpper().Equals(aBoundFieldName.ToUpper()))) {
                        return idField;
                    }
                    if (((idField.Name != null) 
                                && idField.Name.ToUpper().Equals(aBoundFieldName.ToUpper()))) {
                        return idField;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Only repoints the query at another module and table; the field, from and order-by lists
        /// are kept unchanged.
        /// </summary>
        public override void UpdateDataTable(string aDataModule, string aDataTable) {
            this.DataModule = aDataModule;
            this.DataTable = aDataTable;
        }
    }
}
