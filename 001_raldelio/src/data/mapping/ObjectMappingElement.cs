/*
 * Pairs an input expression with an output expression so that one mapping entry can be stored in
 * XML and evaluated later. Both sides are read the same way: each getter asks its DataExpression
 * for a value of the XPath kind, passing on the caller's interpreter and variable table. A side
 * that is null yields an empty string.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

using raldelio.system.script;
using raldelio.data.information;
using raldelio.data.objects;

namespace raldelio.data.mapping
{
    [Serializable]
    [XmlRoot(ElementName="objectMappingElement", Namespace="http://www.w3.org/2001/dkm.xsd", IsNullable=false)]
    [XmlType("ObjectMappingElement", Namespace="http://www.w3.org/2001/dkm.xsd")]
    public class ObjectMappingElement
    {
        #region Variables

        private DataExpression input;
        private DataExpression output;

        #endregion

        #region Constructor

        public ObjectMappingElement()
        {
        }

        /// <summary>
        /// Assigns through the properties; either argument may be null, and the getters later treat
        /// a null side as empty.
        /// </summary>
        public ObjectMappingElement(DataExpression aInput, DataExpression aOutput)
        {
            Input = aInput;
            Output = aOutput;
        }

        #endregion

        #region Properties

        [XmlElement("input")]
        public DataExpression Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
            }
        }

        [XmlElement("output")]
        public DataExpression Output
        {
            get
            {
                return output;
            }
            set
            {
                output = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The evaluation kind is fixed to XPath here, so callers cannot choose another kind
        /// through this method.
        /// </summary>
        public String GetInput(ScriptInterpreter aScriptInterpreter, System.Collections.Hashtable someInterpretationVariables)
        {
            if (input != null)
            {
                return input.GetValue(DataExpressionKind.XPath, aScriptInterpreter, someInterpretationVariables);
            }
            return "";
        }

        public String GetOutput(ScriptInterpreter aScriptInterpreter, System.Collections.Hashtable someInterpretationVariables)
        {
            if (output != null)
            {
                return output.GetValue(DataExpressionKind.XPath, aScriptInterpreter, someInterpretationVariables);
            }
            return "";
        }

        #endregion
    }
}
