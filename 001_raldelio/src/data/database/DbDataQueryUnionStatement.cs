/*
 * Pairs a union type with an advanced query so that one query can be joined to another; both
 * values are plain settable properties with no checks, and either may be null.
 */
namespace raldelio.data.database {
    
    
    public class DbDataQueryUnionStatement {
        
        private DbDataQueryUnionType type;
        
        private DbDataQueryAdvanced dataQuery;

        public DbDataQueryUnionType Type {
            get {
                return type;
            }
            set {
                type = value;
            }
        }

        public DbDataQueryAdvanced DataQuery {
            get {
                return dataQuery;
            }
            set {
                dataQuery = value;
            }
        }
    }
}
