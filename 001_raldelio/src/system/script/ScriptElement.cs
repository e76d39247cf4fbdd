/*
 * Describes one piece of an expression: its kind, its name, its position and, when present, the
 * script word it refers to. The constructor sets all four at once through the properties.
 */
using System;
using System.Xml.Serialization;
using raldelio.data.objects;

namespace raldelio.system.script
{ 
  /// <summary>
  /// Describes a script element of an expression
  /// </summary>
  public class ScriptElement
  {
    #region Nested classes
    public enum ScriptElementKind
    {
      None,
      Function,
      CODE = Function,
      Variable,
      Text,
      FACT = Text,
      Syntax,
      SYNTAXELEMENT = Syntax,
      Literal,
      LITERALISEDSCRIPTDATA = Literal,
      RULE,
      ERROR,
    }
    #endregion
    #region Properties
    private ScriptElementKind renKind;
    public ScriptElementKind Kind
    {
      get
      { return renKind;
      }
      set
      { renKind = value;
      }
    }
    /// <summary>
    /// Starts as an empty string rather than null, but the constructor overwrites it with whatever
    /// name it is given.
    /// </summary>
    private string rstrName = "";
    public string Name
    {
      get
      { return rstrName;
      }
      set
      { rstrName = value;
      }
    }
    /// <summary>
    /// Defaults to -1, which no zero-based position takes; the constructor always replaces it.
    /// </summary>
    private int rintIndex = -1;
    public int Index
    {
      get
      { return rintIndex;
      }
      set
      { rintIndex = value;
      }
    }
    private ScriptWord rclsScriptWord;
    public ScriptWord ScriptWord
    {
      get
      { return rclsScriptWord;
      }
      set
      { rclsScriptWord = value;
      }
    }
    #endregion
    #region Constructors
    public ScriptElement(ScriptElementKind aKind, string aName, int aIndex, ScriptWord aScriptWord)
    {
      Kind                = aKind;
      Name                = aName;
      Index               = aIndex;
      ScriptWord          = aScriptWord;
    }
    #endregion
    #region Interfaces
    #endregion
  }
}
