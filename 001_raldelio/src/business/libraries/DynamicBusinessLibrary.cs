using System;
using System.Collections.Generic;
using System.Linq;
using raldelio.business.tasks;
using raldelio.data;
using raldelio.data.information;
using raldelio.data.templates;
using raldelio.system.script;
using System.IO;
using System.Reflection;

namespace raldelio.business.libraries
{
    /**
	 * a class representing a dynamic business library
	 *
	 ******************/

    public abstract class DynamicBusinessLibrary : BusinessLibrary
    {
        #region protected Attribut(s)

        protected DataSourceKind myLoadingSource;

        protected List<InformationKind> myInformationKinds = new List<InformationKind>();

        protected Dictionary<DynamicScriptWordKey, DynamicScriptWord> myScriptWords = new Dictionary<DynamicScriptWordKey, DynamicScriptWord>();

        protected List<BusinessTask> myBusinessTasks = new List<BusinessTask>();

        protected string myLibFolderPath = "";

        #endregion protected Attribut(s)

        #region constructor(s)

        /**
		 * standard constructor.
		 *
		 * sets default values
		 *
		 ******************/

        public DynamicBusinessLibrary()
        {

        }

        /**
		 * custom constructor 1
		 *
		 * @param aBusinessLibrary - BusinessLibrary
		 *
		 * @param aLibFolderPath - string
		 *
		 * sets default values
		 *
		 ******************/

        public DynamicBusinessLibrary(BusinessLibrary aBusinessLibrary, string aLibFolderPath = null)
        {
            Assembly = aBusinessLibrary.Assembly;
            FileName = aBusinessLibrary.FileName;
            CreationDate = aBusinessLibrary.CreationDate;
            Description = aBusinessLibrary.Description;
            Id = aBusinessLibrary.Id;
            LastModificationDate = aBusinessLibrary.LastModificationDate;
            Name = aBusinessLibrary.Name;
            // A null folder path is kept as null, which later stops file loading entirely.
            myLibFolderPath = aLibFolderPath;
        }

        #endregion constructor(s)

        #region public Properties

        /**
		 * LoadingSource - DataSourceKind
		 *
		 ******************/

        public DataSourceKind LoadingSource
        {
            get { return myLoadingSource; }
            set { myLoadingSource = value; }
        }

        #endregion public Properties

        #region public Methods

        /**
		 * method returns a InformationKinds list with elements in according to specified BaseDataTemplateKind
		 *
		 * @param aBaseDataTemplateKind - BaseDataTemplate.BaseDataTemplateKind
		 *
		 * @return List<InformationKind>
		 *
		 ******************/

        public List<InformationKind> GetInformationKinds(BaseDataTemplate.BaseDataTemplateKind aBaseDataTemplateKind = BaseDataTemplate.BaseDataTemplateKind.Any)
        {
            // Any matches every information kind regardless of its template kind.
            return myInformationKinds.Where(a => a.DataTemplateKind == aBaseDataTemplateKind || aBaseDataTemplateKind == BaseDataTemplate.BaseDataTemplateKind.Any).ToList();
        }

        /**
		 * method returns a InformationKind with according to specified unique name
		 * (if unique names is not specified it returns null)
		 *
		 * @param aUniqueName - string
		 *
		 * @return InformationKind
		 *
		 ******************/
        public InformationKind GetInformationKindWithUniqueName(string aUniqueName)
        {
            if (aUniqueName == null)
            {
                return null;
            }

            foreach (InformationKind aInformationKind in myInformationKinds)
            {
                // Entries with a null or empty UniqueName never match, so an empty search string
                // returns null.
                if (!string.IsNullOrEmpty(aInformationKind.UniqueName))
                {
                    if (aInformationKind.UniqueName.ToUpper().Equals(aUniqueName.ToUpper()))
                    {
                        return aInformationKind;
                    }
                }
            }

            return null;
        }

        /**
		 * method returns a scrip words dictionary
		 *
		 * @return Dictionary<DynamicScriptWordKey, DynamicScriptWord>
		 *
		 ******************/

