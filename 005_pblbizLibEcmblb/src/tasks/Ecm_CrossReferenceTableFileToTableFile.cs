using raldelio.data.repository;
using raldelio.data.objects;

using raldelio.system.tasks;
using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes.runtime;
using pbl_bizLibEcm_blb.informationKinds.templates;
using pbl_bizLibEcm_blb.classes.documents.handlers;

namespace pbl_bizLibEcm_blb.tasks
{
    public class Ecm_CrossReferenceTableFileToTableFile : RuntimeBusinessTask
    {
        private RepositoryFile mSourceFile;
        private RepositoryFile mDestinationFile;
        private OperationRule_Comparison_TextTable mCrossReferenceStatement;
        private RepositoryFile mOutputReportFile;
        private int mMaximumLineNumber = -1;

        public Ecm_CrossReferenceTableFileToTableFile()
        {

        }

        public RepositoryFile SourceFile { get { return mSourceFile; } set { mSourceFile = value; } }
        public RepositoryFile DestinationFile { get { return mDestinationFile; } set { mDestinationFile = value; } }


        public OperationRule_Comparison_TextTable CrossReferenceStatement { get { return mCrossReferenceStatement; } set { mCrossReferenceStatement = value; } }
        public RepositoryFile OutputReportFile { get { return mOutputReportFile; } set { mOutputReportFile = value; } }
        public int MaximumLineNumber { get { return mMaximumLineNumber; } set { mMaximumLineNumber = value; } }
    }
}
