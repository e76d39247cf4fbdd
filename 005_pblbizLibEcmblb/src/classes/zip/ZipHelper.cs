/*
 * Compresses the files of a folder into a ZIP archive and extracts a ZIP archive into a folder,
 * using SharpZipLib. Neither static method throws: any caught exception is recorded as Critical in
 * the returned TaskLog, so callers must inspect that log. Both first make the folder path end with
 * a directory separator, which keeps entry names relative when zipping and keeps the target-folder
 * check consistent when unzipping. A password is applied only when it is non-null and non-empty.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using ICSharpCode.SharpZipLib.Core;

namespace pbl_bizLibEcm_blb.classes.zip
{
    public class ZipHelper
    {
        /// <summary>
        /// 脚本压缩
        /// </summary>
        /// <param name="aFolderPath">文件夹</param>
        /// <param name="aZipFilePath">待压缩ZIP文件路径</param>
        /// <param name="aPassword">密码</param>
        /// <param name="aFilter">过滤器</param>
        /// <param name="aSearchOption">搜索选项</param>
        /// <returns>任务日志</returns>
        public static raldelio.system.tracking.TaskLog ZipFolder(string aFolderPath, string aZipFilePath, string aPassword = null, string aFilter = "*.*", SearchOption aSearchOption = SearchOption.AllDirectories)
        {
            raldelio.system.tracking.TaskLog _result = new raldelio.system.tracking.TaskLog();

            ZipOutputStream zipOut = null;

            try
            {
                // With the trailing separator, removing the folder prefix leaves a relative name,
                // e.g. "C:\data" becomes "C:\data\" and "C:\data\sub\a.txt" maps to "sub\a.txt".
                aFolderPath = aFolderPath.EndsWith(Path.DirectorySeparatorChar) == true ? aFolderPath : aFolderPath + Path.DirectorySeparatorChar;

                // Only files are listed, so empty subfolders get no entry in the archive.
                string[] fileList = Directory.GetFiles(aFolderPath, aFilter, aSearchOption);

                // If listing the files threw, this step is never reached and any existing archive
                // is left as it was.
                if (File.Exists(aZipFilePath) == true)
                    File.Delete(aZipFilePath);

                zipOut = new ZipOutputStream(File.Create(aZipFilePath));

                // Level 9 is SharpZipLib's highest deflate level, which favours size over speed.
                zipOut.SetLevel(9);

                if (aPassword != null && aPassword != string.Empty)
                    zipOut.Password = aPassword;

                for (int i = 0; i < fileList.Length; i++)
                {
                    string path = fileList[i];
                    FileInfo inFile = new FileInfo(path);
                    // CleanName turns the relative path into ZIP entry-name form, for example by
                    // using forward slashes.
                    ZipEntry entry = new ZipEntry(ZipEntry.CleanName(path.Replace(aFolderPath, "")));
                    // The size is set before PutNextEntry so that the entry header carries the
                    // uncompressed length.
                    entry.Size = inFile.Length;
                    zipOut.PutNextEntry(entry);
                    byte[] data = new byte[4096 * 4];
                    using (FileStream inStream = File.OpenRead(path))
                    {
                        StreamUtils.Copy(inStream, zipOut, data);
                    }
                    zipOut.CloseEntry();
                }
            }
            catch (Exception _e)
            {
                // A failure partway through the loop leaves a partial archive, which is closed in
                // finally but not deleted.
                _result.AddTaskException(_e, raldelio.system.tracking.TaskResult.TaskResultCriticality.Critical, "");
            }

            finally
            {
                if (zipOut != null)
                    zipOut.Close();
            }

            return _result;
        }


        /// <summary>
        /// 脚本解压缩
        /// </summary>
        /// <param name="aZipFilePath">待解压缩的文件路径</param>
        /// <param name="aFolderPath">解压缩的文件夹</param>
        /// <param name="aPassword">密码</param>
        /// <returns>任务日志</returns>
        public static raldelio.system.tracking.TaskLog Unzip(string aZipFilePath, string aFolderPath, string aPassword = null)
        {
            raldelio.system.tracking.TaskLog _result = new raldelio.system.tracking.TaskLog();

            FileStream baseStream = null;

            ZipFile file = null;
            try
            {
                aFolderPath = aFolderPath.EndsWith(Path.DirectorySeparatorChar) == true ? aFolderPath : aFolderPath + Path.DirectorySeparatorChar;

                if (!Directory.Exists(aFolderPath))
                {
                    Directory.CreateDirectory(aFolderPath);
                }

                // This resolved absolute base is used to reject entries whose names climb out of
                // the target folder, such as "..\x.txt".
                string baseFullPath = Path.GetFullPath(aFolderPath);

                baseStream = File.OpenRead(aZipFilePath);
                file = new ZipFile(baseStream);

                if (aPassword != null && aPassword != string.Empty)
                {
                    file.Password = aPassword;
                }

                foreach (ZipEntry item in file)
                {
                    // Directory entries are skipped, because their folders are created on demand
                    // when a file inside them is written.
                    if (!item.IsFile)
                    {
                    }
                    else
                    {
                        string filename = item.Name;
                        byte[] data = new byte[4096 * 4];
                        using (Stream inputStream = file.GetInputStream(item))
                        {

                            string fullPath = Path.GetFullPath(Path.Combine(aFolderPath, filename));

                            // An escaping entry throws, which aborts extraction of every later
                            // entry, while files already written stay on disk.
                            if (!fullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                            {
                                throw new IOException("Zip entry '" + filename + "' is outside the target folder.");
                            }

                            string directoryName = Path.GetDirectoryName(fullPath);

                            if (directoryName.Length > 0)
                            {
                                Directory.CreateDirectory(directoryName);
                            }

                            // File.Create overwrites an existing file of the same name.
                            using (FileStream outStream = File.Create(fullPath))
                            {
                                StreamUtils.Copy(inputStream, outStream, data);
                            }
                        }
                    }
                }

            }
            catch (Exception _e)
            {
                _result.AddTaskException(_e, raldelio.system.tracking.TaskResult.TaskResultCriticality.Critical, "");
            }
            finally
            {
                if (file != null)
                {
                    // Giving ZipFile ownership of the stream makes Close also close baseStream. If
                    // the ZipFile constructor failed, baseStream is closed directly in the branch
                    // below.
                    file.IsStreamOwner = true;
                    file.Close();
                }
                else if (baseStream != null)
                {
                    baseStream.Close();
                }
            }

            return _result;
        }
    }
}
