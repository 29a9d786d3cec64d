using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using SelraNix;
using SelraNix.Interfaces;
using SelraNix.Utils;

namespace SolviDex
{
    public delegate void ITranslationEvents_DoneEventHandler(bool terminateNormally);

    public delegate void ITranslationEvents_WriteSentenceEventHandler(object sharedWordEntryArray_DictID, object sharedWordEntryArray_DictWordLen, object srcWordsArray_Start, object srcWordsArray_Length, object srcWordsArray_PartOfSpeech, object srcWordsArray_WhichSharedWordEntry, object trgWordsArray_Start, object trgWordsArray_Length, object trgWordsArray_PartOfSpeech, object trgWordsArray_WhichSharedWordEntry, int inputTextConsumed, string outputText);

    /// <summary>
    /// The facade every front end uses: language pairs, languages and styles of the engines
    /// registered under HKLM ...\KoryaV28\TranslationEngines, translation through the engine of
    /// the current pair, and the applets launched by their ProgIDs. Holds only the members the
    /// front ends call.
    /// </summary>
    [ComVisible(true)]
    [Guid(CLSIDs.kSolviDex_XlateHelper)]
    [ProgId(ProgIDs.kProgID_RalnonoHelperXlateHelper)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComSourceInterfaces(typeof(ITranslationEvents))]
    public class XlateHelper
    {
        public event ITranslationEvents_DoneEventHandler Done;
        public event ITranslationEvents_WriteSentenceEventHandler WriteSentence;

        /// <summary>
        /// Engine of the pair and style set by SetEnginePairAndPrefs; SyncTranslate uses it.
        /// </summary>
        private ITranslationEngine3 fEngine;

        /// <summary>
        /// Engine of the last pair SyncGCTranslate was asked for, kept for the next segment.
        /// </summary>
        private ITranslationEngine3 fGCTEngine;
        private string fGCTEnginePair;

        /// <summary>
        /// Word's paragraph mark, manual line break and cell mark; SyncTranslateForWord keeps them.
        /// </summary>
        private static readonly Regex kWordMarks = new Regex("([\r\n\v\a]+)");

        public XlateHelper()
        {
            UILanguageMonitor.Instance.SetCurrentLanguage(UILanguageHelper.GetUILanguageFromUserDefaultLCID());
        }

        #region Events
        public void Fire_WriteSentence(object sharedWordEntryArray_DictID, object sharedWordEntryArray_DictWordLen, object srcWordsArray_Start, object srcWordsArray_Length, object srcWordsArray_PartOfSpeech, object srcWordsArray_WhichSharedWordEntry, object trgWordsArray_Start, object trgWordsArray_Length, object trgWordsArray_PartOfSpeech, object trgWordsArray_WhichSharedWordEntry, int inputTextConsumed, string outputText)
        {
            WriteSentence?.Invoke(sharedWordEntryArray_DictID, sharedWordEntryArray_DictWordLen, srcWordsArray_Start, srcWordsArray_Length, srcWordsArray_PartOfSpeech, srcWordsArray_WhichSharedWordEntry, trgWordsArray_Start, trgWordsArray_Length, trgWordsArray_PartOfSpeech, trgWordsArray_WhichSharedWordEntry, inputTextConsumed, outputText);
        }

        public void Fire_Done(bool terminateNormally)
        {
            Done?.Invoke(terminateNormally);
        }
        #endregion

        #region Languages and pairs
        /// <summary>
        /// Pairs in the locator's order (English sources first, then Japanese, then the rest).
        /// </summary>
        public List<string> GetAllLanguagePairs(bool allowCrossEngine)
        {
            return RALNONOHelperGlobals.UnpackBSTRsFromVariantArray(GetLocator().AllLanguagePairs(allowCrossEngine));
        }

        public object GetAllSourceLanguages(ALLOWCROSSENGINE bCross)
        {
            return GetLocator().AllSourceLanguages(bCross != ALLOWCROSSENGINE.ALLOW_CROSS_FALSE);
        }

        public object GetAllTargetLanguages(ALLOWCROSSENGINE bCross)
        {
            return GetLocator().AllTargetLanguages(bCross != ALLOWCROSSENGINE.ALLOW_CROSS_FALSE);
        }

        /// <summary>
        /// Display name of a language in the UI language; FROM and TO add the direction word.
        /// </summary>
        public string GetUILanguageName(string bstrLanguage, UILANGUAGETYPE langType, UILANGUAGESHORTCUT bShortCut)
        {
            return UIStrings.GetLanguageStringMenu(bstrLanguage, (int)langType, bShortCut == UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_TRUE);
        }

