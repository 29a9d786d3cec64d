using System;
using System.Runtime.InteropServices;

namespace IxvaNex
{
    /// <summary>
    /// The engine's coclass interface (CLSID 4A4AE5DF-6A3B-4112-99DB-2815BFB971E5); it carries the
    /// GUID of its default interface, ITranslationEngine3.
    /// </summary>
    [ComImport]
    [Guid("86D6B72A-0CC8-471F-945A-8886AE472DE5")]
    public interface TranslationEngine : ITranslationEngine3
    {
    }

    /// <summary>
    /// The engine's preferences coclass interface; default interface ITranslationPreferences3.
    /// </summary>
    [ComImport]
    [Guid("8C179E33-2944-4AD0-BE02-00CE3EB2988C")]
    public interface TranslationPreferences : ITranslationPreferences3
    {
    }

    /// <summary>
    /// Base of the engine's dictionary-browsing interfaces; the members used are those of the
    /// derived interfaces, bound by DispId.
    /// </summary>
    public interface IDictionaryBrowsing
    {
    }

    /// <summary>
    /// Same GUID and DispId as TranslationEngineWrapper.EtoJ.IDictionaryBrowsingFinder.
    /// </summary>
    [ComImport]
    [Guid("F133107A-3B09-4615-B00D-406269A004BE")]
    public interface IDictionaryBrowsingFinder
    {
        [DispId(901)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetDictionaryBrowsingInterface([MarshalAs(UnmanagedType.IDispatch)] [In] object translationPreferences);
    }

    /// <summary>
    /// Same GUID and DispIds as TranslationEngineWrapper.EtoJ.IDictionaryBrowsing_Lookup; only the
    /// member used is listed.
    /// </summary>
    [ComImport]
    [Guid("40B4B3BC-2D07-4C85-BC84-5F06AAF46CDA")]
    public interface IDictionaryBrowsing_Lookup
    {
        [DispId(211)]
        void Lookup([MarshalAs(UnmanagedType.BStr)] [In] string text, [MarshalAs(UnmanagedType.BStr)] [In] string lookupOn,
            [MarshalAs(UnmanagedType.BStr)] [In] string lookupMode, [MarshalAs(UnmanagedType.BStr)] [In] string lookupPOS,
            [MarshalAs(UnmanagedType.IDispatch)] [In] object lookupResultCallback);
    }

    /// <summary>
    /// Same GUID and DispIds as TranslationEngineWrapper.EtoJ.IDictionaryLookupResultEntry; only
    /// the members used are listed.
    /// </summary>
    [ComImport]
    [Guid("5B003DD0-5665-43A8-88C7-607939659316")]
    public interface IDictionaryLookupResultEntry
    {
        [DispId(113)]
        void get_SourceInflection([In] [MarshalAs(UnmanagedType.BStr)] string inflection, [MarshalAs(UnmanagedType.Struct)] out object pRetVal);

        [DispId(123)]
        void get_TranslationInflection([In] [MarshalAs(UnmanagedType.BStr)] string inflection, [MarshalAs(UnmanagedType.Struct)] out object pRetVal);
    }
}
