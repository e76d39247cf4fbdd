/*
 * Scores two strings 1 when they are equal ignoring case after an optional clean-up, and 0
 * otherwise, and supplies the English title that labels this comparison. The comparison level
 * chooses the clean-up: level 1 and up trims and folds double spaces, and level 2 and up also
 * turns common punctuation into spaces and drops apostrophes.
 */
using raldelio.data.global;
using System.Collections.Generic;

namespace pbl_bizLibEcm_blb.classes.crossReferences.algorithms
{
    public static class CrossReferenceHelper_Exactitude
    {
        #region Different Level of me CompareString

        /// <summary>
        /// Builds a new attribute on each call, holding one English value whose text starts with a
        /// space; the do-while(false) body runs exactly once.
        /// </summary>
        public static GlobalObjectAttribute GetLevelTitle()
        {
            GlobalObjectAttribute
            retVal = new GlobalObjectAttribute();

            do
            {
                retVal.Values =
                new List<GlobalObjectAttributeValue>()
                {
                    { new GlobalObjectAttributeValue("en", " Exactitude (no case sensitive)") }
                };
            } while (false);

            return retVal;
        }

        #endregion

        #region CompareString

        /// <summary>
        /// A null or empty string on either side scores 0 at once, and a level of 0 or less
        /// compares the raw text.
        /// </summary>
        public static float Estimate(string aSourceString, string aDestinationString, int aComparisonLevel = 1)
        {
            if (string.IsNullOrEmpty(aSourceString) || string.IsNullOrEmpty(aDestinationString))
                return 0;
            else do
                {
                    // PRELIMINARIES TO OBTAIN SIMILARITY

                    if (aComparisonLevel >= 1)
                    {
                        // The replace makes one pass, so a run of three spaces folds only to two:
                        // "a   b" becomes "a  b" and does not equal "a b".
                        aSourceString = aSourceString.Trim().Replace("  ", " ");
                        aDestinationString = aDestinationString.Trim().Replace("  ", " ");
                    }

                    // For example, "Hello, world!" becomes "Hello  world ", then "Hello world"
                    // after the trim and fold.
                    if (aComparisonLevel >= 2)
                    {
                        aSourceString = aSourceString.Replace(".", " ").Replace(",", " ").Replace(";", " ").Replace(":", " ").Replace("?", " ").Replace("!", " ").Replace("'", "").Trim().Replace("  ", " ");
                        aDestinationString = aDestinationString.Replace(".", " ").Replace(",", " ").Replace(";", " ").Replace(":", " ").Replace("?", " ").Replace("!", " ").Replace("'", "").Trim().Replace("  ", " ");
                    }

                    // Clean-up can empty a string, for example "?!" at level 2, and that case
                    // scores 0.
                    if (string.IsNullOrEmpty(aSourceString) || string.IsNullOrEmpty(aDestinationString))
                        return 0;

                    // OBTAINING THE SIMILARITY
                    if (aSourceString.ToLower() != aDestinationString.ToLower()) return 0;
                    else return 1;
                } while (false);
        }

        #endregion
    }
}
