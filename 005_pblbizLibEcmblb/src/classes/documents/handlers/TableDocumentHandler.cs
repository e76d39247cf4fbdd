/*
 * Dispatches table-document work (loading, checking, creating, populating, listing field names,
 * choosing an extension) to either the plain-text delimited handler or the Excel handler. The
 * handler is chosen by lowercasing the repository file's Configuration.InformationFormatUniqueName
 * and matching it against two fixed names. DetectSettingsDefinition_TextTable is the one method
 * here that writes that name, choosing it from the file extension, so a file without a
 * configuration goes through it before the other methods can route it. A null file or
 * configuration, or an unmatched name, makes the dispatchers return null, an empty list or an
 * empty TaskLog. The format name itself must be non-null, since ToLower is called on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using raldelio.system.tracking;
using raldelio.data.repository;
using raldelio.data.objects;
using pbl_bizLibEcm_blb.informationKinds.settings;
using raldelio.data.configuration;

namespace pbl_bizLibEcm_blb.classes.documents.handlers {
    /// <summary>
    /// A family of methods to simplify the handling of text table files.
    /// </summary>
    public static class TableDocumentHandler {
        /// <summary>
        /// Returns the reader produced by the matching format handler, or null when the file, its
        /// configuration or its format is not recognised. aTaskLog is passed by ref so the handler
        /// may replace the caller's log, and aLineMaxNumber (default -1) is handed on unchanged for
        /// the handler to interpret.
        /// </summary>
        public static DbDataReader LoadDocument(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1) {
            DbDataReader dbDataReader = null;

            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration != null)
                {
                    // Matching is on the lowercased name, so the mixed-case value written by
                    // DetectSettingsDefinition_TextTable, e.g.
                    // "ecm_standard$TextTable$File_Excel", becomes
                    // "ecm_standard$texttable$file_excel" and hits the Excel case.
                    string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                    switch (DocumentFormatUniqueNameLowerCase) {
                        case "ecm_standard$texttable$file_plaintextdelimited":
                            dbDataReader = TableDocumentHandler_PlainTextDelimited.LoadDocument(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                            break;

                        case "ecm_standard$texttable$file_excel":
                            dbDataReader = TableDocumentHandler_Excel.LoadDocument(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                            break;
                    }
                }
            }

            return dbDataReader;
        }

        /// <summary>
        /// Same routing as LoadDocument, but the handlers return a materialised DataTable; null
        /// when no handler applies.
        /// </summary>
        public static DataTable LoadDocumentDataTable(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1) {
            DataTable dataTable = null;

            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration != null) {
                    string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                    switch (DocumentFormatUniqueNameLowerCase) {
                        case "ecm_standard$texttable$file_plaintextdelimited":
                            dataTable = TableDocumentHandler_PlainTextDelimited.LoadDocumentDataTable(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                            break;

                        case "ecm_standard$texttable$file_excel":
                            dataTable = TableDocumentHandler_Excel.LoadDocumentDataTable(aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                            break;
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Only the plain-text delimited format produces a summary; an Excel file, like an
        /// unmatched format, leaves the result null, so callers must check for null.
        /// aReportTaskLogPath is passed straight to that handler.
        /// </summary>
        public static TableDocumentHandler.CheckReportSummary CheckDocument(string aReportTaskLogPath, RepositoryFile aRepositoryFile, ref TaskLog aTaskLog, int aLineMaxNumber = -1) {
            TableDocumentHandler.CheckReportSummary checkReportSummary = null;

            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration != null) {
                    string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                    switch (DocumentFormatUniqueNameLowerCase) {
                        case "ecm_standard$texttable$file_plaintextdelimited":
                            checkReportSummary = TableDocumentHandler_PlainTextDelimited.CheckDocument(aReportTaskLogPath, aRepositoryFile, ref aTaskLog, aLineMaxNumber);
                            break;

                        case "ecm_standard$texttable$file_excel":
                            break;
                    }
                }
            }

            return checkReportSummary;
        }

        /// <summary>
        /// Always returns a new TaskLog, never null; the chosen handler's results are merged into
        /// it with AddTaskResults, so an unmatched format yields an empty log rather than an error
        /// entry.
        /// </summary>
        public static TaskLog CreateDocument(RepositoryFile aRepositoryFile, ObjectDetail aDocumentObjectDetail) {
            TaskLog taskLog = new TaskLog();

            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration != null) {
                    string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                    switch (DocumentFormatUniqueNameLowerCase) {
                        case "ecm_standard$texttable$file_plaintextdelimited":
                            taskLog.AddTaskResults(TableDocumentHandler_PlainTextDelimited.CreateDocument(aRepositoryFile, aDocumentObjectDetail));
                            break;

                        case "ecm_standard$texttable$file_excel":
                            taskLog.AddTaskResults(TableDocumentHandler_Excel.CreateDocument(aRepositoryFile, aDocumentObjectDetail));
                            break;
                    }
                }
            }

            return taskLog;
        }

        /// <summary>
        /// Overload that also hands the handler a DbDataReader as the data source; this method
        /// passes the reader on without reading from it.
        /// </summary>
        public static TaskLog CreateDocument(RepositoryFile aRepositoryFile, ObjectDetail aDocumentObjectDetail, DbDataReader aDbDataReader) {
            TaskLog taskLog = new TaskLog();

            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration != null) {
                    string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                    switch (DocumentFormatUniqueNameLowerCase) {
                        case "ecm_standard$texttable$file_plaintextdelimited":
                            taskLog.AddTaskResults(TableDocumentHandler_PlainTextDelimited.CreateDocument(aRepositoryFile, aDocumentObjectDetail, aDbDataReader));
                            break;

                        case "ecm_standard$texttable$file_excel":
                            taskLog.AddTaskResults(TableDocumentHandler_Excel.CreateDocument(aRepositoryFile, aDocumentObjectDetail, aDbDataReader));
                            break;
                    }
                }
            }

            return taskLog;
        }

        /// <summary>
        /// Routes like the CreateDocument overloads and likewise returns a fresh, possibly empty,
        /// TaskLog holding the handler's results.
        /// </summary>
        public static TaskLog PopulateDocument(RepositoryFile aRepositoryFile, ObjectDetail aDocumentObjectDetail, DbDataReader aDbDataReader) {
            TaskLog taskLog = new TaskLog();

            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration != null) {
                    string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                    switch (DocumentFormatUniqueNameLowerCase) {
                        case "ecm_standard$texttable$file_plaintextdelimited":
                            taskLog.AddTaskResults(TableDocumentHandler_PlainTextDelimited.PopulateDocument(aRepositoryFile, aDocumentObjectDetail, aDbDataReader));
                            break;

                        case "ecm_standard$texttable$file_excel":
                            taskLog.AddTaskResults(TableDocumentHandler_Excel.PopulateDocument(aRepositoryFile, aDocumentObjectDetail, aDbDataReader));
                            break;
                    }
                }
            }

            return taskLog;
        }

        /// <summary>
        /// Rewrites the file's configuration in place: creates one if missing, sets the information
        /// kind, picks the format name and settings type from the extension, then lets the matching
        /// handler detect the actual settings. Any earlier format name or settings object is
        /// overwritten.
        /// </summary>
        public static void DetectSettingsDefinition_TextTable(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog) {
            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration == null) aRepositoryFile.Configuration = new InformationConfigurationStatement();
                aRepositoryFile.Configuration.SettingsDefinitionObject = null;
                aRepositoryFile.Configuration.InformationKindUniqueName = "ecm_standard$TextTable";
                string fileExt = "";
                // Extension comparison is case-insensitive: "Data.XLSX" gives ".xlsx" and selects
                // Excel. A null path, or one with no extension, leaves fileExt empty and falls to
                // the plain-text default.
                if (aRepositoryFile.Path != null) fileExt = Path.GetExtension(aRepositoryFile.Path).ToLower();
                switch (fileExt) {
                    case ".xlsx":
                    case ".xls":
                        aRepositoryFile.Configuration.InformationFormatUniqueName = "ecm_standard$TextTable$File_Excel";
                        aRepositoryFile.Configuration.SettingsDefinitionObject = new SettingsDefinition_File_Excel();
                        break;
                    // Every other extension, such as ".csv" or ".txt", is treated as delimited
                    // plain text.
                    default:
                        aRepositoryFile.Configuration.InformationFormatUniqueName = "ecm_standard$texttable$File_PlainTextDelimited";
                        aRepositoryFile.Configuration.SettingsDefinitionObject = new SettingsDefinition_File_PlainTextDelimited();
                        break;
                }

                // The object set in the switch only marks which handler to call; that handler's
                // DetectSettingsDefinition result replaces it, with aTaskLog passed by ref so the
                // handler can record its findings.
                if (aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_Excel) {
                    SettingsDefinition_File_Excel settingsDefinition_File_Excel = TableDocumentHandler_Excel.DetectSettingsDefinition(aRepositoryFile, ref aTaskLog);
                    aRepositoryFile.Configuration.SettingsDefinitionObject = settingsDefinition_File_Excel;
                } else if (aRepositoryFile.Configuration.SettingsDefinitionObject is SettingsDefinition_File_PlainTextDelimited) {
                    SettingsDefinition_File_PlainTextDelimited settingsDefinition_File_PlainTextDelimited = TableDocumentHandler_PlainTextDelimited.DetectSettingsDefinition(aRepositoryFile, ref aTaskLog);
                    aRepositoryFile.Configuration.SettingsDefinitionObject = settingsDefinition_File_PlainTextDelimited;
                }
            }
        }

        /// <summary>
        /// Returns an empty list, not null, when no handler applies; otherwise the handler's list
        /// is returned as is.
        /// </summary>
        public static List<string> GetFieldNames(RepositoryFile aRepositoryFile, ref TaskLog aTaskLog) {
            List<string> returnValues = new List<string>();

            if (aRepositoryFile != null) {
                if (aRepositoryFile.Configuration != null) {
                    string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                    switch (DocumentFormatUniqueNameLowerCase) {
                        case "ecm_standard$texttable$file_plaintextdelimited":
                            returnValues = TableDocumentHandler_PlainTextDelimited.GetFieldNames(aRepositoryFile, ref aTaskLog);
                            break;
                        case "ecm_standard$texttable$file_excel":
                            returnValues = TableDocumentHandler_Excel.GetFieldNames(aRepositoryFile, ref aTaskLog);
                            break;
                    }
                }
            }

            return returnValues;
        }

        /// <summary>
        /// Asks the matching handler for a file extension; null when the file, configuration or
        /// format gives no match. Uses the same lowercased names as the switches above.
        /// </summary>
        public static string DetectFileExtension(RepositoryFile aRepositoryFile) {
            string returnValue = null;

            if ((aRepositoryFile != null) && (aRepositoryFile.Configuration != null)) {
                string DocumentFormatUniqueNameLowerCase = aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower();
                if (DocumentFormatUniqueNameLowerCase == "ecm_standard$texttable$file_plaintextdelimited")
                {
                    returnValue = TableDocumentHandler_PlainTextDelimited.DetectFileExtension(aRepositoryFile);
                }
                else if (DocumentFormatUniqueNameLowerCase == "ecm_standard$texttable$file_excel")
                {
                    returnValue = TableDocumentHandler_Excel.DetectFileExtension(aRepositoryFile);
                }
            }

            return returnValue;
        }

        #region helper classes
        /// <summary>
        /// Result type of CheckDocument: a label plus counts of errors and warnings found in the
        /// checked file.
        /// </summary>
        public class CheckReportSummary {
            public CheckReportSummary() {
            }

            public String Label { get; set; }

            /// <summary>
            /// DefaultValue is metadata for designers and serializers and assigns nothing; the
            /// counts start at 0 only because that is the default for long.
            /// </summary>
            [DefaultValue(0)]
            public long ErrorNumber { get; set; }

            [DefaultValue(0)]
            public long WarningNumber { get; set; }
        }
        #endregion
    }
}
