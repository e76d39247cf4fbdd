namespace cor_runtime_syrenix.application.versioning.data {
    
    
    public partial class SWHDataset : global::System.Data.DataSet {
        public partial class MODULEDataTable : global::System.Data.TypedTableBase<MODULERow> {

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MODULERow AddMODULERow(long PLATFORMDOMAIN_ID, MODULEGROUPRow parentMODULEGROUPRowByFK_MODULE_MODULEGROUP, System.DateTime CREATIONDATE, System.DateTime MODIFICATIONDATE, long BOID, string NAME, GLOBALLABELRow parentGLOBALLABELRowByFK_MODULE_GLOBALLABEL, GLOBALLABELRow parentGLOBALLABELRowByFK_MODULE_GLOBALLABEL1, string KIND, string PRODUCTKIND, string VISIBILITY, string PUBLISHERNAME, string PRODUCTURL, string PLATFORMMODULE_NAME, string REGNOWID, string IMAGEURL, string THUMBIMAGEURL, long PRODUCT_ID, long DOWNLOADCOUNT) {
                MODULERow rowMODULERow = ((MODULERow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        PLATFORMDOMAIN_ID,
                        null,
                        CREATIONDATE,
                        MODIFICATIONDATE,
                        BOID,
                        NAME,
                        null,
                        null,
                        KIND,
                        PRODUCTKIND,
                        VISIBILITY,
                        PUBLISHERNAME,
                        PRODUCTURL,
                        PLATFORMMODULE_NAME,
                        REGNOWID,
                        IMAGEURL,
                        THUMBIMAGEURL,
                        PRODUCT_ID,
                        DOWNLOADCOUNT};
                if ((parentMODULEGROUPRowByFK_MODULE_MODULEGROUP != null)) {
                    columnValuesArray[2] = parentMODULEGROUPRowByFK_MODULE_MODULEGROUP[0];
                }
                if ((parentGLOBALLABELRowByFK_MODULE_GLOBALLABEL != null)) {
                    columnValuesArray[7] = parentGLOBALLABELRowByFK_MODULE_GLOBALLABEL[0];
                }
                if ((parentGLOBALLABELRowByFK_MODULE_GLOBALLABEL1 != null)) {
                    columnValuesArray[8] = parentGLOBALLABELRowByFK_MODULE_GLOBALLABEL1[0];
                }
                rowMODULERow.ItemArray = columnValuesArray;
                this.Rows.Add(rowMODULERow);
                return rowMODULERow;
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MODULERow FindByID(long ID) {
                return ((MODULERow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                MODULEDataTable cln = ((MODULEDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new MODULEDataTable();
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnPLATFORMDOMAIN_ID = base.Columns["PLATFORMDOMAIN_ID"];
                this.columnMODULEGROUP_ID = base.Columns["MODULEGROUP_ID"];
                this.columnCREATIONDATE = base.Columns["CREATIONDATE"];
                this.columnMODIFICATIONDATE = base.Columns["MODIFICATIONDATE"];
                this.columnBOID = base.Columns["BOID"];
                this.columnNAME = base.Columns["NAME"];
                this.columnTITLE_GLOBALLABEL_ID = base.Columns["TITLE_GLOBALLABEL_ID"];
                this.columnDESCRIPTION_GLOBALLABEL_ID = base.Columns["DESCRIPTION_GLOBALLABEL_ID"];
                this.columnKIND = base.Columns["KIND"];
                this.columnPRODUCTKIND = base.Columns["PRODUCTKIND"];
                this.columnVISIBILITY = base.Columns["VISIBILITY"];
                this.columnPUBLISHERNAME = base.Columns["PUBLISHERNAME"];
                this.columnPRODUCTURL = base.Columns["PRODUCTURL"];
                this.columnPLATFORMMODULE_NAME = base.Columns["PLATFORMMODULE_NAME"];
                this.columnREGNOWID = base.Columns["REGNOWID"];
                this.columnIMAGEURL = base.Columns["IMAGEURL"];
                this.columnTHUMBIMAGEURL = base.Columns["THUMBIMAGEURL"];
                this.columnPRODUCT_ID = base.Columns["PRODUCT_ID"];
                this.columnDOWNLOADCOUNT = base.Columns["DOWNLOADCOUNT"];
            }

            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnID = new global::System.Data.DataColumn("ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnPLATFORMDOMAIN_ID = new global::System.Data.DataColumn("PLATFORMDOMAIN_ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPLATFORMDOMAIN_ID);
                this.columnMODULEGROUP_ID = new global::System.Data.DataColumn("MODULEGROUP_ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMODULEGROUP_ID);
                this.columnCREATIONDATE = new global::System.Data.DataColumn("CREATIONDATE", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCREATIONDATE);
                this.columnMODIFICATIONDATE = new global::System.Data.DataColumn("MODIFICATIONDATE", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMODIFICATIONDATE);
                this.columnBOID = new global::System.Data.DataColumn("BOID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBOID);
                this.columnNAME = new global::System.Data.DataColumn("NAME", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAME);
                this.columnTITLE_GLOBALLABEL_ID = new global::System.Data.DataColumn("TITLE_GLOBALLABEL_ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTITLE_GLOBALLABEL_ID);
                this.columnDESCRIPTION_GLOBALLABEL_ID = new global::System.Data.DataColumn("DESCRIPTION_GLOBALLABEL_ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDESCRIPTION_GLOBALLABEL_ID);
                this.columnKIND = new global::System.Data.DataColumn("KIND", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKIND);
                this.columnPRODUCTKIND = new global::System.Data.DataColumn("PRODUCTKIND", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPRODUCTKIND);
                this.columnVISIBILITY = new global::System.Data.DataColumn("VISIBILITY", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVISIBILITY);
                this.columnPUBLISHERNAME = new global::System.Data.DataColumn("PUBLISHERNAME", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPUBLISHERNAME);
                this.columnPRODUCTURL = new global::System.Data.DataColumn("PRODUCTURL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPRODUCTURL);
                this.columnPLATFORMMODULE_NAME = new global::System.Data.DataColumn("PLATFORMMODULE_NAME", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPLATFORMMODULE_NAME);
                this.columnREGNOWID = new global::System.Data.DataColumn("REGNOWID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnREGNOWID);
                this.columnIMAGEURL = new global::System.Data.DataColumn("IMAGEURL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMAGEURL);
                this.columnTHUMBIMAGEURL = new global::System.Data.DataColumn("THUMBIMAGEURL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTHUMBIMAGEURL);
                this.columnPRODUCT_ID = new global::System.Data.DataColumn("PRODUCT_ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPRODUCT_ID);
                this.columnDOWNLOADCOUNT = new global::System.Data.DataColumn("DOWNLOADCOUNT", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDOWNLOADCOUNT);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnID}, true));
                this.columnID.AutoIncrement = true;
                this.columnID.AutoIncrementSeed = -1;
                this.columnID.AutoIncrementStep = -1;
                this.columnID.AllowDBNull = false;
                this.columnID.ReadOnly = true;
                this.columnID.Unique = true;
                this.columnNAME.AllowDBNull = false;
                this.columnNAME.MaxLength = 40;
                this.columnKIND.AllowDBNull = false;
                this.columnKIND.MaxLength = 50;
                this.columnPRODUCTKIND.AllowDBNull = false;
                this.columnPRODUCTKIND.MaxLength = 50;
                this.columnVISIBILITY.AllowDBNull = false;
                this.columnVISIBILITY.MaxLength = 50;
                this.columnPUBLISHERNAME.MaxLength = 40;
                this.columnPRODUCTURL.MaxLength = 40;
                this.columnPLATFORMMODULE_NAME.MaxLength = 40;
                this.columnREGNOWID.MaxLength = 50;
                this.columnIMAGEURL.MaxLength = 40;
                this.columnTHUMBIMAGEURL.MaxLength = 40;
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public MODULERow NewMODULERow() {
                return ((MODULERow)(this.NewRow()));
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new MODULERow(builder);
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                return typeof(MODULERow);
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.aam != null)) {
                    this.aam(this, new MODULERowChangeEvent(((MODULERow)(e.Row)), e.Action));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.aal != null)) {
                    this.aal(this, new MODULERowChangeEvent(((MODULERow)(e.Row)), e.Action));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.aao != null)) {
                    this.aao(this, new MODULERowChangeEvent(((MODULERow)(e.Row)), e.Action));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.aan != null)) {
                    this.aan(this, new MODULERowChangeEvent(((MODULERow)(e.Row)), e.Action));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveMODULERow(MODULERow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                SWHDataset ds = new SWHDataset();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "MODULEDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class MODULEGROUPDataTable : global::System.Data.TypedTableBase<MODULEGROUPRow> {
            
            private global::System.Data.DataColumn columnID;
            
            private global::System.Data.DataColumn columnPLATFORMDOMAIN_ID;
            
            private global::System.Data.DataColumn columnPARENT_ID;
            
            private global::System.Data.DataColumn columnCREATIONDATE;
            
            private global::System.Data.DataColumn columnMODIFICATIONDATE;
            
            private global::System.Data.DataColumn columnBOID;
            
            private global::System.Data.DataColumn columnNAME;
            
            private global::System.Data.DataColumn columnDESCRIPTION;
            
            private global::System.Data.DataColumn columnTITLE_GLOBALLABEL_ID;
            
            private MODULEGROUPRowChangeEventHandler moduleGroupRowChangingHandler;
            
            private MODULEGROUPRowChangeEventHandler moduleGroupRowChangedHandler;
            
            private MODULEGROUPRowChangeEventHandler moduleGroupRowDeletingHandler;
            
            private MODULEGROUPRowChangeEventHandler moduleGroupRowDeletedHandler;
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public MODULEGROUPDataTable() {
                this.TableName = "MODULEGROUP";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal MODULEGROUPDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected MODULEGROUPDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn PLATFORMDOMAIN_IDColumn {
                get {
                    return this.columnPLATFORMDOMAIN_ID;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn PARENT_IDColumn {
                get {
                    return this.columnPARENT_ID;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn CREATIONDATEColumn {
                get {
                    return this.columnCREATIONDATE;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn MODIFICATIONDATEColumn {
                get {
                    return this.columnMODIFICATIONDATE;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn BOIDColumn {
                get {
                    return this.columnBOID;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn NAMEColumn {
                get {
                    return this.columnNAME;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn DESCRIPTIONColumn {
                get {
                    return this.columnDESCRIPTION;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn TITLE_GLOBALLABEL_IDColumn {
                get {
                    return this.columnTITLE_GLOBALLABEL_ID;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public MODULEGROUPRow this[int index] {
                get {
                    return ((MODULEGROUPRow)(this.Rows[index]));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event MODULEGROUPRowChangeEventHandler MODULEGROUPRowChanging {
                add {
                    this.moduleGroupRowChangingHandler += value;
                }
                remove {
                    this.moduleGroupRowChangingHandler -= value;
                }
            }
        }
    }
}
