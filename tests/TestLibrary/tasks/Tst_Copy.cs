using System.IO;
using pbl_bizLibBpm_blb.classes.runtime;
using raldelio.data.repository;
using raldelio.system.tracking;

namespace tst_bizLibTest_blb.tasks
{
    /// <summary>
    /// A task of the test library: reads its input file and gives back the label and the text.
    /// </summary>
    public class Tst_Copy : RuntimeBusinessTask
    {
        public RepositoryFile InputFile { get; set; }

        public string Label { get; set; }

        public string Result { get; set; }

        protected override void Process(ref TaskLog aTaskLog)
        {
            Result = Label + ":" + File.ReadAllText(InputFile.Path);
        }
    }
}
