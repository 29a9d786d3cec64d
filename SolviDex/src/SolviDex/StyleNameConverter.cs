/*
 * Translates between the display names of translation styles and the registry value names that
 * store them, for each engine's "\Name" subkey in HKEY_CURRENT_USER. Each public method first
 * turns the language pair into an engine key path through GetRegEnginePath. An empty path stops
 * the method early with its fallback result. Pairs that are not listed exactly are split into two
 * legs through a pivot language, and the E to J or J to E key is used when a leg matches one. No
 * state is kept between calls: each call opens the key, reads or writes one value, and disposes
 * the key.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
namespace SolviDex
{
    /// <summary>
    /// Translates between style display names and the registry value names under each engine's
    /// "\Name" key in HKEY_CURRENT_USER.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StyleNameConverter
    {
        /// <summary>
        /// Fallback display name that GetUIName hands out whenever the pair, the key or the value
        /// cannot be resolved. This class never writes it to the registry.
        /// </summary>
        public const string     kDefaultStyleName = "一般";

        private const string    kdEtoJEngineName = "EtoJEngine";
        private const string    kdJtoEEngineName = "JtoEEngine";
        private const string    kdEtoFEngineName = "EtoFEngine";
        private const string    kdFtoEEngineName = "FtoEEngine";
        private const string    kdEtoGEngineName = "EtoGEngine";
        private const string    kdGtoEEngineName = "GtoEEngine";
        private const string    kdEtoIEngineName = "EtoIEngine";
        private const string    kdItoEEngineName = "ItoEEngine";
        private const string    kdEtoPEngineName = "EtoPEngine";
        private const string    kdPtoEEngineName = "PtoEEngine";
        private const string    kdEtoSEngineName = "EtoSEngine";
        private const string    kdStoEEngineName = "StoEEngine";
        private const string    kdEtoREngineName = "EtoREngine";
        private const string    kdRtoEEngineName = "RtoEEngine";
        private const string    kdKtoJEngineName = "KtoJEngine";
        private const string    kdJtoKEngineName = "JtoKEngine";
        private const string    kdJtoCsEngineName = "JtoCsEngine";
        private const string    kdJtoCtEngineName = "JtoCtEngine";
        private const string    kdEtoUEngineName = "EtoUEngine";
        private const string    kdUtoEEngineName = "UtoEEngine";
        private const string    kdEtoTlEngineName = "EtoTlEngine";
        private const string    kdTltoEEngineName = "TltoEEngine";
        private const string    kdEtoVEngineName = "EtoVEngine";
        private const string    kdVtoEEngineName = "VtoEEngine";
        private const bool      qSupportStyleNameRegistry = true;

        /// <summary>
        /// The class holds no fields, so one instance can serve any pair and any number of calls.
        /// </summary>
        public StyleNameConverter()
        {
        }

        /// <summary>
        /// Reverse lookup: returns the first value name whose string data equals uiName, compared
        /// ordinally and case-sensitively, in the order GetValueNames returns them. Non-string
        /// values are ignored. An unknown pair or a missing key gives false with regName set to an
        /// empty string.
        /// </summary>
        public bool GetRegName(string languagePair, string uiName, out string regName)
        {
            bool ret_value = false;
            // Set before any early return, so the out value is never null, whatever the path.
            regName = "";

            var keyPath = GetRegEnginePath(languagePair);
            // An empty path means the pair maps to no engine. This includes cross pairs where
            // neither leg is E to J or J to E.
            if (String.IsNullOrEmpty(keyPath))
            {
                return ret_value;
            }

            // RegistryInitializer.SetStyleUIName writes display names into this subkey under the
            // same "\Name" suffix.
            keyPath += "\\Name";
            using (RegistryKey spKey = Registry.CurrentUser.OpenSubKey(keyPath, false))     // read-only access
            {
                // OpenSubKey returns null for a missing key, so a pair that has never had styles
                // written gives false rather than an exception.
                if (spKey != null)
                {
                    // The two lists are filled in step, so a position found in the display-name
                    // list picks the value name at the same position.
                    var allRegNames = new List<string>();
                    var allUiNames = new List<string>();
                    {
                        // RegistryInitializer stores style 0 under an empty value name, which is
                        // the key's default value. GetValueNames lists it as an empty string when
                        // it is set, so a match on it returns true with regName "".
                        var valueNames = spKey.GetValueNames();
                        foreach (var name in valueNames)
                        {
                            var value = spKey.GetValue(name) as string;
                            if (value != null)
                            {
                                allRegNames.Add(name);
                                allUiNames.Add(value);
                            }
                        }
                    }

                    // If two styles share a display name, only the one enumerated first can be
                    // reached. For example, with "01" and "03" both holding "Report", the result
                    // is whichever of the two GetValueNames lists first.
                    int idx = allUiNames.IndexOf(uiName);
                    if (idx != -1)
                    {
                        regName = allRegNames[idx];
                        ret_value = true;
                    }
                }
            }
            return ret_value;
        }

        /** UIの名称から、レジストリに書かれているスタイルの名称を取得
         */
        public string GetRegName(string languagePair, string uiName)
        {
            // Yields an empty string when no style has that display name.
            GetRegName(languagePair, uiName, out string regName);
            return regName;
        }

        public bool GetUIName(string languagePair, string regName, out string uiName)
        {
            bool ret_value = false;
            // uiName holds the default name even when the method returns false, so the string
            // overload never returns null.
            uiName = kDefaultStyleName;

            // The same pair-to-path resolution as the reverse lookup, so both directions agree on
            // which engine's styles a pair uses.
            var keyPath = GetRegEnginePath(languagePair);
            if (string.IsNullOrEmpty(keyPath))
            {
                return ret_value;
            }
            keyPath = keyPath + "\\Name";
            using (RegistryKey spKey = Registry.CurrentUser.OpenSubKey(keyPath, writable: false))     // read-only access
            {
                if (spKey != null)
                {
                    // This is a direct lookup by value name rather than a scan. An empty regName
                    // reads the default value, which is where style 0's display name lives. A
                    // regName that is absent, or that holds a non-string value, gives null and
                    // leaves the default name in place.
                    string value = spKey.GetValue(regName) as string;
                    if (value != null)
                    {
                        uiName = value;
                        ret_value = true;
                    }
                }
            }
            return ret_value;
        }

        /** レジストリに書かれているスタイルの名称から、UIの名称を取得
         ** 見つからない場合は "一般" を返す
         */
        public string GetUIName(string languagePair, string regName)
        {
            GetUIName(languagePair, regName, out string uiName);
            return uiName;
        }

        /// <summary>
        /// The "\Name" key must already exist, because it is opened rather than created. A regName
        /// that is not yet present is added as a new value. A write error is reported as false
        /// instead of being thrown.
        /// </summary>
        public bool RenameUI(string languagePair, string regName, string newUIName)
        {
            bool ret_value = false;
            // An empty regName is rejected before any lookup, so this method cannot change the
            // default-value entry that RegistryInitializer uses for style 0.
            if (String.IsNullOrEmpty(regName) == true)
            {
                return false;
            }
            var keyPath = GetRegEnginePath(languagePair);
            if (String.IsNullOrEmpty(keyPath))
            {
                return ret_value;
            }
            keyPath = keyPath + "\\Name";
            // The key is opened for writing. A missing key gives null, and the method then returns
            // false without creating anything.
            using (RegistryKey spKey = Registry.CurrentUser.OpenSubKey(keyPath, true)) // read-write access
            {
                if (spKey != null)
                {
                    try
                    {
                        // SetValue overwrites an existing value or creates a new one. A null
                        // newUIName makes SetValue throw ArgumentNullException, which the catch
                        // below turns into false.
                        spKey.SetValue(regName, newUIName, RegistryValueKind.String);
                        ret_value = true;
                    }
                    catch
                    {
                        ret_value = false;
                    }
                }
            }
            return ret_value;
        }

        /// <summary>
        /// Exact pairs map to their own engine key. Any other pair is split at its pivot language
        /// and mapped to the E to J or J to E key when either leg matches one. For example, "French
        /// to Japanese" gives the legs "French to English" and "English to Japanese", so it maps to
        /// E to J. "French to German" matches neither leg and gives an empty string.
        /// </summary>
        private string GetRegEnginePath(string languagePair)
        {
            // All paths are relative to HKEY_CURRENT_USER. The last segment of the E to J and J to
            // E paths equals the engineKey strings that RegistryInitializer.WriteStylesToRegistry
            // passes, so both classes address the same engine keys.
            const string kEtoJEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to J Translation Engine 18.0";
            const string kJtoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 J to E Translation Engine 18.0";

            const string kEtoFEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to F Translation Engine 5.0";
            const string kFtoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 F to E Translation Engine 5.0";
            const string kEtoGEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to G Translation Engine 5.0";
            const string kGtoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 G to E Translation Engine 5.0";
            const string kEtoIEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to I Translation Engine 5.0";
            const string kItoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 I to E Translation Engine 5.0";
            const string kEtoPEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to P Translation Engine 5.0";
            const string kPtoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 P to E Translation Engine 5.0";
            const string kEtoSEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to S Translation Engine 5.0";
            const string kStoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 S to E Translation Engine 5.0";
            const string kEtoREngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to R Translation Engine 5.0";
            const string kRtoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 R to E Translation Engine 5.0";

            // Engine groups carry different version numbers in their names, so each path names its
            // engine exactly. A path with a different version would miss the stored styles.
            const string kKtoJEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 K to J Translation Engine 3.0";
            const string kJtoKEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 J to K Translation Engine 3.0";
            const string kJtoCsEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 J to Cs Translation Engine 13.0";
            const string kJtoCtEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 J to Ct Translation Engine 13.0";

            const string kEtoUEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to U Translation Engine 2.0";
            const string kUtoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 U to E Translation Engine 2.0";
            const string kEtoTlEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to Tl Translation Engine 1.0";
            const string kTltoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 Tl to E Translation Engine 1.0";
            const string kEtoVEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to V Translation Engine 1.0";
            const string kVtoEEngineFullNamePath = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 V to E Translation Engine 1.0";

            // The comparisons are exact and case-sensitive. For example, "english to Japanese"
            // fails here and goes to the cross-pair path, where its legs become "english to
            // English" and "English to Japanese". The second leg matches, so it still resolves to
            // E to J.
            if (languagePair == "English to Japanese")
            {
                return kEtoJEngineFullNamePath;
            }
            else if (languagePair == "Japanese to English")
            {
                return kJtoEEngineFullNamePath;
            }
            else if (languagePair == "English to French")
            {
                return kEtoFEngineFullNamePath;
            }
            else if (languagePair == "French to English")
            {
                return kFtoEEngineFullNamePath;
            }
            else if (languagePair == "English to German")
            {
                return kEtoGEngineFullNamePath;
            }
            else if (languagePair == "German to English")
            {
                return kGtoEEngineFullNamePath;
            }
            else if (languagePair == "English to Italian")
            {
                return kEtoIEngineFullNamePath;
            }
            else if (languagePair == "Italian to English")
            {
                return kItoEEngineFullNamePath;
            }
            else if (languagePair == "English to Portuguese")
            {
                return kEtoPEngineFullNamePath;
            }
            else if (languagePair == "Portuguese to English")
            {
                return kPtoEEngineFullNamePath;
            }
            else if (languagePair == "English to Spanish")
            {
                return kEtoSEngineFullNamePath;
            }
            else if (languagePair == "Spanish to English")
            {
                return kStoEEngineFullNamePath;
            }
            else if (languagePair == "English to Russian")
            {
                return kEtoREngineFullNamePath;
            }
            else if (languagePair == "Russian to English")
            {
                return kRtoEEngineFullNamePath;
            }
            else if (languagePair == "Korean to Japanese")
            {
                return kKtoJEngineFullNamePath;
            }
            else if (languagePair == "Japanese to Korean")
            {
                return kJtoKEngineFullNamePath;
            }
            else if (languagePair == "Japanese to ChineseS")
            {
                return kJtoCsEngineFullNamePath;
            }
            else if (languagePair == "Japanese to ChineseT")
            {
                return kJtoCtEngineFullNamePath;
            }
            else if (languagePair == "English to Ukrainian")
            {
                return kEtoUEngineFullNamePath;
            }
            else if (languagePair == "Ukrainian to English")
            {
                return kUtoEEngineFullNamePath;
            }
            else if (languagePair == "English to Tagalog")
            {
                return kEtoTlEngineFullNamePath;
            }
            else if (languagePair == "Tagalog to English")
            {
                return kTltoEEngineFullNamePath;
            }
            else if (languagePair == "English to Vietnamese")
            {
                return kEtoVEngineFullNamePath;
            }
            else if (languagePair == "Vietnamese to English")
            {
                return kVtoEEngineFullNamePath;
            }

            // For "Spanish to Japanese" the pivot is English, giving the legs "Spanish to English"
            // and "English to Japanese". The second leg matches E to J. Only the E to J and J to E
            // engines are considered here, even when a leg names another listed engine.
            string src1 = Cross1stPair(languagePair);
            string src2 = Cross2ndPair(languagePair);
            // E to J is tested first, so a pair whose legs are both E to J and J to E would
            // resolve to E to J.
            if ((src1 == "English to Japanese") || (src2 == "English to Japanese"))
            {
                return kEtoJEngineFullNamePath;
            }
            else if ((src1 == "Japanese to English") || (src2 == "Japanese to English"))
            {
                return kJtoEEngineFullNamePath;
            }
            // An empty string, never null, signals that no engine applies. Each caller tests it
            // with IsNullOrEmpty.
            return "";
        }

        /// <summary>
        /// Takes everything before the first space, so a language name must be a single word, such
        /// as "ChineseS".
        /// </summary>
        private string GetSrcLang(string s)
        {
            // A pair without any space gives "" here. Its legs then become " to English" and
            // "English to ", which match nothing.
            int i = s.IndexOf(' ');
            if (i != -1)
            {
                return s.Substring(0, i);
            }
            return "";
        }

        private string GetTrgLang(string s)
        {
            // Takes the text after the last space. The middle word is never checked, so "Japanese
            // into English" parses the same as "Japanese to English".
            int i = s.LastIndexOf(' ');
            if (i != -1)
            {
                return s.Substring(i + 1);
            }
            return "";
        }

        private void AnalyzePair(string languagePair, out string src, out string trg, out string inter)
        {
            src = GetSrcLang(languagePair);
            trg = GetTrgLang(languagePair);
            // Pairs that involve Korean, or that target Chinese, pivot through Japanese; every
            // other pair pivots through English. For example, "Korean to English" becomes "Korean
            // to Japanese" and "Japanese to English".
            if ((src == "Korean") || (trg == "Korean") || (trg == "ChineseS") || (trg == "ChineseT") )
            {
                // For "Korean to ChineseS" the legs are "Korean to Japanese" and "Japanese to
                // ChineseS". Neither is E to J or J to E, so GetRegEnginePath returns "" even
                // though both legs have their own engines.
                inter = "Japanese";
            }
            else
            {
                inter = "English";
            }
        }

        private string Cross1stPair(string languagePair)
        {
            string src_lang, trg_lang, inter_lang;
            // Each leg builder parses the pair again. AnalyzePair depends only on the string, so
            // both legs always use the same pivot.
            AnalyzePair(languagePair, out src_lang, out trg_lang, out inter_lang);
            return src_lang + " to " + inter_lang;
        }

        private string Cross2ndPair(string languagePair)
        {
            string src_lang, trg_lang, inter_lang;
            // Rebuilt with " to " between the words, so the result can be compared directly with
            // the exact pair names in GetRegEnginePath.
            AnalyzePair(languagePair, out src_lang, out trg_lang, out inter_lang);
            return inter_lang + " to " + trg_lang;
        }
    }
}
