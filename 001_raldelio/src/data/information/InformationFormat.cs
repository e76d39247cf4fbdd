/*
 * Describes one information format, such as a file type, by a settings class name and a carrier
 * kind that are written to XML, plus a unique name kept only in memory; InformationKind holds a
 * list of these and searches them.
 */
using System;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using raldelio.data.objects;
using raldelio.data.database;
using raldelio.data.repository;
using raldelio.data.templates;
using raldelio.data.configuration;


namespace raldelio.data.information
{
    /// <summary>This class describes the information carrier objekts
    /// like Excel, ppt files, email, html-sites and so on</summary>
    [XmlType("InformationFormat", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "informationFormat", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class InformationFormat : BaseObject
    {
        private String _settingsClassName;
		/// <summary>
		/// A format counts as a File carrier unless XML or code sets another kind.
		/// </summary>
		private InformationCarrierKind _informationCarrier = InformationCarrierKind.File;
		/// <summary>
		/// Starts empty rather than null so the case-insensitive lookups in InformationKind can
		/// call ToUpper on it; being XmlIgnore, it keeps that empty value after deserialization
		/// until code sets it.
		/// </summary>
		private String _uniqueName = System.String.Empty;


        public InformationFormat():base()
        {
        }

		[XmlIgnore()]
		public String UniqueName
		{
			get
			{
				return _uniqueName;
			}
			set
			{
				_uniqueName = value;
			}
		}
        [XmlElement("settingsClassName")]
        public String SettingsClassName
        {
            get
            {
                return this._settingsClassName;
            }
            set
            {
				_settingsClassName = value;
            }
        }

		[XmlElement("informationCarrier")]
		public InformationCarrierKind InformationCarrier
		{
			get
			{
				return this._informationCarrier;
			}
			set
			{
				_informationCarrier = value;
			}
		}
	}
}
