/*
 * Holds compile-time string constants for the Japanese-to-English engine, along with a two-value
 * flag enum. The constants cover dictionary and folder names, file suffixes, a loopback HTTP
 * endpoint, a registry path, product names and COM ProgIDs. Every member is const, so its value is
 * copied into each calling assembly at build time, and changing one requires rebuilding those
 * callers.
 */
using System;
using System.Collections.Generic;

namespace TranslationEngineWrapper;

public static class EngineDefs
{
    //
    //	Path and File-Name Definitions
    //
    public const string kdBuiltinUserDictName = "_KORYAUSER";
    
    /// <summary>
    /// The translate and status URLs are built from this base by constant concatenation. Its
    /// trailing slash is what separates the path segments.
    /// </summary>
    public const string Niu_BaseUrl = "http://127.0.0.1:6666/NiuTransServer/";
    /// <summary>
    /// This ends with '?', so callers append the query string with no separator of their own.
    /// </summary>
    public const string Niu_TranslateUrl = Niu_BaseUrl + "translation?";
    public const string Niu_StatusUrl = Niu_BaseUrl + "status";
    
    public const string kSysDictName = "DalleTia J to E Dictionary.sdje";

    /// <summary>
    /// These are relative folder names. The JETranslation ones contain a backslash, making them
    /// Windows-style subpaths that need a base directory to resolve against.
    /// </summary>
    public const string kDefaultDllPath = @"DLLs";
    public const string kDefaultSysPath = @"SYS";
    public const string kDefaultTechPath = @"TECH";
    public const string kDefaultCtlPath = @"JETranslation\CTL";
    public const string kDefaultUserPath = @"JETranslation\USER";
    public const string kDefaultTMAPath = @"JETranslation\TMA";
    public const string kDefaultTempPath = @"JETranslation\TEMP";
    public const string kDefaultSEFPath = @"JETranslation\SEF";
    public const string kDefaultPreEditPath = @"JETranslation\PRE";
    public const string kDefaultPostEditPath = @"JETranslation\POST";
    
    /// <summary>
    /// This resolves at compile time to SYS\tm2_sys.
    /// </summary>
    public const string kDefaultSysTMAPath = (kDefaultSysPath + @"\tm2_sys");

    public const string kSuffixSysDict = ".sdje";
    public const string kSuffixUserDict = ".lpuje";
    public const string kSuffixTechDict = ".dic";
    public const string kSuffixUserTMA = ".lpmje";
    public const string kSuffixSysTMA = "";
    public const string kSuffixSEFDict = ".sefje";
    public const string kSuffixPreEditDict = ".preje";
    public const string kSuffixPostEditDict = ".pstje";
    
    /// <summary>
    /// This is a registry subkey path relative to a hive the caller chooses. The verbatim string
    /// keeps the backslashes literal.
    /// </summary>
    public const string kdRegPathTechDict = @"SOFTWARE\DalleTia_Corp\KoryaV28\TechDict\JtoE";
    public const string kDefaultEnginePath = @"Engines\JE";
};



/// <summary>
/// Holds naming, language-pair and COM ProgID constants. Each ProgID has the Library.Class.Version
/// form and ends in version 1.
/// </summary>
public static class EngineVersions
{
    //
    //	Version/Language Dependent Definitions
    //
    public const string kFullName = "Korya2026 J to E Translation Engine 18.0";
    public const string kVersionIndependentFullName = "Korya2026 J to E Translation Engine";
    public const string kFamilyName = "Korya2026";
    public const string kMajorVersionName = "1.0";
    
    public const string kLangPair = "Japanese to English";
    public const string kSourceLanguage = "Japanese";
    public const string kTargetLanguage = "English";
    public const string kTranslationEngineProgID = "K28JETranslationEngine.TranslationEngine.1";
    
    public const string kPreferencesEditorProgID = "K28JETranslationEngine.PreferencesEditor.1";
    public const string kDictionaryBrowserProgID = "K28JETranslationEngine.DictionaryBrowsingFinder.1";
    public const string kUserDictionaryEditorProgID = "K28JETranslationEngine.UserDictionaryEditorFinder.1";
    public const string kDictionaryEntryEditorProgID = "K28JETranslationEngine.DictionaryEntryEditorFinder.1";
    public const string kTMAEditorProgID = "K28JETranslationEngine.TMAEditorFinder.1";
    public const string kFuzzyMatchEditorProgID = "K28JETranslationEngine.FuzzyMatchEditorFinder.1";
    public const string kUSEFEditorProgID = "K28JETranslationEngine.USEFEditorFinder.1";
    public const string kPreEditorProgID = "K28JETranslationEngine.PreEditorFinder.1";
    public const string kPostEditorProgID = "K28JETranslationEngine.PostEditorFinder.1";
    
    public const string kRegistryKeySpecifierForRegistration = "J to E Translation Engine 18.0";
};

/// <summary>
/// The explicit values 0 and 1 fix the numeric form, so the flag keeps its meaning when passed or
/// stored as an integer.
/// </summary>
public enum ReturnOneEOFOnEOSFlag
{
    IgnoreEOS = 0,
    ReturnOneEOFOnEOS = 1
};
