/*
 * Loads XSD schemas that are embedded as manifest resources of an assembly into a schema set,
 * creates the set when null is passed, and returns it.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace raldelio.data.serialization {
  public class XsdLoader
  {
    public static XmlSchemaSet LoadXmlSchemaSet(XmlSchemaSet aXmlSchemaSet, Assembly  aAssembly, List<string> someXsdResources)
    {
      if (aXmlSchemaSet == null) {
        aXmlSchemaSet = new XmlSchemaSet();
      }
      foreach (string vXsdResource in someXsdResources) {
        Stream vStream = aAssembly.GetManifestResourceStream(vXsdResource);
        // Every schema is registered under its own target namespace.
        aXmlSchemaSet.Add(null, XmlReader.Create(new StreamReader(vStream)));
      }
      return aXmlSchemaSet;
    }
  }
}
