using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

using cor_tracking = raldelio.system.tracking;
using cor_task = raldelio.business.tasks;
using cor_library = raldelio.business.libraries;
using cor_dictionary = raldelio.business.dictionaries;
using cor_data = raldelio.data;
using cor_info = raldelio.data.information;

namespace cor_runtime_syrenix.business.libraries {
    /// <summary>
    /// A business library as the runtime loads it. Its assembly carries its dictionaries as embedded
    /// resources named "[Assembly].dictionaries.BusinessTaskDictionary.xml", the same with
    /// InformationKindDictionary and ScriptDictionary; a missing one holds nothing of its kind.
    /// </summary>
    public class RuntimeDynamicBusinessLibrary : cor_library.DynamicBusinessLibrary {
        #region constructors and destructors -----------------------------------------------------
        public RuntimeDynamicBusinessLibrary(cor_library.BusinessLibrary aBusinessLibrary, string aLibFolderPath = null) : base(aBusinessLibrary, aLibFolderPath) {
        }
        #endregion constructors and destructors --------------------------------------------------
        #region Load methods ---------------------------------------------------------------------
        /// <summary>
        /// Loads the assembly and fills the tasks, information kinds and script words of the given
        /// kinds (null or Any: all) from its dictionaries. General and Specific, the dictionary's
        /// default sources, load from the library folder when there is one, else by assembly name;
        /// EmbedResourceSource forces the assembly name.
        /// </summary>
        public cor_tracking.TaskLog Load(List<BusinessObjectKind> someBusinessObjectKinds, List<cor_data.DataSourceKind> someDataSourceKinds) {
            cor_tracking.TaskLog result = new cor_tracking.TaskLog();
            bool vIsAllKinds = (someBusinessObjectKinds == null) || someBusinessObjectKinds.Contains(BusinessObjectKind.Any);

            myLoadingSource = ((myLibFolderPath != null) && !someDataSourceKinds.Contains(cor_data.DataSourceKind.EmbedResourceSource)) ? cor_data.DataSourceKind.FileSource : cor_data.DataSourceKind.EmbedResourceSource;

            Assembly vAssembly = GetAssembly();

            if (vAssembly == null) {
                result.AddTaskError("The assembly of business library " + Name + " could not be loaded.", cor_tracking.TaskResult.TaskResultCriticality.Error, "", Assembly);
                return result;
            }

            if (vIsAllKinds || someBusinessObjectKinds.Contains(BusinessObjectKind.TASK)) {
                cor_dictionary.BusinessTaskDictionary vTaskDictionary = ReadDictionary<cor_dictionary.BusinessTaskDictionary>(vAssembly, result);

                if (vTaskDictionary != null) {
                    foreach (cor_task.BusinessTask vBusinessTask in vTaskDictionary.Tasks) {
                        vBusinessTask.BusinessLibraryName = Name;
                        myBusinessTasks.Add(vBusinessTask);
                    }
                }
            }

            if (vIsAllKinds || someBusinessObjectKinds.Contains(BusinessObjectKind.INFORMATION_TEMPLATE)) {
                cor_dictionary.InformationKindDictionary vKindDictionary = ReadDictionary<cor_dictionary.InformationKindDictionary>(vAssembly, result);

                if (vKindDictionary != null) {
                    foreach (cor_info.InformationKind vInformationKind in vKindDictionary.InformationKinds) {
                        // The unique names are not in the XML: "library$kind" and "library$kind$format", as for script words.
                        vInformationKind.BusinessLibraryName = Name;
                        vInformationKind.UniqueName = Name + "$" + vInformationKind.Name;
                        foreach (cor_info.InformationFormat vInformationFormat in vInformationKind.Formats) {
                            vInformationFormat.UniqueName = vInformationKind.UniqueName + "$" + vInformationFormat.Name;
                        }
                        myInformationKinds.Add(vInformationKind);
                    }
                }
            }

            if (vIsAllKinds || someBusinessObjectKinds.Contains(BusinessObjectKind.SCRIPT)) {
                cor_dictionary.ScriptDictionary vScriptDictionary = ReadDictionary<cor_dictionary.ScriptDictionary>(vAssembly, result);

                if (vScriptDictionary != null) {
                    ReBuildScriptTree(vScriptDictionary);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one dictionary from the assembly's resources; null when the library does not carry
        /// it or it cannot be read (then the exception is logged).
        /// </summary>
        protected T ReadDictionary<T>(Assembly aAssembly, cor_tracking.TaskLog aTaskLog) where T : class {
            using (Stream vStream = aAssembly.GetManifestResourceStream(Assembly + ".dictionaries." + typeof(T).Name + ".xml")) {
                if (vStream == null) return null;

                try {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(vStream);
                } catch (Exception ex) {
                    aTaskLog.AddTaskException(ex, cor_tracking.TaskResult.TaskResultCriticality.Error, "");
                    return null;
                }
            }
        }
        #endregion Load methods ------------------------------------------------------------------
    }
}
