using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using raldelio.business.libraries;
using raldelio.data.objects;
using raldelio.data.@global;
using raldelio.data.templates;
using raldelio.data.configuration;

namespace raldelio.business.tasks
{
    /// <summary>
    /// Tarea de negocio es una tarea especializada y con una asignación de propósito específica
    /// en la gestión de la información.  
    /// Incorpora la capacidad de contar con la referencia de la librería que la ejecuta.
    /// </summary>
    public class BusinessTaskGroup
    {
        #region Members

        /// <summary>
        /// Nombre
        /// </summary>
        private string myName;

        /// <summary>
        /// Descripción
        /// </summary>
        private GlobalObjectAttribute myDescription;

        #endregion
		
		#region Constructors and Destructors

		/// <summary>
		/// Tarea de negocio es una tarea especializada y con una asignación de propósito específica
		/// en la gestión de la información.  
		///	BusinessTask
		/// </summary>
		public BusinessTaskGroup()
		{
		}

		#endregion
		
 		#region Properties

        /// <summary>
        /// Nombre
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get { return myName; }
            set { myName = value; }
        }

        /// <summary>
        /// Descripción
        /// </summary>
        [XmlElement("description")]
        public GlobalObjectAttribute Description
        {
            get { return myDescription; }
            set { myDescription = value; }
        }

        /// <summary>
        /// Grupos internos
        /// </summary>
        private List<BusinessTaskGroup> mySubGroups;

        /// <summary>
        /// Grupos internos
        /// </summary>
        [XmlArray("subGroups"), XmlArrayItem("subGroup")]
        public List<BusinessTaskGroup> SubGroups
        {
            get 
            {
                // Created lazily on first access, so SubGroups never returns null. There is no
                // setter, and XmlSerializer fills the list returned by the getter.
                if (mySubGroups == null)
                    mySubGroups = new List<BusinessTaskGroup>();
                return mySubGroups; 
            }
        }

        /// <summary>
        /// Obtener group por nombre.
        /// GetBusinessTaskGroupWithName
        /// </summary>
        /// <param name="aName"></param>
        /// <returns></returns>
        public BusinessTaskGroup GetBusinessTaskGroupWithName(string aName)
        {
            // A null name matches nothing. Groups with a null Name are skipped, and the comparison
            // ignores case by upper-casing both sides, returning the first match.
            if (aName == null)
                return null;
            // Only direct subgroups are searched, not nested ones.
            foreach (BusinessTaskGroup tBusinessTaskGroup in SubGroups)
            {
                if (tBusinessTaskGroup.Name != null && tBusinessTaskGroup.Name.ToUpper().Equals(aName.ToUpper()))
                    return tBusinessTaskGroup;
            }
            return null;
        }
        #endregion

    }
}
