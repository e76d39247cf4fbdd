/*
 * Scores how far one string forms the tail of the other, after the same clean-up levels as the
 * exact comparison. Strings equal ignoring case score 1. A shorter string that ends the longer one
 * scores three times its share of the longer length, capped at 1. Any other pair scores 0. The
 * class also supplies the English title for this comparison.
 */
using raldelio.data.global;
using System.Collections.Generic;

namespace pbl_bizLibEcm_blb.classes.crossReferences.algorithms
{
    public static class CrossReferenceHelper_GlobalSimilarity
    {
        #region Different Level of me CompareString

        /// <summary>
        /// Returns a new single-value English title on each call; the loop body runs once.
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
                    { new GlobalObjectAttributeValue("en", " Global similarity") }
                };
            } while (false);

            return retVal;
        }

        #endregion

        #region CompareString

        /// <summary>
        /// Empty input scores 0 before clean-up, but emptiness is not checked again afterwards. If
        /// clean-up empties one side, the empty tail scores 0; if it empties both, as "?" and "!"
        /// do at level 2, they are equal and score 1. The tail test works on characters, not words:
        /// "report" against "annual report" gives 6 / 13 * 3 ≈ 1.38, capped to 1, and "port" also
        /// matches, giving 4 / 13 * 3 ≈ 0.92.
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
                        aSourceString = aSourceString.Trim().Replace("  ", " ");
                        aDestinationString = aDestinationString.Trim().Replace("  ", " ");
                    }

                    // Level 2 turns . , ; : ? ! into spaces and removes apostrophes, then trims
                    // and folds double spaces once more.
                    if (aComparisonLevel >= 2)
                    {
                        aSourceString = aSourceString.Replace(".", " ").Replace(",", " ").Replace(";", " ").Replace(":", " ").Replace("?", " ").Replace("!", " ").Replace("'", "").Trim().Replace("  ", " ");
                        aDestinationString = aDestinationString.Replace(".", " ").Replace(",", " ").Replace(";", " ").Replace(":", " ").Replace("?", " ").Replace("!", " ").Replace("'", "").Trim().Replace("  ", " ");
                    }

                    // OBTAINING THE SIMILARITY
                    if (aSourceString.ToLower() == aDestinationString.ToLower()) return 1;

                    // A string that ends the other scores its share of the longer one, amplified and
                    // capped at the score of an exact match.
                    else if (aSourceString.Length < aDestinationString.Length && aDestinationString.EndsWith(aSourceString, System.StringComparison.OrdinalIgnoreCase)) return System.Math.Min(((float)(aSourceString.Length)) / ((float)(aDestinationString.Length)) * 3, 1);
                    else if (aDestinationString.Length <= aSourceString.Length && aSourceString.EndsWith(aDestinationString, System.StringComparison.OrdinalIgnoreCase)) return System.Math.Min(((float)(aDestinationString.Length)) / ((float)(aSourceString.Length)) * 3, 1);
                    else return 0;
                } while (false);
        }

        #endregion
    }
}
