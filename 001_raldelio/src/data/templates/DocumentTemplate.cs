/*
 * Marks a data template as a document template; TemplateKind reports DocumentTemplate for it, and
 * serialization uses the documentTemplate root element.
 */
using System;
using System.Xml.Serialization;

using raldelio.system.tracking;
using raldelio.data.information;

namespace raldelio.data.templates
{
  /// <summary>
  /// Contains the data description to define a specific document template.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd")]
  [XmlRoot(Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false, ElementName = "documentTemplate")]
  [XmlInclude(typeof(BaseDataTemplate))]
  public class DocumentTemplate : BaseDataTemplate
  {
    #region Constructor
    /// <summary>
    /// XmlSerializer needs this public parameterless constructor to create instances.
    /// </summary>
    public DocumentTemplate()
    {
    }
    #endregion
    #region Interfaces
    #endregion
    #region Methods
    #endregion
  }
}
