/*
 * Converts each file matched by a source repository location into a table file at a destination,
 * as a business task. For every source path, a RepositoryFile carrying the source settings is read
 * through TableDocumentHandler.LoadDocument into a data reader. A destination name is built from a
 * placeholder template, and TableDocumentHandler.CreateDocument writes the reader there. Each file
 * keeps its own log, tagged with its input and output paths and merged into the task log, while
 * progress advances in two steps per file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

using raldelio.data.information;
using raldelio.data.objects;
using raldelio.data.repository;

using raldelio.system.tasks;
using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes.runtime;
using pbl_bizLibEcm_blb.informationKinds.templates;
using pbl_bizLibEcm_blb.classes.documents.handlers;

namespace pbl_bizLibEcm_blb.tasks
{
    public class Ecm_TransformTableFileToTableFile : RuntimeBusinessTask
    {
        private RepositoryFile mSourceFile;
        private RepositoryFile mDestinationFile;
        private OperationRule_DataMapping_TextTable mMappingStatement;
        private int mMaximumLineNumber = -1;

        public Ecm_TransformTableFileToTableFile()
        {

        }

        public RepositoryFile SourceFile { get { return mSourceFile; } set { mSourceFile = value; } }
        public RepositoryFile DestinationFile { get { return mDestinationFile; } set { mDestinationFile = value; } }


        public OperationRule_DataMapping_TextTable MappingStatement { get { return mMappingStatement; } set { mMappingStatement = value; } }
        public int MaximumLineNumber { get { return mMaximumLineNumber; } set { mMaximumLineNumber = value; } }


        /// <summary>
        /// Returns an empty log, so this check reports nothing.
        /// </summary>
        public override TaskLog CustomCheck()
        {
            TaskLog auxTaskLog = new TaskLog();

            return auxTaskLog;
        }

        protected override void Process(ref TaskLog aTaskLog)
        {
            base.Process(ref aTaskLog);

            // Without an execution database connection manager, the run ends with no log entry.
            if (myExecutionDbConnectionManager == null)
            {
                return;
            }

            try
            {
                string auxFileName = "";
                string auxFilePath = "";


                // A null source file throws here, and the outer handler records it as a critical
                // break.
                List<string> auxFilePaths = mSourceFile.GetFilePaths();

                int auxFileProgressIndexGap = 0;

                if (auxFilePaths.Count > 0)
                {
                    // Sixty progress points are shared among the files by integer division, and
                    // each file adds half its share twice: with 4 files the share is 15 and each
                    // half is 7, so progress rises by 56 in all. Beyond 60 files the share is 0.
                    auxFileProgressIndexGap = 60 / auxFilePaths.Count;
                }

                int auxIndex = 0;

                foreach (string auxInputFilePath in auxFilePaths)
                {
                    TaskLog auxTaskLog = new TaskLog();

                    try
                    {
                        // Each matched path gets its own RepositoryFile with the source
                        // configuration and property statement, so the loader reads it with the
                        // original location's settings.
                        RepositoryFile auxSourceFile = new RepositoryFile(auxInputFilePath);

                        auxSourceFile.Configuration = mSourceFile.Configuration;
                        auxSourceFile.PropertyStatement = mSourceFile.PropertyStatement;

                        auxIndex++;

                        DbDataReader auxDataReader = TableDocumentHandler.LoadDocument(auxSourceFile, ref auxTaskLog, mMaximumLineNumber);

                        CurrentIndex += (auxFileProgressIndexGap / 2);

                        // For a File destination, the template is the file name of its path and
                        // the result goes into the same folder. For a Folder destination, the
                        // template is the Filter, appended to the folder path. Each replacement
                        // lowercases the whole string, so 'Out_%FileIndex().csv' for the second
                        // file gives 'out_2.csv'.
                        if (DestinationFile.FileKind == RepositoryFile.RepositoryFileKind.File)
                        {
                            auxFileName = Path.GetFileName(DestinationFile.Path);
                            auxFileName = auxFileName.ToLower().Replace("%filename()", Path.GetFileNameWithoutExtension(auxInputFilePath));
                            // The extension value comes from the destination, not the source file,
                            // with any dot removed, and is empty when none is detected.
                            auxFileName = auxFileName.ToLower().Replace("%fileextension()", (TableDocumentHandler.DetectFileExtension(DestinationFile) ?? "").Replace(".", ""));
                            auxFileName = auxFileName.ToLower().Replace("%fileindex()", auxIndex.ToString());
                            auxFileName = auxFileName.ToLower().Replace("%timestamp()", DateTime.Now.ToString("yyyyMMddHHmmss"));


                            auxFilePath = Path.Combine(Path.GetDirectoryName(mDestinationFile.Path), auxFileName);
                        }
                        else if (DestinationFile.FileKind == RepositoryFile.RepositoryFileKind.Folder)
                        {
                            auxFileName = Path.GetFileName(DestinationFile.Filter);
                            auxFileName = auxFileName.ToLower().Replace("%filename()", Path.GetFileNameWithoutExtension(auxInputFilePath));
                            auxFileName = auxFileName.ToLower().Replace("%fileextension()", (TableDocumentHandler.DetectFileExtension(DestinationFile) ?? "").Replace(".", ""));
                            auxFileName = auxFileName.ToLower().Replace("%fileindex()", auxIndex.ToString());
                            auxFileName = auxFileName.ToLower().Replace("%timestamp()", DateTime.Now.ToString("yyyyMMddHHmmss"));

                            auxFilePath = mDestinationFile.GetPath() + auxFileName;
                        }

                        // The document is written only when loading left no errors or exceptions
                        // in this file's log.
                        if (!auxTaskLog.HasTaskErrorsOrExceptions())
                        {
                            RepositoryFile auxDestinationFile = new RepositoryFile(auxFilePath);

                            auxDestinationFile.Configuration = mDestinationFile.Configuration;
                            auxDestinationFile.PropertyStatement = mDestinationFile.PropertyStatement;

                            if (!auxTaskLog.HasTaskErrorsOrExceptions())
                            {
                                auxTaskLog.AddTaskResults(TableDocumentHandler.CreateDocument(auxDestinationFile, mDestinationFile.PropertyStatement, auxDataReader));
                            }
                        }

                        // The execution connection is closed after each file, whether or not
                        // writing took place.
                        myExecutionDbConnectionManager.CloseConnection(null);

                        if (!auxTaskLog.HasTaskErrorsOrExceptions())
                        {
                            auxTaskLog.AddTaskMessage("File correctly transformed.", TaskResult.TaskResultCriticality.CriticalBreak, "", "Table file correctly transformed.");
                        }
                    }
                    catch (Exception auxException)
                    {
                        // An exception stops only the current file; the loop continues with the
                        // next.
                        auxTaskLog.AddTaskException(auxException, TaskResult.TaskResultCriticality.CriticalBreak, "");
                    }

                    // One detail object holding both paths is shared by every result of this file,
                    // so the merged log shows which file each entry belongs to.
                    BasicObjectDetail auxDetail = new BasicObjectDetail();

                    auxDetail.AddAttribute("InputFilePath", auxInputFilePath);
                    auxDetail.AddAttribute("OutputFilePath", auxFilePath);

                    foreach (TaskResult auxTaskResult in auxTaskLog.TaskResults)
                    {
                        auxTaskResult.Detail = auxDetail;
                    }

                    aTaskLog.AddTaskResults(auxTaskLog);

                    CurrentIndex += (auxFileProgressIndexGap / 2);

                    // Progress is reported after every file, including failed ones.
                    aTaskLog.SetExecutionProgressIndex(CurrentIndex);
                }
            }
            catch (Exception auxException)
            {
                aTaskLog.AddTaskException(auxException, TaskResult.TaskResultCriticality.CriticalBreak, "");
            }
        }
    }
}
