/*
 * Loads message settings from an XML file. The file is parsed with DTDs prohibited and no
 * resolver, then checked against schemas embedded in two assemblies. Only if that check passes is
 * the file read again and deserialized into BasicMessageSettings. Failures are written to the
 * supplied task log instead of being thrown. Callers then use GetCaseWithId to find a case by its
 * id.
 */
#region References

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using raldelio.data.serialization;
using raldelio.system.tracking;
using System.Xml;
using System.Xml.Schema;

#endregion

namespace pbl_bizLibMessages_blb.classes.settings
{

  [XmlRoot(ElementName = "basicMessageSettings", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
  [XmlType("BasicMessageSettings", Namespace = "http://www.w3.org/2001/dkm.xsd")]
  public class BasicMessageSettings
  {

    private string myId;

    [XmlAttribute("id")]
    public string Id
    {
      get { return myId; }
      set { myId = value; }
    }

    private List<BasicMessageSettingsCase> myCases;

    [XmlArrayItem("case")]
    [XmlArray("cases")]
    public List<BasicMessageSettingsCase> Cases
    {
      get { return myCases; }
      set { myCases = value; }
    }

    /// <summary>
    /// Upper-cases both ids before comparing, so "welcome" matches "WELCOME". It returns the first
    /// match in list order, and null when Cases is null or no id matches.
    /// </summary>
    public BasicMessageSettingsCase GetCaseWithId(string aId)
    {
      if (myCases != null)
      {
        foreach (BasicMessageSettingsCase tmpBasicMessageSettingsCase in myCases)
        {
          if (tmpBasicMessageSettingsCase.Id.ToUpper().Equals(aId.ToUpper())) { return tmpBasicMessageSettingsCase; }
        }
      }
      return null;
    }

    public static BasicMessageSettings Load(string aFilePath, TaskLog aLoadTaskLog)
    {
      // Starts as an empty instance, so every failure path returns an object whose Id and Cases
      // are null, never a null result.
      BasicMessageSettings tmpResult = new BasicMessageSettings();
      System.IO.StreamReader tmpXmlFileReader = null;
      try
      {
        XDocument tmpXmlDoc;
        using (XmlReader tmpXmlDocReader = XmlReader.Create(aFilePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
        {
          tmpXmlDoc = XDocument.Load(tmpXmlDocReader);
        }
        System.Xml.Schema.XmlSchemaSet tmpXmlSchemaSet = new System.Xml.Schema.XmlSchemaSet();
        // All six schemas are loaded by resource name into one set, and that set is used for a
        // single validation pass over the document.
        XsdLoader.LoadXmlSchemaSet(tmpXmlSchemaSet, Assembly.Load("raldelio"), new List<string>() { "raldelio.data.xsd.UserContact.xsd", "raldelio.data.xsd.GlobalObjectAttribute.xsd", "raldelio.data.xsd.GlobalObjectAttributeValue.xsd" });
        XsdLoader.LoadXmlSchemaSet(tmpXmlSchemaSet, Assembly.Load("cor_runtime_syrenix"), new List<string>() { "cor_runtime_syrenix.data.xsd.BasicMessageSettings.xsd", "cor_runtime_syrenix.data.xsd.BasicMessageSettingsCase.xsd", "cor_runtime_syrenix.data.xsd.BasicMessage.xsd" });
        bool tmpIsValid = true;
        // The handler runs once for each validation problem, so one bad file can add several log
        // entries. It only clears the flag, and the check below decides whether to deserialize.
        tmpXmlDoc.Validate(tmpXmlSchemaSet, (o, e) => {tmpIsValid = false; aLoadTaskLog.AddTaskException("File '" + aFilePath + "' not valid.", TaskResult.TaskResultCriticality.ERROR, "", e.Message);});
        if (tmpIsValid)
        {
          XmlSerializer tmpXmlSerialiser = new XmlSerializer(typeof(BasicMessageSettings));
          // The file is opened a second time because the XDocument was used only for validation.
          // This reader is closed in the finally block.
          tmpXmlFileReader = new System.IO.StreamReader(aFilePath);
          tmpResult = (BasicMessageSettings)tmpXmlSerialiser.Deserialize(XmlReader.Create(tmpXmlFileReader));
        }
      }
      catch (Exception tmpException)
      {
        // Catches any exception from reading, validating or deserializing the file. The empty
        // instance created above is then returned.
        aLoadTaskLog.AddTaskException(tmpException, TaskResult.TaskResultCriticality.ERROR, "");
      }
      finally
      {
        if (tmpXmlFileReader != null) { tmpXmlFileReader.Close(); }
      }
      return tmpResult;
    }

  }

}
