/*
 * Scores word overlap between two strings after the same clean-up levels as the other comparisons.
 * Text equal ignoring case scores 1. Otherwise each source word earns credit from the first
 * destination word that it equals or that shares a prefix with it. The summed credit is divided by
 * the number of source words, tripled and capped at 1. The class also supplies the English title
 * for this comparison.
 */
using raldelio.data.global;
using System.Collections.Generic;

namespace pbl_bizLibEcm_blb.classes.crossReferences.algorithms
{
    public static class CrossReferenceHelper_WordMatching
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
                    { new GlobalObjectAttributeValue("en", " Word matching") }
                };
            } while (false);

            return retVal;
        }

        #endregion

        #region CompareString

        /// <summary>
        /// Null or empty input scores 0, and clean-up follows the level exactly as in the exact
        /// comparison.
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

                    if (aComparisonLevel >= 2)
                    {
                        aSourceString = aSourceString.Replace(".", " ").Replace(",", " ").Replace(";", " ").Replace(":", " ").Replace("?", " ").Replace("!", " ").Replace("'", "").Trim().Replace("  ", " ");
                        aDestinationString = aDestinationString.Replace(".", " ").Replace(",", " ").Replace(";", " ").Replace(":", " ").Replace("?", " ").Replace("!", " ").Replace("'", "").Trim().Replace("  ", " ");
                    }

                    // OBTAINING THE SIMILARITY
                    if (aSourceString.ToLower() == aDestinationString.ToLower()) return 1;
                    else
                    {
                        // Credit only grows, so once any source word has scored, every later
                        // source word is also tried.
                        float retVal = 0;
                        // The split is on single spaces, so double spaces left at level 0 give
                        // empty words. An empty word prefix-matches the first destination word for
                        // 0 credit but still counts in the divisor.
                        string[] sources = aSourceString.Split(' ');
                        string[] destinations = aDestinationString.Split(' ');
                        // Split always returns at least one element, so countSources is never 0
                        // and the final division is defined.
                        int countSources = sources.Length;
                        int countDestinations = destinations.Length;
                        for (int j = 0; j < countSources; j++)
                        {
                            string currentSource = sources[j];
                            // While no credit has been earned, only words in the first 60% of
                            // positions are tried. With 5 source words, indexes 0 to 3 (0, 0.2,
                            // 0.4, 0.6) are tried, and index 4 (0.8) stops the loop if all before
                            // it failed.
                            if ((((float)j) / ((float)countSources)) <= 0.6f || retVal > 0f)
                            {
                                // Destination words are scanned in order, and a repeated source
                                // word can take credit from the same destination word again; the
                                // cap keeps the total at 1 or below.
                                for (int k = 0; k < countDestinations; k++)
                                {
                                    string currentDestination = destinations[k];
                                    // An exact case-insensitive word match adds 0.5; a prefix
                                    // match, also case-insensitive, adds the length ratio, e.g.
                                    // "doc" in "document" adds 0.375.
                                    if (currentSource.ToLower() == currentDestination.ToLower()) retVal += 0.5f;
                                    else if (currentSource.Length <= currentDestination.Length && currentDestination.StartsWith(currentSource, System.StringComparison.OrdinalIgnoreCase)) retVal += ((float)(currentSource.Length)) / ((float)(currentDestination.Length));
                                    else if (currentSource.Length >= currentDestination.Length && currentSource.StartsWith(currentDestination, System.StringComparison.OrdinalIgnoreCase)) retVal += ((float)(currentDestination.Length)) / ((float)(currentSource.Length));
                                    else continue;

                                    // Reached only after a match, so each source word earns credit
                                    // from at most one destination word.
                                    break;
                                }
                            }
                            else break;
                        }

                        // For example, 2 of 4 source words matching exactly gives 1.0 / 4 * 3 =
                        // 0.75; the score is capped at the score of an exact match.
                        return System.Math.Min(retVal / ((float)(countSources)) * 3, 1);
                    }
                } while (false);
        }

        #endregion
    }
}
