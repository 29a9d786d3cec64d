/*
 * Serves one fixed source text to a translation engine and relays the engine's sentence results
 * and completion to an XlateHelper through its Fire_ methods. ReadCharacters hands over the whole
 * text on the first call and an empty string on every later call. Byte counts are ignored and the
 * notification frequency is reported as -1.
 */
using SelraNix;
using System.Runtime.InteropServices;
using SelraNix.Interfaces;

namespace SolviDex
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TranslationFilter2
        : Interfaces.ITranslationSource, Interfaces.IFancyTranslationSink, Interfaces.ISimpleTranslationProgress
    {
        private XlateHelper fXlateHelper;
        private string fData;
        private bool fSrcTextHasBeenRead;

        public TranslationFilter2(XlateHelper xlateHelper, string srcText)
        {
            fXlateHelper = xlateHelper;
            fData = srcText;
            fSrcTextHasBeenRead = false;
        }

        public string ReadCharacters()
        {
            try
            {
                if (fSrcTextHasBeenRead)
                {
                    return string.Empty;
                }

                // Example: with srcText "abc", the first call returns "abc", clears fData and sets
                // the flag; the second call returns an empty string.
                string result = fData;
                fData = string.Empty;
                fSrcTextHasBeenRead = true;
                return result;
            }
            catch
            {
                // Rethrows the exception unchanged, keeping its original stack trace.
                throw;
            }
        }

        public void WriteSentence(object sharedWordEntryArray_DictID, object sharedWordEntryArray_DictWordLen, object srcWordsArray_Start, object srcWordsArray_Length, object srcWordsArray_PartOfSpeech, object srcWordsArray_WhichSharedWordEntry, object trgWordsArray_Start, object trgWordsArray_Length, object trgWordsArray_PartOfSpeech, object trgWordsArray_WhichSharedWordEntry, int inputTextConsumed, string outputText)
        {
            fXlateHelper.Fire_WriteSentence(sharedWordEntryArray_DictID, sharedWordEntryArray_DictWordLen, srcWordsArray_Start, srcWordsArray_Length, srcWordsArray_PartOfSpeech, srcWordsArray_WhichSharedWordEntry, trgWordsArray_Start, trgWordsArray_Length, trgWordsArray_PartOfSpeech, trgWordsArray_WhichSharedWordEntry, inputTextConsumed, outputText);
        }

        public float NotificationFrequency
        {
            get
            {
                return -1;
            }
        }

        public void NoteBytesProcessed(int nBytes)
        {
        }

        public void Done(bool terminatedNormally)
        {
            // fXlateHelper is never null-checked, so a null helper given to the constructor fails
            // here or in WriteSentence with a NullReferenceException.
            fXlateHelper.Fire_Done(terminatedNormally);
        }
    }
}
