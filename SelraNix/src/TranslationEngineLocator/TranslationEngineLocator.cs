/*
 * Answers COM queries about installed translation engines by reading one subkey per engine under a
 * fixed HKLM registry key. Two lazily filled caches back the queries: a sorted list of engine
 * specification objects, and the registered "Source to Target" pairs with their distinct sources
 * and targets. Each cache is filled once, on first need, behind its own first-time flag. When any
 * wildcard entry exists, pair queries can add composite pairs reachable through one pivot
 * language, and names for such pairs carry the languages in brackets. Name lookups skip the caches
 * and scan the registry on each call, creating a wildcard locator object when the matching entry
 * is a wildcard. Static functions write and remove the ProgID keys during COM registration and
 * unregistration.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using SelraNix.Interfaces;
using SelraNix.Utils;

namespace TranslationEngineLocator
{
    /// <summary>
    /// COM-visible locator that reads engine entries under HKLM
    /// Software\DalleTia_Corp\KoryaV28\TranslationEngines. Results are cached per instance on first
    /// use and never refreshed, so registry changes made after the first call are not seen by this
    /// object.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D21F9B66-FF7B-4AC4-BCF4-BD66311F713F")]
    [ProgId("K28TranslationEngineLocator.Locator")]
    public class TranslationEngineLocator : ITranslationEngineLocator3
    {
        /// <summary>
        /// Set while pairs load if any subkey is a wildcard entry. Every later call reads it back
        /// through LoadListOfRegisteredEnginePairs' out parameter.
        /// </summary>
        bool fExistWildcard;
        /// <summary>
        /// Specification objects for non-wildcard entries, sorted ordinally by FullName once
        /// loaded. The public methods hand out copies of this list, never the list itself.
        /// </summary>
        List<object> engineList = new List<object>();
        /// <summary>
        /// ProgIDs of wildcard entries, gathered during the engine load.
        /// </summary>
        List<string> wildCardEngineUnprocessedList = new List<string>();
        /// <summary>
        /// Each flag is cleared before its load runs, so a load that fails or finds no key is not
        /// retried for the life of this object.
        /// </summary>
        bool firstTimeForEngineList = true;
        bool firstTimeForEnginePairsList = true;
        /// <summary>
        /// Registered pairs, one per non-wildcard entry, so two entries with the same languages
        /// give duplicates. The source and target lists below hold distinct names in first-seen
        /// order.
        /// </summary>
        List<string> fRegisterdEnginePairs = new List<string>();
        List<string> fRegisterdEngineSources = new List<string>();
        List<string> fRegisterdEngineTargets = new List<string>();


        public TranslationEngineLocator()
        {
            firstTimeForEngineList = true;
            firstTimeForEnginePairsList = true;
        }

        ~TranslationEngineLocator()
        {
        }

        #region ITranslationEngineLocator3 Specific Members

        /// <summary>
        /// English sources come first, then Japanese, then the rest ordinally. Pairs added by the
        /// wildcard step are placed by this sort as well.
        /// </summary>
        public object AllLanguagePairs(bool allowWildCards)
        {
            List<string> langPairs = new List<string>(GetListOfTranslationEnginePairs(allowWildCards));
            langPairs.Sort(TranslationEnginePairsComparer.Instance);
            return langPairs.ToArray();
        }

        /// <summary>
        /// Sources are parsed back out of the pair strings and deduplicated before the English,
        /// Japanese, ordinal ordering is applied.
        /// </summary>
        public object AllSourceLanguages(bool allowWildCards)
        {
            List<string> langPairs = new List<string>(GetListOfTranslationEnginePairs(allowWildCards));
            List<string> srcLangs = GetSrcLangs(langPairs);
            srcLangs.Sort(TranslationEngineLangsComparer.Instance);
            return srcLangs.ToArray();
        }

        /// <summary>
        /// Same as the sources method, but takes the text after " to " in each pair.
        /// </summary>
        public object AllTargetLanguages(bool allowWildCards)
        {
            List<string> langPairs = new List<string>(GetListOfTranslationEnginePairs(allowWildCards));
            List<string> trgLangs = GetTrgLangs(langPairs);
            trgLangs.Sort(TranslationEngineLangsComparer.Instance);
            return trgLangs.ToArray();
        }

        /// <summary>
        /// Builds one name per pair, wildcard pairs included when allowed. The names are
        /// deduplicated through a HashSet, so the array is not in any sorted order.
        /// </summary>
        public object AllVersionIndependentFullNames(bool allowWildCards)
        {
            List<string> langPairs = new List<string>(GetListOfTranslationEnginePairs(allowWildCards));
            return GetVersionIndepFullNames(langPairs, fRegisterdEnginePairs).ToArray();
        }

        /// <summary>
        /// Returns an empty array when the pair is not in the list, wildcard-extended or not.
        /// Otherwise it returns exactly one name, in the bracketed composite form for an
        /// unregistered pair.
        /// </summary>
        public object GetAllVersionIndependentFullNamesForLanguagePair(string langPair, bool allowWildCards = true)
        {
            DebugTrace($"GetAllVersionIndependentFullNamesForLanguagePair: {langPair}, allowWildCards={allowWildCards}");
            List<string> list = new List<string>(GetListOfTranslationEnginePairs(allowWildCards));
            List<string> results = new List<string>();
            // Contains matches the exact, case-sensitive pair string.
            if (list.Contains(langPair))
            {
                results = GetVersionIndepFullNamesForLangPair(langPair, fRegisterdEnginePairs);
            }
            return results.ToArray();
        }

        public object AllTranslationEngines(bool allowWildCards)
        {
            List<object> list = GetListOfTranslationEngines(allowWildCards);
            return list.ToArray();
        }

        /// <summary>
        /// Returns at most one engine: the single name derived for the pair is resolved through a
        /// registry scan. A failed lookup yields an empty array rather than an error.
        /// </summary>
        public object GetAllTranslationEnginesForLanguagePair(string langPair, bool allowWildCards)
        {
            DebugTrace($"GetAllTranslationEnginesForLanguagePair: {langPair}, allowWildCards={allowWildCards}");
            if (string.IsNullOrEmpty(langPair))
                throw new ArgumentException("langPair is null or empty");

            List<string> pairs = new List<string>(GetListOfTranslationEnginePairs(allowWildCards));
            List<object> results = new List<object>();

            if (pairs.Contains(langPair))
            {
                List<string> vifNames = GetVersionIndepFullNamesForLangPair(langPair, fRegisterdEnginePairs);
                if (vifNames.Count > 0)
                {
                    object engine = GetVersionIndependentTranslationEngine(vifNames[0]);
                    if (engine != null) results.Add(engine);
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Resolves through the registry scan, not the cache, and returns a one-element or empty
        /// array.
        /// </summary>
        public object GetAllTranslationEnginesForVersionIndependentFullName(string versionIndependentFullName)
        {
            if (string.IsNullOrEmpty(versionIndependentFullName))
                throw new ArgumentException("versionIndependentFullName is null or empty");
            object engine = GetVersionIndependentTranslationEngine(versionIndependentFullName);
            if (engine != null)
                return new object[] { engine };
            return new object[0];
        }

        /// <summary>
        /// The cached list is used only if an earlier call has already loaded it; this method never
        /// triggers that load. With no cached match it scans the registry, and it throws when both
        /// come up empty.
        /// </summary>
        public object GetLatestForVersionIndependentFullName(string versionIndependentFullName)
        {
            if (string.IsNullOrEmpty(versionIndependentFullName))
                throw new ArgumentException("versionIndependentFullName is null or empty");

            object result = null;
            if (!firstTimeForEngineList)
            {
                result = GetLatestForVersionIndependentName(versionIndependentFullName, engineList);
            }

            if (result == null)
            {
                result = GetVersionIndependentTranslationEngine(versionIndependentFullName);
            }

            if (result == null)
            {
                throw new InvalidOperationException("No translation engine found for the specified version-independent full name.");
            }

            return result;
        }

        public object GetTranslationEngineByName(string fullName)
        {
            if (string.IsNullOrEmpty(fullName))
                throw new ArgumentException("fullName is null or empty");
            return DoGetTranslationEngineByName(fullName);
        }

        /// <summary>
        /// Unlike the lookups that return arrays, a miss here throws InvalidOperationException.
        /// </summary>
        object DoGetTranslationEngineByName(string fullName)
        {
            object result = GetVersionIndependentTranslationEngine(fullName);
            if (result == null)
            {
                throw new InvalidOperationException("No translation engine found with the specified full name.");
            }
            return result;
        }

        #endregion ITranslationEngineLocator3 Specific Members

        #region Private Methods

        /// <summary>
        /// Both branches load the list and then return a copy of the same non-wildcard list.
        /// </summary>
        List<object> GetListOfTranslationEngines(bool allowWildcards)
        {
            LoadListOfTranslationEngines();
            if (allowWildcards)
            {
                return LoadListOfWildCardTranslationEngines();
            }
            return new List<object>(engineList);
        }

        /// <summary>
        /// Reads every engine subkey once. A subkey whose read throws, for example because
        /// ReadKeyInfo found no engine ProgID, is traced and skipped so the remaining subkeys still
        /// load.
        /// </summary>
        void LoadListOfTranslationEngines()
        {
            if (firstTimeForEngineList)
            {
                firstTimeForEngineList = false;
                engineList.Clear();
                wildCardEngineUnprocessedList.Clear();
                try
                {
                    using (RegistryKey openKey = Registry.LocalMachine.OpenSubKey(@"Software\DalleTia_Corp\KoryaV28\TranslationEngines"))
                    {
                        if (openKey == null)
                        {
                            DebugTrace("LoadListOfTranslationEngines: Failed to open registry key Software\\DalleTia_Corp\\KoryaV28\\TranslationEngines");
                            // Returning here leaves both lists empty and skips the sort.
                            return;
                        }
                        string[] subKeyNames = openKey.GetSubKeyNames();
                        for (int index = 0; index < subKeyNames.Length; ++index)
                        {
                            string subKeyName = subKeyNames[index];
                            try
                            {
                                using (RegistryKey subKey = openKey.OpenSubKey(subKeyName))
                                {
                                    if (subKey != null)
                                    {
                                        TranslationEngineSpecInfo info = ReadKeyInfo(subKeyName, subKey);
                                        // Wildcard entries are kept only as ProgIDs and never
                                        // become specification objects in engineList.
                                        if (info.fWildCard)
                                        {
                                            wildCardEngineUnprocessedList.Add(info.fTranslationEngineProgID);
                                        }
                                        else
                                        {
                                            object spec = MkTranslationEngineSpecification(info);
                                            engineList.Add(spec);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                DebugTrace("LoadListOfTranslationEngines: Exception reading subkey " + subKeyName + ": " + ex.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugTrace("LoadListOfTranslationEngines: Exception opening registry key: " + ex.Message);
                }
                // Sorts by FullName with ordinal comparison, so uppercase letters come before
                // lowercase ones ("B" before "a").
                engineList.Sort((x, y) => string.Compare((x as ITranslationEngineSpecification).FullName, (y as ITranslationEngineSpecification).FullName, StringComparison.Ordinal));
            }
        }

        List<object> LoadListOfWildCardTranslationEngines()
        {
            LoadListOfTranslationEngines();
            return new List<object>(engineList);
        }

        /// <summary>
        /// With wildcards allowed and a wildcard entry present, every source and target combination
        /// of different languages is tested for a pivot. Example: registered "English to Japanese"
        /// and "Japanese to French" give sources {English, Japanese} and targets {Japanese,
        /// French}. English to French has pivot Japanese and is added; Japanese to Japanese is
        /// never formed; the other two are already present. Added pairs are appended unsorted.
        /// </summary>
        List<string> GetListOfTranslationEnginePairs(bool allowWildcards)
        {
            bool exists;
            LoadListOfRegisteredEnginePairs(out exists);
            List<string> result = new List<string>(fRegisterdEnginePairs);
            if (allowWildcards && exists)
            {
                List<Tuple<string, string>> staticEngines = MkPairsFromLangPairs(fRegisterdEnginePairs);
                List<Tuple<string, string>> all = MkAllLangPairs(fRegisterdEngineSources, fRegisterdEngineTargets);
                foreach (Tuple<string, string> pair in all)
                {
                    string langPair = MkLangPairFromPair(pair);
                    // The pivot test looks only at registered pairs, never at pairs added earlier
                    // in this loop, so only one-hop routes count.
                    if (!result.Contains(langPair) && GetPivotLanguages(pair.Item1, pair.Item2, staticEngines).Count > 0)
                    {
                        result.Add(langPair);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The out value is copied from the field before loading and set again if a wildcard subkey
        /// turns up. This way the first call and later cached calls report the same value.
        /// </summary>
        void LoadListOfRegisteredEnginePairs(out bool wildcard)
        {
            wildcard = fExistWildcard;
            if (firstTimeForEnginePairsList)
            {
                firstTimeForEnginePairsList = false;
                fRegisterdEnginePairs.Clear();
                fRegisterdEngineSources.Clear();
                fRegisterdEngineTargets.Clear();
                fExistWildcard = false;
                try
                {
                    using (RegistryKey openKey = Registry.LocalMachine.OpenSubKey(@"Software\DalleTia_Corp\KoryaV28\TranslationEngines"))
                    {
                        if (openKey == null)
                        {
                            DebugTrace("LoadListOfRegisteredEnginePairs: failed to open Software\\DalleTia_Corp\\KoryaV28\\TranslationEngines");
                            return;
                        }
                        string[] subKeyNames = openKey.GetSubKeyNames();
                        for (int index = 0; index < subKeyNames.Length; ++index)
                        {
                            string subKeyName = subKeyNames[index];
                            try
                            {
                                using (RegistryKey subKey = openKey.OpenSubKey(subKeyName, false))
                                {
                                    if (subKey != null)
                                    {
                                        TranslationEngineSpecInfo info = ReadKeyInfo(subKeyName, subKey);
                                        if (!info.fWildCard)
                                        {
                                            string langPair = info.GetLangPair();
                                            fRegisterdEnginePairs.Add(langPair);
                                            string srcLang = info.fSrcLang;
                                            if (!fRegisterdEngineSources.Contains(srcLang))
                                            {
                                                fRegisterdEngineSources.Add(srcLang);
                                            }
                                            string trgLang = info.fTrgLang;
                                            if (!fRegisterdEngineTargets.Contains(trgLang))
                                            {
                                                fRegisterdEngineTargets.Add(trgLang);
                                            }
                                        }
                                        else
                                        {
                                            wildcard = fExistWildcard = true;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                DebugTrace("LoadListOfRegisteredEnginePairs: Exception reading " + subKeyName + ": " + ex.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugTrace("LoadListOfRegisteredEnginePairs: Exception: " + ex.Message);
                }
                // List.Sort() uses the default culture-aware string comparer, unlike the ordinal
                // sort of the engine list.
                fRegisterdEnginePairs.Sort();
            }
        }

        /// <summary>
        /// Splits "Prefix[Src/Trg]" into a prefix and bracket text, then resolves the prefix
        /// against the registry on every call. For example, "Name[French/German]" gives prefix
        /// "Name" and text "French/German". A name without "[" keeps the whole string as the
        /// prefix, with empty bracket text.
        /// </summary>
        object GetVersionIndependentTranslationEngine(string versionIndependentFullName)
        {
            object result = null;
            string namePrefix = versionIndependentFullName;
            string bracketText = "";
            int bracketIndex = namePrefix.IndexOf("[");
            if (bracketIndex >= 0)
            {
                namePrefix = versionIndependentFullName.Substring(0, bracketIndex);
                bracketText = versionIndependentFullName.Substring(bracketIndex + 1);
                // Drops the last character, which is expected to be the closing bracket.
                bracketText = bracketText.Substring(0, bracketText.Length - 1);
            }
            // An empty prefix, as in a name that starts with "[", skips the registry and returns
            // null.
            if (!string.IsNullOrEmpty(namePrefix))
            {
                try
                {
                    using (RegistryKey openKey = Registry.LocalMachine.OpenSubKey(@"Software\DalleTia_Corp\KoryaV28\TranslationEngines"))
                    {
                        if (openKey == null)
                        {
                            return null;
                        }
                        foreach (string subKeyName in openKey.GetSubKeyNames())
                        {
                            // Prefix match ignoring case, as registry key names do (Mono's
                            // registry hands them back lowercased). Only the first matching
                            // subkey in enumeration order is tried, because of the break below.
                            if (!subKeyName.StartsWith(namePrefix, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            using (RegistryKey subKey = openKey.OpenSubKey(subKeyName))
                            {
                                if (subKey == null)
                                {
                                    // A matching subkey that cannot be opened ends the scan with
                                    // no result.
                                    break;
                                }
                                try
                                {
                                    TranslationEngineSpecInfo transEngInfo = ReadKeyInfo(subKeyName, subKey);

                                    if (!transEngInfo.fWildCard)
                                    {
                                        // A plain entry matches on the prefix alone, and any
                                        // bracket text is ignored.
                                        result = MkTranslationEngineSpecification(transEngInfo);
                                    }
                                    else
                                    {
                                        // The matched entry's ProgID names a COM class that is
                                        // created here and then asked for a spec for the bracketed
                                        // languages.
                                        IWildCardTranslationEngineLocator2 wildCardLocator =
                                            (MkObjectWithTimeout(transEngInfo.fTranslationEngineProgID) as IWildCardTranslationEngineLocator2);
                                        if (wildCardLocator != null)
                                        {
                                            // The split must give exactly two parts, so "A/B/C" or
                                            // empty bracket text leaves the result null.
                                            string[] langs = bracketText.Split(new char[] { '/' });
                                            if (langs.Length == 2)
                                            {
                                                result = wildCardLocator.GetTranslationEngineSpec(langs[0], langs[1]);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    DebugTrace("GetVersionIndependentTranslationEngine: Exception: " + ex.Message);
                                }
                            }
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugTrace("GetVersionIndependentTranslationEngine: Outer Exception: " + ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Among the engines whose version-independent name matches, the one with the highest
        /// MajorVersionName wins, compared as version numbers (ordinally when either is not one).
        /// </summary>
        object GetLatestForVersionIndependentName(string versionIndependentFullName, List<object> engines)
        {
            ITranslationEngineSpecification result = null;
            try
            {
                foreach (object obj in engines)
                {
                    ITranslationEngineSpecification nextObject = obj as ITranslationEngineSpecification;
                    // Equality here is exact and case-sensitive. Among equal versions the earlier
                    // entry in the ordinally sorted list is kept.
                    if (nextObject.VersionIndependentFullName.Equals(versionIndependentFullName))
                    {
                        if (result != null)
                        {
                            Version nextVersion, resultVersion;
                            // Version.TryParse needs at least two components, so "2.1" against
                            // "10.0" picks 10.0 numerically. Single numbers such as "9" and "10"
                            // fall back to ordinal order, where "9" wins.
                            if (Version.TryParse(nextObject.MajorVersionName, out nextVersion) && Version.TryParse(result.MajorVersionName, out resultVersion)
                                ? nextVersion > resultVersion
                                : string.Compare(nextObject.MajorVersionName, result.MajorVersionName, StringComparison.Ordinal) > 0)
                            {
                                result = nextObject;
                            }
                        }
                        else
                        {
                            result = nextObject;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the loop ends the scan, and whatever was chosen so far is
                // returned.
                DebugTrace("GetLatestForVersionIndependentName: Exception: " + ex.Message);
            }
            return result;
        }

        string MkLangPairString(string srcLang, string trgLang)
        {
            return srcLang + " to " + trgLang;
        }

        object MkTranslationEngineSpecification(TranslationEngineSpecInfo info)
        {
            return new TranslationEngineSpecification(info);
        }

        object MkObjectWithTimeout(string progID)
        {
            // Creates the COM object late-bound from its ProgID. A failure to create it throws
            // into the caller's catch.
            return Microsoft.VisualBasic.Interaction.CreateObject(progID);
        }

        /// <summary>
        /// Copies named values from one engine subkey into the struct and keeps the subkey name as
        /// fTopLevelName. Throws ArgumentException when no engine ProgID was read; the loaders
        /// catch this per subkey, so that entry is skipped.
        /// </summary>
        TranslationEngineSpecInfo ReadKeyInfo(string name, RegistryKey openKey)
        {
            TranslationEngineSpecInfo result = default;

            result.fWildCard = false;
            result.fTopLevelName = name;
            RegistryInterfaceImpl registryInterfaceImpl = new RegistryInterfaceImpl("", openKey, false);
            registryInterfaceImpl.LookupPref("WildCard", out result.fWildCard);
            registryInterfaceImpl.LookupPref("TranslationEngine", out result.fTranslationEngineProgID);
            registryInterfaceImpl.LookupPref("SourceLanguage", out result.fSrcLang);
            registryInterfaceImpl.LookupPref("TranslationLanguage", out result.fTrgLang);
            registryInterfaceImpl.LookupPref("PreferencesEditor", out result.fPreferencesEditorProgID);
            registryInterfaceImpl.LookupPref("DictionaryBrowser", out result.fDictionaryBrowserProgID);
            registryInterfaceImpl.LookupPref("UDEditor", out result.fUserDictionaryEditorProgID);
            registryInterfaceImpl.LookupPref("TMAEditor", out result.fTMAEditorProgID);
            registryInterfaceImpl.LookupPref("FuzzyEditor", out result.fFuzzyEditorProgID);
            if (string.IsNullOrEmpty(result.fTopLevelName))
            {
                throw new ArgumentException("Registry Entry Not Found");
            }
            if (string.IsNullOrEmpty(result.fTranslationEngineProgID))
            {
                throw new ArgumentException("Registry Entry Not Found");
            }
            return result;
        }

        /// <summary>
        /// Takes the product of the two lists in their given order, skipping same-language pairs,
        /// so n sources and m targets give at most n×m tuples.
        /// </summary>
        List<Tuple<string, string>> MkAllLangPairs(List<string> srcLangs, List<string> trgLangs)
        {
            List<Tuple<string, string>> lp = new List<Tuple<string, string>>();
            foreach (string src in srcLangs)
            {
                foreach (string trg in trgLangs)
                {
                    if (src != trg)
                    {
                        lp.Add(new Tuple<string, string>(src, trg));
                    }
                }
            }
            return lp;
        }

        string MkLangPairFromPair(Tuple<string, string> pair)
        {
            return MkLangPairString(pair.Item1, pair.Item2);
        }

        /// <summary>
        /// Splits at the first " to "; a string that lacks it, or starts with it, is dropped. The
        /// +4 skips the separator's length.
        /// </summary>
        List<Tuple<string, string>> MkPairsFromLangPairs(List<string> langPairs)
        {
            List<Tuple<string, string>> result = new List<Tuple<string, string>>();

            foreach (string lp in langPairs)
            {
                int separator = lp.IndexOf(" to ");
                if (separator > 0)
                {
                    string src = lp.Substring(0, separator);
                    string trg = lp.Substring(separator + 4);
                    result.Add(new Tuple<string, string>(src, trg));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns each language L for which both src to L and L to trg are registered. Example:
        /// src English and trg French, with English to Japanese and Japanese to French registered,
        /// give [Japanese]. A pair registered twice makes its pivot appear twice.
        /// </summary>
        List<string> GetPivotLanguages(string src, string trg, List<Tuple<string, string>> staticEngines)
        {
            List<string> srcTargets = new List<string>();
            List<string> trgSources = new List<string>();
            List<string> result;

            foreach (Tuple<string, string> sp in staticEngines)
            {
                if (sp.Item1 == src) srcTargets.Add(sp.Item2);
                if (sp.Item2 == trg) trgSources.Add(sp.Item1);

            }
            result = new List<string>();
            foreach (string s in srcTargets)
            {
                if (trgSources.Contains(s)) result.Add(s);

            }
            return result;
        }

        /// <summary>
        /// Requires text before the separator. The HashSet removes duplicates and leaves ordering
        /// to the caller's sort.
        /// </summary>
        List<string> GetSrcLangs(List<string> allPairs)
        {
            List<string> langs = new List<string>();

            foreach (string lp in allPairs)
            {
                int separator = lp.IndexOf(" to ");
                if (separator > 0)
                {
                    langs.Add(lp.Substring(0, separator));
                }
            }
            langs = new List<string>(new HashSet<string>(langs));
            return langs;
        }

        /// <summary>
        /// Requires text after the separator, so "English to " contributes nothing.
        /// </summary>
        List<string> GetTrgLangs(List<string> allPairs)
        {
            List<string> langs = new List<string>();

            foreach (string lp in allPairs)
            {
                int separator = lp.IndexOf(" to ");
                if (separator >= 0 && separator + 4 < lp.Length)
                {
                    langs.Add(lp.Substring(separator + 4));
                }
            }
            langs = new List<string>(new HashSet<string>(langs));
            return langs;
        }

        /// <summary>
        /// Each pair yields one name, and the HashSet collapses pairs that map to the same name.
        /// </summary>
        List<string> GetVersionIndepFullNames(List<string> allPairs, List<string> regPairs)
        {
            List<string> result = new List<string>();

            foreach (string lp in allPairs)
            {
                List<string> viNames = GetVersionIndepFullNamesForLangPair(lp, regPairs);
                result.AddRange(viNames);
            }
            result = new List<string>(new HashSet<string>(result));
            return result;
        }

        /// <summary>
        /// Builds a single name that starts with the fixed family prefix. An unregistered pair
        /// becomes the composite form with full languages bracketed, "French to German" giving
        /// "…Composite Translation Engine[French/German]", which
        /// GetVersionIndependentTranslationEngine later splits apart. A registered pair shortens
        /// each language to its first letter plus a few suffixes. For example, "English to
        /// Japanese" gives "… E to J Translation Engine" and "ChineseS to Urdu" gives "… Cs to Ur
        /// Translation Engine".
        /// </summary>
        List<string> GetVersionIndepFullNamesForLangPair(string langPair, List<string> regPairs)
        {
            List<string> singlePair = new List<string>();
            string result = @"Korya2026 ";
            string src = MkSourceFromLangPair(langPair);
            string trg = MkTargetFromLangPair(langPair);
            if (!regPairs.Contains(langPair))
            {
                result += @"Composite Translation Engine[" + src + @"/" + trg + @"]";
            }
            else
            {
                // Persian gets no first letter because its whole code, "Fa", is appended below.
                if (src != "Persian") result += src[0];
                if (src == "ChineseS")
                {
                    result += "s";
                }
                else if (src == "ChineseT")
                {
                    result += "t";
                }
                else if (src == "Tagalog")
                {
                    result += "l";
                }
                else if (src == "Indonesian")
                {
                    result += "d";
                }
                else if (src == "Urdu")
                {
                    result += "r";
                }
                else if (src == "Persian")
                {
                    result += "Fa";
                }
                result += " to ";
                if (trg != "Persian") result += trg[0];
                if (trg == "ChineseS")
                {
                    result += "s";
                }
                else if (trg == "ChineseT")
                {
                    result += "t";
                }
                else if (trg == "Tagalog")
                {
                    result += "l";
                }
                else if (trg == "Indonesian")
                {
                    result += "d";
                }
                else if (trg == "Urdu")
                {
                    result += "r";
                }
                else if (trg == "Persian")
                {
                    result += "Fa";
                }
                result += " Translation Engine";
            }
            singlePair.Add(result);
            return singlePair;
        }

        /// <summary>
        /// Returns the text before the first " to ", or the whole string when the separator is
        /// missing or starts the string.
        /// </summary>
        string MkSourceFromLangPair(string langPair)
        {
            int idx = langPair.IndexOf(" to ");
            if (idx > 0)
            {
                return langPair.Substring(0, idx);
            }
            return langPair;
        }

        /// <summary>
        /// Returns the text after the first " to ", or an empty string when the separator is
        /// missing or nothing follows it.
        /// </summary>
        string MkTargetFromLangPair(string langPair)
        {
            int idx = langPair.IndexOf(" to ");
            if (idx >= 0 && idx + 4 < langPair.Length)
            {
                return langPair.Substring(idx + 4);
            }
            return "";
        }

        void DebugTrace(string message)
        {
        }
        #endregion Private Methods

        #region RegisterFunction and UnregisterFunction

        /// <summary>
        /// Runs during COM registration with the class key path, such as
        /// "HKEY_CLASSES_ROOT\CLSID\{…}". It records the version-independent ProgID on that key and
        /// writes two ProgID keys that point at the CLSID. The independent one also names the
        /// versioned one as CurVer.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterClass(string key)
        {
            string clsid = ExtractCLSIDFromKey(key);

            // The versioned ProgID appends the assembly's major version, so major 5 gives a ".5"
            // suffix.
            string major = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
            string versionDependentProgId = "K28TranslationEngineLocator.Locator" + "." + major;
            string versionIndependentProgId = "K28TranslationEngineLocator.Locator";
            string friendlyName = "Korya2026 TranslationEngineLocator";

            // The key arrives as a full path, and removing the hive prefix makes it relative to
            // ClassesRoot.
            using (RegistryKey classKey = Registry.ClassesRoot.OpenSubKey(key.Replace(@"HKEY_CLASSES_ROOT\", ""), true))
            {
                if (classKey != null)
                {
                    classKey.SetValue("VersionIndependentProgID", versionIndependentProgId);
                }
            }

            using (RegistryKey viProgKey = Registry.ClassesRoot.CreateSubKey(versionIndependentProgId))
            {
                if (viProgKey != null)
                {
                    viProgKey.SetValue(null, friendlyName);

                    using (RegistryKey clsidKey = viProgKey.CreateSubKey("CLSID"))
                    {
                        if (clsidKey != null)
                        {
                            clsidKey.SetValue(null, clsid);
                        }
                    }

                    using (RegistryKey curVerKey = viProgKey.CreateSubKey("CurVer"))
                    {
                        if (curVerKey != null)
                        {
                            curVerKey.SetValue(null, versionDependentProgId);
                        }
                    }
                }
            }

            using (RegistryKey vdProgKey = Registry.ClassesRoot.CreateSubKey(versionDependentProgId))
            {
                if (vdProgKey != null)
                {
                    vdProgKey.SetValue(null, friendlyName);
                    using (RegistryKey clsidKey = vdProgKey.CreateSubKey("CLSID"))
                    {
                        if (clsidKey != null)
                        {
                            clsidKey.SetValue(null, clsid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the value and both ProgID trees. DeleteSubKeyTree with false tolerates missing
        /// keys, and any other exception is swallowed so unregistration still completes.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterClass(string key)
        {
            try
            {
                using (RegistryKey classKey = Registry.ClassesRoot.OpenSubKey(key.Replace(@"HKEY_CLASSES_ROOT\", ""), true))
                {
                    classKey?.DeleteValue("VersionIndependentProgID", false);
                }

                string major = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                string versionDependentProgId = "K28TranslationEngineLocator.Locator" + "." + major;
                string versionIndependentProgId = "K28TranslationEngineLocator.Locator";

                Registry.ClassesRoot.DeleteSubKeyTree(versionIndependentProgId, false);
                Registry.ClassesRoot.DeleteSubKeyTree(versionDependentProgId, false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the first "{…}" span including its braces, or an empty string. With an empty
        /// result, the CLSID values under the ProgID keys are written empty.
        /// </summary>
        private static string ExtractCLSIDFromKey(string key)
        {
            int startIdx = key.IndexOf('{');
            int endIdx = key.IndexOf('}');
            if (startIdx >= 0 && endIdx > startIdx)
            {
                return key.Substring(startIdx, endIdx - startIdx + 1);
            }
            return string.Empty;
        }
        #endregion
    }
}