        public Dictionary<DynamicScriptWordKey, DynamicScriptWord> GetScriptWords()
        {
            // The live dictionary is returned, so callers' changes alter the library's own tree.
            return myScriptWords;
        }

        /**
		 * method returns a ScriptWord with according to specified unique name
		 * (if unique name is not specified it returns null)
		 *
		 * @param aUniqueName - string
		 *
		 * @return DynamicScriptWord
		 *
		 ******************/

        public DynamicScriptWord GetScriptWordWithUniqueName(string aUniqueName)
        {
            return _getScriptWordWithUniqueName(aUniqueName, null);
        }

        /**
		 * method returns a ScriptWord with according to specified unique name
		 * (if unique name is not specified it returns null)
		 *
		 * @param aUniqueName - string
		 *
		 * @return DynamicScriptWord
		 *
		 ******************/

        private DynamicScriptWord _getScriptWordWithUniqueName(string aUniqueName, DynamicScriptWord aDynamicScriptWord)
        {
            if (aUniqueName == null)
            {
                return null;
            }

            Dictionary<DynamicScriptWordKey, DynamicScriptWord> aScriptWords;

            if (aDynamicScriptWord == null)
            {
                aScriptWords = this.myScriptWords;
            }
            else
            {
                aScriptWords = aDynamicScriptWord.SubScriptWords;
            }

            // The search is depth first: each entry's own name is checked, then its whole subtree,
            // before moving on to the next sibling, so the first match in that order wins.
            foreach (KeyValuePair<DynamicScriptWordKey, DynamicScriptWord> item in aScriptWords)
            {
                DynamicScriptWord itemValue = item.Value;

                if (itemValue.UniqueName != null)
                {
                    // Matching ignores case through ToUpper on both sides; entries with a null
                    // UniqueName are skipped but their children are still searched.
                    if (itemValue.UniqueName.ToUpper().Equals(aUniqueName.ToUpper()))
                    {
                        return itemValue;
                    }
                }

                DynamicScriptWord result;

                result = _getScriptWordWithUniqueName(aUniqueName, itemValue);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /**
		 * method returns a ScriptWord with according to specified method name
		 * (if method name is not specified it returns null)
		 *
		 * @param aMethodName - string
		 *
		 * @return DynamicScriptWord
		 *
		 ******************/

        public DynamicScriptWord GetScriptWordWithMethodName(string aMethodName)
        {
            return _getScriptWordWithMethodName(aMethodName, null);
        }

        /**
		 * method returns a ScriptWord with according to specified method name
		 * (if method name is not specified it returns null)
		 *
		 * @param aMethodName - string
		 *
		 * @return DynamicScriptWord
		 *
		 ******************/

        private DynamicScriptWord _getScriptWordWithMethodName(string aMethodName, DynamicScriptWord aDynamicScriptWord)
        {
            if (aMethodName == null)
            {
                return null;
            }

            Dictionary<DynamicScriptWordKey, DynamicScriptWord> aScriptWords;

            if (aDynamicScriptWord == null)
            {
                aScriptWords = this.myScriptWords;
            }
            else
            {
                aScriptWords = aDynamicScriptWord.SubScriptWords;
            }

            foreach (KeyValuePair<DynamicScriptWordKey, DynamicScriptWord> item in aScriptWords)
            {
                DynamicScriptWord itemValue = item.Value;

                if (itemValue.MethodName != null)
                {
                    // Same depth-first, case-insensitive order as the unique name search, applied
                    // to MethodName.
                    if (itemValue.MethodName.ToUpper().Equals(aMethodName.ToUpper()))
                    {
                        return itemValue;
                    }
                }

                DynamicScriptWord result;

                result = _getScriptWordWithMethodName(aMethodName, itemValue);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /**
		 * method returns a business tasks list
		 *
		 * @return List<BusinessTask>
		 *
		 ******************/

        public List<BusinessTask> GetBusinessTasks()
        {
            // The live list is returned, not a copy.
            return myBusinessTasks;
        }

        /**
		 * method returns a BusinessTask with according to specified unique name
		 * (if unique name is not specified it returns null)
		 *
		 * @param aUniqueName - string
		 *
		 * @return BusinessTask
		 *
		 ******************/

        public BusinessTask GetBusinessTaskWithUniqueName(string aUniqueName)
        {
            if (aUniqueName == null)
            {
                return null;
            }

            foreach (BusinessTask aBusinessTask in myBusinessTasks)
            {
                if (aBusinessTask.UniqueName != null)
                {
                    if (aBusinessTask.UniqueName.ToUpper().Equals(aUniqueName.ToUpper()))
                    {
                        return aBusinessTask;
                    }
                }
            }

            return null;
        }

        #endregion public Methods

        #region protected Methods

        /**
		* method returns a assembly from specified location
		*
		* @return Assembly
		*
		******************/

        protected Assembly GetAssembly()
        {
            DataSourceKind aDataSourceKind = DataSourceKind.Unknown;

            try
            {
                // A library of the central business dictionary loads from its file, else by its
                // assembly name; any other LoadingSource, and any exception, yields null.
                switch (myLoadingSource)
                {
                    case DataSourceKind.FileSource:
                        return GetAssemblyFromFile(out aDataSourceKind);
                    case DataSourceKind.EmbedResourceSource:
                        return GetAssemblyFromEmbedResource(out aDataSourceKind);
                    case DataSourceKind.CentralBusinessDictionary:
                        return GetAssemblyFromFile(out aDataSourceKind) ?? GetAssemblyFromEmbedResource(out aDataSourceKind);
                }
            }
            catch { }

            return null;
        }

        /**
		 * method returns a assembly form file
		 *
		 * @return Assembly
		 *
		 ******************/

        protected Assembly GetAssemblyFromFile(out DataSourceKind aLocation)
        {
            Assembly aAssembly = null;

            aLocation = DataSourceKind.Unknown;

            if (!string.IsNullOrEmpty(FileName))
            {
                if (myLibFolderPath != null)
                {
                    if (File.Exists(Path.Combine(myLibFolderPath, FileName)))
                    {
                        try
                        {
                            // Failures while loading are swallowed, leaving aLocation at Unknown
                            // and the result null.
                            aAssembly = System.Reflection.Assembly.LoadFrom(Path.Combine(myLibFolderPath, FileName));

                            aLocation = DataSourceKind.FileSource;
                        }
                        catch { }
                    }
                }
            }

            return aAssembly;
        }

        /**
		 * method returns a assembly loaded by its assembly name
         * 
         * @param aLocation - DataSourceKind
		 *
		 * @return Assembly
		 *
		 ******************/

        protected Assembly GetAssemblyFromEmbedResource(out DataSourceKind aLocation)
        {
            Assembly aAssembly = null;

            aLocation = DataSourceKind.Unknown;

            if (!string.IsNullOrEmpty(Assembly))
            {
                try
                {
                    // Loads by assembly name as held in the Assembly property, not from the folder
                    // path.
                    aAssembly = System.Reflection.Assembly.Load(Assembly);

                    aLocation = DataSourceKind.EmbedResourceSource;
                }
                catch { }
            }

            return aAssembly;
        }

        /**
		 * method rebuilds the full script tree for based on script dictionary
		 *
		 * @param aScriptDictionary - ScriptDictionary
		 *
		 ******************/

        public void ReBuildScriptTree(business.dictionaries.ScriptDictionary aScriptDictionary)
        {
            myScriptWords.Clear();
            ReBuildScriptTreeHelper(aScriptDictionary, null, null);
        }

        /**
		 * method rebuilds the full script tree for based on script dictionary
         * helper method
		 *
		 * @param aScriptDictionary - ScriptDictionary
		 *
		 ******************/

        private void ReBuildScriptTreeHelper(business.dictionaries.ScriptDictionary aScriptDictionary, ScriptWord aScriptWord, DynamicScriptWord aDynamicScriptWord)
        {
            List<ScriptWord> scriptWords = new List<ScriptWord>();

            if (aScriptWord == null)
            {
                scriptWords = aScriptDictionary.ScriptWords;
            }
            else
            {
                scriptWords = aScriptWord.SubScriptWords;
            }

            // Ids count the siblings of one level, so each sibling key is distinct.
            long scriptWordKeyId = 0;
          
            foreach (ScriptWord aSubScriptWord in scriptWords)
            {
                if (aSubScriptWord.IsDynamic)
                {
                    DynamicScriptWord aSaveDynamicScriptWord = null;

                    if (aSubScriptWord.ReferenceMethodName != null && aSubScriptWord.ReferenceMethodName != "")
                    {
                        // The lookup searches the tree built so far, so a referenced method must
                        // appear earlier in depth-first order than the word that refers to it, or
                        // the word is silently skipped.
                        DynamicScriptWord dynamicScriptWord = GetScriptWordWithMethodName(aSubScriptWord.ReferenceMethodName);

                        if (dynamicScriptWord != null)
                        {
                            aSaveDynamicScriptWord = dynamicScriptWord.Clone();

                            aSaveDynamicScriptWord.BusinessLibraryName = Name;

                            // UniqueName becomes library name, "$", method name; for example
                            // library "Sales" and method "Run" give "Sales$Run", which
                            // GetScriptWordWithUniqueName then finds case-insensitively.
                            aSaveDynamicScriptWord.UniqueName = Name + "$" + aSaveDynamicScriptWord.MethodName;

                            scriptWordKeyId += 1;

                            DynamicScriptWordKey DynamicScriptWordKey = new DynamicScriptWordKey();

                            DynamicScriptWordKey.Id = scriptWordKeyId;
                            DynamicScriptWordKey.Name = aSaveDynamicScriptWord.Name;

                            if (aDynamicScriptWord == null)
                            {
                                myScriptWords.Add(DynamicScriptWordKey, aSaveDynamicScriptWord);
                            }
                            else
                            {
                                aSaveDynamicScriptWord.ParentScriptWord = aDynamicScriptWord;
                                aDynamicScriptWord.SubScriptWords.Add(DynamicScriptWordKey, aSaveDynamicScriptWord);
                            }
                        }
                    }
                    else
                    {
                        aSaveDynamicScriptWord = new DynamicScriptWord(aSubScriptWord);

                        aSaveDynamicScriptWord.BusinessLibraryName = Name;
                        aSaveDynamicScriptWord.UniqueName = Name + "$" + aSaveDynamicScriptWord.MethodName;
                        // The copy starts with no children; the recursive call below fills
                        // SubScriptWords from the source word's sub words.
                        aSaveDynamicScriptWord.SubScriptWords.Clear();

                        scriptWordKeyId += 1;

                        DynamicScriptWordKey DynamicScriptWordKey = new DynamicScriptWordKey();

                        DynamicScriptWordKey.Id = scriptWordKeyId;
                        DynamicScriptWordKey.Name = aSaveDynamicScriptWord.Name;

                        if (aDynamicScriptWord == null)
                        {
                            myScriptWords.Add(DynamicScriptWordKey, aSaveDynamicScriptWord);
                        }
                        else
                        {
                            aSaveDynamicScriptWord.ParentScriptWord = aDynamicScriptWord;
                            aDynamicScriptWord.SubScriptWords.Add(DynamicScriptWordKey, aSaveDynamicScriptWord);
                        }

                        // Recursion happens only for words without a reference method; a
                        // referenced word is taken as a clone of an already built word and its
                        // source children are not walked.
                        ReBuildScriptTreeHelper(aScriptDictionary, aSubScriptWord, aSaveDynamicScriptWord);
                    }
                }
            }
        }

        #region script block

        /**
		 * method returns ScriptWordDefinition as Class for specified library
		 *
		 * @return Type
		 *
		 ******************/

        public Type GetScriptWordDefinitinonClassType()
        {
            Assembly aAssembly = null;

            if (aAssembly == null)
            {
                // The assembly is loaded again on every call; no loaded assembly is kept in a
                // field.
                aAssembly = GetAssembly();
            }

            if (aAssembly != null)
            {
                // The type name is built as assembly name, ".script.ScriptDefinition_", then the
                // library name in lower case; for assembly "Lib" and name "Sales" this is
                // "Lib.script.ScriptDefinition_sales".
                return aAssembly.GetType(Assembly +
                                         ".script.ScriptDefinition_" +
                                         Name.ToLower());
            }

            return null;
        }

        /**
		 * method returns business object as instance
		 *
		 * @param aBusinessObject - BusinessLibrary.BusinessObjectKind
		 * @param aClassName - string
		 *
		 * @return object
		 *
		 ******************/

        public object CreateBusinessObjectInstance(string aClassName, BusinessLibrary.BusinessObjectKind aBusinessObjectKind)
        {
            Assembly aAssembly = null;

            if (aAssembly == null)
            {
                aAssembly = GetAssembly();
            }

            if (aAssembly != null)
            {
                // An assembly suffix from the first comma on is removed, then only the part after
                // the last dot is kept, so "A.B.Cls, Lib" is reduced to the bare class name "Cls".
                if (aClassName.Contains(","))
                {
                    aClassName = aClassName.Substring(0, aClassName.IndexOf(","));
                }

                if (aClassName.Contains("."))
                {
                    aClassName = aClassName.Substring(aClassName.LastIndexOf(".") + 1);
                }

                string aContianerName = "";

                // An unlisted kind leaves the container empty, so the requested name becomes
                // "Assembly..Class" and is not expected to resolve.
                switch (aBusinessObjectKind)
                {
                    case BusinessLibrary.BusinessObjectKind.SCRIPT:
                        aContianerName = "script";
                        break;
                    case BusinessLibrary.BusinessObjectKind.TASK:
                        aContianerName = "tasks";
                        break;
                    case BusinessLibrary.BusinessObjectKind.DATAQUERY:
                        aContianerName = "dataqueries";
                        break;
                    case BusinessLibrary.BusinessObjectKind.INFORMATION_TEMPLATE:
                        aContianerName = "informationKinds.templates";
                        break;
                    case BusinessLibrary.BusinessObjectKind.INFORMATION_SETTING:
                        aContianerName = "informationKinds.settings";
                        break;
                }

                // CreateInstance needs a public parameterless constructor and returns null when
                // the type is not found.
                return aAssembly.CreateInstance(Assembly +
                                     "." +
                                    aContianerName + "." +
                                    aClassName);
            }

            return null;
        }

        /**
		 * method returns class type for business object
		 *
		 * @param aBusinessObject - BusinessLibrary.BusinessObjectKind
		 * @param aClassName - string
		 *
		 * @return Type
		 *
		 ******************/

        public Type GetBusinessObjectType(string aClassName, BusinessLibrary.BusinessObjectKind aBusinessObjectKind)
        {
            Assembly aAssembly = null;

            if (aAssembly == null)
            {
                aAssembly = GetAssembly();
            }

            if (aAssembly != null)
            {
                // Same name trimming as CreateBusinessObjectInstance, so both methods resolve a
                // given name to the same type.
                if (aClassName.Contains(","))
                {
                    aClassName = aClassName.Substring(0, aClassName.IndexOf(","));
                }

                if (aClassName.Contains("."))
                {
                    aClassName = aClassName.Substring(aClassName.LastIndexOf(".") + 1);
                }

                string aContianerName = "";

                switch (aBusinessObjectKind)
                {
                    case BusinessLibrary.BusinessObjectKind.SCRIPT:
                        aContianerName = "script";
                        break;
                    case BusinessLibrary.BusinessObjectKind.TASK:
                        aContianerName = "tasks";
                        break;
                    case BusinessLibrary.BusinessObjectKind.DATAQUERY:
                        aContianerName = "dataqueries";
                        break;
                    case BusinessLibrary.BusinessObjectKind.INFORMATION_TEMPLATE:
                        aContianerName = "informationKinds.templates";
                        break;
                    case BusinessLibrary.BusinessObjectKind.INFORMATION_SETTING:
                        aContianerName = "informationKinds.settings";
                        break;
                 }

                // Returns null when no type of that full name exists in the loaded assembly.
                return aAssembly.GetType(Assembly +
                                     "." +
                                     aContianerName + "." +
                                     aClassName);
            }

            return null;
        }

        #endregion script block

        #endregion protected Methods
    }
}
