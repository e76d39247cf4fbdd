/*
 * Describes a runtime script definition; it has only a public parameterless constructor and
 * carries no data or behavior.
 */
using System.Xml.Serialization;
using raldelio.data.information;

namespace raldelio.system.script
{
  /// <summary>
  /// Describes a runtime script definition
  /// </summary>
  public class RuntimeScriptDefinition
  {
    #region Constructor
    public RuntimeScriptDefinition()
    {
    }
    #endregion
    #region Interfaces
    #endregion
  }
}
