/*
 * Describes one repository folder as an information carrier that XmlSerializer maps to a
 * repositoryFolder element in the dkm namespace. An instance starts empty from the constructor. It
 * is then filled by setters, by LoadFromXmlString or by LoadFromParameterString, and it is copied
 * by Clone. Repair links the connection kind to the connection configuration by building a default
 * configuration for a set kind when none exists. The available connection kinds and their
 * specification levels are serialized as wrapped arrays of add.kind and add.level items.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using raldelio.data.configuration;
using raldelio.data.connections;
using raldelio.data.information;
using raldelio.data.objects;
using raldelio.data.serialization;
using raldelio.data.repository.connection;
using raldelio.system.script;
using raldelio.system.tracking;

namespace raldelio.data.repository 
{ /// <summary>
  /// Contains the specific data to open a repository folder.
  /// </summary>
  [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd")]
  [XmlRoot(Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false, ElementName = "repositoryFolder")]
  public class RepositoryFolder : InformationCarrier
  {
    #region Folder specific information
    /// <summary>
    /// Serialized by member name inside the folderKind element; a new instance holds Single, the
    /// first member, until it is set.
    /// </summary>
    public enum RepositoryFolderKind
    {
      Single,           ///<summary>A single repository folder</summary>
      Referenced,       ///<summary>A referenced repository folder</summary>
      Reference = Referenced
    }
    #endregion
    #region Fields
    private RepositoryFolderKind myFolderKind;
    private String myDataModule;
    private String myPath;
    private ObjectDetail myPropertyStatement;
    private RepositoryConnectionKind myConnectionKind;
    private ConnectionConfiguration myConnectionConfiguration;
    /// <summary>
    /// Starts as an empty list so that XmlSerializer can append add.kind items while reading and
    /// callers can add items without a null check; the setter can still replace it with null.
    /// </summary>
    private List<RepositoryConnectionKind> myAvailableConnectionKinds = new List<RepositoryConnectionKind>();
    /// <summary>
    /// Starts empty for the same reason as the kinds list and is filled from add.level items during
    /// deserialization.
    /// </summary>
    private List<InformationSpecificationLevel> myConnectionKindSpecificationLevels = new List<InformationSpecificationLevel>();
    #endregion
    #region Properties
    #region Properties for single repository folder
    /// <summary>
    /// Gets or sets the folder kind
    /// </summary>
    [XmlElement("folderKind")]
    public RepositoryFolderKind FolderKind
    {
      get
      {
        return myFolderKind;
      }
      set
      {
        myFolderKind = value;
      }
    }
    /// <summary>
    /// Gets or sets the repository folder data module
    /// </summary>
    [XmlElement("dataModule")]
    public String DataModule
    {
      get
      {
        return myDataModule;
      }
      set
      {
        myDataModule = value;
      }
    }
    /// <summary>
    /// Gets or sets the repository folder path
    /// </summary>
    [XmlElement("path")]
    public String Path
    {
      get
      {
        return myPath;
      }
      set
      {
        myPath = value;
      }
    }
    /// <summary>
    /// Gets or sets the property statement
    /// </summary>
    [XmlElement("propertyStatement")]
    public ObjectDetail PropertyStatement
    {
      get
      {
        return myPropertyStatement;
      }
      set
      {
        myPropertyStatement = value;
      }
    }
    /// <summary>
    /// Gets or sets the connection type
    /// </summary>
    [XmlElement("connectionKind")]
    public RepositoryConnectionKind ConnectionKind
    {
      get
      {
        return myConnectionKind;
      }
      set
      {
        myConnectionKind = value;
      }
    }
    /// <summary>
    /// Gets or sets the repository connection configuration
    /// </summary>
    [XmlElement("connectionConfiguration")]
    public ConnectionConfiguration ConnectionConfiguration
    {
      get
      {
        return myConnectionConfiguration;
      }
      set
      {
        myConnectionConfiguration = value;
      }
    }
    /// <summary>
    /// Gets or sets the available connection kinds of this repository
    /// </summary>
    [XmlArray("availableConnectionKinds")]
    [XmlArrayItem("add.kind")]
    public List<RepositoryConnectionKind> AvailableConnectionKinds
    {
      get
      {
        return myAvailableConnectionKinds;
      }
      set
      {
        myAvailableConnectionKinds = value;
      }
    }
    /// <summary>
    /// Gets or sets the levels of the specification of the available connection types 
    /// </summary>
    [XmlArray("connectionKindSpecificationLevels")]
    [XmlArrayItem("add.level")]
    public List<InformationSpecificationLevel> ConnectionKindSpecificationLevels
    {
      get
      {
        return myConnectionKindSpecificationLevels;
      }
      set
      {
        myConnectionKindSpecificationLevels = value;
      }
    }
    #endregion
    #endregion
    #region Constructor
    /// <summary>
    /// Tags the instance as a RepositoryFolder carrier in the base class; XmlSerializer also calls
    /// this parameterless form before it sets each element.
    /// </summary>
    public RepositoryFolder() 
      : base(InformationCarrierKind.RepositoryFolder)
    {
    }
    #endregion
    #region Interfaces
    /// <summary>
    /// Builds a new folder and copies the base Kind and the Path as values, while Configuration and
    /// PropertyStatement are copied through their own Clone methods when present and stay null
    /// otherwise.
    /// </summary>
    public override InformationCarrier Clone()
    {
      RepositoryFolder vRepositoryFolder = new RepositoryFolder();
      vRepositoryFolder.Configuration  = (Configuration == null) ? null : Configuration.Clone();
      vRepositoryFolder.Kind           = Kind;
      vRepositoryFolder.Path           = Path;
      vRepositoryFolder.PropertyStatement = (PropertyStatement == null) ? null : PropertyStatement.Clone();
      vRepositoryFolder.FolderKind     = FolderKind;
      vRepositoryFolder.DataModule     = DataModule;
      vRepositoryFolder.ConnectionKind = ConnectionKind;
      vRepositoryFolder.ConnectionConfiguration = ConnectionConfiguration;
      vRepositoryFolder.AvailableConnectionKinds = (AvailableConnectionKinds == null) ? null : new List<RepositoryConnectionKind>(AvailableConnectionKinds);
      vRepositoryFolder.ConnectionKindSpecificationLevels = (ConnectionKindSpecificationLevels == null) ? null : new List<InformationSpecificationLevel>(ConnectionKindSpecificationLevels);
      return vRepositoryFolder;
    }
    #endregion
    #region Methods
    /// <summary>
    /// Sets the path to an empty string rather than null, so later string use of Path needs no null
    /// check.
    /// </summary>
    public void InitializePath()
    { myPath = "";
    }
    /// <summary>
    /// Load a repository folder from a string containing its script parameters
    /// </summary>
    /// <param name="aStringValue">The string to be used for initialization</param>
    /// <returns>The loaded instance if success, else null</returns>
    public static RepositoryFolder LoadFromParameterString(string aStringValue)
    {
      // Always returns a new folder, never null. Only DataModule and Path are filled, each with
      // whatever StringParser.GetParameterValue yields for the names dataModule and path, and
      // every other member keeps its constructor default.
      RepositoryFolder vRepositoryFolder = new RepositoryFolder();
      vRepositoryFolder.DataModule = StringParser.GetParameterValue(aStringValue, "dataModule");
      vRepositoryFolder.Path  = StringParser.GetParameterValue(aStringValue, "path");
      return vRepositoryFolder;
    }
    /// <summary>
    /// Load a repository folder from a string containing its xml representation
    /// </summary>
    /// <param name="aXmlString">The string to be used for initialization</param>
    /// <returns>The loaded instance if success, else null</returns>
    public static InformationCarrier LoadFromXmlString(string aXmlString)
    {
      // Stays null when any step throws, because the empty catch swallows the exception; malformed
      // text, which XDocument.Parse rejects first, and XML the serializer cannot map to a
      // repositoryFolder element both give null.
      RepositoryFolder vRepositoryFolder = null;
      try
      { XDocument xDocument = XDocument.Parse(aXmlString);
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(RepositoryFolder));
        StringReader stringReader = new StringReader(aXmlString);
        // The result is cast to RepositoryFolder, but the method returns the InformationCarrier
        // base, so callers must cast back to reach folder members.
        vRepositoryFolder = (RepositoryFolder)xmlSerializer.Deserialize(XmlReader.Create(stringReader));
      }
      catch
      {
      }
      return vRepositoryFolder;
    }
    /// <summary>
    /// Check the validity of the repository folder and its configuration.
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
    /// Repair the connection configuration of the repository folder
    /// </summary>
    public override TaskLog Repair()
    { TaskLog vTaskLog = new TaskLog();
      // Only fills a gap: when a connection kind other than None is set and no configuration
      // exists, ConnectionConfiguration.Create builds one for that kind; an existing
      // configuration is never replaced or compared with the kind.
      if (   myConnectionKind != RepositoryConnectionKind.None
          && myConnectionConfiguration == null)
      { myConnectionConfiguration = ConnectionConfiguration.Create(myConnectionKind);
      }
      // The returned log is the new one made above, and this method adds no entries to it.
      return vTaskLog;
    }
    #endregion
  }
}
