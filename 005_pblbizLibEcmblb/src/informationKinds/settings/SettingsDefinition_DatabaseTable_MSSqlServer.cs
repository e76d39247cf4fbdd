/*
 * Holds settings for a SQL Server database table as an XML-serializable SettingsDefinition that
 * adds only an XSD file path to what the base type carries. Its XmlType and XmlRoot attributes fix
 * the element names and namespace used when it is written or read.
 */
using System;
using System.Xml.Serialization;
using raldelio.data.database;
using raldelio.data.objects;
using raldelio.data.settings;
using raldelio.system.tracking;

namespace pbl_bizLibEcm_blb.informationKinds.settings
{
	[Serializable]
	[XmlType("SettingsDefinition_DatabaseTable_MSSqlServer", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "settingsDefinition_DatabaseTable_MSSqlServer", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]

	public class SettingsDefinition_DatabaseTable_MSSqlServer : SettingsDefinition
	{
		///  <summary>
		///   Path to xsd file
		///  </summary>
		[XmlElement("xsdFilePath")]
		public string XsdFilePath;

	}
}
