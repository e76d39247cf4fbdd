using System;
using raldelio.business.dictionaries;
using raldelio.business.entities;
using raldelio.business.context;
using System.IO.IsolatedStorage;
using System.IO;
using System.Collections;
using System.Data;
using System.Xml.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;
using raldelio.data.information;
using raldelio.system.tracking;
using raldelio.business.libraries;
using System.Reflection;

namespace raldelio.data.context
{
    [Serializable]
    public class DataContext
    {
        #region - #region Attributes

        [NonSerialized()]
        private Hashtable myBusinessDataContexts;

        private string myId;
        private Hashtable myDataSets;
        private Hashtable myPersistentElements;
        private Hashtable myTemporaryElements;
        private Hashtable mySystemElements;

        #endregion

        #region - #region Constructors and destructors

        public DataContext()
        {
            myDataSets = new Hashtable();
            myPersistentElements = new Hashtable();
            myTemporaryElements = new Hashtable();
            myBusinessDataContexts = new Hashtable();
        }

        public DataContext(CentralBusinessDictionary aCentralBusinessDictionary) : this()
        {
            // Chargement dynamique des business context issus des librairies métier présentent dans le CBD
            LoadAllBusinessDataContexts(aCentralBusinessDictionary);
        }

        public DataContext(CentralBusinessDictionary aCentralBusinessDictionary, List<string> someBusinessLibraryNames) : this()
        {
            // Chargement dynamique des business context issus des librairies métier
            LoadSelectedBusinessDataContexts(aCentralBusinessDictionary, someBusinessLibraryNames);
        }

        #endregion

        #region - #region External access methods

        #region - Properties

        public string Id
        {
            set { myId = value; }
            get { return myId; }
        }

        public Hashtable DataSets
        {
            get { if (myDataSets == null) myDataSets = new Hashtable(); return myDataSets; }
        }

        public Hashtable PersistentElements
        {
            get { if (myPersistentElements == null) myPersistentElements = new Hashtable(); return myPersistentElements; }
        }

        public Hashtable TemporaryElements
        {
            get { if (myTemporaryElements == null) myTemporaryElements = new Hashtable(); return myTemporaryElements; }
        }

        public Hashtable SystemElements
        {
            get { if (mySystemElements == null) mySystemElements = new Hashtable(); return mySystemElements; }
        }

        #endregion

        private void LoadAllBusinessDataContexts(CentralBusinessDictionary aCentralBusinessDictionary)
        {
            // Chargement dynamique des business context issus des librairies métier
            foreach (BusinessLibrary wBusinessLibrary in aCentralBusinessDictionary.BusinessLibraries)
            {
                try
                {
                    // Identifiant le typage du éventuel business context
                    string wTypeName = wBusinessLibrary.Assembly + ".context.DataContext_" + wBusinessLibrary.Name.ToLower();

                    // Chargement dynamique de la librairie & récupération du type
                    Type wType = Assembly.Load(wBusinessLibrary.Assembly).GetType(wTypeName);
                    if (wType != null)
                    {
                        // Si le type existe, on ajoute le business context à l'instance du data context
                        AddBusinessDataContext(wBusinessLibrary.Name.ToLower(), (BusinessDataContext)Activator.CreateInstance(wType, this));
                    }
                }
                catch { }
            }
        }

        private void LoadSelectedBusinessDataContexts(CentralBusinessDictionary aCentralBusinessDictionary, List<string> someBusinessLibraryNames)
        {
            // Chargement dynamique des business context issus des librairies métier
            foreach (string aBusinessLibrary in someBusinessLibraryNames)
            {
                // Récupération de la librairie métier dans le CBD
                BusinessLibrary wBusinessLibrary = aCentralBusinessDictionary.GetBusinessLibraryWithName(aBusinessLibrary);
                if (wBusinessLibrary == null)
                {
                    continue;
                }

                try
                {
                    // Identifiant le typage du éventuel business context
                    string wTypeName = wBusinessLibrary.Assembly + ".context.DataContext_" + wBusinessLibrary.Name.ToLower();

                    // Chargement dynamique de la librairie & récupération du type
                    Type wType = Assembly.Load(wBusinessLibrary.Assembly).GetType(wTypeName);
                    if (wType != null)
                    {
                        // Si le type existe, on ajoute le business context à l'instance du data context
                        AddBusinessDataContext(wBusinessLibrary.Name.ToLower(), (BusinessDataContext)Activator.CreateInstance(wType, this));
                    }
                }
                catch { }
            }
        }

        public void AddBusinessDataContext(String aName, BusinessDataContext aBusinessDataContext)
        {
            aName = aName.ToUpper();
            if (!myBusinessDataContexts.ContainsKey(aName))
            {
                myBusinessDataContexts.Add(aName, aBusinessDataContext);
            }
        }

