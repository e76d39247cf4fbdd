/*
 * Holds XML-serializable settings for reading a delimited plain-text file: field and text
 * delimiters, encoding, header and fixed-size flags, and a template variant id. The constructor
 * gives every value except Encoding a default, so a freshly built instance fails CheckValidity
 * until Encoding is set. CheckValidity reports problems through a TaskLog rather than throwing.
 */
using System;
using System.Xml.Serialization;
using raldelio.system.tracking;

namespace pbl_bizLibEcm_blb.informationKinds.settings
{
	[Serializable]
	[XmlType("SettingsDefinition_File_PlainTextDelimited", Namespace = "http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName = "settingsDefinition_File_PlainTextDelimited", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
	public class SettingsDefinition_File_PlainTextDelimited : raldelio.data.settings.SettingsDefinition
	{
		private string fieldDelimiter;
		private string textDelimiter;
		private string encoding;
		private bool hasHeader;
		private bool isSizeFixed;
		private string templateVariantId;

		/// <summary>
		/// Defaults are a tab between fields, a double quote around text, a header row present, no
		/// fixed size and the variant id "*". Encoding is left null.
		/// </summary>
		public SettingsDefinition_File_PlainTextDelimited()
		{
			IsSizeFixed = false;
			TemplateVariantId = "*";
			TextDelimiter = "\"";
			FieldDelimiter = "\t";
			HasHeader = true;
			IsSizeFixed = false;
		}

		
		[XmlElement("fieldDelimiter")]
		public string FieldDelimiter
		{
			get
			{
				return fieldDelimiter;
			}
			set
			{
				fieldDelimiter = value;
			}
		}

		[XmlElement("textDelimiter")]
		public string TextDelimiter
		{
			get
			{
				return textDelimiter;
			}
			set
			{
				textDelimiter = value;
			}
		}

		[XmlElement("encoding")]
		public string Encoding
		{
			get
			{
				return encoding;
			}
			set
			{
				encoding = value;
			}
		}

		[XmlElement("hasHeader")]
		public bool HasHeader
		{
			get
			{
				return hasHeader;
			}
			set
			{
				hasHeader = value;
			}
		}

		[XmlElement("isSizeFixed")]
		public bool IsSizeFixed
		{
			get
			{
				return isSizeFixed;
			}
			set
			{
				isSizeFixed = value;
			}
		}

		[XmlElement("templateVariantId")]
		public string TemplateVariantId
		{
			get
			{
				return templateVariantId;
			}
			set
			{
				templateVariantId = value;
			}
		}

		/// <summary>
		/// Each of Encoding, FieldDelimiter and TextDelimiter that is null or empty adds its own
		/// Critical error, so one call can report up to three errors. When all three are set, the
		/// returned log has no errors added.
		/// </summary>
		public override TaskLog CheckValidity()
		{
			TaskLog taskLog = new TaskLog();

			if (string.IsNullOrEmpty(Encoding))
			{
				taskLog.AddTaskError("Encoding missing.", TaskResult.TaskResultCriticality.Critical, "ext_docBird_syrenix", "");
			}

			if (string.IsNullOrEmpty(FieldDelimiter))
			{
				taskLog.AddTaskError("Field delimiter missing.", TaskResult.TaskResultCriticality.Critical, "ext_docBird_syrenix", "");
			}
			if (string.IsNullOrEmpty(TextDelimiter))
			{
				taskLog.AddTaskError("Text delimiter missing.", TaskResult.TaskResultCriticality.Critical, "ext_docBird_syrenix", "");
			}

			return taskLog;
		}

	}
}
