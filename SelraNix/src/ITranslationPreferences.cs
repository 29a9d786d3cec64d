using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SelraNix
{
    /// <summary>
    /// An engine's translation preferences: string values keyed by string names, plus the checks
    /// that tell which kind of dictionary a (mangled) dictionary name is.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITranslationPreferences2
    {
        [DispId(1)]
        [IndexerName("Preference")]
        string this[string prefName] { get; set; }

        [DispId(2)]
        void ClearPreference(string prefName);

        [DispId(3)]
        void ClearAllPreferences();

        [DispId(4)]
        object PreferenceTags { get; }

        void IncrementChangeCount();

        uint ChangeCount { get; }

        object Clone();

        void MergeInPreferences(object copyFromPreferenceObject);

        void Validate(object errorInterface);

        void ValidateDictionary(string dictName, object errorInterface);

        object DictionarySuffixes { get; }

        bool IsSystemDictionaryName(string dictNameOrSuffix);

        bool IsTechnicalDictionaryName(string dictNameOrSuffix);

        bool IsUserDictionaryName(string dictNameOrSuffix);

        bool IsTMADictionaryName(string dictNameOrSuffix);

        bool IsSEFDictionaryName(string dictNameOrSuffix);

        bool IsPreEditDictionaryName(string dictNameOrSuffix);

        bool IsPostEditDictionaryName(string dictNameOrSuffix);
    }

    [ComVisible(true)]
    [Guid("8C179E33-2944-4AD0-BE02-00CE3EB2988C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITranslationPreferences3 : ITranslationPreferences2
    {
        bool IsSystemTMAName(string dictNameOrSuffix);
    }

    /// <summary>
    /// Reads and writes one named preference through the Preference property of either interface.
    /// </summary>
    public static class TranslationPreferencesExtensions
    {
        public static string GetPreference(ITranslationPreferences2 prefs, string prefName)
        {
            return prefs[prefName];
        }

        public static void SetPreference(ITranslationPreferences2 prefs, string prefName, string prefValue)
        {
            prefs[prefName] = prefValue;
        }
    }

    /// <summary>
    /// Told before and after the UI language changes.
    /// </summary>
    public interface ILanguageChangeMonitor
    {
        void AboutToChange(UILanguage oldLanguage, UILanguage newLanguage);

        void DidChange(UILanguage oldLanguage, UILanguage newLanguage);
    }
}