        public void AddDynamicElement(String aName, String aBusinessEntityId, Object aElement, InformationPersistenceLevel aPersistenceMode)
        {
            // Calcul du nom du container des dynamic element
            var wName = (aBusinessEntityId == null ? "$" + aName : aBusinessEntityId.ToUpper() + "$" + aName).ToString();

            // Dans le cas d'une informations locale, on purge celles avec le même nom
            if (aPersistenceMode == InformationPersistenceLevel.LocalInformation)
            {
                if (myTemporaryElements.Contains(wName))
                {
                    myTemporaryElements.Remove(wName);
                }

                myTemporaryElements.Add(wName, aElement);
                return;
            }

            // Ajoutons l'élément à la collection des éléments du contexte de données
            if (myPersistentElements.Contains(wName))
            {
                myPersistentElements.Remove(wName);
            }

            // Ajoutons l'élément à la collection des éléments du contexte de données
            myPersistentElements.Add(wName, aElement);
        }

        public void AddDynamicElement(String aName, BusinessEntity aBusinessEntity, Object aElement, InformationPersistenceLevel aPersistenceMode)
        {
            AddDynamicElement(aName, aBusinessEntity.Name, aElement, aPersistenceMode);
        }

        public void AddSystemElement(String aName, Object aElement)
        {
            // Le persistence mode est Job par défaut dans le cas des éléments du système
            AddDynamicElement(aName, "Data_System", aElement, InformationPersistenceLevel.JobInformation);
        }

        public void AddDataSet(String aName, DataSet aDataSet)
        {
            if (myDataSets.Contains(aName.ToUpper()))
            {
                myDataSets.Remove(aName.ToUpper());
            }

            myDataSets.Add(aName.ToUpper(), aDataSet);
        }

        /// <summary>
        /// Removes the persistent elements of one business entity.
        /// </summary>
        public void RemovePersistentElements(String aBusinessEntityId)
        {
            foreach (string wName in myPersistentElements.Keys.Cast<string>().ToList())
            {
                if (wName.StartsWith(aBusinessEntityId.ToUpper() + "$")) myPersistentElements.Remove(wName);
            }
        }

        public void ClearPersistentElements()
        {
            myPersistentElements.Clear();
        }

        public void ClearTemporaryElements()
        {
            myTemporaryElements.Clear();
        }

        public void Clear()
        {
            myDataSets.Clear();

            myPersistentElements.Clear();
            myTemporaryElements.Clear();
        }

        public void RemoveBusinessDataContext(String aName)
        {
            aName = aName.ToUpper();
            if (myBusinessDataContexts.ContainsKey(aName))
            {
                myBusinessDataContexts.Remove(aName);
            }
        }

        public BusinessDataContext GetBusinessDataContext(String aName)
        {
            aName = aName.ToUpper();
            if (myBusinessDataContexts.Contains(aName))
            {
                return (BusinessDataContext)myBusinessDataContexts[aName];
            }

            return null;
        }

        public Object GetDynamicElement(String aName, String aBusinessEntityId)
        {
            // Calcul du nom du container des dynamic element
            var wName = (aBusinessEntityId == null ? "$" + aName : aBusinessEntityId.ToUpper() + "$" + aName).ToString();

            // Dans le cas d'une informations persistente, on utilise la collection des éléments persistents
            if (myPersistentElements.Contains(wName))
            {
                return myPersistentElements[wName];
            }

            // Dans le cas d'une informations locale, on utilise la collection des éléments temporaires
            if (myTemporaryElements.Contains(wName))
            {
                return myTemporaryElements[wName];
            }

            return null;
        }

        public Object GetDynamicElement(String aName, BusinessEntity aBusinessEntity)
        {
            return GetDynamicElement(aName, aBusinessEntity.Name);
        }

        public Object GetSystemElement(String aName)
        {
            return GetDynamicElement(aName, "Data_System");
        }

        public DataSet GetDataSetWithName(String aName)
        {
            return myDataSets.Contains(aName.ToUpper()) ? (DataSet)myDataSets[aName.ToUpper()] : null;
        }

        public Boolean Save(String aFilePath)
        {
            Stream wStream = null;
            Boolean wState = false;
            try
            {
                // Ouvre un nouveau fichier
                wStream = File.Open(aFilePath, FileMode.Create);

                // Ecriture du fichier
                var wFormatter = new BinaryFormatter();
                wFormatter.Serialize(wStream, this);

                wState = true;
            }
            catch
            {
                wState = false;
            }
            finally
            {
                // Fermeture du fichier
                if (wStream != null) wStream.Close();
            }

            return wState;
        }

        public static DataContext Load(String aFilePath, ref TaskLog aTaskLog)
        {
            DataContext wDataContext = null;
            Stream wStream = null;

            try
            {
                // Ouvre le fichier
                wStream = File.Open(aFilePath, FileMode.Open);

                // Deserialisation binaire
                var wFormatter = new BinaryFormatter();
                wDataContext = (DataContext)wFormatter.Deserialize(wStream);
                wDataContext.myBusinessDataContexts = new Hashtable();
            }
            catch (Exception wEx)
            {
                // On ajoute l'exception au log de la tâche
                aTaskLog.AddTaskException(wEx, TaskResult.TaskResultCriticality.Blocking, "");
            }
            finally
            {
                // Fermeture du fichier
                if (wStream != null) wStream.Close();
            }

            return wDataContext;
        }

        #endregion
    }
}
