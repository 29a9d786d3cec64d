/*
 * Turns internal language names into localized text for menus. The k-prefixed constants are the
 * internal names. GetLanguageString maps each name that has a resource entry to its localized
 * display name. GetLanguageStringMenu adds an optional shortcut and a From or To label, ordered by
 * the current UI language held in UILanguageMonitor. Get_UI_TranslationPair splits a pair such as
 * "Japanese to English" and joins the From and To menu forms of its two halves, while
 * GET_UI_STRING looks up any resource by key.
 */
using System;

namespace SelraNix
{
    public static class UIStrings
    {
        /// <summary>
        /// Looks up the entry for Resources.Culture; ResourceManager.GetString returns null when no
        /// resource has that name.
        /// </summary>
        public static string GET_UI_STRING(string name)
        {
            return Resources.ResourceManager.GetString(name, Resources.Culture);
        }

        /// <summary>
        /// The lookups below compare against these values exactly, so callers must pass them
        /// unchanged.
        /// </summary>
        public const string kLANGUAGE_English = "English";
        public const string kLANGUAGE_Japanese = "Japanese";
        public const string kLANGUAGE_Spanish = "Spanish";
        public const string kLANGUAGE_Korean = "Korean";
        public const string kLANGUAGE_Arabic = "Arabic";
        public const string kLANGUAGE_French = "French";
        public const string kLANGUAGE_German = "German";
        /// <summary>
        /// PigLatin has no branch in GetLanguageString or GetLanguageStringMenu, so it is shown as
        /// its raw name with an empty shortcut.
        /// </summary>
        public const string kLANGUAGE_PigLatin = "PigLatin";
        public const string kLANGUAGE_ChineseS = "ChineseS";
        public const string kLANGUAGE_ChineseT = "ChineseT";
        public const string kLANGUAGE_Russian = "Russian";
        public const string kLANGUAGE_Ukrainian = "Ukrainian";
        public const string kLANGUAGE_Italian = "Italian";
        public const string kLANGUAGE_Portuguese = "Portuguese";
        public const string kLANGUAGE_Tagalog = "Tagalog";
        public const string kLANGUAGE_Vietnamese = "Vietnamese";
        public const string kLANGUAGE_Indonesian = "Indonesian";
        public const string kLANGUAGE_Urdu = "Urdu";
        public const string kLANGUAGE_Turkish = "Turkish";
        public const string kLANGUAGE_Hindi = "Hindi";
        public const string kLANGUAGE_Persian = "Persian";
        public const string kLANGUAGE_Bengali = "Bengali";

        // get display name
        public static string GetLanguageString(string language)
        {
            // The string == operator compares ordinally and case-sensitively, so "english" matches
            // nothing here.
            if (kLANGUAGE_English == language)
            {
                return Resources.kEnglishDisplayName;
            }
            else if (kLANGUAGE_Japanese == language)
            {
                return Resources.kJapaneseDisplayName;
            }
            else if (kLANGUAGE_Spanish == language)
            {
                return Resources.kSpanishDisplayName;
            }
            else if (kLANGUAGE_Korean == language)
            {
                return Resources.kKoreanDisplayName;
            }
            else if (kLANGUAGE_Arabic == language)
            {
                return Resources.kArabicDisplayName;
            }
            else if (kLANGUAGE_French == language)
            {
                return Resources.kFrenchDisplayName;
            }
            else if (kLANGUAGE_German == language)
            {
                return Resources.kGermanDisplayName;
            }
            else if (kLANGUAGE_ChineseS == language)
            {
                return Resources.kChineseSDisplayName;
            }
            else if (kLANGUAGE_ChineseT == language)
            {
                return Resources.kChineseTDisplayName;
            }
            else if (kLANGUAGE_Russian == language)
            {
                return Resources.kRussianDisplayName;
            }
            else if (kLANGUAGE_Italian == language)
            {
                return Resources.kItalianDisplayName;
            }
            else if (kLANGUAGE_Portuguese == language)
            {
                return Resources.kPortugueseDisplayName;
            }
            else if (kLANGUAGE_Ukrainian == language)
            {
                return Resources.kUkrainianDisplayName;
            }
            else if (kLANGUAGE_Tagalog == language)
            {
                return Resources.kTagalogDisplayName;
            }
            else if (kLANGUAGE_Vietnamese == language)
            {
                return Resources.kVietnameseDisplayName;
            }
            else if (kLANGUAGE_Indonesian == language)
            {
                return Resources.kIndonesianDisplayName;
            }
            else if (kLANGUAGE_Urdu == language)
            {
                return Resources.kUrduDisplayName;
            }
            else if (kLANGUAGE_Turkish == language)
            {
                return Resources.kTurkishDisplayName;
            }
            else if (kLANGUAGE_Hindi == language)
            {
                return Resources.kHindiDisplayName;
            }
            else if (kLANGUAGE_Persian == language)
            {
                return Resources.kPersianDisplayName;
            }
            else if (kLANGUAGE_Bengali == language)
            {
                return Resources.kBengaliDisplayName;
            }
            
            // Any unmatched name is returned as given. A null argument returns null, because every
            // comparison against it is false.
            return language;
        }

