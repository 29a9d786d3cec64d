/*
 * Declares IXlateHelperInfo, a standalone dual COM interface outside the IXlateHelper inheritance
 * chain, so its six dispatch IDs restart at 1. The interface gives character reads and writes, a
 * processed-count report, a completion call and per-sentence word arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    [Guid("507AE331-FB4B-4338-A210-E896977A4D87")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IXlateHelperInfo
    {
        [DispId(1)]
        float NotificationFrequency();

        [DispId(2)]
        void NoteBytesProcessed(int nCharacters);

        [DispId(3)]
        void Done(bool terminatedNormally);

        [DispId(4)]
        string ReadCharacters();

        /// <summary>
        /// The @ only escapes the identifier in C#; the parameter is still named data in the type
        /// library.
        /// </summary>
        [DispId(5)]
        void WriteCharacters(string @data);

        /// <summary>
        /// Unlike ReplaceAltWord, this method takes the ten word arrays by value, so the
        /// implementation receives them but cannot hand replacements back to the caller.
        /// </summary>
        [DispId(6)]
        void WriteSentence(
            object sharedWordEntryArray_DictID,
            object sharedWordEntryArray_DictWordLen,
            object srcWordsArray_Start,
            object srcWordsArray_Length,
            object srcWordsArray_PartOfSpeech,
            object srcWordsArray_WhichSharedWordEntry, 
            object trgWordsArray_Start,
            object trgWordsArray_Length,
            object trgWordsArray_PartOfSpeech,
            object trgWordsArray_WhichSharedWordEntry,
            int inputTextConsumed,
            string outputText);
    }
}
