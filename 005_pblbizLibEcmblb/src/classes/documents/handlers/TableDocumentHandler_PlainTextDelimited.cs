/*
 * Reads, validates and writes delimited plain-text table files described by a RepositoryFile
 * configuration, and guesses their settings. Reading goes through
 * DocumentReader_PlainTextDelimited, which LoadDocumentDataTable copies into a DataTable.
 * CheckDocument runs three validation passes over that table against the text-table template, and
 * ReportMessage records each finding to a report file while counting it in a summary.
 * CreateDocument writes a header line of template titles and PopulateDocument appends one line per
 * reader record; both take delimiters and encoding from the same settings and skip the same
 * attributes, so header and data columns line up. DetectSettingsDefinition infers encoding and
 * delimiters from the first two lines, and DetectFileExtension maps the configured delimiter to
 * ".csv" or ".txt".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using raldelio.data.objects;
using raldelio.data.repository;
using raldelio.data.strings;
using raldelio.data.templates;
using raldelio.system.tracking;
using pbl_bizLibEcm_blb.classes.documents.files;
using pbl_bizLibEcm_blb.informationKinds.settings;
using pbl_bizLibEcm_blb.informationKinds.templates;

namespace pbl_bizLibEcm_blb.classes.documents.handlers
{
    /// <summary>
    /// Stateless static class: every method reads what it needs from the RepositoryFile and its
    /// Configuration on each call, so calls share no state.
    /// </summary>
    public static class TableDocumentHandler_PlainTextDelimited
    {
        /// <summary>
        /// Returns a reader only when the configuration's format name matches the
        /// plain-text-delimited format. A null file, a null configuration or any other format
        /// yields null, so callers must check for null. aLineMaxNumber is passed to the reader
        /// unchanged, with -1 as its default.
        /// </summary>
        public static DbDataReader LoadDocument(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1)
        {
            DbDataReader result = null;

            if (aRepositoryFile != null)
            {
                if (aRepositoryFile.Configuration != null)
                {
                    // ToLower makes the format match case-insensitive, and it requires
                    // InformationFormatUniqueName to be non-null.
                    if (aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower() == "ecm_standard$texttable$file_plaintextdelimited")
                        result = new DocumentReader_PlainTextDelimited(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                }
            }
            return result;
        }

        /// <summary>
        /// Materializes the whole reader into a DataTable, or returns null when LoadDocument does.
        /// The table the reader returns from GetSchemaTable is filled directly as the result, so
        /// its columns must line up by index with the reader's fields. Each Read copies field col
        /// into column col. The reader is closed once the rows run out.
        /// </summary>
        public static DataTable LoadDocumentDataTable(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1)
        {
            DataTable result = null;
            DbDataReader reader = LoadDocument(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
            if (reader != null)
            {
                result = reader.GetSchemaTable();
                // One DataRow is added per record the reader yields, so aLineMaxNumber, as applied
                // by the reader, bounds the row count.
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
        /// Validates a file against its template and returns warning and error counts in a
        /// CheckReportSummary. It returns null when the report path, the file or its configuration
        /// is null. It returns a summary with zero counts when the format is not
        /// plain-text-delimited. Findings are written to the report file at aReportTaskLogPath, one
        /// TaskLog per pass or per column.
        /// </summary>
        public static TableDocumentHandler.CheckReportSummary CheckDocument(string aReportTaskLogPath, RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1)
        {
            TableDocumentHandler.CheckReportSummary result = null;

            if (aReportTaskLogPath != null)
            {

                if (aRepositoryFile != null)
                {
                    if (aRepositoryFile.Configuration != null)
                    {
                        // The summary is created before the format test, so a non-matching format
                        // gives an empty summary rather than null.
                        result = new TableDocumentHandler.CheckReportSummary();
                        if (aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower() == "ecm_standard$texttable$file_plaintextdelimited")
                        {
                            int rowNumber = 0;
                            int columnNumber = 0;
                            TaskLog log = null;
                            DataTable fileData = LoadDocumentDataTable(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                            // The direct cast requires TemplateDefinitionObject to be a
                            // DocumentTemplate_TextTable, and it throws for any other type.
                            DocumentTemplate_TextTable template = (DocumentTemplate_TextTable)aRepositoryFile.Configuration.TemplateDefinitionObject;
                            // These names match the three BasicObjectAttribute names that
                            // ReportMessage fills on each result.
                            List<string> reportAttributes = new List<string>()
                        {
                            "Row", "Column", "Comment"
                        };


                            //First check that all required field exists
                            if (File.Exists(aReportTaskLogPath))
                                File.Delete(aReportTaskLogPath);
                            // Any earlier report file is deleted first, so the report starts
                            // fresh. Each later pass builds a new TaskLog on the same path and
                            // saves it with SaveReport(true).
                            log = new TaskLog(TaskLog.LogMode.Object);
                            log.SetReportAttributes(reportAttributes);
                            log.SetLogFile(Path.GetDirectoryName(aReportTaskLogPath), Path.GetFileName(aReportTaskLogPath), "");

                            rowNumber = columnNumber = 0;
                            // Pass one checks each template attribute that has a constraint
                            // statement for a file column of the same name. When none is found and
                            // its RequiredConstraintCriticity is not NoAction, it reports code
                            // "101". columnNumber counts every attribute, including those without
                            // constraints, so the reported Column is the attribute's 1-based
                            // position in the template. For example, a missing third attribute is
                            // reported as "3".
                            foreach (ObjectAttribute attribute in template.Detail.Attributes)
                            {
                                columnNumber++;
                                if (attribute.ValueContraintStatement != null)
                                {
                                    bool exists = false;
                                    foreach (DataColumn column in fileData.Columns)
                                    {
                                        if ((column.ColumnName != null) && (attribute.Name != null))
                                        {
                                            // Names must match exactly when the template is
                                            // case-sensitive. Otherwise both sides are compared in
                                            // upper case, so "Amount" matches "AMOUNT".
                                            if ((template.IsCaseSensitive && column.ColumnName == attribute.Name) || (!template.IsCaseSensitive && column.ColumnName.ToUpper() == attribute.Name.ToUpper()))
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (!exists && (attribute.ValueContraintStatement.RequiredConstraintCriticity != ObjectAttributeValueConstraintStatement.InformationCriticity.NoAction))
                                        ReportMessage(log, result, attribute.ValueContraintStatement.RequiredConstraintCriticity, "101", "", columnNumber.ToString(), "");
                                }
                            }
                            log.SaveReport(true);

                            //Second check that all field in file file have corresponding definitions
                            log = new TaskLog(TaskLog.LogMode.Object);
                            log.SetReportAttributes(reportAttributes);
                            log.SetLogFile(Path.GetDirectoryName(aReportTaskLogPath), Path.GetFileName(aReportTaskLogPath), "");

                            rowNumber = columnNumber = 0;
                            // Pass two requires each file column to match some template attribute
                            // that has a constraint statement. Attributes without one are skipped,
                            // so a column named only after such an attribute is still reported.
                            // Code "102" carries the column name rather than its number, and it
                            // uses the template-wide NotFoundFieldConstraintCriticity.
                            foreach (DataColumn column in fileData.Columns)
                            {
                                columnNumber++;
                                bool exists = false;
                                foreach (ObjectAttribute attribute in template.Detail.Attributes)
                                {
                                    if (attribute.ValueContraintStatement != null)
                                    {
                                        if ((column.ColumnName != null) && (attribute.Name != null))
                                        {
                                            if ((template.IsCaseSensitive && column.ColumnName == attribute.Name) || (!template.IsCaseSensitive && column.ColumnName.ToUpper() == attribute.Name.ToUpper()))
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (!exists && (template.NotFoundFieldConstraintCriticity != ObjectAttributeValueConstraintStatement.InformationCriticity.NoAction))
                                    ReportMessage(log, result, template.NotFoundFieldConstraintCriticity, "102", "", column.ColumnName, "");
                            }
                            log.SaveReport(true);

                            //Third check values 
                            rowNumber = columnNumber = 0;
                            // Pass three checks values column by column, with a fresh TaskLog per
                            // column that is saved after all rows of that column. rowNumber
                            // restarts at zero for each column.
                            foreach (DataColumn column in fileData.Columns)
                            {
                                columnNumber++;
                                rowNumber = 0;
                                log = new TaskLog(TaskLog.LogMode.Object);
                                log.SetReportAttributes(reportAttributes);
                                log.SetLogFile(Path.GetDirectoryName(aReportTaskLogPath), Path.GetFileName(aReportTaskLogPath), "");

                                // The attribute is looked up by the column's name. A column with
                                // no attribute, or with an attribute without constraints, produces
                                // no messages.
                                ObjectAttribute templateAttribute = template.GetDataFieldWithName(column.ColumnName);

                                foreach (DataRow row in fileData.Rows)
                                {
                                    rowNumber++;
                                    // rowNumber and columnNumber are 1-based counters, so
                                    // subtracting one indexes the cell of the row the loop is on.
                                    // A DBNull cell becomes "" through ToString.
                                    string value = fileData.Rows[rowNumber - 1][columnNumber - 1].ToString();
                                    if (templateAttribute != null && templateAttribute.ValueContraintStatement != null)
                                    {
                                        // Values are checked with a fixed en-US culture, so
                                        // numbers and dates are read in that culture's format
                                        // whatever the file's origin.
                                        TaskLog attributeLog = templateAttribute.ValueContraintStatement.CheckValue(value, templateAttribute.ValueType, new CultureInfo("en-US"), null);
                                        foreach (TaskResult resultTmp in attributeLog.TaskResults)
                                        {
                                            // Every result from CheckValue is reported. The Error
                                            // kind maps to Error, and any other kind to Warning.
                                            // The result code passes through with 1-based
                                            // positions: the 2nd data row of the 4th column gives
                                            // Row "2" and Column "4".
                                            ReportMessage(log, result, (resultTmp.Kind == TaskResult.TaskResultKind.Error ? ObjectAttributeValueConstraintStatement.InformationCriticity.Error : ObjectAttributeValueConstraintStatement.InformationCriticity.Warning), resultTmp.ResultCode, rowNumber.ToString(), columnNumber.ToString(), "");
                                        }
                                    }
                                }
                                log.SaveReport(true);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds one warning or error to aTaskLog and increments the matching counter in
        /// aCheckReportSummary. Any other criticity, such as NoAction, adds nothing. Nothing
        /// happens when aTaskLog is null. aCheckReportSummary must be non-null whenever Warning or
        /// Error is passed.
        /// </summary>
        private static void ReportMessage(TaskLog aTaskLog, TableDocumentHandler.CheckReportSummary aCheckReportSummary, ObjectAttributeValueConstraintStatement.InformationCriticity aCriticity, string aResultCode, string aRow, string aColumn, string aComment)
        {
            if (aTaskLog != null)
            {
                TaskResult returned = null;
                switch (aCriticity)
                {
                    case ObjectAttributeValueConstraintStatement.InformationCriticity.Warning:
                        returned = aTaskLog.AddTaskWarning("", TaskResult.TaskResultCriticality.Minor, "", "");
                        aCheckReportSummary.WarningNumber += 1;
                        break;
                    case ObjectAttributeValueConstraintStatement.InformationCriticity.Error:
                        returned = aTaskLog.AddTaskError("", TaskResult.TaskResultCriticality.Minor, "", "");
                        aCheckReportSummary.ErrorNumber += 1;
                        break;
                }
                // returned stays null for criticities other than Warning and Error. The code and
                // detail below are therefore only set on a result that was just added.
                if (returned == null)
                {
                    return;
                }
                returned.ResultCode = aResultCode;
                // Row, Column and Comment are stored as single-value attributes under the same
                // names that CheckDocument sets as report attributes, so the report can show them
                // as columns.
                returned.Detail = new BasicObjectDetail()
                {
                    Attributes = new List<BasicObjectAttribute>()
                    {
                        new BasicObjectAttribute() { Name = "Row", Values = new List<string>() { aRow } }
                        , new BasicObjectAttribute() { Name = "Column", Values = new List<string>() { aColumn } }
                        , new BasicObjectAttribute() { Name = "Comment", Values = new List<string>() { aComment } }
                    }
                };
            }
        }

        /// <summary>
        /// Writes the header line. Each template attribute whose Script is not %skip() becomes one
        /// field: its title wrapped in the text delimiter, joined to the others by the field
        /// delimiter. It returns an empty TaskLog when the file, configuration or template is
        /// missing. I/O failures are recorded as task exceptions instead of being thrown.
        /// </summary>
        public static TaskLog CreateDocument(RepositoryFile aRepositoryFile, ObjectDetail aDocumentObjectDetail)
        {
            TaskLog result = new TaskLog();
            if (aRepositoryFile != null)
            {
                if (aRepositoryFile.Configuration != null)
                {
                    // The defaults (tab, double quote, UTF8) apply only when the settings object
                    // is missing or of another type. When it is present, all three are taken from
                    // it.
                    string fieldDelimiter = "\t";
                    string textDelimiter = "\"";
                    string encoding = "UTF8";
                    if (aRepositoryFile.Configuration.SettingsDefinitionObject != null && aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_PlainTextDelimited)
                    {
                        fieldDelimiter = ((SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("fieldDelimiter");
                        textDelimiter = ((SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("textDelimiter");
                        encoding = ((SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("encoding");
                    }
                    // The setting may name the tab as the word "tab" in any case, which is mapped
                    // here to the tab character. DetectSettingsDefinition stores it in that form.
                    // Other values are used literally.
                    fieldDelimiter = (fieldDelimiter != null && fieldDelimiter.ToLower() == "tab" ? "\t" : fieldDelimiter);

                    Encoding enc = EncodingHandler.GetEncoding(encoding);

                    // Labels are looked up by the document detail's templateVariantId. "*" is used
                    // when the detail is null or has no such value.
                    string locale = "*";
                    if (aDocumentObjectDetail != null)
                        locale = aDocumentObjectDetail.GetAttributeStringValue("templateVariantId") ?? locale;

                    DocumentTemplate_TextTable template = null;
                    if (aRepositoryFile.Configuration.TemplateDefinitionObject != null && aRepositoryFile.Configuration.TemplateDefinitionObject is DocumentTemplate_TextTable)
                        template = (DocumentTemplate_TextTable)aRepositoryFile.Configuration.TemplateDefinitionObject;
                    if (template == null)
                        return result;

                    StreamWriter writer = null;
                    try
                    {
                        // The second argument makes StreamWriter append to an existing file rather
                        // than replace it, so calling this twice writes two header lines.
                        writer = new StreamWriter(aRepositoryFile.Path, true, enc);
                        string row = "";
                        int fieldsAdded = 0;
                        foreach (var attribute in template.Detail.Attributes)
                        {
                            // Script is lowercased and trimmed before the test, so " %SKIP() "
                            // also skips. PopulateDocument applies the same rule, which keeps
                            // header and data columns aligned.
                            if (!(attribute.Script != null && attribute.Script.ToLower().Trim() == "%skip()"))
                            {
                                if (fieldsAdded > 0) row += fieldDelimiter;
                                row += textDelimiter;
                                string cleanedLabel = attribute.Title.GetLabel(locale);
                                // Text delimiters inside the label are doubled. With a double
                                // quote, the label He said "hi" is written as "He said ""hi""".
                                // With an empty text delimiter, labels are written bare and
                                // nothing is escaped.
                                if (!string.IsNullOrEmpty(textDelimiter)) cleanedLabel = cleanedLabel.Replace(textDelimiter, textDelimiter + textDelimiter);
                                row += cleanedLabel;
                                row += textDelimiter;
                                fieldsAdded++;
                            }
                        }
                        writer.WriteLine(row);
                    }
                    catch (Exception exception)
                    {
                        result.AddTaskException(exception, TaskResult.TaskResultCriticality.Minor, "");
                    }
                    finally
                    {
                        if (writer != null)
                            writer.Close();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the header and then the records into the same file. Records are appended only
        /// when writing the header logged no errors or exceptions, and both logs are merged into
        /// the result.
        /// </summary>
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
        /// Appends one line per record from aDbDataReader, reading each non-skipped template
        /// attribute by its UniqueName. The reader must therefore expose a field with that name for
        /// every such attribute. It returns an empty log when the reader, file, configuration or
        /// template is missing. The reader is read to its end but is not closed here.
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
                        string fieldDelimiter = "\t";
                        string textDelimiter = "\"";
                        string encoding = "UTF8";
                        if (aRepositoryFile.Configuration.SettingsDefinitionObject != null && aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_PlainTextDelimited)
                        {
                            fieldDelimiter = ((SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("fieldDelimiter");
                            textDelimiter = ((SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("textDelimiter");
                            encoding = ((SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("encoding");
                        }
                        // Same mapping of the word "tab" as in CreateDocument, so header and
                        // records use the same separator.
                        fieldDelimiter = (fieldDelimiter != null && fieldDelimiter.ToLower() == "tab" ? "\t" : fieldDelimiter);

                        Encoding enc = EncodingHandler.GetEncoding(encoding);

                        DocumentTemplate_TextTable template = null;
                        if (aRepositoryFile.Configuration.TemplateDefinitionObject != null && aRepositoryFile.Configuration.TemplateDefinitionObject is DocumentTemplate_TextTable)
                            template = (DocumentTemplate_TextTable)aRepositoryFile.Configuration.TemplateDefinitionObject;
                        if (template == null)
                            return result;

                        StreamWriter writer = null;
                        try
                        {
                            // Append mode adds records after the header that CreateDocument wrote.
                            // On an empty path it starts a file without a header.
                            writer = new StreamWriter(aRepositoryFile.Path, true, enc);
                            while (aDbDataReader.Read())
                            {
                                string row = "";
                                int fieldsAdded = 0;
                                foreach (var attribute in template.Detail.Attributes)
                                {
                                    if (!(attribute.Script != null && attribute.Script.ToLower().Trim() == "%skip()"))
                                    {
                                        if (fieldsAdded > 0) row += fieldDelimiter;
                                        row += textDelimiter;
                                        string uniqueName = attribute.UniqueName;
                                        string value = "";
                                        // A DBNull field is written as an empty field, so with
                                        // quotes it appears as "" and cannot be told apart from an
                                        // empty string.
                                        if (aDbDataReader[uniqueName] == System.DBNull.Value)
                                            value = "";
                                        else
                                            value = aDbDataReader[uniqueName].ToString();
                                        // Embedded text delimiters are doubled, as in the header.
                                        // A value containing the field delimiter stays inside the
                                        // text delimiters, unless the text delimiter is empty.
                                        if (!string.IsNullOrEmpty(textDelimiter)) value = value.Replace(textDelimiter, textDelimiter + textDelimiter);
                                        row += value;
                                        row += textDelimiter;
                                        fieldsAdded++;
                                    }
                                }
                                writer.WriteLine(row);
                            }
                        }
                        catch (Exception exception)
                        {
                            result.AddTaskException(exception, TaskResult.TaskResultCriticality.Minor, "");
                        }
                        finally
                        {
                            if (writer != null)
                                writer.Close();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lists column names as the reader finds them in the file itself. The reader is given a
        /// clone of the RepositoryFile whose TemplateDefinitionObject is cleared, so the template
        /// cannot supply the names. The clone's Configuration must be non-null. The list is empty
        /// when the file is null or the reader returns no schema table.
        /// </summary>
        public static List<string> GetFieldNames(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog)
        {
            var result = new List<string>();
            if (aRepositoryFile != null)
            {
                {
                    RepositoryFile fileClone = (RepositoryFile)aRepositoryFile.Clone();
                    {
                        fileClone.Configuration.TemplateDefinitionObject = null;
                        DocumentReader_PlainTextDelimited file = new DocumentReader_PlainTextDelimited(fileClone, ref aTaskLog);
                        DataTable fileTable = file.GetSchemaTable();
                        if (fileTable != null)
                        {
                            foreach (DataColumn column in fileTable.Columns)
                            {
                                result.Add(column.ColumnName);
                            }
                        }
                        file.Close();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Guesses the settings of an existing file: encoding, text delimiter and field delimiter.
        /// HasHeader is always set to true. For a null file, the result is a default-constructed
        /// settings object.
        /// </summary>
        public static SettingsDefinition_File_PlainTextDelimited DetectSettingsDefinition(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog)
        {
            SettingsDefinition_File_PlainTextDelimited result = new SettingsDefinition_File_PlainTextDelimited();

            if (aRepositoryFile != null)
            {
                string line0 = "";
                string line1 = "";
                Encoding enc = null;
                try
                {
                    // Detector failures are swallowed. An encoding outside the five listed leaves
                    // result.Encoding unset but is still used for reading. Only a null result
                    // falls back to Encoding.Default, labelled "ANSI".
                    enc = TextFileEncodingDetector.DetectTextFileEncoding(aRepositoryFile.Path);
                    if (enc == System.Text.Encoding.UTF7)
                        result.Encoding = "UTF7";
                    else if (enc == System.Text.Encoding.UTF8)
                        result.Encoding = "UTF8";
                    else if (enc == System.Text.Encoding.Unicode)
                        result.Encoding = "Unicode";
                    else if (enc == System.Text.Encoding.BigEndianUnicode)
                        result.Encoding = "BigEndianUnicode";
                    else if (enc == System.Text.Encoding.UTF32)
                        result.Encoding = "UTF32";
                }
                catch
                {
                }
                finally
                {
                }
                if (enc == null)
                {
                    enc = System.Text.Encoding.Default;
                    result.Encoding = "ANSI";
                }

                StreamReader reader = null;
                try
                {
                    // Only the first two lines are read. A read failure is swallowed and leaves
                    // both lines empty. A file with fewer lines leaves the missing ones null,
                    // because ReadLine returns null at the end of the stream.
                    using (reader = new StreamReader(aRepositoryFile.Path, enc))
                    {
                        line0 = reader.ReadLine();
                        line1 = reader.ReadLine();
                    }
                }
                catch
                {
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }

                result.TextDelimiter = "none";
                // Only the double quote is tried. It is accepted when both lines hold an even
                // number of quotes and at least one holds some. For example, counts 4 and 6 accept
                // it, while 3 and 4, or 0 and 0, do not.
                List<char> testDelimiter = new List<char>() { (char)34 };
                foreach (char delimiter in testDelimiter)
                {
                    int count0 = StringHelper.CountOccurencesOfChar(line0, delimiter);
                    int count1 = StringHelper.CountOccurencesOfChar(line1, delimiter);
                    if (((count0 % 2 == 0) & (count1 % 2 == 0)) & ((count0 != 0) | (count1 != 0)))
                    {
                        result.TextDelimiter = delimiter.ToString();
                        break;
                    }
                }

                result.FieldDelimiter = "none";
                if ((result.TextDelimiter != "none") && (line1 != null))
                {
                    // The field delimiter is taken to be the character right after the second
                    // text-delimiter occurrence found in line1, which is the character following
                    // the end of the first quoted field. It is used only when that occurrence
                    // exists and is not the last character.
                    int firstString = StringHelper.GetIndexOfNextString(line1, result.TextDelimiter);
                    int nextString = StringHelper.GetIndexOfNextString(line1, result.TextDelimiter, firstString + 1);
                    if ((nextString > -1) & (nextString < (line1.Length - 1)))
                        result.FieldDelimiter = line1[nextString + 1].ToString();
                }
                // Runs when no text delimiter was found, when the file has no second line, when
                // line1 had no character after its second quote, or when that character is the
                // quote itself. Candidates are then tried by how evenly they occur in the first two
                // lines.
                if ((result.FieldDelimiter == "none") | (result.FieldDelimiter == result.TextDelimiter))
                {
                    // The candidates are tab, comma, semicolon and character 30. A ".csv"
                    // extension moves semicolon first, followed by character 30, tab and comma.
                    // The first candidate with the same non-zero count in both lines wins. With
                    // line0 "a,b;c" and line1 "d,e;f", comma wins for a .txt file and semicolon
                    // for a .csv file.
                    List<char> fieldDelimiterCandidates = new List<char>() { (char)9, (char)44, (char)59, (char)30 };
                    if (System.IO.Path.GetExtension(aRepositoryFile.Path).ToLower() == ".csv")
                    {
                        fieldDelimiterCandidates = new List<char>() { (char)59, (char)30, (char)9, (char)44 };
                    }
                    foreach (char delimiter in fieldDelimiterCandidates)
                    {
                        int count0 = StringHelper.CountOccurencesOfChar(line0, delimiter);
                        int count1 = StringHelper.CountOccurencesOfChar(line1, delimiter);
                        if ((count0 != 0) & (count0 == count1))
                        {
                            result.FieldDelimiter = delimiter.ToString();
                            // The tab is stored as the word "tab", which the writers map back to
                            // the tab character.
                            if (delimiter == 9)
                                result.FieldDelimiter = "tab";
                            break;
                        }
                    }
                    // When no candidate has equal counts in both lines, for instance with a
                    // single-line file, the first candidate found at least once in line0 is used,
                    // in the same order.
                    if (result.FieldDelimiter == "none")
                    {
                        int occurenceNumberMinimum = 0;
                        foreach (char delimiter in fieldDelimiterCandidates)
                        {
                            if (StringHelper.CountOccurencesOfChar(line0, delimiter) > occurenceNumberMinimum)
                            {
                                result.FieldDelimiter = delimiter.ToString();
                                if (delimiter == 9)
                                    result.FieldDelimiter = "tab";
                                break;
                            }
                        }
                    }
                }

                // "none" only marks what detection did not find: the settings hold it as empty.
                if (result.TextDelimiter == "none") result.TextDelimiter = "";
                if (result.FieldDelimiter == "none") result.FieldDelimiter = "";

                // No header detection is made: every detected file is marked as having a header
                // row.
                result.HasHeader = true;
            }

            return result;
        }

        /// <summary>
        /// Returns ".csv" only for the plain-text-delimited format with a comma or semicolon field
        /// delimiter. Every other case, including a tab, a null file or the tab default used when
        /// settings are missing, gives ".txt". A non-null file must have a non-null Configuration.
        /// </summary>
        public static string DetectFileExtension(RepositoryFile aRepositoryFile)
        {
            string result = ".txt";
            if (aRepositoryFile != null)
            {
                bool isTableFile = (aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower() == "ecm_standard$texttable$file_plaintextdelimited");
                string fieldDelimiter = "tab";
                if (aRepositoryFile.Configuration.SettingsDefinitionObject != null && aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_PlainTextDelimited)
                    fieldDelimiter = ((SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("fieldDelimiter");
                // The tab mapping does not affect the result, since only comma and semicolon are
                // tested below.
                fieldDelimiter = (fieldDelimiter != null && fieldDelimiter.ToLower() == "tab" ? "\t" : fieldDelimiter);

                string delimiter = fieldDelimiter;
                if (isTableFile && delimiter != null)
                {
                    switch (delimiter)
                    {
                        case ",":
                        case ";":
                            {
                                result = ".csv";
                                break;
                            }
                    }
                }
            }
            return result;
        }
    }
}
