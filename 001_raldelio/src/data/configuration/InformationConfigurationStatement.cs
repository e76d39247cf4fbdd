using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using raldelio.data;
using raldelio.data.objects;
using raldelio.data.templates;
using raldelio.data.controls;
using raldelio.data.@global;
using raldelio.data.information;
using raldelio.system.tracking;
using raldelio.data.settings;

namespace raldelio.data.configuration
{
    /// <summary>
    /// Declaración de configuración de información.
    /// Soporta la incorporación de la plantilla de información.
    /// </summary>
    [Serializable]
    [XmlType("InformationConfigurationStatement", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot("informationConfigurationStatement", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class InformationConfigurationStatement
    {    
        public InformationConfigurationStatement()
        {
        }

        /// <summary>
        /// The lists passed in are stored as given without copying, so later changes by the caller
        /// are visible here; a null argument replaces the default list with just Definition.
        /// </summary>
        public InformationConfigurationStatement(List<InformationSpecificationLevel> someSettingsSpecificationLevels
            , List<InformationSpecificationLevel> someTemplateSpecificationLevels)
        {
            this.SettingsSpecificationLevels = someSettingsSpecificationLevels;
            this.TemplateSpecificationLevels = someTemplateSpecificationLevels;
        }
        /// <summary>
        /// Ruta de alcance
        /// </summary>
        private string myTargetGroupId = "";

        /// <summary>
        /// Ruta de alcance
        /// </summary>
        [XmlElement("targetGroupId")]
        public string TargetGroupId
        {
            get { return myTargetGroupId; }
            set { myTargetGroupId = value; }
        }

        /// <summary>
        /// Título de ruta
        /// </summary>
        private GlobalObjectAttribute myTargetGroupTitle = new GlobalObjectAttribute();

        /// <summary>
        /// Título de ruta
        /// </summary>
        [XmlElement("targetGroupTitle")]
        public GlobalObjectAttribute TargetGroupTitle
        {
            get { return myTargetGroupTitle; }
            set { myTargetGroupTitle = value; }
        }

        /// <summary>
        /// Destino
        /// </summary>
        private string myTargetId = "";

        /// <summary>
        /// Destino
        /// </summary>
        [XmlElement("targetId")]
        public string TargetId
        {
            get { return myTargetId; }
            set { myTargetId = value; }
        }

        /// <summary>
        /// Sistema de categoría de destino
        /// </summary>
        private string myTargetKind;

        /// <summary>
        /// Sistema de categoría de destino
        /// </summary>
        [XmlElement("targetKind")]
        public string TargetKind
        {
            get { return myTargetKind; }
            set { myTargetKind = value; }
        }

        /// <summary>
        /// Título de destino
        /// </summary>
        private GlobalObjectAttribute myTargetTitle = new GlobalObjectAttribute();

        /// <summary>
        /// Título de destino
        /// </summary>
        [XmlElement("targetTitle")]
        public GlobalObjectAttribute TargetTitle
        {
            get { return myTargetTitle; }
            set { myTargetTitle = value; }
        }

        /// <summary>
        /// Unique name de formato de información
        /// </summary>
        private string myInformationFormatUniqueName = "";

        /// <summary>
        /// Unique name de formato de información
        /// </summary>
        [XmlElement("informationFormatUniqueName")]
        public string InformationFormatUniqueName
        {
            get { return myInformationFormatUniqueName; }
            set { myInformationFormatUniqueName = value; }
        }

        /// <summary>
        /// SettingsRequirementLevel
        /// </summary>
        private InformationRequirementLevel mySettingsRequirementLevel = InformationRequirementLevel.Optional;

        /// <summary>
        /// SettingsRequirementLevel
        /// </summary>
        [XmlElement("settingsRequirementLevel")]
        public InformationRequirementLevel SettingsRequirementLevel
        {
            get { return mySettingsRequirementLevel; }
            set { mySettingsRequirementLevel = value; }
        }

        /// <summary>
        /// TemplateDefinitionReference
        /// </summary>
        private InformationReference myTemplateDefinitionReference;

        /// <summary>
        /// TemplateDefinitionReference
        /// </summary>
        [XmlElement("templateReference")]
        public InformationReference TemplateDefinitionReference
        {
            get { return myTemplateDefinitionReference; }
            set { myTemplateDefinitionReference = value; }
        }

        private InformationReference mySettingsDefinitionReference;
        /// <summary>
        /// SettingsDefinitionReference
        /// </summary>
        [XmlElement("settingsDefinitionReference")]
        public InformationReference SettingsDefinitionReference
        {
            get { return mySettingsDefinitionReference; }
            set { mySettingsDefinitionReference = value; }
        }


        /// <summary>
        /// TemplateDefinitionObject
        /// </summary>
        private BaseDataTemplate myTemplateDefinitionObject;

        /// <summary>
        /// TemplateDefinitionObject
        /// </summary>
        [XmlIgnore]
        public BaseDataTemplate TemplateDefinitionObject
        {
            // Not serialized, so after deserialization it is null until assigned.
            get { return myTemplateDefinitionObject; }
            set { myTemplateDefinitionObject = value; }
        }

        private SettingsDefinition mySettingsDefinitionObject;
        /// <summary>
        /// SettingsDefinitionObject
        /// </summary>
        [XmlIgnore]
        public SettingsDefinition SettingsDefinitionObject
        {
            // Not serialized; GetSettingString and GetSettingObject fall back to defaults while
            // this is null.
            get { return mySettingsDefinitionObject; }
            set { mySettingsDefinitionObject = value; }
        }

        /// <summary>
        /// Unique name de especie de información
        /// </summary>
        private string myInformationKindUniqueName = "";

        /// <summary>
        /// Unique name de especie de información
        /// </summary>
        [XmlElement("informationKindUniqueName")]
        public string InformationKindUniqueName
        {
            get { return myInformationKindUniqueName; }
            set { myInformationKindUniqueName = value; }
        }

        /// <summary>
        /// Niveles de especificación admitidos para la definición
        /// </summary>
        private List<InformationSpecificationLevel> mySettingsSpecificationLevels = new List<InformationSpecificationLevel>() { InformationSpecificationLevel.Definition };

        /// <summary>
        /// Niveles de especificación admitidos para la definición
        /// </summary>
        [XmlArray("settingsSpecificationLevels"), XmlArrayItem("add.level")]
        public List<InformationSpecificationLevel> SettingsSpecificationLevels
        {
            get { return mySettingsSpecificationLevels; }
            set { mySettingsSpecificationLevels = value; }
        }

        /// <summary>
        /// Niveles de especificación admitidos para la plantilla
        /// </summary>
        private List<InformationSpecificationLevel> myTemplateSpecificationLevels = new List<InformationSpecificationLevel>() { InformationSpecificationLevel.Definition };

        /// <summary>
        /// Niveles de especificación admitidos para la plantilla
        /// </summary>
        [XmlArray("templateSpecificationLevels"), XmlArrayItem("add.level")]
        public List<InformationSpecificationLevel> TemplateSpecificationLevels
        {
            get { return myTemplateSpecificationLevels; }
            set { myTemplateSpecificationLevels = value; }
        }

        /// <summary>
        /// Clonar
        /// </summary>
        /// <returns></returns>
        public virtual InformationConfigurationStatement Clone()
        {
            // Most members are shared with the original, including the titles, the references
            // and the loaded objects. SettingsSpecificationLevels and TemplateSpecificationLevels
            // each get a new list.
            InformationConfigurationStatement tInformationStatement = new InformationConfigurationStatement()
            {
                InformationFormatUniqueName = this.InformationFormatUniqueName,
                InformationKindUniqueName = this.InformationKindUniqueName,
                SettingsDefinitionObject = this.SettingsDefinitionObject,
                SettingsRequirementLevel = this.SettingsRequirementLevel,
                SettingsDefinitionReference = this.SettingsDefinitionReference,
                SettingsSpecificationLevels = new List<InformationSpecificationLevel>(this.SettingsSpecificationLevels),
                TargetGroupId = this.TargetGroupId,
                TargetGroupTitle = this.TargetGroupTitle,
                TargetId = this.TargetId,
                TargetKind = this.TargetKind,
                TargetTitle = this.TargetTitle,
                TemplateDefinitionObject = this.TemplateDefinitionObject,
                TemplateDefinitionReference = this.TemplateDefinitionReference,
                TemplateSpecificationLevels = new List<InformationSpecificationLevel>(this.TemplateSpecificationLevels)
            };
            return tInformationStatement;
        }

        /// <summary>
        /// Reparar.
        /// </summary>
        /// <returns></returns>
        public TaskLog Repair(InformationConfigurationStatement aInformationConfigurationStatement)
        {
            // The returned log is always new and empty; a null argument leaves every field
            // unchanged.
            TaskLog tTaskLog = new TaskLog();
            if (aInformationConfigurationStatement != null)
            {
                // Both level lists are copied into new lists, so later edits to the source's lists
                // do not affect this statement.
                this.myTemplateSpecificationLevels = new List<InformationSpecificationLevel>(aInformationConfigurationStatement.TemplateSpecificationLevels);
                this.mySettingsRequirementLevel = aInformationConfigurationStatement.SettingsRequirementLevel;
                this.mySettingsSpecificationLevels = new List<InformationSpecificationLevel>(aInformationConfigurationStatement.SettingsSpecificationLevels);
                this.myTargetGroupId = aInformationConfigurationStatement.TargetGroupId;
                // The title objects are taken by reference and end up shared with the source
                // statement.
                this.myTargetGroupTitle = aInformationConfigurationStatement.TargetGroupTitle;
                this.myTargetId = aInformationConfigurationStatement.TargetId;
                this.myTargetKind = aInformationConfigurationStatement.TargetKind;
                // The format and kind unique names, the definition references and the loaded
                // objects are left untouched.
                this.myTargetTitle = aInformationConfigurationStatement.TargetTitle;
            }
            return tTaskLog;
        }

        /// <summary>
        /// Obtener string de configuración
        /// </summary>
        /// <param name="aName"></param>
        /// <returns></returns>
        public string GetSettingString(string aName)
        {
            // With no settings definition loaded, every name gives an empty string rather than an
            // exception.
            if (mySettingsDefinitionObject == null)
                return "";
            return mySettingsDefinitionObject.GetSettingString(aName);
        }

        /// <summary>
        /// Obtener elemento de configuración
        /// </summary>
        /// <param name="aName"></param>
        /// <returns></returns>
        public object GetSettingObject(string aName)
        {
            // With no settings definition loaded, every name gives null.
            if (mySettingsDefinitionObject == null)
                return null;
            return mySettingsDefinitionObject.GetSettingObject(aName);
        }
    }
}
