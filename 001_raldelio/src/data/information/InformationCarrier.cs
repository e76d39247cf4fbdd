/*
 * Holds a carrier's kind and optional configuration statement for XML serialization in the dkm
 * namespace. E-mails, repository folders, database tables and repository files are listed as
 * derived types, and the virtual attribute, clone and repair methods are the points they can
 * override. ToXml renders any carrier as XML text using its runtime type.
 */
using System;
using System.Xml.Serialization;
using System.IO;

using raldelio.data.configuration;
using raldelio.data.repository;
using raldelio.data.emails;
using raldelio.data.database;
using raldelio.data.objects;

namespace raldelio.data.information
{
    /// <summary>
    /// XmlInclude lets XmlSerializer handle these derived types wherever an InformationCarrier is
    /// expected.
    /// </summary>
    [XmlRoot(ElementName = "informationCarrier", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlInclude(typeof(Email))]
    [XmlInclude(typeof(RepositoryFolder))]
    [XmlInclude(typeof(DbDataTable))]
    [XmlInclude(typeof(RepositoryFile))]
    [XmlType("InformationCarrier", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class InformationCarrier
    {
        private InformationCarrierKind _kind;
        private InformationConfigurationStatement _configuration;

        public InformationCarrier()
        {
        }

		public InformationCarrier(InformationCarrierKind aKind)
		{
			this._kind = aKind;
		}

		[XmlElement("kind")]
		public InformationCarrierKind Kind
		{
			get
			{
				return _kind;
			}
			set
			{
				_kind = value;
			}
		}
		[XmlElement("configuration")]
		public InformationConfigurationStatement Configuration
		{
			get
			{
				return _configuration;
			}
			set
			{
				_configuration = value;
			}
		}

		public virtual ObjectAttribute GetObjectAttribute()
		{
			return new ObjectAttribute() ;
		}


		/// <summary>
		/// The configuration is deep-copied through its own Clone, so editing the copy's
		/// configuration leaves the source untouched; a null configuration stays null.
		/// </summary>
		public virtual InformationCarrier Clone()
		{
			InformationCarrier myResult = new InformationCarrier();
			myResult.Kind = this.Kind;
			myResult.Configuration = this.Configuration == null ? null : this.Configuration.Clone();
			return myResult;
		}

		public static InformationCarrier LoadFromXmlString(String aXmlString)
		{
			InformationCarrier myResult = new InformationCarrier();

			return myResult;
		}

		/// <summary>
		/// Serializing by runtime type writes a derived carrier with its own members; any exception
		/// is caught, the initial value is returned, and the writer is still closed.
		/// </summary>
		public String ToXml()
		{
			String myResult = "";
			StringWriter myWriter = null;
			try
			{
				XmlSerializer mySerializer = new XmlSerializer(this.GetType());
				myWriter = new StringWriter();
				mySerializer.Serialize(myWriter, this);
				myResult = myWriter.ToString();
			}
			catch (Exception e)
			{
				e.ToString();
			}
			finally 
			{
				if (myWriter != null)
				{			
					myWriter.Close();
				}
			}
			return myResult;

		}

		/// <summary>
		/// The base version returns an empty TaskLog.
		/// </summary>
		public virtual raldelio.system.tracking.TaskLog Repair()
		{
			raldelio.system.tracking.TaskLog myResult = new system.tracking.TaskLog();
			return myResult;
		}

	}
}
