using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using TranslationEngineWrapper.EtoJ;

namespace TranslationEngineWrapper.EtoJ
{
    /// <summary>
    /// The IDispatch Side of FinalTranslationSink
    /// </summary>
    [ComVisible(true), Guid("611AB464-EA65-4293-BB22-3DC3D07133A6"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISimpleTranslationProgress
    {
        // An earlier version required fragment sizes including end of fragment,
        // but it doesn't make sense for a barely started translation to report
        // progress as 10% done (unless it takes 10 sec per source word)
        // and we never need to report progress at 100% because Done() will do it.

        [DispId(1)]
        float NotificationFrequency { get; }
        /// <summary>
        /// Counts characters, not bytes, despite the method name. Completion at 100% is reported
        /// through Done rather than here.
        /// </summary>
        [DispId(2)]
        void NoteBytesProcessed(int nCharacters);


        /// <summary>
        /// False tells the listener that the translation stopped early, for example on cancel or
        /// error.
        /// </summary>
        [DispId(3)]
        void Done(
            [MarshalAs(UnmanagedType.Bool)] bool terminatedNormally);
    }

    /// <summary>
    /// Receives one translated sentence at a time, together with word alignment data.
    /// </summary>
    [ComVisible(true), Guid("4FD13C03-954E-48FE-9164-566A4F16968B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFancyTranslationSink
    {

        /// <summary>
        /// The ten arrays are parallel per-word data held in shared storage; entries in them refer
        /// to items in the shared word-entry arrays. inputTextConsumed gives how much source text
        /// this sentence used.
        /// </summary>
        [DispId(1)]
        void WriteSentence([MarshalAs(UnmanagedType.Struct)]
                                                   object sharedWordEntryArray_DictID, //<-- this is a ref to a shared data array
                                                      [MarshalAs(UnmanagedType.Struct)]
                                                   object sharedWordEntryArray_DictWordLen, //<-- this is a ref to a shared data array
                                                         [MarshalAs(UnmanagedType.Struct)]
                                                   object srcWordsArray_Start, //<-- this is a ref to a shared data array
                                                      [MarshalAs(UnmanagedType.Struct)]
                                                   object srcWordsArray_Length, //<-- this is a ref to a shared data array
                                                       [MarshalAs(UnmanagedType.Struct)]
                                                   object srcWordsArray_PartOfSpeech,  //<-- this is a ref to a shared data array
                                                    [MarshalAs(UnmanagedType.Struct)]
                                                   object srcWordsArray_WhichSharedWordEntry,  //<-- this is a ref to a shared data array

                                                      [MarshalAs(UnmanagedType.Struct)]
                                                   object trgWordsArray_Start, //<-- this is a ref to a shared data array
                                                      [MarshalAs(UnmanagedType.Struct)]
                                                   object trgWordsArray_Length, //<-- this is a ref to a shared data array
                                                       [MarshalAs(UnmanagedType.Struct)]
                                                   object trgWordsArray_PartOfSpeech,  //<-- this is a ref to a shared data array
                    [MarshalAs(UnmanagedType.Struct)]
                                                   object trgWordsArray_WhichSharedWordEntry,  //<-- this is a ref to a shared data array
                                                   int inputTextConsumed, [MarshalAs(UnmanagedType.BStr)] string outputText);
    }

    /// <summary>
    /// The dispatch IDs are fixed because late-bound callers bind by ID; renumbering one would
    /// break existing clients.
    /// </summary>
    [ComVisible(true), Guid("40B4B3BC-2D07-4C85-BC84-5F06AAF46CDA"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDictionaryBrowsing_Lookup
    {
        [DispId(101)]
        object TranslationPreferencesObject { get; }

        [DispId(102)]
        object DictionaryBrowsingSchema { get; }

        /// <summary>
        /// Each of these three lists gives the values that Lookup accepts for the matching
        /// parameter.
        /// </summary>
        [DispId(201)]
        string[] SupportedLookupOns { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] get; }

        [DispId(202)]
        string[] SupportedLookupModes { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] get; }

        [DispId(203)]
        string[] SupportedLookupPOSes { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] get; }

        /// <summary>
        /// Results are not returned by this call; each match is handed to lookupResultCallback
        /// through LookupResult.
        /// </summary>
        [DispId(211)]
        void Lookup([MarshalAs(UnmanagedType.BStr)] string text, [MarshalAs(UnmanagedType.BStr)] string lookupOn, [MarshalAs(UnmanagedType.BStr)] string lookupMode, [MarshalAs(UnmanagedType.BStr)] string lookupPOS, [MarshalAs(UnmanagedType.IDispatch)] object lookupResultCallback);
    }

    [ComVisible(true), Guid("76D5E686-1447-4310-BCC2-AD072054337B"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDictionaryBrowsingLookupResultCallback
    {
        /// <summary>
        /// Called once for each matching entry; nextItem is expected to expose
        /// IDictionaryLookupResultEntry.
        /// </summary>
        [DispId(101)]
        void LookupResult([MarshalAs(UnmanagedType.IDispatch)] object nextItem);
    }

    [ComVisible(true), Guid("5B003DD0-5665-43A8-88C7-607939659316"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDictionaryLookupResultEntry
    {
        [DispId(101)]
        string DictionaryName { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(111)]
        string SourcePartOfSpeech { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(112)]
        string SourceSubPartOfSpeech { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Written as an explicit get_ method with an out parameter so COM sees it as a
        /// parameterized property getter, which a C# property cannot express.
        /// </summary>
        [DispId(113)]
        void get_SourceInflection([In, MarshalAs(UnmanagedType.BStr)] string inflection, [MarshalAs(UnmanagedType.Struct)] out object pRetVal);

        [DispId(114)]
        string SourceInflectionPattern { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(115)]
        string SourceGender { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(116)]
        string SourceDialect { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(121)]
        string TranslationPartOfSpeech { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(122)]
        string TranslationSubPartOfSpeech { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(123)]
        void get_TranslationInflection([In, MarshalAs(UnmanagedType.BStr)] string inflection, [MarshalAs(UnmanagedType.Struct)] out object pRetVal);

        [DispId(124)]
        string TranslationInflectionPattern { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(125)]
        string TranslationGender { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(126)]
        string TranslationDialect { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Returns every value held in the named slot, so the result may hold several strings or
        /// none.
        /// </summary>
        [DispId(131)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        string[] SemanticSlot([MarshalAs(UnmanagedType.BStr)] string slotName);

        [DispId(141)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MiscelaneousAttribute([MarshalAs(UnmanagedType.BStr)] string attributeName);
    }

    /// <summary>
    /// Gives a browsing object bound to the supplied preferences.
    /// </summary>
    [ComVisible(true), Guid("F133107A-3B09-4615-B00D-406269A004BE"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDictionaryBrowsingFinder
    {
        [DispId(901)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        Object GetDictionaryBrowsingInterface([MarshalAs(UnmanagedType.IDispatch)] object translationPreferences);
    }

    [ComVisible(true), Guid("86D6B72A-0CC8-471F-945A-8886AE472DE5"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITranslationEngine3
    {
        /// <summary>
        /// Together with ErrorInterface and Preferences, these properties are settable from
        /// late-bound callers as well, since the interface is dual.
        /// </summary>
        [DispId(101)]
        object TranslationEngineSpecification { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// A shallow clone may share state with the original, so changes made through one can show
        /// through the other.
        /// </summary>
        [DispId(111)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        Object ShallowClone();

        [DispId(120)]
        object Preferences
        {
            // InternalCall on the accessors tells the runtime the implementation is supplied
            // outside managed IL.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(120)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(120)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(121)]
        object ErrorInterface { [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(131)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        Object GetDefaultPreferences();

        [DispId(141)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Translate([In, MarshalAs(UnmanagedType.BStr)] string sourceText);

        /// <summary>
        /// Unlike Translate, this call treats its input as a single sentence.
        /// </summary>
        [DispId(142)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TranslateOneSentence([In, MarshalAs(UnmanagedType.BStr)] string sourceText);

        /// <summary>
        /// Starts an asynchronous translation. The source must be a document source and the sink
        /// must be the fancy sink, which receives aligned output. The returned object represents
        /// the running translation.
        /// </summary>
        [DispId(151)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object StartTranslation(
            [In, MarshalAs(UnmanagedType.IDispatch)]
            object translationSource,//must be a document source
            [In, MarshalAs(UnmanagedType.IDispatch)]
            object translationSink,//must be a fancy sink 
            [In, MarshalAs(UnmanagedType.IDispatch)]
            object translationProgress,//can be any
            [In, MarshalAs(UnmanagedType.IDispatch)]
            object startContext//can be anything
            );
    }

    [ComVisible(true), Guid("735B6F2C-A73B-4B3C-A0DE-106893FEEE4A"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITranslationError
    {
        /// <summary>
        /// The four VARIANT arguments carry details specific to errorCode. severityCode grades how
        /// serious the error is.
        /// </summary>
        [DispId(1)]
        void LogError(int severityCode, int errorCode, [In, MarshalAs(UnmanagedType.Struct)] object arg1, [In, MarshalAs(UnmanagedType.Struct)] object arg2, [In, MarshalAs(UnmanagedType.Struct)] object arg3, [In, MarshalAs(UnmanagedType.Struct)] object arg4,[In, MarshalAs(UnmanagedType.BStr)]
            string messageSummary);
    };
}
