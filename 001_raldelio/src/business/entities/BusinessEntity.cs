/*
 * Describes a business entity as an XML-serializable object carrying a detail element and an image
 * file name, built on BaseObject with a fixed prefix and the BusinessEntity kind.
 */
using System;
using System.Xml.Serialization;
using raldelio.data.objects;

namespace raldelio.business.entities
{
  [Serializable]
  [XmlRoot(ElementName = "businessEntity", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  [XmlType(TypeName = "BusinessEntity", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class BusinessEntity : raldelio.data.objects.BaseObject
  {
    /// <summary>
    /// Starts as an empty ObjectDetail, so Detail is non-null until something assigns another
    /// value, including null.
    /// </summary>
    private ObjectDetail myDetail = new ObjectDetail();
    private string myImageFileName;

    public BusinessEntity()
      : base("BusinessEntity_", BasicBusinessEntity.BusinessEntity)
    {
    }

    [XmlElement("detail")]
    public ObjectDetail Detail
    {
      get => this.myDetail;
      set => this.myDetail = value;
    }

    [XmlElement("imageFileName")]
    public string ImageFileName
    {
      get => this.myImageFileName;
      set => this.myImageFileName = value;
    }
  }
}
