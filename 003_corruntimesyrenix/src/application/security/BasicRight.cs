/*
 * Represents an access right as one uppercase letter ranked N < R < W < X, with the empty string
 * below all of them, and offers equality, ordering, Max and Min over it. Every comparison
 * uppercases both sides, so comparisons ignore case.
 */
using System;
using raldelio.system.script;
using System.Xml.Serialization;
using raldelio.system.tracking;

namespace cor_runtime_syrenix.application.security
{
  [Serializable]
  public class BasicRight
  {
    private string _value = "";

    public BasicRight(string aValue)
    {
      if (aValue != null)
      {
        _value = aValue.ToUpper();
      }
    }
    
    /// <summary>
    /// Evaluates the expression as a value through the interpreter with logging disabled. A null
    /// expression leaves the right empty.
    /// </summary>
    public BasicRight(ScriptInterpreter aScriptInterpreter, DataExpression aExpression)
    {
      if (aExpression != null)
      {
        TaskLog lTaskLog = new TaskLog(TaskLog.LogMode.Disabled);
        _value = aExpression.GetValue(DataExpressionKind.ValueAsValue, aScriptInterpreter, ref lTaskLog, null).ToUpper();
      }
    }

    public string GetValue()
    {
      return _value.ToUpper();
    }

    /// <summary>
    /// aValue must not be null, because ToUpper is called on it.
    /// </summary>
    public bool IsEqualsTo(string aValue)
    {
      aValue = aValue.ToUpper();

      return (_value == aValue);
    }

    public bool IsEqualsTo(BasicRight aObjectRight)
    {
      if (aObjectRight == null) return false;

      string lValue = aObjectRight.GetValue();

      return IsEqualsTo(lValue);
    }

    /// <summary>
    /// An empty aValue ranks lowest, so the result is true even when this right is empty too. Any
    /// aValue outside N, R, W and X gives false. Example: this W against R gives true, and against
    /// X gives false.
    /// </summary>
    public bool IsGreaterThan(string aValue)
    {
      aValue = aValue.ToUpper();

      return ((aValue == "") ||
              ((aValue == "N") && ((_value == "R") || (_value == "W") || (_value == "X"))) ||
              ((aValue == "R") && ((_value == "W") || (_value == "X"))) ||
              ((aValue == "W") && (_value == "X")));
    }

    public bool IsGreaterThan(BasicRight aObjectRight)
    {
      if (aObjectRight == null) return false;

      string lValue = aObjectRight.GetValue();

      return IsGreaterThan(lValue);
    }

    public bool IsLessThan(string aValue)
    {
      aValue = aValue.ToUpper();

      // Defined as neither equal nor greater, so an unknown letter ranks above everything else: X
      // compared with Z gives true.
      return ((IsEqualsTo(aValue) == false) && (IsGreaterThan(aValue) == false));
    }

    public bool IsLessThan(BasicRight aObjectRight)
    {
      if (aObjectRight == null) return false;

      string lValue = aObjectRight.GetValue();

      return IsLessThan(lValue);
    }

    /// <summary>
    /// aValue is wrapped in a DataExpression and evaluated, not compared as literal text.
    /// </summary>
    public BasicRight Max(ScriptInterpreter aScriptInterpreter, string aValue)
    {
      BasicRight lObjectRight = new BasicRight(aScriptInterpreter, new DataExpression(aValue));

      return Max(lObjectRight);
    }

    public BasicRight Max(BasicRight aObjectRight)
    {
      if (aObjectRight == null) return this;

      string lValue = aObjectRight.GetValue();

      // For equal rights this test is false, so the argument is returned instead of this.
      if (IsGreaterThan(lValue)) return this;

      return aObjectRight;
    }

    public BasicRight Min(ScriptInterpreter aScriptInterpreter, string aValue)
    {
      BasicRight lObjectRight = new BasicRight(aScriptInterpreter, new DataExpression(aValue));

      return Min(lObjectRight);
    }


    public BasicRight Min(BasicRight aObjectRight)
    {
      if (aObjectRight == null) return this;

      string lValue = aObjectRight.GetValue();

      // Example: this X with argument R returns R. For equal rights the test is false, so this is
      // returned.
      if (IsGreaterThan(lValue)) return aObjectRight;

      return this;
    }
  }
}