        /// <summary>
        /// Display name of a pair, such as "English to Japanese" shown as "From English to Japanese".
        /// </summary>
        public string GetUILanguagePair(string bstrLanguagePair, UILANGUAGESHORTCUT bShortCut)
        {
            if (bShortCut != UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_TRUE)
                return UIStrings.Get_UI_TranslationPair(bstrLanguagePair);

            SplitPair(bstrLanguagePair, out string srcLang, out string trgLang);
            return UIStrings.GetLanguageStringMenu(srcLang, (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_FROM, true) + UIStrings.GetLanguageStringMenu(trgLang, (int)UILANGUAGETYPE.UILANGUAGE_LANGUAGE_TO, true);
        }

        /// <summary>
        /// True when an engine is configured or registered for the pair and can be looked up.
        /// </summary>
        public bool IsEngineAvailable(string bstrPair)
        {
            try
            {
                return EngineConfigurationInfo.GetEngine(bstrPair) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Font names for the source and target side of a pair: the user's choice under
        /// CommonPreferences\Fonts (one value per language name), otherwise a font that shows
        /// the language.
        /// </summary>
        public void GetDefaultFontName(string bstrPair, out string bstrSource, out string bstrTarget)
        {
            SplitPair(bstrPair, out string srcLang, out string trgLang);
            using (var fonts = new LVPrefsFile_FontPrefs(false))
            {
                if (!fonts.LookupPref(srcLang, out bstrSource) || string.IsNullOrEmpty(bstrSource))
                    bstrSource = GetLanguageFont(srcLang);
                if (!fonts.LookupPref(trgLang, out bstrTarget) || string.IsNullOrEmpty(bstrTarget))
                    bstrTarget = GetLanguageFont(trgLang);
            }
        }
        #endregion

        #region Styles
        /// <summary>
        /// Registry names of the styles stored for the pair's engine ("" is the default style and
        /// always comes first).
        /// </summary>
        public object GetPrefsNames(string bstrEnginePair)
        {
            ITranslationEngineSpecification spec = GetEngineSpecification(bstrEnginePair);
            using (var prefs = new LVPrefsFile_TranslationEnginePrefs(false))
            {
                return RegistryInterface.GetRegistryPrefNames(prefs.SectionKey, spec.FullName).ToArray();
            }
        }

        /// <summary>
        /// Display names of the given style registry names, in the same order.
        /// </summary>
        public object GetUIPrefsNames2(string bstrEnginePair, object varPrefsNames)
        {
            var converter = new StyleNameConverter();
            return (from regName in RALNONOHelperGlobals.UnpackBSTRsFromVariantArray(varPrefsNames)
                    select converter.GetUIName(bstrEnginePair, regName))
                    .ToArray();
        }
        #endregion

        #region Translation
        /// <summary>
        /// Creates the engine of the pair from its registered ProgID, loads the named style into
        /// its preferences and makes it the engine SyncTranslate uses.
        /// </summary>
        public void SetEnginePairAndPrefs(string bstrEnginePair, string bstrPrefsName)
        {
            ITranslationEngineSpecification spec = GetEngineSpecification(bstrEnginePair);
            ITranslationEngine3 engine = CreateEngine(spec);

            object prefs = engine.GetDefaultPreferences();
            using (var prefsFile = new LVPrefsFile_TranslationEnginePrefs(false))
            {
                RegistryHelper.ReadPrefsFromRegistry(prefs, prefsFile.SectionKey, spec.FullName, bstrPrefsName ?? string.Empty, false);
            }
            engine.Preferences = prefs;

            fEngine = engine;
        }

        public string SyncTranslate(string bstrSrc)
        {
            if (fEngine == null)
                throw new COMException("No engine pair has been set", unchecked((int)0x80004005));
            return fEngine.Translate(bstrSrc);
        }

        /// <summary>
        /// Translates Word text piece by piece between its paragraph marks, line breaks and cell
        /// marks, which come back unchanged and in place.
        /// </summary>
        public string SyncTranslateForWord(string bstrSrc)
        {
            if (string.IsNullOrEmpty(bstrSrc))
                return string.Empty;

            string[] pieces = kWordMarks.Split(bstrSrc);
            for (int i = 0; i < pieces.Length; i++)
            {
                // Split puts the captured marks at the odd positions.
                if (i % 2 == 0 && pieces[i].Trim().Length > 0)
                    pieces[i] = SyncTranslate(pieces[i]);
            }
            return string.Concat(pieces);
        }

        /// <summary>
        /// Translates from one language to another (names such as "English", or codes such as
        /// "en") with the engine registered for that pair and its default style.
        /// </summary>
        public string SyncGCTranslate(string bstrSourceLanguage, string bstrTargetLanguage, string bstrSrc)
        {
            if (string.IsNullOrEmpty(bstrSrc))
                return string.Empty;

            string pair = ToLanguageName(bstrSourceLanguage) + " to " + ToLanguageName(bstrTargetLanguage);
            if (fGCTEngine == null || fGCTEnginePair != pair)
            {
                fGCTEngine = CreateEngine(GetEngineSpecification(pair));
                fGCTEnginePair = pair;
            }
            return fGCTEngine.Translate(bstrSrc);
        }
        #endregion

        #region Applets
        /// <summary>
        /// Starts the applet registered under the ProgID and hands it the command, text and pair
        /// through its Command method.
        /// </summary>
        public void LaunchKoryaApplet(string bstrProgID, int lCommand, string bstrCommand, string bstrEnginePair)
        {
            dynamic applet = Interaction.CreateObject(bstrProgID);
            applet.Command(lCommand, bstrCommand, bstrEnginePair);
        }

        /// <summary>
        /// As LaunchKoryaApplet, also handing over the style, through the applet's CommandEx.
        /// </summary>
        public void LaunchKoryaAppletEx(string bstrProgID, int lCommand, string bstrCommand, string bstrEnginePair, string bstrStyleName)
        {
            dynamic applet = Interaction.CreateObject(bstrProgID);
            applet.CommandEx(lCommand, bstrCommand, bstrEnginePair, bstrStyleName);
        }

        /// <summary>
        /// Opens the translation style manager on the pair's style; the style name goes in the
        /// command text. The manager places itself over the foreground window.
        /// </summary>
        public void ShowTranslationStyleManager(int hwndParent, int dwCommand, string bstrEnginePair, string bstrPrefsName)
        {
            dynamic applet = Interaction.CreateObject(ProgIDs.kProgID_TranslationStyleManagerApplication);
            applet.Command(dwCommand, bstrPrefsName, bstrEnginePair);
        }
        #endregion

        #region Private Methods
        private static ITranslationEngineLocator3 GetLocator()
        {
            ITranslationEngineLocator3 locator = RALNONOHelperGlobals.GetDefaultTranslationEngineLocator();
            if (locator == null)
                throw new TranslationEngineLocatorCreationError("Cannot create " + ProgIDs.kProgID_TranslationEngineLocator);
            return locator;
        }

        private static ITranslationEngineSpecification GetEngineSpecification(string pair)
        {
            ITranslationEngineSpecification spec = EngineConfigurationInfo.GetEngine(pair);
            if (spec == null)
                throw new COMException("No translation engine for " + pair, unchecked((int)0x80004005));
            return spec;
        }

        private static ITranslationEngine3 CreateEngine(ITranslationEngineSpecification spec)
        {
            ITranslationEngine3 engine = spec.GetRemoteTranslationEngine() as ITranslationEngine3;
            if (engine == null)
                throw new COMException(spec.TranslationEngineProgID + " is not a translation engine", unchecked((int)0x80004002));
            return engine;
        }

        /// <summary>
        /// "Src to Trg" gives Src and Trg; text without " to " gives itself and "".
        /// </summary>
        private static void SplitPair(string pair, out string srcLang, out string trgLang)
        {
            int index = (pair ?? string.Empty).IndexOf(" to ");
            srcLang = (index == -1) ? (pair ?? string.Empty) : pair.Substring(0, index);
            trgLang = (index == -1) ? string.Empty : pair.Substring(index + 4);
        }

        /// <summary>
        /// A language name is kept; a code ("ja", "zh-CN", "zh-TW") becomes the name of the
        /// registered language with that code.
        /// </summary>
        private static string ToLanguageName(string language)
        {
            if (!string.IsNullOrEmpty(EngineCoreInfo.getLangChar(language)))
                return language;

            string code = (language ?? string.Empty).ToLowerInvariant();
            code = (code == "zh-tw") ? "zt" : code.Split('-')[0];
            ITranslationEngineLocator3 locator = GetLocator();
            var languages = RALNONOHelperGlobals.UnpackBSTRsFromVariantArray(locator.AllSourceLanguages(true))
                .Concat(RALNONOHelperGlobals.UnpackBSTRsFromVariantArray(locator.AllTargetLanguages(true)));
            return languages.FirstOrDefault(name => EngineCoreInfo.getLangCode(name) == code) ?? language;
        }

        /// <summary>
        /// A font that has the language's script; Latin-script languages share one.
        /// </summary>
        private static string GetLanguageFont(string language)
        {
            switch (language)
            {
                case "Japanese":
                    return "ＭＳ 明朝";
                case "ChineseS":
                    return "SimSun";
                case "ChineseT":
                    return "PMingLiU";
                case "Korean":
                    return "Batang";
                default:
                    return "Times New Roman";
            }
        }
        #endregion
    }
}
