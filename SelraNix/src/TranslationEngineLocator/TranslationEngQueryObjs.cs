/*
 * Holds one engine's registry entry as plain fields, derives display strings from it, and supplies
 * two string orderings that the locator uses to sort its language lists. The top-level name is
 * split at its last space into a version-independent part and a major-version part. Language pairs
 * take the form "Source to Target", and the pair comparer splits that form again to rank by
 * source.
 */
using System;
using System.Collections.Generic;
using SelraNix.Interfaces;

namespace TranslationEngineLocator
{
    /// <summary>
    /// Filled field by field from one engine subkey, with fTopLevelName set to the subkey's name.
    /// </summary>
    public struct TranslationEngineSpecInfo
    {
        public bool fWildCard;
        public string fTopLevelName;
        public string fSrcLang;
        public string fTrgLang;
        public string fTranslationEngineProgID;
        public string fPreferencesEditorProgID;
        public string fDictionaryBrowserProgID;
        public string fUserDictionaryEditorProgID;
        public string fTMAEditorProgID;
        public string fFuzzyEditorProgID;

        public string GetFamilyName()
        {
            return "Korya2026";
        }

        /// <summary>
        /// For "Alpha Beta 3" the last space is at index 10, giving "Alpha Beta". With no space, or
        /// a space only at index 0, the whole name comes back. A null name throws
        /// NullReferenceException.
        /// </summary>
        public string GetVersionIndependentName()
        {
            int separator = fTopLevelName.LastIndexOf(' ');
            if (separator <= 0)
            {
                return fTopLevelName;
            }
            return fTopLevelName.Substring(0, separator);
        }

        /// <summary>
        /// Returns the text after the last space, so "Alpha Beta 3" gives "3". A name with no
        /// space, or one ending in a space, gives an empty string.
        /// </summary>
        public string GetMajorVersionName()
        {
            int separator = fTopLevelName.LastIndexOf(' ');
            if (separator < 0 || separator >= fTopLevelName.Length - 1)
            {
                return "";
            }
            return fTopLevelName.Substring(separator + 1);
        }

        public string GetLangPair()
        {
            return fSrcLang + " to " + fTrgLang;
        }
    }

    #region Comparer classes

    public class TranslationEnginePairsComparer : IComparer<string>
    {
        private static TranslationEnginePairsComparer _instance = new TranslationEnginePairsComparer();
        public static TranslationEnginePairsComparer Instance { get { return _instance; } }

        /// <summary>
        /// Ranks by source language first: English sources, then Japanese sources, then everything
        /// else. Whole-string ordinal order breaks ties within each group, so "English to French"
        /// &lt; "Japanese to English" &lt; "French to German".
        /// </summary>
        public int Compare(string x, string y)
        {
            string subX = x.Split(new[] { " to " }, StringSplitOptions.None)[0];
            string subY = y.Split(new[] { " to " }, StringSplitOptions.None)[0];
            if (subX == "English" && subY != "English")
                return -1;
            if (subY == "English" && subX != "English")
                return 1;
            if (subX == "Japanese" && subY != "English" && subY != "Japanese")
                return -1;
            if (subY == "Japanese" && subX != "English" && subX != "Japanese")
                return 1;
            return string.Compare(x, y, StringComparison.Ordinal);
        }
    }

    public class TranslationEngineLangsComparer : IComparer<string>
    {
        private static TranslationEngineLangsComparer _instance = new TranslationEngineLangsComparer();
        public static TranslationEngineLangsComparer Instance { get { return _instance; } }

        /// <summary>
        /// English first, then Japanese, then the rest in ordinal order; equal names compare equal.
        /// </summary>
        public int Compare(string x, string y)
        {
            if (x == y) return 0;
            if (x == "English") return -1;
            if (y == "English") return 1;
            if (x == "Japanese") return -1;
            if (y == "Japanese") return 1;
            return string.Compare(x, y, StringComparison.Ordinal);
        }
    }
    #endregion Comparer classes
}
