using System.Runtime.InteropServices;

namespace SelraNix.Interfaces;

/// <summary>
/// Receives one sentence per call; the parallel arrays travel as VARIANTs.
/// </summary>
[ComVisible(true)]
[Guid("4FD13C03-954E-48FE-9164-566A4F16968B")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface IFancyTranslationSink
{
    /* 	Source Dictionary
	 *		Data for sharedWordEntryArray_DictID and sharedWordEntryArray_DictWordLen.
	 *
	 *  Source Words
	 *		Data for srcWordsArray_Start, srcWordsArray_Length, srcWordsArray_PartOfSpeech
     *          and srcWordsArray_WhichSharedWordEntry.
     *          They define an integrated array of structures with four fields.
     *
	 *  Translation Dictionary
	 *		Data for sharedWordEntryArray_DictID and sharedWordEntryArray_DictWordLen.
	 *
	 *  Target Words
	 *		Data for trgWordsArray_Start, trgWordsArray_Length, trgWordsArray_PartOfSpeech,
     *          and trgWordsArray_WhichSharedWordEntry.
     *          They define an integrated array of structures with four fields.
     *
     *  Gloss:
     *		Input text consumed and output text.     */

    [DispId(1)]
    void WriteSentence([MarshalAs(UnmanagedType.Struct)] [In] object sharedWordEntryArray_DictID,
                            [MarshalAs(UnmanagedType.Struct)] [In] object sharedWordEntryArray_DictWordLen,
                            [MarshalAs(UnmanagedType.Struct)] [In] object srcWordsArray_Start,
                            [MarshalAs(UnmanagedType.Struct)] [In] object srcWordsArray_Length,
                            [MarshalAs(UnmanagedType.Struct)] [In] object srcWordsArray_PartOfSpeech,
                            [MarshalAs(UnmanagedType.Struct)] [In] object srcWordsArray_WhichSharedWordEntry,
                            [MarshalAs(UnmanagedType.Struct)] [In] object trgWordsArray_Start,
                            [MarshalAs(UnmanagedType.Struct)] [In] object trgWordsArray_Length,
                            [MarshalAs(UnmanagedType.Struct)] [In] object trgWordsArray_PartOfSpeech,
                            [MarshalAs(UnmanagedType.Struct)] [In] object trgWordsArray_WhichSharedWordEntry,
                            [In] int inputTextConsumed,
                            [MarshalAs(UnmanagedType.BStr)] [In] string outputText);
}
