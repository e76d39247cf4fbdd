using System.Xml.Serialization;

namespace raldelio.business.objects
{
    /// <summary>
    /// Who may use a business library.
    /// </summary>
    [XmlType(TypeName = "BusinessObjectVisibility", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum BusinessObjectVisibility
    {
        Local
    }
}
