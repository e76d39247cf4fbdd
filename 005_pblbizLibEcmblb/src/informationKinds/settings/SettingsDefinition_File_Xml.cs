/*
 * Holds XML-serializable settings for an XML file, adding only an XSD file path to the base
 * SettingsDefinition.
 */
using System;
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.informationKinds.settings
{
	[Serializable]
	[XmlType("SettingsDefinition_File_Xml", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "settingsDefinition_File_Xml", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
	public class SettingsDefinition_File_Xml : raldelio.data.settings.SettingsDefinition
	{
		///  <summary>
		///   Path to xsd file
		///  </summary>
		[XmlElement("xsdFilePath")]
		public string XsdFilePath;

	}
}
