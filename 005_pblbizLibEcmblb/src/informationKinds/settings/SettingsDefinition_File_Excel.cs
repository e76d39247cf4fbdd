/*
 * Holds spreadsheet import settings that XML serialization writes and reads back through the
 * public properties, while CheckValidity reports which required text settings are empty.
 */
using System;
using System.Xml.Serialization;
using raldelio.data;
using raldelio.system.tracking;
namespace pbl_bizLibEcm_blb.informationKinds.settings
{
    [Serializable]
    [XmlType("SettingsDefinition_File_Excel", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "settingsDefinition_File_Excel", IsNullable=false, Namespace="http://www.w3.org/2001/dkm.xsd")]
    public class SettingsDefinition_File_Excel : raldelio.data.settings.SettingsDefinition
    {
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create the object when loading
		/// saved settings.
		/// </summary>
		public SettingsDefinition_File_Excel () {}
        
        public enum ExcelVersions { _2003, _2007 }

        private string version; // worksheet version
        private string sheetName; // sheet name
        private bool hasHeader; // has header

        #region properties
        [XmlElement("version")]
        public string Version { get { return version; } set { version = value; } }
        [XmlElement("sheetName")]
        public string SheetName { get { return sheetName; } set { sheetName = value; } }
        [XmlElement("hasHeader")]
        public bool HasHeader { get { return hasHeader; } set { hasHeader = value; } }
        #endregion

        /// <summary>
        /// Both checks run independently, so an object missing both strings gets a log with two
        /// mustBeSolved errors, and an empty log means both are set; HasHeader is not checked
        /// because a bool always holds a value.
        /// </summary>
        public override TaskLog CheckValidity()
        {
            TaskLog taskLog = new TaskLog();

            if (string.IsNullOrEmpty(Version))  taskLog.AddTaskError("Version missing.",    TaskResult.TaskResultCriticality.mustBeSolved, "ext_docBird_syrenix", "");
            if (string.IsNullOrEmpty(SheetName)) taskLog.AddTaskError("Sheet name missing.", TaskResult.TaskResultCriticality.mustBeSolved, "ext_docBird_syrenix", "");

            return taskLog;
        }

    }
}
