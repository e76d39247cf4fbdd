/*
 * Checks one table file as a business task. When the execution database connection, an output
 * report file and a single input file are all present, it hands the input and a line limit to
 * TableDocumentHandler.CheckDocument, which is given the report path for its findings. It then
 * attaches a check report statement linking both paths and declares completion. Any exception
 * becomes a critical-break entry in the task log.
 */
using System;
using System.Collections;

using raldelio.data.repository;
using raldelio.system.tasks;
using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes.runtime;
using pbl_bizLibEcm_blb.classes.documents.handlers;

namespace pbl_bizLibEcm_blb.tasks
{
    public class Ecm_CheckTableFile : RuntimeBusinessTask
    {
        private int mMaximumLineNumber = -1;
        private RepositoryFile mInputFile = null;
        private RepositoryFile mOutputReportFile = null;

        public Ecm_CheckTableFile()
        {

        }

        public RepositoryFile InputFile { get { return mInputFile; } set { mInputFile = value; } }
        public int MaximumLineNumber { get { return mMaximumLineNumber; } set { mMaximumLineNumber = value; } }
        public RepositoryFile OutputReportFile { get { return mOutputReportFile; } set { mOutputReportFile = value; } }


        public override TaskLog CustomCheck()
        {
            TaskLog auxTaskLog = new TaskLog();

            return auxTaskLog;
        }

        protected override void Process(ref TaskLog aTaskLog)
        {
            base.Process(ref aTaskLog);

            // Missing prerequisites, or an input that is a folder rather than a file, end the run
            // silently, with no log entry and no completion declared.
            if (myExecutionDbConnectionManager == null ||
                mOutputReportFile == null ||
                (mInputFile == null || mInputFile.FileKind != RepositoryFile.RepositoryFileKind.File))
            {
                return;
            }

            try
            {

                TableDocumentHandler.CheckDocument(mOutputReportFile.Path, mInputFile, ref aTaskLog, mMaximumLineNumber);

                aTaskLog.Task.ReportStatement = new ReportStatement_Check(mOutputReportFile.Path, mInputFile.Path);

                aTaskLog.Declare_ExecutionCompletion();
            }
            catch (Exception auxException)
            {
                aTaskLog.AddTaskException(auxException, TaskResult.TaskResultCriticality.CriticalBreak, "");
            }
        }
    }
}
