using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Enumeration;
using System.Linq;
using FluentFTP;
using Renci.SshNet;
using raldelio.data.connections;
using raldelio.data.connections.ftp;
using raldelio.data.connections.scp;
using raldelio.data.connections.sftp;
using raldelio.system.tracking;

namespace raldelio.data.repository.connection
{
  /// <summary>
  /// Manages the connection to the repository that a connection configuration describes. Local
  /// and server (shared) folders are reached through the file system, so getting and posting
  /// files are file copies; FTP (FluentFTP), SFTP and SCP (SSH.NET) repositories through their client.
  /// </summary>
  public class RepositoryConnectionManager
  {
    private ConnectionConfiguration myConnectionConfiguration;
    private IDisposable myClient;

    public static RepositoryConnectionManager Create(ConnectionConfiguration aConnectionConfiguration)
    {
      return new RepositoryConnectionManager() { myConnectionConfiguration = aConnectionConfiguration };
    }

    /// <summary>
    /// Connects to an FTP, SFTP or SCP repository (with the key file of an SCP configuration that
    /// names one, its password being the key's passphrase); throws NotSupportedException for a
    /// repository of another kind that is not reached through the file system.
    /// </summary>
    public void Open()
    {
      switch (myConnectionConfiguration)
      {
        case ConnectionConfiguration_Ftp vFtp:
          myClient = new FtpClient(vFtp.Host, vFtp.Login, vFtp.Password, vFtp.Port);
          break;
        case ConnectionConfiguration_SFtp vSFtp:
          myClient = new SftpClient(vSFtp.Host, vSFtp.Port, vSFtp.Login, vSFtp.Password);
          break;
        case ConnectionConfiguration_Scp vScp:
          myClient = string.IsNullOrEmpty(vScp.KeyFilePath) ? new ScpClient(vScp.Host, vScp.Port, vScp.Login, vScp.Password) : new ScpClient(vScp.Host, vScp.Port, vScp.Login, new PrivateKeyFile(vScp.KeyFilePath, vScp.Password));
          break;
        default:
          if (myConnectionConfiguration != null && myConnectionConfiguration.ConnectionKind != ConnectionKind.FileLocal && myConnectionConfiguration.ConnectionKind != ConnectionKind.FileRemote)
            throw new NotSupportedException("Repository connections of kind " + myConnectionConfiguration.ConnectionKind + " are not reached through the file system.");
          return;
      }
      (myClient as FtpClient)?.Connect();
      (myClient as BaseClient)?.Connect();
    }

    public void Close()
    {
      myClient?.Dispose();
      myClient = null;
    }

    /// <summary>
    /// The files of a folder of the repository whose names match the filter.
    /// </summary>
    public List<string> GetFilePaths(string aFolderPath, string aFilter)
    {
      if (myClient == null)
        return new List<string>(Directory.GetFiles(aFolderPath, aFilter));
      IEnumerable<string> vFilePaths;
      if (myClient is FtpClient vFtpClient)
        vFilePaths = vFtpClient.GetListing(aFolderPath).Where(vItem => vItem.Type == FtpObjectType.File).Select(vItem => vItem.FullName);
      else if (myClient is SftpClient vSftpClient)
        vFilePaths = vSftpClient.ListDirectory(aFolderPath).Where(vItem => vItem.IsRegularFile).Select(vItem => vItem.FullName);
      else
        throw new NotSupportedException("SCP does not list the files of a folder.");
      return vFilePaths.Where(vFilePath => FileSystemName.MatchesSimpleExpression(aFilter, Path.GetFileName(vFilePath))).ToList();
    }

    /// <summary>
    /// Copies a file of the repository to a local path.
    /// </summary>
    public TaskLog Get(string aSourceFilePath, string aDestinationFilePath, bool aIsOverwriting)
    {
      return CopyFile(aSourceFilePath, aDestinationFilePath, aIsOverwriting, true);
    }

    /// <summary>
    /// Copies a local file, or the files of a local folder, into a folder of the repository.
    /// </summary>
    public TaskLog Post(string aSourcePath, string aDestinationFolderPath, bool aIsOverwriting)
    {
      TaskLog vTaskLog = new TaskLog();
      foreach (string vFilePath in File.Exists(aSourcePath) ? new string[] { aSourcePath } : Directory.GetFiles(aSourcePath))
      {
        vTaskLog.AddTaskResults(CopyFile(vFilePath, Path.Combine(aDestinationFolderPath, Path.GetFileName(vFilePath)), aIsOverwriting, false));
      }
      return vTaskLog;
    }

    private TaskLog CopyFile(string aSourceFilePath, string aDestinationFilePath, bool aIsOverwriting, bool aIsGetting)
    {
      TaskLog vTaskLog = new TaskLog();
      try
      {
        if (aIsGetting || myClient == null)
          Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(aDestinationFilePath)));
        if (myClient == null)
          File.Copy(aSourceFilePath, aDestinationFilePath, aIsOverwriting);
        else if (!aIsOverwriting && (aIsGetting ? File.Exists(aDestinationFilePath) : Exists(aDestinationFilePath)))
          throw new IOException("The file '" + aDestinationFilePath + "' already exists.");
        else if (myClient is FtpClient vFtpClient)
        {
          if ((aIsGetting ? vFtpClient.DownloadFile(aDestinationFilePath, aSourceFilePath, FtpLocalExists.Overwrite) : vFtpClient.UploadFile(aSourceFilePath, aDestinationFilePath, FtpRemoteExists.Overwrite, true)) != FtpStatus.Success)
            throw new IOException("The file '" + aSourceFilePath + "' could not be copied to '" + aDestinationFilePath + "'.");
        }
        else if (myClient is SftpClient vSftpClient)
        {
          using (Stream vSource = aIsGetting ? vSftpClient.OpenRead(aSourceFilePath) : File.OpenRead(aSourceFilePath))
          using (Stream vDestination = aIsGetting ? File.Create(aDestinationFilePath) : vSftpClient.Create(aDestinationFilePath))
            vSource.CopyTo(vDestination);
        }
        else if (aIsGetting)
          ((ScpClient)myClient).Download(aSourceFilePath, new FileInfo(aDestinationFilePath));
        else
          ((ScpClient)myClient).Upload(new FileInfo(aSourceFilePath), aDestinationFilePath);
      }
      catch (Exception vException)
      {
        vTaskLog.AddTaskError(vException.Message, TaskResult.TaskResultCriticality.Error, "", vException.ToString(), "REPOSITORY_COPYFAILED");
      }
      return vTaskLog;
    }

    private bool Exists(string aFilePath)
    {
      if (myClient is FtpClient vFtpClient)
        return vFtpClient.FileExists(aFilePath);
      if (myClient is SftpClient vSftpClient)
        return vSftpClient.Exists(aFilePath);
      try
      {
        ((ScpClient)myClient).Download(aFilePath, Stream.Null);
        return true;
      }
      catch (Renci.SshNet.Common.ScpException)
      {
        return false;
      }
    }
  }
}
