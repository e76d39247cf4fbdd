/*
 * Looks up script words, business tasks and information kinds across loaded business libraries
 * held in a Hashtable keyed by lower-cased library name. Libraries are registered with AddLibrary,
 * which decides the key and marks their loading source. Every query takes an optional list of
 * library names; null means all loaded libraries, and names that are null or not loaded are
 * skipped. The list methods concatenate results from every named library, while the unique-name
 * methods stop at the first library that returns a match, so the order of the name list decides
 * which library wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using raldelio.system.script;
using raldelio.business.libraries;
using raldelio.business.tasks;
using raldelio.data;
using raldelio.data.information;
using raldelio.data.templates;

namespace raldelio.business.dictionaries
{
  public abstract class DynamicBusinessDictionary
  {
    /// <summary>
    /// Keys are library names lower-cased by AddLibrary, with "none" standing for a null name;
    /// values are DynamicBusinessLibrary instances.
    /// </summary>
    protected Hashtable myLoadedBusinessLibraries = new Hashtable();

    protected DynamicBusinessDictionary()
    {
    }

    public Hashtable LoadedBusinessLibraries
    {
      get => this.myLoadedBusinessLibraries;
      set => this.myLoadedBusinessLibraries = value;
    }

    /// <summary>
    /// Returns lower-cased names, which match the Hashtable keys and so can be fed back into the
    /// other lookups; the order follows Hashtable enumeration, which has no defined order.
    /// </summary>
    public List<string> GetLoadedBusinessLibraryNames()
    {
      List<string> stringList = new List<string>();
      foreach (DictionaryEntry libraryEntry in this.myLoadedBusinessLibraries)
      {
        DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) libraryEntry.Value;
        if (!stringList.Contains(businessLibrary.Name))
          stringList.Add((businessLibrary.Name ?? "none").ToLower());
      }
      return stringList;
    }

    /// <summary>
    /// Each word gets a new key whose Id is the dictionary's count plus one, so ids run 1, 2, 3 in
    /// insertion order across libraries: with two words in library a and one in b, a's words get
    /// ids 1 and 2 and b's word gets 3.
    /// </summary>
    public Dictionary<DynamicScriptWordKey, DynamicScriptWord> GetScriptWords(
      List<string> someBusinessLibraryNames,
      bool aIsConsiderUnbrowsableWords)
    {
      if (someBusinessLibraryNames == null)
        someBusinessLibraryNames = this.GetLoadedBusinessLibraryNames();
      Dictionary<DynamicScriptWordKey, DynamicScriptWord> dictionary = new Dictionary<DynamicScriptWordKey, DynamicScriptWord>();
      foreach (string name in someBusinessLibraryNames)
      {
        if (name != null)
        {
          DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) this.myLoadedBusinessLibraries[name.ToLower()];
          if (businessLibrary != null)
          {
            // The words of all libraries are keyed anew, so words of the same name in two libraries
            // both stay.
            foreach (KeyValuePair<DynamicScriptWordKey, DynamicScriptWord> scriptWord in businessLibrary.GetScriptWords())
              dictionary.Add(new DynamicScriptWordKey() { Name = scriptWord.Key.Name, Id = dictionary.Count + 1 }, scriptWord.Value);
          }
        }
      }
      return dictionary;
    }

    /// <summary>
    /// The first library in the list whose GetScriptWordWithUniqueName returns non-null supplies
    /// the result; null is returned when no library has the word.
    /// </summary>
    public ScriptWord GetScriptWordWithUniqueName(
      string aUniqueName,
      List<string> someBusinessLibraryNames = null)
    {
      if (someBusinessLibraryNames == null)
        someBusinessLibraryNames = this.GetLoadedBusinessLibraryNames();
      ScriptWord scriptWord = null;
      foreach (string name in someBusinessLibraryNames)
      {
        if (name != null)
        {
          DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) this.myLoadedBusinessLibraries[name.ToLower()];
          if (businessLibrary != null)
          {
            scriptWord = businessLibrary.GetScriptWordWithUniqueName(aUniqueName);
            if (scriptWord != null)
              break;
          }
        }
      }
      return scriptWord;
    }

    /// <summary>
    /// Tasks are appended library by library in list order; the same name listed twice adds that
    /// library's tasks twice.
    /// </summary>
    public List<BusinessTask> GetBusinessTasks(
      List<string> someBusinessLibraryNames = null)
    {
      if (someBusinessLibraryNames == null)
        someBusinessLibraryNames = this.GetLoadedBusinessLibraryNames();
      List<BusinessTask> businessTaskList = new List<BusinessTask>();
      foreach (string name in someBusinessLibraryNames)
      {
        if (name != null)
        {
          DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) this.myLoadedBusinessLibraries[name.ToLower()];
          if (businessLibrary != null)
            businessTaskList.AddRange(businessLibrary.GetBusinessTasks());
        }
      }
      return businessTaskList;
    }

    public BusinessTask GetBusinessTaskWithUniqueName(
      string aUniqueName,
      List<string> someBusinessLibraryNames = null)
    {
      if (someBusinessLibraryNames == null)
        someBusinessLibraryNames = this.GetLoadedBusinessLibraryNames();
      BusinessTask businessTask = null;
      foreach (string name in someBusinessLibraryNames)
      {
        if (name != null)
        {
          DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) this.myLoadedBusinessLibraries[name.ToLower()];
          if (businessLibrary != null)
          {
            businessTask = businessLibrary.GetBusinessTaskWithUniqueName(aUniqueName);
            if (businessTask != null)
              break;
          }
        }
      }
      return businessTask;
    }

    /// <summary>
    /// The template kind is passed through to each library, so with the default Any the filtering
    /// is left to each library's own GetInformationKinds.
    /// </summary>
    public List<InformationKind> GetInformationKinds(
      List<string> someBusinessLibraryNames = null,
      BaseDataTemplate.BaseDataTemplateKind aBaseDataTemplateKind = BaseDataTemplate.BaseDataTemplateKind.Any)
    {
      if (someBusinessLibraryNames == null)
        someBusinessLibraryNames = this.GetLoadedBusinessLibraryNames();
      List<InformationKind> informationKindList = new List<InformationKind>();
      foreach (string name in someBusinessLibraryNames)
      {
        if (name != null)
        {
          DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) this.myLoadedBusinessLibraries[name.ToLower()];
          if (businessLibrary != null)
            informationKindList.AddRange(businessLibrary.GetInformationKinds(aBaseDataTemplateKind));
        }
      }
      return informationKindList;
    }

    /// <summary>
    /// Same first-match search as for script words: the earliest library in the list that knows the
    /// unique name wins.
    /// </summary>
    public InformationKind GetInformationKindWithUniqueName(
      string aUniqueName,
      List<string> someBusinessLibraryNames = null)
    {
      if (someBusinessLibraryNames == null)
        someBusinessLibraryNames = this.GetLoadedBusinessLibraryNames();
      InformationKind informationKind = null;
      foreach (string name in someBusinessLibraryNames)
      {
        if (name != null)
        {
          DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) this.myLoadedBusinessLibraries[name.ToLower()];
          if (businessLibrary != null)
          {
            informationKind = businessLibrary.GetInformationKindWithUniqueName(aUniqueName);
            if (informationKind != null)
              break;
          }
        }
      }
      return informationKind;
    }

    /// <summary>
    /// The key is the lower-cased name, or "none" when the name is null; a null library yields no
    /// key and is ignored. An existing entry under the same key is removed first, so adding "Sales"
    /// after "SALES" replaces the earlier library instead of failing in Hashtable.Add.
    /// </summary>
    public void AddLibrary(DynamicBusinessLibrary aDynamicBusinessLibrary)
    {
      string key = aDynamicBusinessLibrary != null ? (aDynamicBusinessLibrary.Name != null ? aDynamicBusinessLibrary.Name : "none").ToLower() : null;
      if (aDynamicBusinessLibrary != null)
      {
        aDynamicBusinessLibrary.LoadingSource = DataSourceKind.CentralBusinessDictionary;
        if (this.myLoadedBusinessLibraries.Contains(key))
          this.myLoadedBusinessLibraries.Remove(key);
        this.myLoadedBusinessLibraries.Add(key, aDynamicBusinessLibrary);
      }
    }

    /// <summary>
    /// The name is lower-cased to match the keys set by AddLibrary; an unknown library yields null.
    /// </summary>
    public Type GetScriptWordDefinitinonClassType(string aBusinessLibraryName)
    {
      DynamicBusinessLibrary businessLibrary = (DynamicBusinessLibrary) this.myLoadedBusinessLibraries[aBusinessLibraryName.ToLower()];
      return businessLibrary == null ? null : businessLibrary.GetScriptWordDefinitinonClassType();
    }
  }
}
