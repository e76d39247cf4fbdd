/*
 * Holds a value that is either plain literal text or a script and resolves it to a string. The
 * one-string constructor decides between the two from a leading equals sign. GetValue then picks
 * the literal or the script according to the requested kind. When it is given a ScriptInterpreter,
 * it runs the script with the supplied variables and merges the interpreter's log into the
 * caller's log.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.ComponentModel;
using raldelio.system.tracking;

namespace raldelio.system.script
{ /// <summary>
  /// Provides a data expression test management.
  /// Contains a literal item and a script to be interpreted.
  /// </summary>
  [Serializable]
  public class DataExpression
  {
    #region Properties
    private string rstrLiteral;
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public virtual string Literal
    {
      get { return rstrLiteral; }
      set { rstrLiteral = value; }
    }
    private string rstrScript;
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public virtual string Script
    {
      get { return rstrScript; }
      set { rstrScript = value; }
    }
    /// <summary>
    /// Defaults to Automatic, which is what lets the one-string constructor treat a leading equals
    /// sign as a script marker.
    /// </summary>
    private DataExpressionLiteralMode renLiteralMode = DataExpressionLiteralMode.Automatic;
    /// <summary>
    /// Set the default method to be applied when a var is to be get
    /// </summary>
    public DataExpressionLiteralMode LiteralMode
    {
      get
      {
        return renLiteralMode;
      }
      set
      {
        renLiteralMode = value;
      }
    }
   
    #endregion
    #region Constructors
    public DataExpression()
    {
    }
    /*! constructor */
    public DataExpression(string aValue)
    {
      // LiteralMode still holds its Automatic default at this point, so any value that starts with
      // an equals sign is a script: "=a+b" gives the script "a+b" and a null literal, while "a+b"
      // or null becomes the literal.
      if (   aValue != null
          && aValue.StartsWith("=")
          && LiteralMode == DataExpressionLiteralMode.Automatic)
      { rstrLiteral = null;
        rstrScript  = aValue.Substring(1);
      }
      else
      { rstrLiteral = aValue;
        rstrScript  = null;
      }
    }
    /*! constructor */
    public DataExpression(string aLiteral, string aScript)
    {
      rstrLiteral = aLiteral;
      rstrScript  = aScript;
    }
    #endregion
    #region Interfaces
    #region Methods
    public DataExpressionType GetExpressionType()
    {
      if (rstrLiteral != null && rstrScript != null) 
      { return DataExpressionType.Both;
      }
      else if (rstrScript != null)
      { return DataExpressionType.Script;
      }
      else if (rstrLiteral != null)
      { return DataExpressionType.Literal;
      }
      else
      { return DataExpressionType.None;
      }
    }

    public string GetValue(DataExpressionKind aDefaultMode, Hashtable someInterpretationVariables)
    {
      // Returns raw text and interprets nothing: the Script kind prefers the script and falls back
      // to the literal, every other kind does the opposite, and a null result becomes an empty
      // string.
      string vValue = "";
      switch (aDefaultMode)
      {
        case DataExpressionKind.Script:
          {
            string vScript = rstrScript;
            if (vScript != null)
            { vValue = vScript;
            }
            else
            { vValue = rstrLiteral;
            }
            break;
          }
        default:
          {
            if (rstrLiteral == null)
            { vValue = rstrScript;
            }
            else
            { vValue = rstrLiteral;
            }
            break;
          }
      }
      if (vValue == null)
      {
        vValue = "";
      }
      return vValue;
    }
    public string GetValue(DataExpressionKind aDataExpressionKind, ScriptInterpreter aScriptInterpreter, Hashtable someInterpretationVariables)
    {
      // The log made here receives the interpretation results and is then discarded, so callers of
      // this overload get only the value.
      TaskLog vTaskLog = new TaskLog(TaskLog.LogMode.Tool);
      return GetValue(aDataExpressionKind, aScriptInterpreter, ref vTaskLog, someInterpretationVariables);
    }
    public string GetValue(DataExpressionKind aDataExpressionKind, ScriptInterpreter aScriptInterpreter, ref TaskLog aTaskLog, Hashtable someInterpretationVariables)
    {
      TaskLog vTaskLog = new TaskLog(TaskLog.LogMode.Tool);
      string vValue = "";
      // For the Script kind, the script runs through the interpreter when both exist, the script
      // text is returned as is when there is no interpreter, and the literal is returned when
      // there is no script. For other kinds, the script is interpreted only when the literal is
      // null and an interpreter exists; otherwise the literal is returned.
      switch (aDataExpressionKind)
      {
        case DataExpressionKind.Script:
          { 
            string vScript = rstrScript;
            if (vScript != null)
            { if (aScriptInterpreter == null)
              {	vValue = rstrScript;
              }
              else
              { vTaskLog.AddTaskResults(aScriptInterpreter.Interpret(rstrScript, out vValue, someInterpretationVariables));
              }
            }
            else
            { vValue = rstrLiteral;
            }
            break;
          }
        default:
          {
            if (   rstrLiteral == null
                && aScriptInterpreter != null)
            { vTaskLog = aScriptInterpreter.Interpret(rstrScript, out vValue, someInterpretationVariables);
            }
            else
            { vValue = rstrLiteral;
            }
            break;
          }
      }
      if (vValue == null)
      { vValue = "";
      }
      // Results reach the caller only by being appended to the caller's log; a null log drops
      // them.
      if (aTaskLog != null)
      { aTaskLog.AddTaskResults(vTaskLog);
      }
      return vValue;
    }
    #endregion
    #endregion
  }
}
