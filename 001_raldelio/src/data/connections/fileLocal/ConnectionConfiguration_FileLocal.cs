/*
 * Describes a local file connection of the File data source kind. It has no settings beyond the
 * connection kind and editability, which are the two values its clone carries over.
 */
using raldelio.data.objects;
using System;
using System.Xml.Serialization;

namespace raldelio.data.connections.fileLocal
{
    [Serializable()]
    [XmlType(Namespace = "http://www.w3.org/2001/dkm.xsd", TypeName = "ConnectionConfiguration_FileLocal")]
    [XmlRoot(ElementName = "connectionConfiguration_FileLocal", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]

    public class ConnectionConfiguration_FileLocal : ConnectionConfiguration
    {
        public ConnectionConfiguration_FileLocal()
            : base(DataSourceKind.File)
        {
            ConnectionKind = ConnectionKind.FileLocal;
            IsEditable = IsEditableDefault;
        }

        /// <summary>
        /// DataSourceKind is not copied. The constructor sets it to File again, so it cannot differ
        /// from the source.
        /// </summary>
        public override BaseObject Clone()
        {
            return new ConnectionConfiguration_FileLocal() { ConnectionKind = ConnectionKind, IsEditable = IsEditable };
        }
    }
}
