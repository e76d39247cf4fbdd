/*
 * Marks a data template as an operation rule; TemplateKind reports OperationRule for it, and
 * serialization uses the operationRule root element.
 */
using System;
using System.Xml.Serialization;

using raldelio.system.tracking;
using raldelio.data.objects;

namespace raldelio.data.templates
{
  /// <summary>
  /// Contains the data description to define a specific operation rule.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd")]
  [XmlRoot(Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false, ElementName = "operationRule")]
  [XmlInclude(typeof(BaseDataTemplate))]
  public class OperationRule : BaseDataTemplate
  {
    #region Constructor
    /// <summary>
    /// XmlSerializer needs this public parameterless constructor to create instances.
    /// </summary>
    public OperationRule()
    {
    }
    #endregion
    #region Interfaces
    #endregion
    #region Methods
    #endregion
  }
}
