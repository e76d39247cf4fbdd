using System;
using System.IO;
using raldelio.data.connections;
using raldelio.system.tracking;

namespace raldelio.data.repository.connection
{
  /// <summary>
  /// An open connection to a repository. Local and server (shared) folders are reached through
  /// the file system, so getting and posting files are file copies.
  /// </summary>
  public class RepositoryConnection
  {
    private ConnectionConfiguration myConnectionConfiguration;

    public RepositoryConnection(ConnectionConfiguration aConnectionConfiguration)
    {
      myConnectionConfiguration = aConnectionConfiguration;
    }

    /// <summary>
    /// Throws NotSupportedException for a repository that is not reached through the file system.
    /// </summary>
    public void Open()
    {
      if (myConnectionConfiguration != null && myConnectionConfiguration.ConnectionKind != ConnectionKind.FileLocal && myConnectionConfiguration.ConnectionKind != ConnectionKind.FileRemote)
        throw new NotSupportedException("Repository connections of kind " + myConnectionConfiguration.ConnectionKind + " are not reached through the file system.");
    }

    public void Close()
    {
    }

    /// <summary>
    /// Copies a file of the repository to a local path.
    /// </summary>
    public TaskLog Get(string aSourceFilePath, string aDestinationFilePath, bool aIsOverwriting)
    {
      return CopyFile(aSourceFilePath, aDestinationFilePath, aIsOverwriting);
    }

    /// <summary>
    /// Copies a local file, or the files of a local folder, into a folder of the repository.
    /// </summary>
    public TaskLog Post(string aSourcePath, string aDestinationFolderPath, bool aIsOverwriting)
    {
      TaskLog vTaskLog = new TaskLog();
      foreach (string vFilePath in File.Exists(aSourcePath) ? new string[] { aSourcePath } : Directory.GetFiles(aSourcePath))
      {
        vTaskLog.AddTaskResults(CopyFile(vFilePath, Path.Combine(aDestinationFolderPath, Path.GetFileName(vFilePath)), aIsOverwriting));
      }
      return vTaskLog;
    }

    private static TaskLog CopyFile(string aSourceFilePath, string aDestinationFilePath, bool aIsOverwriting)
    {
      TaskLog vTaskLog = new TaskLog();
      try
      {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(aDestinationFilePath)));
        File.Copy(aSourceFilePath, aDestinationFilePath, aIsOverwriting);
      }
      catch (Exception vException)
      {
        vTaskLog.AddTaskError(vException.Message, TaskResult.TaskResultCriticality.Error, "", vException.ToString(), "REPOSITORY_COPYFAILED");
      }
      return vTaskLog;
    }
  }
}
