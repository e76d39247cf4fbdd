/*
 * Keeps the list of business libraries known to the central dictionary and can serialize itself to
 * XML. Lookups go through this list: by name, ignoring case, or as a plain list of names. The
 * class is abstract, so ToXml always serializes some derived type, whose own members are included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.business.libraries;

namespace raldelio.business.dictionaries
{
  [XmlRoot(ElementName = "centralBusinessDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  [XmlType(TypeName = "CentralBusinessDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public abstract class CentralBusinessDictionary : raldelio.data.objects.BaseObject
  {
    private List<BusinessLibrary> myBusinessLibraries = new List<BusinessLibrary>();

    public CentralBusinessDictionary()
    {
    }

    /// <summary>
    /// Get-only, so XmlSerializer adds deserialized libraries into the existing list; the null
    /// check keeps it usable.
    /// </summary>
    [XmlArrayItem("businessLibrary")]
    [XmlArray("businessLibraries")]
    public List<BusinessLibrary> BusinessLibraries
    {
      get
      {
        if (this.myBusinessLibraries == null)
          this.myBusinessLibraries = new List<BusinessLibrary>();
        return this.myBusinessLibraries;
      }
    }

    /// <summary>
    /// Compares upper-cased names, so "Sales" finds a library named "SALES"; the first match in
    /// list order wins, and libraries with a null name are skipped.
    /// </summary>
    public BusinessLibrary GetBusinessLibraryWithName(string aName)
    {
      if (aName == null)
        return null;
      foreach (BusinessLibrary businessLibrary in this.myBusinessLibraries)
      {
        if (businessLibrary.Name != null && businessLibrary.Name.ToUpper() == aName.ToUpper())
          return businessLibrary;
      }
      return null;
    }

    /// <summary>
    /// Names are copied as they are, in list order, including null names and duplicates.
    /// </summary>
    public List<string> GetBusinessLibraryNames()
    {
      List<string> stringList = new List<string>();
      foreach (BusinessLibrary businessLibrary in this.myBusinessLibraries)
        stringList.Add(businessLibrary.Name);
      return stringList;
    }

    /// <summary>
    /// Returns an empty string when serialization throws.
    /// </summary>
    public string ToXml()
    {
      string str = "";
      StringWriter output = null;
      try
      {
        XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
        output = new StringWriter();
        xmlSerializer.Serialize(output, this);
        str = output.ToString();
      }
      catch (Exception ex)
      {
      }
      finally
      {
        output?.Close();
      }
      return str;
    }
  }
}
