/*
 * Exposes one sheet of an Excel workbook, held as a repository file, through the DbDataReader
 * interface. The constructor reads the file's Excel settings (format version, sheet name, header
 * flag, template variant) and builds the column list once from the sheet's first non-empty row,
 * merged with the configured template. It then opens a streaming ExcelDataReader on the same file,
 * positioned on the named sheet and past any header row. Column metadata (FieldCount, names,
 * ordinals, types, schema tables) comes from that column list, while Read and the value getters go
 * to the streaming reader. Close releases both the reader and the file stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ClosedXML.Excel;
using ExcelDataReader;
using raldelio.data.objects;
using raldelio.data.repository;
using raldelio.system.tracking;
using pbl_bizLibEcm_blb.informationKinds.settings;
using pbl_bizLibEcm_blb.informationKinds.templates;

namespace pbl_bizLibEcm_blb.classes.documents.handlers
{
    public class DocumentReader_Excel : System.Data.Common.DbDataReader
    {
        private string baseInitialization_DateTime;
        private FileStream theFileStream;
        private IExcelDataReader theExcel;
        /// <summary>
        /// Column list built by readHeaderInfoIfValid. Every metadata member reads this list rather
        /// than the sheet. It is set in the constructor and is not null afterwards in this class.
        /// </summary>
        private DocumentTemplate_TextTable theTemplateInfo;
        private string theFileName;
        private string theSheetName;
        private string theSheetVersion;
        /// <summary>
        /// "*" stands for the default variant and is used whenever the setting is empty.
        /// </summary>
        private string theTemplateVariant;
        private bool isFirstRowHeader;
        /// <summary>
        /// Maximum number of data rows Read returns; -1 means no limit.
        /// </summary>
        private int theMaximumNumberOfRows;
        /// <summary>
        /// -1 means not yet computed. HasRows caches RecordsAffected here on its first call.
        /// </summary>
        private int theRecordsAffected;
        /// <summary>
        /// Counts Read calls made under a row limit; it also grows on the call that is refused.
        /// </summary>
        private int theRowIndex;

        public DocumentReader_Excel(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aRowIndexMax = -1)
        {
            baseInitialization_DateTime = DateTime.Now.ToString();
            theFileStream = null;
            theExcel = null;
            theTemplateInfo = new DocumentTemplate_TextTable();
            theFileName = "";
            theSheetName = "";
            theSheetVersion = "";
            theTemplateVariant = "*";
            isFirstRowHeader = false;
            theMaximumNumberOfRows = -1;
            theRecordsAffected = -1;

            // The log is passed by ref, so a caller that passed null receives the log created
            // here, including any exception logged below.
            if (aTaskLog == null) aTaskLog = new TaskLog();
            theMaximumNumberOfRows = aRowIndexMax;

            // These early returns leave theExcel null: FieldCount is 0, IsClosed is false and
            // RecordsAffected is -1.
            if (aRepositoryFile == null) return;
            if (aRepositoryFile.Configuration == null) return;
            // Only this Excel text-table format is read; any other configured format leaves the
            // reader without a sheet or a column list.
            if (aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower() == "ecm_standard$texttable$file_excel")
            {
                if (aRepositoryFile.Configuration.SettingsDefinitionObject != null && aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_Excel)
                {
                    theSheetVersion = ((SettingsDefinition_File_Excel)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString(@"version");
                    theSheetName = ((SettingsDefinition_File_Excel)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString(@"sheetName");
                    // Any value other than "true", ignoring case, including an empty one, means
                    // the sheet has no header row.
                    isFirstRowHeader = ((SettingsDefinition_File_Excel)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString(@"hasHeader").ToLower().Equals("true");
                    theTemplateVariant = ((SettingsDefinition_File_Excel)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString(@"templateVariantId");
                    if (theTemplateVariant == "") theTemplateVariant = "*";
                }
                // Runs before the main stream is opened. It reads the file through its own stream
                // or workbook, so the column list exists even if opening the reader below fails.
                theTemplateInfo = readHeaderInfoIfValid(aRepositoryFile, ref aTaskLog);

                theFileStream = null;
                try
                {
                    try
                    {
                        theFileName = aRepositoryFile.Path;
                        theFileStream = new FileStream(theFileName, FileMode.Open, FileAccess.Read);
                        // Both readers need the legacy code pages (cp1252).
                        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                        // Only versions "2003", "2007" and "2010" create a reader. Any other value
                        // leaves theExcel null, and the column list is also empty because the
                        // header reader uses the same switch.
                        switch (theSheetVersion)
                        {
                            case "2003":
                                theExcel = ExcelReaderFactory.CreateBinaryReader(theFileStream);
                                break;
                            case "2007":
                            case "2010":
                                theExcel = ExcelReaderFactory.CreateOpenXmlReader(theFileStream);
                                break;
                            default:
                                break;
                        }
                        // The configured sheet is selected by name (no such sheet leaves no rows), and
                        // a header row is skipped, so the first Read already returns data.
                        if (theExcel != null) while (!string.Equals(theExcel.Name, theSheetName, StringComparison.OrdinalIgnoreCase) && theExcel.NextResult()) { }
                        // This skips exactly one row, the first row the reader returns for the
                        // sheet. The column list, by contrast, is taken from the sheet's first row
                        // that holds a value.
                        if (theExcel != null && isFirstRowHeader) theExcel.Read();
                    }
                    catch (Exception exc)
                    {
                        // The error is logged as Critical instead of thrown. theExcel may stay
                        // null, and a stream already opened stays open until Close.
                        aTaskLog.AddTaskException(exc, TaskResult.TaskResultCriticality.Critical, "");
                    }
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Sheets are flat tables with no nesting, so the depth is always 0.
        /// </summary>
        public override int Depth
        { get { return 0; } }

        public override int FieldCount
        {
            get
            {
                if (theTemplateInfo == null) return 0;
                // The number of template columns, not the number of cells in the current row.
                return theTemplateInfo.Detail.Attributes.Count;
            }
        }

        public override bool HasRows
        {
            get
            {
                // A result of -1 (no reader) is not cached, so it is recomputed on the next call.
                if (theRecordsAffected == -1) theRecordsAffected = this.RecordsAffected;
                return theRecordsAffected > 0;
            }
        }

        public override bool IsClosed
        {
            get
            {
                // Without a reader the object reports itself as open.
                if (theExcel == null) return false;
                return theExcel.IsClosed;
            }
        }

        public override int RecordsAffected
        {
            get
            {
                // The rows of the selected sheet, less the header row. The result is -1 when no
                // reader was created, for example for an unknown version or a file that failed to
                // open.
                if (theExcel != null) return theExcel.RowCount - (isFirstRowHeader ? 1 : 0);
                return -1;
            }
        }

        private DocumentTemplate_TextTable readHeaderInfoIfValid(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog)
        {
            // A new, empty template is returned when nothing can be read, so the method never
            // returns null.
            DocumentTemplate_TextTable tmpDocumentTemplate = new DocumentTemplate_TextTable();
            if (aTaskLog == null) aTaskLog = new TaskLog();
            // The single-pass loop lets the header branch break out and skip the positional naming
            // below.
            do
            {
                List<string> tmpFileColumnHeader = new List<string>();
                switch (theSheetVersion)
                {
                    case "2003":
                        // The binary format is read by the same binary reader as the rows: the
                        // first row of the sheet with a value, up to its last value.
                        try
                        {
                            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                            using (FileStream tmpStream = new FileStream(aRepositoryFile.Path, FileMode.Open, FileAccess.Read))
                            using (IExcelDataReader tmpReader = ExcelReaderFactory.CreateBinaryReader(tmpStream))
                            {
                                while (!string.Equals(tmpReader.Name, theSheetName, StringComparison.OrdinalIgnoreCase) && tmpReader.NextResult()) { }
                                // Reads rows on the named sheet until one yields at least one
                                // non-empty cell. If the sheet name is not found, no row is read
                                // and the list stays empty.
                                while (tmpFileColumnHeader.Count == 0 && string.Equals(tmpReader.Name, theSheetName, StringComparison.OrdinalIgnoreCase) && tmpReader.Read())
                                {
                                    // Trailing empty cells are trimmed, so cells "Id", "Name", ""
                                    // give two columns. Empty cells before the last value are kept
                                    // as empty names.
                                    int tmpLastCell = tmpReader.FieldCount - 1;
                                    while (tmpLastCell >= 0 && string.IsNullOrEmpty(Convert.ToString(tmpReader.GetValue(tmpLastCell)))) tmpLastCell--;
                                    for (int tmpCell = 0; tmpCell <= tmpLastCell; tmpCell++) tmpFileColumnHeader.Add(Convert.ToString(tmpReader.GetValue(tmpCell)));
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // The exception is swallowed, and the columns added before it are
                            // still used.
                            string errorMessage = exc.ToString();
                        }
                        break;
                    case "2007":
                    case "2010":
                        XLWorkbook tmpXLWorkbook = null;
                        try
                        {
                            tmpXLWorkbook = new XLWorkbook(aRepositoryFile.Path);
                            if (tmpXLWorkbook != null)
                            {
                                // Any exception in this block is caught below, so the column list
                                // keeps whatever was added before it failed.
                                IXLWorksheet tmpXLWorksheet = tmpXLWorkbook.Worksheet(theSheetName);
                                var tmpXLRow = tmpXLWorksheet.FirstRowUsed();
                                while (tmpXLRow.IsEmpty()) { tmpXLRow = tmpXLRow.RowBelow(); }
                                if (tmpXLRow != null)
                                {
                                    // The range runs from the row's first cell to its last used
                                    // cell. Empty cells in between become columns with empty
                                    // names.
                                    foreach (IXLCell tmpXLCell in tmpXLWorksheet.Range(tmpXLRow.FirstCell().Address, tmpXLRow.LastCellUsed().Address).Cells())
                                    {
                                        tmpFileColumnHeader.Add(tmpXLCell.Value.ToString());
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            string errorMessage = exc.ToString();
                        }
                        break;
                    default:
                        break;
                }
                DocumentTemplate_TextTable tmpTemplateDefinition = null;
                // Type and size hints come only from a configured template of this same text-table
                // kind. Without one, every column stays a plain string.
                if (aRepositoryFile.Configuration.TemplateDefinitionObject != null && aRepositoryFile.Configuration.TemplateDefinitionObject is DocumentTemplate_TextTable) tmpTemplateDefinition = (DocumentTemplate_TextTable)aRepositoryFile.Configuration.TemplateDefinitionObject;

                int tmpIndex;
                // With a header, column names are the file's header texts. The template only
                // supplies type and size, found by the header text and the variant.
                if (isFirstRowHeader)
                {
                    tmpIndex = 0;
                    foreach (string tmpColumnName in tmpFileColumnHeader)
                    {
                        tmpIndex = tmpIndex + 1;
                        var tmpAttribute = new ObjectAttribute(tmpColumnName, ObjectAttributeValueType.String);
                        // Index is 1-based: ordinal i is the field with Index i + 1.
                        tmpAttribute.Index = tmpIndex;
                        if (tmpTemplateDefinition != null)
                        {
                            ObjectAttribute tmpTemplateAttribute = tmpTemplateDefinition.GetDataFieldWithLabel(theTemplateVariant, tmpColumnName);
                            if (tmpTemplateAttribute != null)
                            {
                                tmpAttribute.ValueType = tmpTemplateAttribute.ValueType;
                                // The size limit is copied from the template, or -1 when the
                                // template field has no constraint.
                                tmpAttribute.ValueContraintStatement=new ObjectAttributeValueConstraintStatement(){Size = (tmpTemplateAttribute.ValueContraintStatement == null ? -1 : tmpTemplateAttribute.ValueContraintStatement.Size)};
                            }
                        }
                        tmpDocumentTemplate.Detail.Attributes.Add(tmpAttribute);
                    }
                    // Leaves the loop so the header columns are not added a second time.
                    break;
                }

                // Without a header, the column count still comes from the first non-empty row,
                // which here is data. For example, three cells give Column1, Column2 and Column3.
                tmpIndex = 0;
                while (tmpIndex < tmpFileColumnHeader.Count)
                {
                    tmpIndex = tmpIndex + 1;
                    var tmpAttribute = new ObjectAttribute((@"Column" + tmpIndex), ObjectAttributeValueType.String);
                    tmpAttribute.Index = tmpIndex;
                    if (tmpTemplateDefinition != null)
                    {
                        ObjectAttribute tmpTemplateAttribute = tmpTemplateDefinition.GetDataFieldWithIndex(tmpIndex);
                        if (tmpTemplateAttribute != null)
                        {
                            // A template field at the same position renames the column to its
                            // title label for the variant.
                            if (tmpTemplateAttribute.Title != null) tmpAttribute.Name = tmpTemplateAttribute.Title.GetLabel(theTemplateVariant);
                            tmpAttribute.ValueType = tmpTemplateAttribute.ValueType;
                            tmpAttribute.ValueContraintStatement = new ObjectAttributeValueConstraintStatement() { Size = (tmpTemplateAttribute.ValueContraintStatement == null ? -1 : tmpTemplateAttribute.ValueContraintStatement.Size) };
                        }
                    }
                    tmpDocumentTemplate.Detail.Attributes.Add(tmpAttribute);
                }
            } while (false);
            return tmpDocumentTemplate;
        }

        public override void Close()
        {
            // The reader is closed before the stream it reads from.
            if (theExcel != null) theExcel.Close();
            if (theFileStream != null) theFileStream.Close();
        }

        public override bool NextResult() { return theExcel.NextResult(); }
        /// <summary>
        /// With a limit of 3, calls see theRowIndex values 0, 1 and 2 and read rows, and the fourth
        /// call sees 3 and returns false. A limit of 0 yields no rows. The header row is already
        /// skipped, so the limit counts data rows only.
        /// </summary>
        public override bool Read() { if (theMaximumNumberOfRows > -1 && theRowIndex++ >= theMaximumNumberOfRows) return false; return theExcel.Read(); }
        /// <summary>
        /// These getters use an exact type test and never convert. A cell boxed as another numeric
        /// type, or a DBNull, gives the type's default, so GetInt32 on a double cell returns 0.
        /// </summary>
        public override bool GetBoolean(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is bool)) return false; return (bool)tmpObject; }
        public override byte GetByte(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is byte)) return 0; return (byte)tmpObject; }
        public override char GetChar(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is char)) return (char)0; return (char)tmpObject; }
        public override DateTime GetDateTime(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is DateTime)) return new DateTime(); return (DateTime)tmpObject; }
        public override decimal GetDecimal(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is decimal)) return 0m; return (decimal)tmpObject; }
        public override double GetDouble(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is double)) return 0.0; return (double)tmpObject; }
        public override float GetFloat(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is float)) return 0f; return (float)tmpObject; }
        public override short GetInt16(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is short)) return 0; return (short)tmpObject; }
        public override int GetInt32(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is int)) return 0; return (int)tmpObject; }
        public override long GetInt64(int aOrdinal) { object tmpObject = this[aOrdinal]; if (!(tmpObject is long)) return 0; return (long)tmpObject; }
        /// <summary>
        /// An empty cell is DBNull, whose ToString is an empty string, so null comes back only when
        /// no reader exists.
        /// </summary>
        public override string GetString(int aOrdinal) { object tmpObject = this[aOrdinal]; if (tmpObject != null) return tmpObject.ToString(); return null; }
        /// <summary>
        /// The name goes through the column list, not the sheet: GetOrdinal gives the position that
        /// the template assigned to this name.
        /// </summary>
        public override object this[string aName] { get { if (theExcel != null) { return theExcel[GetOrdinal(aName)] ?? DBNull.Value; } return null; } }
        public override object this[int aOrdinal] { get { if (theExcel != null) { return theExcel[aOrdinal] ?? DBNull.Value; } return null; } }
        public override Object GetValue(int aOrdinal) { return this[aOrdinal]; }
        /// <summary>
        /// An empty cell is DBNull, as from any data reader; null only when no reader exists.
        /// </summary>
        public override bool IsDBNull(int aOrdinal) { var tmpObject = this[aOrdinal]; return tmpObject == null || tmpObject is DBNull; }
        /// <summary>
        /// Copies the underlying reader's values directly, without the DBNull mapping that the
        /// indexers apply.
        /// </summary>
        public override int GetValues(Object[] someArrayObjects) { if (theExcel != null) { return theExcel.GetValues(someArrayObjects); } return -1; }
        public override System.Collections.IEnumerator GetEnumerator() { return null; }

        public override Type GetFieldType(int aOrdinal)
        {
            if (theTemplateInfo != null)
            {
                // Every known column reports string, whatever value type the template supplied.
                // Columns outside the list report null.
                ObjectAttribute tmpObjectAttribute = theTemplateInfo.GetDataFieldWithIndex(aOrdinal + 1);
                if (tmpObjectAttribute != null) return typeof(string);
            }
            return null;
        }

        public override String GetDataTypeName(int aOrdinal)
        {
            Type fieldType = this.GetFieldType(aOrdinal);
            // For a known column this is "System.String".
            if ((fieldType != null) == true) return fieldType.ToString();
            return null;
        }

        public override String GetName(int aOrdinal)
        {
            if (theTemplateInfo != null)
            {
                ObjectAttribute tmpObjectAttribute = theTemplateInfo.GetDataFieldWithIndex(aOrdinal + 1);
                if (tmpObjectAttribute != null) return tmpObjectAttribute.Name;
            }
            return null;
        }

        public override int GetOrdinal(String aName)
        {
            if (theTemplateInfo != null)
            {
                ObjectAttribute tmpObjectAttribute = theTemplateInfo.GetDataFieldWithName(aName);
                // With header cells "Id" and "Name", "Name" has Index 2 and returns ordinal 1. An
                // unknown name gives -1.
                if (tmpObjectAttribute != null) return tmpObjectAttribute.Index - 1;
            }
            return -1;
        }

        public override Guid GetGuid(int aOrdinal)
        {
            // A cell holds a Guid as its text; any other value gives the empty Guid.
            Guid tmpGuid;
            Guid.TryParse(GetString(aOrdinal), out tmpGuid);
            return tmpGuid;
        }

        /// <summary>
        /// Instead of one metadata row per column, this returns an empty table with one string
        /// column per field. Duplicate field names, such as repeated header texts, make Columns.Add
        /// throw.
        /// </summary>
        public override System.Data.DataTable GetSchemaTable()
        {
            System.Data.DataTable tmpDataTable = new System.Data.DataTable();
            if (theTemplateInfo != null)
            {
                foreach (ObjectAttribute tmpAttribute in theTemplateInfo.Detail.Attributes)
                {
                    tmpDataTable.Columns.Add(tmpAttribute.Name, typeof(string));
                }
            }
            return tmpDataTable;
        }

        public System.Data.DataTable GetSchemaTableWithIndex()
        {
            System.Data.DataTable tmpDataTable = new System.Data.DataTable();
            if (theTemplateInfo != null)
            {
                // The same empty table shape, with a leading "#INDEX" column of type long placed
                // before the field columns.
                var tmpIndexColumn = tmpDataTable.Columns.Add("#INDEX", typeof(long));
                foreach (ObjectAttribute tmpAttribute in theTemplateInfo.Detail.Attributes)
                {
                    var tmpColumn = tmpDataTable.Columns.Add(tmpAttribute.Name, typeof(string));
                }
            }
            return tmpDataTable;
        }

        /// <summary>
        /// Character and byte streaming are not supported, and both methods throw.
        /// </summary>
        public override long GetChars(Int32 aOrdinal, Int64 aDataOffset, Char[] someBufferChars, Int32 aBufferOffset, Int32 aLength) { throw new NotSupportedException(); }
        public override long GetBytes(Int32 aOrdinal, Int64 aDataOffset, Byte[] someBufferBytes, Int32 aBufferOffset, Int32 aLength) { throw new NotSupportedException(); }
    }
}
