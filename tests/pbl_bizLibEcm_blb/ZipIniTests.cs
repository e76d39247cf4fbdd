using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using pbl_bizLibEcm_blb.classes.documents.files;
using pbl_bizLibEcm_blb.classes.zip;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.pbl_bizLibEcm_blb
{
    public class ZipIniTests
    {
        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void AZippedFolderUnzipsToTheSameFiles()
        {
            string source = NewFolder();
            File.WriteAllText(Path.Combine(source, "a.txt"), "alpha");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllBytes(Path.Combine(source, "sub", "b.bin"), new byte[] { 0, 1, 2, 255 });
            string zip = Path.Combine(NewFolder(), "folder.zip");
            string target = Path.Combine(NewFolder(), "out");

            Assert.False(ZipHelper.ZipFolder(source, zip).HasTaskErrorsOrExceptions());
            Assert.False(ZipHelper.Unzip(zip, target).HasTaskErrorsOrExceptions());

            Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(target, "sub", "b.bin")));
        }

        [Fact]
        public void AnEntryOutsideTheTargetFolderIsRefused()
        {
            string zip = Path.Combine(NewFolder(), "evil.zip");
            using (ZipOutputStream zipOut = new ZipOutputStream(File.Create(zip)))
            {
                zipOut.PutNextEntry(new ZipEntry("../escaped.txt"));
                zipOut.Write(new byte[] { 65 }, 0, 1);
            }
            string parent = NewFolder();

            TaskLog log = ZipHelper.Unzip(zip, Path.Combine(parent, "out"));
            Assert.Single(log.TaskExceptions);
            Assert.False(File.Exists(Path.Combine(parent, "escaped.txt")));
        }

        [Fact]
        public void IniEntriesAreWrittenReadBackAndRemovedBySection()
        {
            IniFile ini = new IniFile(Path.Combine(NewFolder(), "settings.ini"));
            ini.Write("Main", "Name", "Alpha");
            ini.Write("Main", "Count", "3");
            ini.Write("Other", "Key", "x");
            ini.Write("main", "name", "Beta");

            Assert.Equal("Beta", ini.Read("Main", "Name"));
            Assert.Equal("3", ini.Read("MAIN", "count"));
            Assert.Equal("", ini.Read("Main", "Missing"));

            ini.RemoveSection("Main");
            Assert.Equal("", ini.Read("Main", "Count"));
            Assert.Equal("x", ini.Read("Other", "Key"));
        }
    }
}
