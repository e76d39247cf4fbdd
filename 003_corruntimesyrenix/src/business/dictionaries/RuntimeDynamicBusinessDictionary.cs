/*
 * Keeps a name-keyed table of runtime business libraries built from a central catalog, and
 * resolves unique names of tasks and information kinds to objects or types from those libraries.
 * The Load and FullLoad overloads fill the inherited myLoadedBusinessLibraries table. Load adds to
 * the table or replaces entries, and FullLoad first swaps in an empty table. The create, type and
 * kind lookups then find a task or information kind through base-class helpers. They index the
 * table by that item's lowercased library name and ask the matching library for the class. Nothing
 * can be resolved until a load has put the owning library into the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using cor_base = raldelio;
using cor_system = raldelio.system;
using cor_tracking = raldelio.system.tracking;
using cor_task = raldelio.business.tasks;
using cor_business = raldelio.business;
using cor_library = raldelio.business.libraries;
using cor_dictionary = raldelio.business.dictionaries;
using cor_data = raldelio.data;
using cor_info = raldelio.data.information;
using cor_runtime = cor_runtime_syrenix;

using cor_templates = raldelio.data.templates;

namespace cor_runtime_syrenix.business.dictionaries {
    /// <summary>
    /// Runtime dictionary that builds its libraries from a RuntimeCentralBusinessDictionary;
    /// lookups go through the inherited myLoadedBusinessLibraries table, keyed by library name.
    /// </summary>
    public class RuntimeDynamicBusinessDictionary : cor_dictionary.DynamicBusinessDictionary {
        /// <summary>
        /// Source of library names and definitions for the list-based Load; when it is null, that
        /// Load adds nothing and returns an empty log.
        /// </summary>
        protected RuntimeCentralBusinessDictionary myCentralBusinessDictionary = null;

        #region constructors and destructors -----------------------------------------------------
        public RuntimeDynamicBusinessDictionary(RuntimeCentralBusinessDictionary aCentralBusinessDictionary) : base() {
            myCentralBusinessDictionary = aCentralBusinessDictionary;
        }
        #endregion constructors and destructors --------------------------------------------------
        #region Load methods ---------------------------------------------------------------------
        /// <summary>
        /// Adds an already built library under the given name, lowercased like every lookup. A null
        /// library adds nothing. If the name is already a key, Hashtable.Add throws an
        /// ArgumentException. The returned log is always new and empty.
        /// </summary>
        public virtual cor_tracking.TaskLog Load(string aBusinessLibraryName, cor_runtime.business.libraries.RuntimeDynamicBusinessLibrary aDynamicBusinessLibrary) {
            cor_tracking.TaskLog result = new cor_tracking.TaskLog();

            if (aDynamicBusinessLibrary != null) {
                myLoadedBusinessLibraries.Add(aBusinessLibraryName.ToLower(), aDynamicBusinessLibrary);
            }

            return result;
        }
        /// <summary>
        /// Rebuilds each named library from the central catalog and returns their load logs. A null
        /// name list means every library the central dictionary reports, and null data source kinds
        /// default to General plus Specific. Null entries in the list are skipped.
        /// </summary>
        public virtual cor_tracking.TaskLog Load(List<string> someBusinessLibraryNames, List<cor_library.BusinessLibrary.BusinessObjectKind> someBusinessObjectKinds, List<cor_data.DataSourceKind> someDataSourceKinds = null, string aLibFolderPath = null) {
            cor_tracking.TaskLog result = new cor_tracking.TaskLog();

            if (someDataSourceKinds == null) {
                someDataSourceKinds = new List<cor_data.DataSourceKind>() { cor_data.DataSourceKind.General, cor_data.DataSourceKind.Specific };
            }

            if (myCentralBusinessDictionary != null) {
                if (someBusinessLibraryNames == null) {
                    someBusinessLibraryNames = myCentralBusinessDictionary.GetBusinessLibraryNames();
                }

                string vBusinessLibraryName;
                cor_library.BusinessLibrary vCentralBusinessLibrary;
                cor_runtime.business.libraries.RuntimeDynamicBusinessLibrary vNewDynamicBusinessLibrary;

                foreach (string vName in someBusinessLibraryNames) {
                    if (vName != null) {
                        // Keys are lowercased, so "Sales" and "sales" refer to the same entry,
                        // which matches the lowercased lookups in the methods below.
                        vBusinessLibraryName = vName.ToLower();

                        // The old entry is removed before the catalog lookup, so a name that the
                        // catalog no longer knows ends up absent rather than stale. A name listed
                        // twice is simply loaded twice, and the second load wins.
                        if (myLoadedBusinessLibraries.ContainsKey(vBusinessLibraryName)) {
                            myLoadedBusinessLibraries.Remove(vBusinessLibraryName);
                        }

                        vCentralBusinessLibrary = myCentralBusinessDictionary.GetBusinessLibraryWithName(vBusinessLibraryName);

                        if (vCentralBusinessLibrary != null) {
                            // The runtime library wraps the catalog definition and the optional
                            // folder path. It loads the requested object and data source kinds
                            // before it is added, so it is never in the table half loaded.
                            vNewDynamicBusinessLibrary = new cor_runtime.business.libraries.RuntimeDynamicBusinessLibrary(vCentralBusinessLibrary, aLibFolderPath);
                            result.AddTaskResults(vNewDynamicBusinessLibrary.Load(someBusinessObjectKinds, someDataSourceKinds));
                            myLoadedBusinessLibraries.Add(vBusinessLibraryName, vNewDynamicBusinessLibrary);
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Replaces the whole table with a new empty Hashtable, then adds the single library, so
        /// only that library remains loaded.
        /// </summary>
        public virtual cor_tracking.TaskLog FullLoad(string aBusinessLibraryName, cor_runtime.business.libraries.RuntimeDynamicBusinessLibrary aDynamicBusinessLibrary) {
            myLoadedBusinessLibraries = new Hashtable();

            return this.Load(aBusinessLibraryName, aDynamicBusinessLibrary);
        }
        /// <summary>
        /// Empties the table and then runs the list-based Load. If the name list is null, every
        /// catalog library is loaded. Results from Load are added into a new log, which is
        /// returned.
        /// </summary>
        public cor_tracking.TaskLog FullLoad(List<string> someBusinessLibraryNames, List<cor_library.BusinessLibrary.BusinessObjectKind> someBusinessObjectKinds, List<cor_data.DataSourceKind> someDataSourceKinds = null, string aLibFolderPath = null) {
            myLoadedBusinessLibraries = new Hashtable();
            cor_tracking.TaskLog result = new cor_tracking.TaskLog();

            result.AddTaskResults(this.Load(someBusinessLibraryNames, someBusinessObjectKinds, someDataSourceKinds, aLibFolderPath));

            return result;
        }
        #endregion Load methods ------------------------------------------------------------------
        #region CreateBusinessObjectInstance methods ---------------------------------------------
        /// <summary>
        /// Maps a unique name to a class in a loaded library and creates an instance.
        /// BusinessManager resolves through business tasks and their ClassName. InformationManager
        /// resolves through information kinds and their TemplateClassName. Any other kind, an
        /// unknown name, or an owning library missing from the table gives null, because the
        /// Hashtable indexer returns null for absent keys.
        /// </summary>
        public object CreateBusinessObjectInstance(cor_library.BusinessLibrary.BusinessObjectKind aBusinessObjectKind, string aUniqueName, List<string> someBusinessLibraryNames = null) {
            cor_library.DynamicBusinessLibrary vDynamicBusinessLibrary = null;
            string vClassName = null;
            cor_task.BusinessTask vBusinessTask = null;

            switch (aBusinessObjectKind) {
                case cor_library.BusinessLibrary.BusinessObjectKind.BusinessManager:
                    vBusinessTask = this.GetBusinessTaskWithUniqueName(aUniqueName, someBusinessLibraryNames);

                    if (vBusinessTask != null) {
                        vDynamicBusinessLibrary = (cor_library.DynamicBusinessLibrary)myLoadedBusinessLibraries[vBusinessTask.BusinessLibraryName.ToLower()];
                        vClassName = vBusinessTask.ClassName;
                    }

                    break;
                case cor_library.BusinessLibrary.BusinessObjectKind.InformationManager:
                    cor_info.InformationKind vInformationKind = this.GetInformationKindWithUniqueName(aUniqueName, someBusinessLibraryNames);

                    if (vInformationKind != null) {
                        vDynamicBusinessLibrary = (cor_library.DynamicBusinessLibrary)myLoadedBusinessLibraries[vInformationKind.BusinessLibraryName.ToLower()];
                        vClassName = vInformationKind.TemplateClassName;
                    }

                    break;
            }

            if ((vDynamicBusinessLibrary != null) && (!string.IsNullOrEmpty(vClassName))) {
                object vResult = vDynamicBusinessLibrary.CreateBusinessObjectInstance(vClassName, aBusinessObjectKind);

                // A created task is initialized with the catalog task definition found above, so
                // the instance carries that definition's data.
                if (vResult is cor_task.BusinessTask) {
                    ((cor_task.BusinessTask)vResult).Initialize(vBusinessTask);
                }

                return vResult;

            }

            return null;
        }
        /// <summary>
        /// Follows the same resolution as CreateBusinessObjectInstance but returns the class's type
        /// without creating an instance. It returns null in the same cases.
        /// </summary>
        public System.Type GetBusinessObjectType(cor_library.BusinessLibrary.BusinessObjectKind aBusinessObjectKind, string aUniqueName, List<string> someBusinessLibraryNames = null) {
            cor_library.DynamicBusinessLibrary vDynamicBusinessLibrary = null;
            string vClassName = null;

            switch (aBusinessObjectKind) {
                case cor_library.BusinessLibrary.BusinessObjectKind.BusinessManager:
                    cor_task.BusinessTask vBusinessTask = this.GetBusinessTaskWithUniqueName(aUniqueName, someBusinessLibraryNames);

                    if (vBusinessTask != null) {
                        vDynamicBusinessLibrary = (cor_library.DynamicBusinessLibrary)myLoadedBusinessLibraries[vBusinessTask.BusinessLibraryName.ToLower()];
                        vClassName = vBusinessTask.ClassName;
                    }

                    break;
                case cor_library.BusinessLibrary.BusinessObjectKind.InformationManager:
                    cor_info.InformationKind vInformationKind = this.GetInformationKindWithUniqueName(aUniqueName, someBusinessLibraryNames);

                    if (vInformationKind != null) {
                        vDynamicBusinessLibrary = (cor_library.DynamicBusinessLibrary)myLoadedBusinessLibraries[vInformationKind.BusinessLibraryName.ToLower()];
                        vClassName = vInformationKind.TemplateClassName;
                    }

                    break;
            }

            if ((vDynamicBusinessLibrary != null) && (!string.IsNullOrEmpty(vClassName))) {
                return vDynamicBusinessLibrary.GetBusinessObjectType(vClassName, aBusinessObjectKind);
            }

            return null;
        }

        /// <summary>
        /// Reports BusinessManager for any BusinessTask instance and InformationManager for
        /// everything else. It then searches the loaded definitions of that kind for one whose
        /// resolved type is exactly the object's runtime type. The first match sets aUniqueName. If
        /// nothing matches, the kind is still returned and aUniqueName stays null.
        /// </summary>
        public cor_library.BusinessLibrary.BusinessObjectKind GetBusinessObjectKind(object aObject, out string aUniqueName, List<string> someBusinessLibraryNames = null) {
            cor_library.BusinessLibrary.BusinessObjectKind vResult = cor_library.BusinessLibrary.BusinessObjectKind.InformationManager;
            aUniqueName = null;
            cor_library.DynamicBusinessLibrary vDynamicBusinessLibrary = null;
            string vClassName = null;
            System.Type vType = null;

            if (aObject is cor_task.BusinessTask) {
                vResult = cor_library.BusinessLibrary.BusinessObjectKind.BusinessManager;

                foreach (cor_task.BusinessTask vBusinessTask in GetBusinessTasks(someBusinessLibraryNames)) {
                    vDynamicBusinessLibrary = (cor_library.DynamicBusinessLibrary)myLoadedBusinessLibraries[vBusinessTask.BusinessLibraryName.ToLower()];
                    vClassName = vBusinessTask.ClassName;
                    // Resets the type on every pass, so a type resolved for an earlier definition
                    // cannot match when this definition's library or class name is missing.
                    vType = null;

                    if ((vDynamicBusinessLibrary != null) && (!string.IsNullOrEmpty(vClassName))) {
                        vType = vDynamicBusinessLibrary.GetBusinessObjectType(vClassName, vResult);
                    }

                    // The comparison is an exact type match, so an instance of a subclass of a
                    // task class does not match that task.
                    if (vType == aObject.GetType()) {
                        aUniqueName = vBusinessTask.UniqueName;
                        break;
                    }
                }
            } else {
                vResult = cor_library.BusinessLibrary.BusinessObjectKind.InformationManager;

                foreach (cor_info.InformationKind vInformationKind in GetInformationKinds(someBusinessLibraryNames)) {
                    vDynamicBusinessLibrary = (cor_library.DynamicBusinessLibrary)myLoadedBusinessLibraries[vInformationKind.BusinessLibraryName.ToLower()];
                    vClassName = vInformationKind.TemplateClassName;
                    vType = null;

                    if ((vDynamicBusinessLibrary != null) && (!string.IsNullOrEmpty(vClassName))) {
                        vType = vDynamicBusinessLibrary.GetBusinessObjectType(vClassName, vResult);
                    }

                    // Same exact-type test for information templates. When two kinds resolve to
                    // one type, the one enumerated first supplies the unique name.
                    if (vType == aObject.GetType()) {
                        aUniqueName = vInformationKind.UniqueName;
                        break;
                    }
                }
            }

            return vResult;
        }
        #endregion CreateBusinessObjectInstance methods ------------------------------------------
    }
}