        // get display string for menu
        // addFromTo: 0: no translation direction label, 1: add "From " to the language string, 2: add "To "
        public static string GetLanguageStringMenu(string language, int addFromTo, bool addShortCut)
        {
            // The display name is computed first; the chain below tests the same names to pick the
            // matching shortcut text.
            string languageMenu = GetLanguageString(language);
            
            string shortCut;
            if (kLANGUAGE_English == language)
            {
                shortCut = Resources.kEnglishMenuShortCut;
            }
            else if (kLANGUAGE_Japanese == language)
            {
                shortCut = Resources.kJapaneseMenuShortCut;
            }
            else if (kLANGUAGE_Spanish == language)
            {
                shortCut = Resources.kSpanishMenuShortCut;
            }
            else if (kLANGUAGE_Korean == language)
            {
                shortCut = Resources.kKoreanMenuShortCut;
            }
            else if (kLANGUAGE_Arabic == language)
            {
                shortCut = Resources.kArabicMenuShortCut;
            }
            else if (kLANGUAGE_French == language)
            {
                shortCut = Resources.kFrenchMenuShortCut;
            }
            else if (kLANGUAGE_German == language)
            {
                shortCut = Resources.kGermanMenuShortCut;
            }
            else if (kLANGUAGE_ChineseS == language)
            {
                shortCut = Resources.kChineseSMenuShortCut;
            }
            else if (kLANGUAGE_ChineseT == language)
            {
                shortCut = Resources.kChineseTMenuShortCut;
            }
            else if (kLANGUAGE_Russian == language)
            {
                shortCut = Resources.kRussianMenuShortCut;
            }
            else if (kLANGUAGE_Italian == language)
            {
                shortCut = Resources.kItalianMenuShortCut;
            }
            else if (kLANGUAGE_Portuguese == language)
            {
                shortCut = Resources.kPortugueseMenuShortCut;
            }
            else if (kLANGUAGE_Ukrainian == language)
            {
                shortCut = Resources.kUkrainianMenuShortCut;
            }
            else if (kLANGUAGE_Tagalog == language)
            {
                shortCut = Resources.kTagalogMenuShortCut;
            }
            else if (kLANGUAGE_Vietnamese == language)
            {
                shortCut = Resources.kVietnameseMenuShortCut;
            }
            else if (kLANGUAGE_Indonesian == language)
            {
                shortCut = Resources.kIndonesianMenuShortCut;
            }
            else if (kLANGUAGE_Urdu == language)
            {
                shortCut = Resources.kUrduMenuShortCut;
            }
            else if (kLANGUAGE_Turkish == language)
            {
                shortCut = Resources.kTurkishMenuShortCut;
            }
            else if (kLANGUAGE_Hindi == language)
            {
                shortCut = Resources.kHindiMenuShortCut;
            }
            else if (kLANGUAGE_Persian == language)
            {
                shortCut = Resources.kPersianMenuShortCut;
            }
            else if (kLANGUAGE_Bengali == language)
            {
                shortCut = Resources.kBengaliMenuShortCut;
            }
            else
            {
                // Unknown names get an empty shortcut, so addShortCut then adds nothing.
                shortCut = string.Empty;
            }

            string addition = string.Empty;
            // A value matching none of the cases leaves addition empty, and the checks below then
            // skip the label as well.
            switch (addFromTo)
            {
                case (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY:
                    break;
                case (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_FROM:
                    addition = Resources.kFromText;
                    break;
                case (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_TO:
                    addition = Resources.kToText;
                    break;
            }
            // Word order follows the current UI language: under Japanese the label goes after the
            // name, otherwise before it.
            bool fromBegin = UILanguageMonitor.Instance.GetCurrentLanguage() == UILanguage.Japanese;

            if (fromBegin)
            {
                if (addFromTo == (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_FROM || addFromTo == (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_TO)
                {
                    // With a Japanese UI, language "English", the FROM type and addShortCut true,
                    // the result is kEnglishDisplayName + kFromText + kEnglishMenuShortCut.
                    languageMenu += addition;
                }

                if (addShortCut)
                {
                    languageMenu += shortCut;
                }
            }
            else
            {
                if (addShortCut)
                {
                    // The shortcut is appended before the label is prefixed, so in this branch too
                    // it ends the string.
                    languageMenu += shortCut;
                }

                if (addFromTo == (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_FROM || addFromTo == (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_TO)
                {
                    // With an English UI and the same inputs, the result is kFromText +
                    // kEnglishDisplayName + kEnglishMenuShortCut.
                    languageMenu = addition + languageMenu;
                }
            }

            return languageMenu;
        }


        // the input is langpair, such as "Japanese to English", find the index of " to "
        public static string Get_UI_TranslationPair(string langpair)
        {
            // Null input, like a string without the separator, yields an empty string rather than
            // partial text.
            if (langpair == null) {
                return string.Empty;
            }

            const string SEPARATOR = " to ";

            // find the index of SEPARATOR
            int index = langpair.IndexOf(SEPARATOR);
            if(index == -1) {
                return string.Empty;
            }

            // For "Japanese to English" the separator is at index 8, so langFrom is characters 0
            // to 7, "Japanese", and langto starts at 8 + 4 = 12, "English". Only the first
            // occurrence splits, so a later " to " stays in langto. The halves are not trimmed, so
            // stray spaces make a name match nothing.
            string langFrom = langpair.Substring(0, index);
            string langto   = langpair.Substring(index + SEPARATOR.Length);

            // Both halves are rendered without shortcuts and joined with no extra separator, so
            // the resource texts supply all spacing. Under a Japanese UI the result is
            // kJapaneseDisplayName + kFromText + kEnglishDisplayName + kToText.
            string languageMenu = GetLanguageStringMenu(langFrom, (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_FROM, false)
                + GetLanguageStringMenu(langto,   (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_TO, false);

            return languageMenu;
        }
    }
} 
