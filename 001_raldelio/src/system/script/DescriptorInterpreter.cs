/*
 * Declares the enums and key struct for script data expressions: how a value is read, whether a
 * literal may run as a script, and a word key pairing a name with an id.
 */
using System;

namespace raldelio.system.script
{
    public enum DataExpressionKind
    {
        /// <summary>
        /// Six names share 0, so a switch can use only one of them as a case label.
        /// </summary>
        Literal = 0,
        String = Literal,
        Interpreted = Literal,
        DesignTime = Literal,
        Value = Literal,
        ValueAsValue = Literal,
        Script = 1,
        EVALUATION = Script,
        XPath = 2,
    }

    public enum DataExpressionLiteralMode
    {
        NeverAsScript = 0,
        PossiblyAsScript = 1,
        Automatic = PossiblyAsScript,
    }

    public enum DataExpressionType
    {
        Literal = 0,
        Script = 1,
        Both = 2,
        /// <summary>
        /// At 3, so an unset field defaults to Literal rather than None.
        /// </summary>
        None = 3,
    }

    public struct DynamicScriptWordKey
    {
        public String Name;
        public Int64 Id;
    }
}
