/*
 * Copies every file matched by a source repository location to a destination repository location
 * as a business task, in two passes. The first pass builds a list of FileCopyItem entries,
 * deriving each destination name from the destination Filter template and renaming clashes. The
 * second pass pulls each file through the source connection. For destinations that are neither
 * Local nor Server, it stages the file in the temporary folder and posts it through the
 * destination connection. Per-file outcomes go to an optional report log, and both connections are
 * closed at the end.
 */
using System;
using System.Linq;

using System.Collections.Generic;

using System.IO;

using raldelio.data;
using raldelio.data.objects;

using raldelio.data.repository;
using raldelio.data.repository.connection;

using raldelio.system.tasks;
using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes.runtime;

namespace pbl_bizLibEcm_blb.tasks
{
    public class Ecm_CopyFile : RuntimeBusinessTask
    {
        /// <summary>
        /// One planned copy: where the file comes from, and the full path and name it will be
        /// written to, which is inside the temporary folder for remote destinations.
        /// </summary>
        public class FileCopyItem
        {
            public string SourceFilePath;
            public string SourceFileName;
            public string DestinationFilePath;
            public string DestinationFileName;

        }

        private RepositoryFile mSourceFile;
        private RepositoryFile mDestinationFile;
        private string mTemporaryFolderPath;
        private RepositoryFile mOutputReportFile;
        private bool mCanOverwriteExistingFiles;
        private int mMaximumFileNumber;

        public Ecm_CopyFile()
        {
            mCanOverwriteExistingFiles = true;
            mMaximumFileNumber = -1;
        }

        public RepositoryFile SourceFile { get { return mSourceFile; } set { mSourceFile = value; } }
        public RepositoryFile DestinationFile { get { return mDestinationFile; } set { mDestinationFile = value; } }
        public string TemporaryFolderPath { get { return mTemporaryFolderPath; } set { mTemporaryFolderPath = value; } }
        public bool CanOverwriteExistingFiles { get { return mCanOverwriteExistingFiles; } set { mCanOverwriteExistingFiles = value; } }
        public RepositoryFile OutputReportFile { get { return mOutputReportFile; } set { mOutputReportFile = value; } }
        public int MaximumFileNumber { get { return mMaximumFileNumber; } set { mMaximumFileNumber = value; } }


