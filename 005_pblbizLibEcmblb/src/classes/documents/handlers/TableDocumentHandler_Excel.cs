using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using ClosedXML.Excel;
using ExcelDataReader;
using raldelio.data.objects;
using raldelio.data.repository;
using raldelio.system.tracking;
using pbl_bizLibEcm_blb.informationKinds.settings;
using pbl_bizLibEcm_blb.informationKinds.templates;

namespace pbl_bizLibEcm_blb.classes.documents.handlers
{
    /// <summary>
    /// Reads spreadsheets through DocumentReader_Excel and writes them as xlsx with ClosedXML.
    /// </summary>
    public static class TableDocumentHandler_Excel
    {
        public static DbDataReader LoadDocument(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1)
        {
            DbDataReader result = null;

            if (aRepositoryFile != null)
            {
                if (aRepositoryFile.Configuration != null)
                {
                    if (aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower() == "ecm_standard$texttable$file_excel")
                        result = new DocumentReader_Excel(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                }
            }
            return result;
        }

        public static DataTable LoadDocumentDataTable(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1)
        {
            DataTable result = null;
            DbDataReader reader = LoadDocument(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
            if (reader != null)
            {
                result = reader.GetSchemaTable();
                while (reader.Read())
                {
                    DataRow newRow = result.NewRow();
                    for (int col = 0; col < reader.FieldCount; col++)
                        newRow[col] = reader[col];
                    result.Rows.Add(newRow);
                }
                reader.Close();
            }
            return result;
        }

        /// <summary>
        /// Writes a new workbook, replacing any file at the path, whose configured sheet holds the
        /// header row of template labels.
        /// </summary>
        public static TaskLog CreateDocument(RepositoryFile aRepositoryFile, ObjectDetail aDocumentObjectDetail)
        {
            TaskLog result = new TaskLog();
            if (aRepositoryFile != null)
            {
                if (aRepositoryFile.Configuration != null)
                {
                    string sheetName = GetSheetName(aRepositoryFile);

                    string locale = "*";
                    if (aDocumentObjectDetail != null)
                        locale = aDocumentObjectDetail.GetAttributeStringValue("templateVariantId") ?? locale;

                    DocumentTemplate_TextTable template = GetTemplate(aRepositoryFile);
                    if (template == null)
                        return result;

                    XLWorkbook workbook = null;
                    try
                    {
                        workbook = new XLWorkbook();
                        IXLWorksheet worksheet = (sheetName == "" ? workbook.AddWorksheet() : workbook.AddWorksheet(sheetName));
                        int column = 0;
                        foreach (var attribute in template.Detail.Attributes)
                        {
                            // Attributes whose script is %skip() are left out, as in PopulateDocument.
                            if (!(attribute.Script != null && attribute.Script.ToLower().Trim() == "%skip()"))
                            {
                                column++;
                                worksheet.Cell(1, column).Value = attribute.Title.GetLabel(locale);
                            }
                        }
                        workbook.SaveAs(aRepositoryFile.Path);
                    }
                    catch (Exception exception)
                    {
                        result.AddTaskException(exception, TaskResult.TaskResultCriticality.Minor, "");
                    }
                    finally
                    {
                        if (workbook != null)
                            workbook.Dispose();
                    }
                }
            }
            return result;
        }

        public static TaskLog CreateDocument(RepositoryFile aRepositoryFile, ObjectDetail aDocumentObjectDetail, DbDataReader aDbDataReader)
        {
            TaskLog result = new TaskLog();
            result.AddTaskResults(CreateDocument(aRepositoryFile, aDocumentObjectDetail));
            if (!result.HasTaskErrorsOrExceptions())
            {
                result.AddTaskResults(PopulateDocument(aRepositoryFile, aDocumentObjectDetail, aDbDataReader));
            }
            return result;
        }

        /// <summary>
        /// Appends the reader's rows below the last used row of the configured sheet (the first
        /// sheet when none is configured), one column per non-skipped template attribute.
        /// </summary>
        public static TaskLog PopulateDocument(RepositoryFile aRepositoryFile, ObjectDetail aDocumentObjectDetail, DbDataReader aDbDataReader)
        {
            TaskLog result = new TaskLog();
            if (aDbDataReader != null)
            {
                if (aRepositoryFile != null)
                {
                    if (aRepositoryFile.Configuration != null)
                    {
                        string sheetName = GetSheetName(aRepositoryFile);
                        DocumentTemplate_TextTable template = GetTemplate(aRepositoryFile);
                        if (template == null)
                            return result;

                        XLWorkbook workbook = null;
                        try
                        {
                            workbook = new XLWorkbook(aRepositoryFile.Path);
                            IXLWorksheet worksheet = (sheetName == "" ? workbook.Worksheet(1) : workbook.Worksheet(sheetName));
                            int row = (worksheet.LastRowUsed() == null ? 0 : worksheet.LastRowUsed().RowNumber());
                            while (aDbDataReader.Read())
                            {
                                row++;
                                int column = 0;
                                foreach (var attribute in template.Detail.Attributes)
                                {
                                    if (!(attribute.Script != null && attribute.Script.ToLower().Trim() == "%skip()"))
                                    {
                                        column++;
                                        // Fields are looked up by UniqueName; numbers, dates and
                                        // booleans keep their type, DBNull is written as "".
                                        worksheet.Cell(row, column).Value = XLCellValue.FromObject(aDbDataReader[attribute.UniqueName]);
                                    }
                                }
                            }
                            workbook.Save();
                        }
                        catch (Exception exception)
                        {
                            result.AddTaskException(exception, TaskResult.TaskResultCriticality.Minor, "");
                        }
                        finally
                        {
                            if (workbook != null)
                                workbook.Dispose();
                        }
                    }
                }
            }
            return result;
        }

        public static List<string> GetFieldNames(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog)
        {
            var result = new List<string>();
            if (aRepositoryFile != null)
            {
                // Without a template, the names come from the header row of the file itself.
                RepositoryFile fileClone = (RepositoryFile)aRepositoryFile.Clone();
                fileClone.Configuration.TemplateDefinitionObject = null;
                DocumentReader_Excel file = new DocumentReader_Excel(fileClone, ref aTaskLog);
                foreach (DataColumn column in file.GetSchemaTable().Columns)
                {
                    result.Add(column.ColumnName);
                }
                file.Close();
            }
            return result;
        }

        /// <summary>
        /// .xls is the 2003 binary format and any other extension the 2007 Open XML one; the first
        /// sheet is taken, with a header row.
        /// </summary>
        public static SettingsDefinition_File_Excel DetectSettingsDefinition(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog)
        {
            SettingsDefinition_File_Excel result = new SettingsDefinition_File_Excel();

            if (aRepositoryFile != null)
            {
                if (aTaskLog == null) aTaskLog = new TaskLog();
                try
                {
                    result.Version = (Path.GetExtension(aRepositoryFile.Path).ToLower() == ".xls" ? "2003" : "2007");
                    System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                    using (FileStream stream = new FileStream(aRepositoryFile.Path, FileMode.Open, FileAccess.Read))
                    using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        result.SheetName = reader.Name;
                    }
                }
                catch (Exception exception)
                {
                    aTaskLog.AddTaskException(exception, TaskResult.TaskResultCriticality.Minor, "");
                }
                result.HasHeader = true;
            }

            return result;
        }

        /// <summary>
        /// .xls for version 2003, .xlsx otherwise.
        /// </summary>
        public static string DetectFileExtension(RepositoryFile aRepositoryFile)
        {
            string result = ".xlsx";
            if (aRepositoryFile != null && aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_Excel)
            {
                if (aRepositoryFile.Configuration.SettingsDefinitionObject.GetSettingString("version") == "2003")
                    result = ".xls";
            }
            return result;
        }

        private static string GetSheetName(RepositoryFile aRepositoryFile)
        {
            if (aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_Excel)
                return aRepositoryFile.Configuration.SettingsDefinitionObject.GetSettingString("sheetName");
            return "";
        }

        private static DocumentTemplate_TextTable GetTemplate(RepositoryFile aRepositoryFile)
        {
            return aRepositoryFile.Configuration.TemplateDefinitionObject as DocumentTemplate_TextTable;
        }
    }
}
