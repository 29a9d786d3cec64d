using System.Collections.Generic;

namespace TranslationEngineWrapper.EtoJ
{
    /// <summary>
    /// Constants shared by the engine wrapper: folder names, dictionary file suffixes and local
    /// server addresses. Paths are relative, so the caller decides what they are rooted under.
    /// </summary>
    public static class EngineDefs
    {
        public const string kdBuiltinUserDictName = "_KORYAUSER";

        /// <summary>
        /// The translate and status addresses repeat this base literally, so a change of host or
        /// port has to be made in all three.
        /// </summary>
        public const string Niu_BaseUrl = "http://127.0.0.1:6666/NiuTransServer/";
        /// <summary>
        /// Ends in "?" so a query string can be appended directly.
        /// </summary>
        public const string Niu_TranslateUrl = "http://127.0.0.1:6666/NiuTransServer/translation?";
        public const string Niu_StatusUrl = "http://127.0.0.1:6666/NiuTransServer/status";
        public const string kSysDictName = "DalleTia E to J Dictionary.sdej";

        public const string kDefaultUserPath = "EJTranslation\\USER";
        /// <summary>
        /// An empty default path or suffix means this engine sets no default for that item.
        /// </summary>
        public const string kDefaultTechPath = "";
        public const string kDefaultTMAPath = "EJTranslation\\TMA";
        public const string kDefaultSystemTMAPath = "";

        public const string kDefaultLearningPath = "EJTranslation\\LEARNING";

        public const string kDefaultSEFPath = "EJTranslation\\SEF";
        public const string kDefaultPreEditPath = "EJTranslation\\PRE";
        public const string kDefaultPostEditPath = "EJTranslation\\POST";

        public const string kSuffixSysDict = ".sdej";
        public const string kSuffixUserDict = ".lpuej";
        public const string kSuffixTechDict = ".td";
        /// <summary>
        /// Per the notes on these suffixes, the file name is built as base name, then language
        /// pair, then this suffix.
        /// </summary>
        public const string kSuffixUserTMA = ".lpmej";   // base name + lang pair
        public const string kSuffixSysTMA = "";   // doesn't contain lang pair

        public const string kSuffixSEFDict = ".sefej";      // base name + lang pair + dict name
        public const string kSuffixPreEditDict = ".preej";   // base name + lang pair + dict name
        public const string kSuffixPostEditDict = ".pstej";   // base name + lang pair + dict name

        /// <summary>
        /// Relative to a registry hive chosen by the code that reads it.
        /// </summary>
        public const string kdRegPathTechDict = @"SOFTWARE\DalleTia_Corp\KoryaV28\TechDict\EtoJ";

        //new in v25 to help us find the text engines
        public const string kDefaultEnginePath = @"Engines\EJ";

    }

    /// <summary>
    /// Names and ProgIDs under which the engine registers and identifies itself.
    /// </summary>
    public static class EngineVersions
    {

        //!!#.#  This is the one to change when creating a new version

        public const string kFullName = "Korya2026 E to J Translation Engine 18.0";    
        /// <summary>
        /// Must equal kFullName with the version part removed, so that the two stay matched when
        /// the version changes.
        /// </summary>
        public const string kVersionIndependentFullName = "Korya2026 E to J Translation Engine";    //W/O the version part of the above

        public const string kFamilyName = "Korya2026";
        public const string kMajorVersionName = "1.0";  

        /// <summary>
        ///  Language Pair, Source Language and Target Language are not to be localized!!
        /// </summary>
        public const string kLangPair = "English to Japanese";     
        public const string kSourceLanguage = "English";     
        public const string kTargetLanguage = "Japanese";     

        /// <summary>
        /// An empty ProgID here means the engine registers no editor of that kind.
        /// </summary>
        public const string kTranslationEngineProgID = "K28EJTranslationEngine.TranslationEngine.1";
        public const string kPreferencesEditorProgID = "";
        public const string kDictionaryBrowserProgID = "";
        public const string kUserDictionaryEditorProgID = "";
        public const string kDictionaryEntryEditorProgID = "";
        public const string kTMAEditorProgID = "";
        public const string kFuzzyMatchEditorProgID = "";
        public const string kUSEFEditorProgID = "";
        public const string kPreEditorProgID = "";
        public const string kPostEditorProgID = "";

        //the string here ends up in the registry as the type library key and string value for ProgID
        public const string kRegistryKeySpecifierForRegistration = "E to J Translation Engine 18.0";




    }

    /// <summary>
    /// Selects whether an end of sentence is passed over or reported as a single end of file.
    /// </summary>
    public enum ReturnOneEOFOnEOSFlag { IgnoreEOS, ReturnOneEOFOnEOS };

}
