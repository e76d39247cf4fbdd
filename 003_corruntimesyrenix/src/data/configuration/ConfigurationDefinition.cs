using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.data.configuration;

namespace cor_runtime_syrenix.data.configuration
{
  /// <summary>
  /// The configuration statements of the configurable elements of a process: each names its
  /// target (id, kind and group) and the settings and template that configure it.
  /// </summary>
  [XmlType("ConfigurationDefinition", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  [XmlRoot(ElementName = "configurationDefinition", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  public class ConfigurationDefinition
  {
    private List<InformationConfigurationStatement> myInformationConfigurationStatements = new List<InformationConfigurationStatement>();

    public ConfigurationDefinition()
    {
    }

    [XmlArray("informationConfigurationStatements"), XmlArrayItem("informationConfigurationStatement")]
    public List<InformationConfigurationStatement> InformationConfigurationStatements
    {
      get { return myInformationConfigurationStatements; }
      set { myInformationConfigurationStatements = value; }
    }

    /// <summary>
    /// The statements of one target, whatever the case of its id, kind and group.
    /// </summary>
    public List<InformationConfigurationStatement> GetConfigurationStatements(string aTargetId, string aTargetKind, string aTargetGroupId)
    {
      return myInformationConfigurationStatements.FindAll(o => string.Equals(o.TargetId, aTargetId, System.StringComparison.OrdinalIgnoreCase)
        && string.Equals(o.TargetKind, aTargetKind, System.StringComparison.OrdinalIgnoreCase)
        && string.Equals(o.TargetGroupId, aTargetGroupId, System.StringComparison.OrdinalIgnoreCase));
    }
  }
}