        protected override void Process(ref TaskLog aTaskLog)
        {
            base.Process(ref aTaskLog);

            aTaskLog.Task.State = Task.TaskExecutionState.Running;
            aTaskLog.Task.Status = Task.TaskExecutionStatus.Unknown;

            // Source, destination and temporary folder are all required, even when the temporary
            // folder would not be used; without them the run completes with nothing done.
            if (mSourceFile == null ||
                mDestinationFile == null ||
                mTemporaryFolderPath == null)
            {
                aTaskLog.Declare_ExecutionCompletionWithNothingDone();

                return;
            }

            // A trailing separator is added so that later plain concatenation of folder and file
            // name gives a valid path, e.g. 'C:\tmp' plus 'a.csv' becomes 'C:\tmp\a.csv'.
            mTemporaryFolderPath = mTemporaryFolderPath.EndsWith(Path.DirectorySeparatorChar) ? mTemporaryFolderPath : mTemporaryFolderPath + Path.DirectorySeparatorChar;

            RepositoryConnectionManager auxSourceRepositoryConnectionManager = null;
            RepositoryConnectionManager auxDestinationRepositoryConnectionManager = null;

            try
            {
                // Both connections are created and opened before any listing; if either step
                // throws, the outer handler records it and the finally block closes whichever
                // managers were created.
                auxSourceRepositoryConnectionManager = RepositoryConnectionManager.Create(SourceFile.ConnectionConfiguration);
                auxDestinationRepositoryConnectionManager = RepositoryConnectionManager.Create(DestinationFile.ConnectionConfiguration);

                auxSourceRepositoryConnectionManager.Open();
                auxDestinationRepositoryConnectionManager.Open();

                // List files to copy

                List<FileCopyItem> auxFileCopyItems = new List<FileCopyItem>();

                // One-based position of the source file in the listing, used by %fileindex(); it
                // advances even for files whose planning later fails.
                int auxIndex = 0;

                foreach (string auxFilePath in SourceFile.GetFilePaths())
                {
                    try
                    {
                        auxIndex++;

                        string auxFileName = Path.GetFileName(auxFilePath);
                        // The Filter acts as a name template. Each replacement lowercases the
                        // whole string first, so placeholders match in any case and the final name
                        // is entirely lowercase: with 'Report_%FileName().%FileExtension()' and
                        // source 'Data.CSV', the result is 'report_data.csv'.
                        string auxDestinationFileName = DestinationFile.Filter;

                        if (!string.IsNullOrEmpty(auxDestinationFileName))
                        {
                            auxDestinationFileName = auxDestinationFileName.ToLower().Replace("%filename()", Path.GetFileNameWithoutExtension(auxFileName));
                            auxDestinationFileName = auxDestinationFileName.ToLower().Replace("%fileextension()", Path.GetExtension(auxFileName).Replace(".", ""));
                            auxDestinationFileName = auxDestinationFileName.ToLower().Replace("%fileindex()", auxIndex.ToString());
                            auxDestinationFileName = auxDestinationFileName.ToLower().Replace("%timestamp()", DateTime.Now.ToString("yyyyMMddHHmmss"));
                        }
                        else
                        {
                            // Without a template the source name is kept as is, including its
                            // case.
                            auxDestinationFileName = auxFileName;
                        }

                        // Management of homonyms
                        int auxHomonymIndex = 1;

                        // A clash is checked case-insensitively against files already planned in
                        // this run only, not against files already at the destination. The
                        // replacement is the source file name plus a counter: if 'a.txt' and
                        // 'b.txt' both map to 'out.txt', the second becomes 'b.txt_1', and the
                        // counter grows until no planned name matches.
                        while (auxFileCopyItems.Where(auxItem => auxItem.DestinationFileName.ToLower() == auxDestinationFileName.ToLower()).FirstOrDefault() != null)
                        {
                            auxDestinationFileName = auxFileName + "_" + auxHomonymIndex++;
                        }

                        // Local and Server destinations receive the file directly in the
                        // destination folder; any other kind gets a staging path in the temporary
                        // folder.
                        auxFileCopyItems.Add(new FileCopyItem()
                        {
                            SourceFilePath = auxFilePath,
                            SourceFileName = auxFileName,
                            DestinationFilePath = (DestinationFile.ConnectionKind == RepositoryConnectionKind.Local || DestinationFile.ConnectionKind == RepositoryConnectionKind.Server ? DestinationFile.GetPath() : mTemporaryFolderPath) + auxDestinationFileName,
                            DestinationFileName = auxDestinationFileName
                        });
                    }
                    catch (Exception auxException)
                    {
                        // A planning failure is logged against the whole task and the loop moves
                        // on, leaving that file out of the copy list.
                        aTaskLog.AddTaskError(auxException.ToString(), TaskResult.TaskResultCriticality.CriticalBreak, "", "The following error occuring while copying the file: " + auxException.ToString());
                    }
                }

                TaskLog auxReportTaskLog = null;

                if (mOutputReportFile != null)
                {
                    auxReportTaskLog = new TaskLog(mOutputReportFile.Path, TaskLog.LogMode.OverwriteExisting);
                }

                // Copy files

                foreach (FileCopyItem auxFileCopyItem in auxFileCopyItems)
                {
                    TaskLog auxTaskLog = new TaskLog();

                    // Get pulls the source file to the planned path, which is the final location
                    // for Local and Server destinations and the staging file otherwise.
                    auxTaskLog.AddTaskResults(auxSourceRepositoryConnectionManager.Get(auxFileCopyItem.SourceFilePath, auxFileCopyItem.DestinationFilePath, CanOverwriteExistingFiles));

                    if (!auxTaskLog.HasTaskErrorsOrExceptions())
                    {
                        if (DestinationFile.ConnectionKind != RepositoryConnectionKind.Local &&
                            DestinationFile.ConnectionKind != RepositoryConnectionKind.Server)
                        {
                            // The upload runs only when the download produced no errors or
                            // exceptions, and it sends the staged file to the destination path.
                            auxTaskLog.AddTaskResults(auxDestinationRepositoryConnectionManager.Post(auxFileCopyItem.DestinationFilePath, DestinationFile.Path, CanOverwriteExistingFiles));
                        }
                    }

                    // Add task result to report task log

                    if (auxReportTaskLog != null)
                    {
                        // Copy results reach only the report log and are not merged into aTaskLog,
                        // so without a report file a failed copy leaves no entry there and the
                        // task is still declared complete.
                        TaskResult auxTaskResult = null;

                        if (auxTaskLog.HasTaskErrorsOrExceptions())
                        {
                            // Get task result

                            auxTaskResult = auxTaskLog.TaskResults[0];

                            // Update with file information

                            if (auxTaskResult.Title != null)
                            {
                                // On failure, the first result of the copy log is reused and text
                                // naming the source path is appended, plus the destination path in
                                // the description, so the report shows which file failed.
                                auxTaskResult.Title.AppendValue("Copying '" + auxFileCopyItem.SourceFilePath + "': ");
                            }

                            if (auxTaskResult.Description != null)
                            {
                                auxTaskResult.Description.AppendValue("Copying '" + auxFileCopyItem.SourceFilePath + "' to '" + auxFileCopyItem.DestinationFilePath + "': ");
                            }
                        }
                        else
                        {
                            // Create new task result

                            auxTaskResult = new TaskResult();
                            auxTaskResult.Kind = TaskResult.TaskResultKind.Information;
                            auxTaskResult.Title = new raldelio.data.global.GlobalObjectAttribute();
                            auxTaskResult.Title.SetValue("'" + auxFileCopyItem.SourceFileName + "' successfully copied.");
                            auxTaskResult.Description = new raldelio.data.global.GlobalObjectAttribute();
                            auxTaskResult.Description.SetValue("Successful copy: '" + auxFileCopyItem.SourceFilePath + "' to '" + auxFileCopyItem.DestinationFilePath + "'");
                        }

                        BasicObjectDetail auxBasicObjectDetail = new BasicObjectDetail();
                        // The same five attributes are attached on success and failure.
                        // OutputFolderPath is the folder part of the destination path, which is
                        // the staging folder for remote destinations.
                        auxBasicObjectDetail.Attributes = new List<BasicObjectAttribute>()
                            {
                                new BasicObjectAttribute("SourceFileName", auxFileCopyItem.SourceFileName),
                                new BasicObjectAttribute("SourceFilePath", auxFileCopyItem.SourceFilePath),
                                new BasicObjectAttribute("DestinationFileName", auxFileCopyItem.DestinationFileName),
                                new BasicObjectAttribute("DestinationFilePath", auxFileCopyItem.DestinationFilePath),
                                new BasicObjectAttribute("OutputFolderPath", Path.GetDirectoryName(auxFileCopyItem.DestinationFilePath))
                            };

                        auxTaskResult.Detail = auxBasicObjectDetail;

                        auxReportTaskLog.AddTaskResult(auxTaskResult);
                    }
                }

                if (auxReportTaskLog != null)
                {
                    // The report is written once, after all copies, and the task's report
                    // statement links to its file.
                    auxReportTaskLog.SaveXml();

                    aTaskLog.Task.ReportStatement = new ReportStatement(ReportStatement.BasicReportKind.Link) { ReportFilePath = auxReportTaskLog.GetLogFilePath(TaskLog.LogMode.AppendToExisting) };
                }

                aTaskLog.Declare_ExecutionCompletion();
            }
            catch (Exception auxException)
            {
                // An exception outside the per-file planning step stops the whole run: it is
                // logged, the execution is declared stopped and the status is set to Error.
                aTaskLog.AddTaskException(auxException, TaskResult.TaskResultCriticality.CriticalBreak, "");

                aTaskLog.Declare_ExecutionStopByException();

                aTaskLog.Task.Status = Task.TaskExecutionStatus.Error;
            }
            finally
            {
                // Close all connections

                if (auxSourceRepositoryConnectionManager != null)
                {
                    // Closing happens on every exit path, for each manager that was actually
                    // created.
                    auxSourceRepositoryConnectionManager.Close();
                }

                if (auxDestinationRepositoryConnectionManager != null)
                {
                    auxDestinationRepositoryConnectionManager.Close();
                }
            }
        }
    }
}
