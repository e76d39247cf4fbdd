/*
 * Extends a script word with links into a tree: a parent, a reference to the matching word in a
 * dictionary, and sub words keyed by DynamicScriptWordKey. The copying constructor takes all
 * script word data from a plain ScriptWord. GetRootScriptWord walks up through the parents, and
 * Clone builds a new word from the base clone plus copies of the associations.
 */
using System.Collections.Generic;
using raldelio.data.objects;
using raldelio.system.tracking;

namespace raldelio.system.script
{
  /// <summary>
  /// Contains a script word element that owns the elements of its hierarchy.
  /// </summary>
  public class DynamicScriptWord : ScriptWord
  {
    #region Associations
    private DynamicScriptWord rclsParentScriptWord;       /*! Parent script word */
    public DynamicScriptWord ParentScriptWord
    { get
      { return rclsParentScriptWord;
      }
      set
      { rclsParentScriptWord = value;
      }
    }
    private DynamicScriptWord rclsDictionaryScriptWord;   /*! Script word in the dictionary */
    public DynamicScriptWord DictionaryScriptWord
    { get
      { return rclsDictionaryScriptWord;
      }
      set
      { rclsDictionaryScriptWord = value;
      }
    }
    /// <summary>
    /// Starts empty so that sub words can be added at once; the setter can replace the whole
    /// dictionary.
    /// </summary>
    private Dictionary<DynamicScriptWordKey,DynamicScriptWord> rclsSubScriptWords = new Dictionary<DynamicScriptWordKey,DynamicScriptWord>();/*! Sub script words */
    public Dictionary<DynamicScriptWordKey,DynamicScriptWord> SubScriptWords
    { get
      { return rclsSubScriptWords;
      }
      set
      { rclsSubScriptWords = value;
      }
    }
    #endregion
    #region Constructors
    public DynamicScriptWord()
    {
    }
    public DynamicScriptWord(ScriptWord aScriptWord)
    {
      BusinessLibraryName   = aScriptWord.BusinessLibraryName;
      CreationDate          = aScriptWord.CreationDate;
      Description           = aScriptWord.Description;
      Name                  = aScriptWord.Name;
      IsDynamic             = aScriptWord.IsDynamic;
      LastUpdateDate        = aScriptWord.LastUpdateDate;
      MaxParameterNumber    = aScriptWord.MaxParameterNumber;
      MinParameterNumber    = aScriptWord.MinParameterNumber;
      RepeatedParameterName = aScriptWord.RepeatedParameterName;
      IsRepeatedParameters  = aScriptWord.IsRepeatedParameters;
      MethodName            = aScriptWord.MethodName;
      UniqueName            = aScriptWord.UniqueName;
      Kind                  = aScriptWord.Kind;
      RepeatedParameterValueType = aScriptWord.RepeatedParameterValueType;
      // Parameters gets a new list that holds the same ObjectAttribute items, so adding or
      // removing parameters on one word leaves the other word's list unchanged.
      Parameters            = new List<ObjectAttribute>(aScriptWord.Parameters);
    }

    #region Methods
    /// <summary>
    /// Return my root script word
    /// </summary>
    /// <returns></returns>
    public DynamicScriptWord GetRootScriptWord()
    {
      DynamicScriptWord vScriptWord = this;
      // Follows ParentScriptWord until it is null, so a word with no parent returns itself; the
      // parent chain must not form a loop, or this never ends.
      while (vScriptWord.ParentScriptWord != null)
      {
        vScriptWord = vScriptWord.ParentScriptWord;
      }
      return vScriptWord;
    }
    public new DynamicScriptWord Clone()
    {
      // Clone the script word
      DynamicScriptWord vScriptWord = new DynamicScriptWord(base.Clone());
      // Clone the dictionary script word association
      vScriptWord.DictionaryScriptWord = DictionaryScriptWord;
      // Clone the sub script words dictionary
      vScriptWord.SubScriptWords       = new Dictionary<DynamicScriptWordKey, DynamicScriptWord>(rclsSubScriptWords);

      // The dictionary copy holds the same keys and the same sub word objects, so the clone can
      // change its own set of children without touching the source. The clone's ParentScriptWord
      // stays null, so GetRootScriptWord on it returns the clone itself.
      return vScriptWord;
    }
    #endregion
    #endregion
  }
}
