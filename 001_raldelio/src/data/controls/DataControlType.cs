using System;
using System.Xml.Serialization;

namespace raldelio.data.controls
{
    /// <summary>
    /// The screen control that shows an attribute; the attribute only carries it.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "DataControlType", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class DataControlType
    {
    }
}
