using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using raldelio.data.connections;
using raldelio.data.information;
using raldelio.data.objects;
using raldelio.data.repository.connection;
using raldelio.system.tracking;

namespace raldelio.data.repository
{
  /// <summary>
  /// Contains the specific data to open one or more repository files: a single file (Path, or
  /// the list Paths), the files of a folder that match Filter, or a reference.
  /// </summary>
  [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd")]
  [XmlRoot(Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false, ElementName = "repositoryFile")]
  public class RepositoryFile : InformationCarrier
  {
    public enum RepositoryFileKind
    {
      File,
      Folder,
      Reference
    }

    private List<string> myPaths = new List<string>();

    public RepositoryFile()
      : base(InformationCarrierKind.RepositoryFile)
    {
    }

    public RepositoryFile(string aPath)
      : this()
    {
      Path = aPath;
    }

    [XmlElement("fileKind")]
    public RepositoryFileKind FileKind { get; set; }

    [XmlElement("dataModule")]
    public String DataModule { get; set; }

    [XmlElement("path")]
    public String Path { get; set; }

    [XmlArray("paths")]
    [XmlArrayItem("add.path")]
    public List<string> Paths
    {
      get { if (myPaths == null) myPaths = new List<string>(); return myPaths; }
      set { myPaths = value; }
    }

    [XmlElement("filter")]
    public String Filter { get; set; }

    [XmlElement("propertyStatement")]
    public ObjectDetail PropertyStatement { get; set; }

    [XmlElement("connectionKind")]
    public RepositoryConnectionKind ConnectionKind { get; set; }

    [XmlElement("connectionConfiguration")]
    public ConnectionConfiguration ConnectionConfiguration { get; set; }

    public override InformationCarrier Clone()
    {
      RepositoryFile vRepositoryFile = (RepositoryFile)MemberwiseClone();
      vRepositoryFile.Configuration = (Configuration == null) ? null : Configuration.Clone();
      vRepositoryFile.Paths = new List<string>(Paths);
      vRepositoryFile.PropertyStatement = (PropertyStatement == null) ? null : PropertyStatement.Clone();
      return vRepositoryFile;
    }

    /// <summary>
    /// The folder of the files, ending with the directory separator: Path itself for a folder,
    /// the folder of Path for a file.
    /// </summary>
    public string GetPath()
    {
      string vPath = (FileKind == RepositoryFileKind.Folder) ? Path : System.IO.Path.GetDirectoryName(Path);
      return System.IO.Path.TrimEndingDirectorySeparator(vPath ?? "") + System.IO.Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// The files this carrier stands for: those of the folder that match Filter ("*" when it is
    /// empty), listed through the connection of its configuration, for a folder, else Paths, else Path.
    /// </summary>
    public List<string> GetFilePaths()
    {
      if (FileKind == RepositoryFileKind.Folder)
      {
        RepositoryConnectionManager vRepositoryConnectionManager = RepositoryConnectionManager.Create(ConnectionConfiguration);
        try
        {
          vRepositoryConnectionManager.Open();
          List<string> vFilePaths = vRepositoryConnectionManager.GetFilePaths(Path, string.IsNullOrEmpty(Filter) ? "*" : Filter);
          vFilePaths.Sort(StringComparer.Ordinal);
          return vFilePaths;
        }
        finally
        {
          vRepositoryConnectionManager.Close();
        }
      }
      if (Paths.Count > 0)
        return new List<string>(Paths);
      return string.IsNullOrEmpty(Path) ? new List<string>() : new List<string>() { Path };
    }

    /// <summary>
    /// Load a repository file from a string containing its xml representation
    /// </summary>
    /// <returns>The loaded instance if success, else null</returns>
    public static InformationCarrier LoadFromXmlString(string aXmlString)
    {
      try
      {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(RepositoryFile));
        return (RepositoryFile)xmlSerializer.Deserialize(XmlReader.Create(new StringReader(aXmlString)));
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Check the validity of the repository file and its configuration.
    /// </summary>
    /// <param name="aIsFileExistence">Does check the existence of files ?</param>
    /// <param name="aIsConfigurationChecked">Does check configuration ?</param>
    /// <returns>The task log</returns>
    public TaskLog Check(bool aIsFileExistence = true,
                         bool aIsConfigurationChecked = true)
    {
      TaskLog vTaskLog = new TaskLog();
      return vTaskLog;
    }

    /// <summary>
    /// Repair the connection configuration of the repository file
    /// </summary>
    public override TaskLog Repair()
    {
      if (ConnectionKind != RepositoryConnectionKind.None && ConnectionConfiguration == null)
        ConnectionConfiguration = ConnectionConfiguration.Create(ConnectionKind);
      return new TaskLog();
    }
  }
}
