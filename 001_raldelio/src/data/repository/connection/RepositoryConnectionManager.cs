using System.Collections.Generic;
using raldelio.data.connections;
using raldelio.system.tracking;

namespace raldelio.data.repository.connection
{
  /// <summary>
  /// Manages the connection to the repository that a connection configuration describes.
  /// </summary>
  public class RepositoryConnectionManager
  {
    private RepositoryConnection myRepositoryConnection;

    public static RepositoryConnectionManager Create(ConnectionConfiguration aConnectionConfiguration)
    {
      return new RepositoryConnectionManager() { myRepositoryConnection = new RepositoryConnection(aConnectionConfiguration) };
    }

    public void Open()
    {
      myRepositoryConnection.Open();
    }

    public void Close()
    {
      myRepositoryConnection.Close();
    }

    public List<string> GetFilePaths(string aFolderPath, string aFilter)
    {
      return myRepositoryConnection.GetFilePaths(aFolderPath, aFilter);
    }

    public TaskLog Get(string aSourceFilePath, string aDestinationFilePath, bool aIsOverwriting)
    {
      return myRepositoryConnection.Get(aSourceFilePath, aDestinationFilePath, aIsOverwriting);
    }

    public TaskLog Post(string aSourcePath, string aDestinationFolderPath, bool aIsOverwriting)
    {
      return myRepositoryConnection.Post(aSourcePath, aDestinationFolderPath, aIsOverwriting);
    }
  }
}
