/*
 * Wraps one COM object and forwards translation source, sink, fancy sink and progress calls to it,
 * choosing at each call which of its interfaces to use. The constructor casts the object once to
 * each interface and keeps the results, where null means the object lacks that interface. Each
 * method tries the helper-info view first and falls back to the matching direct interface, so a
 * helper-info object takes precedence. Calls with no matching target do nothing, or return an
 * empty string or -1.
 */
using SelraNix;
using System.Runtime.InteropServices;
using SelraNix.Interfaces;

namespace SolviDex
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TranslationFilter
        : Interfaces.ITranslationSource, Interfaces.ITranslationSink, Interfaces.IFancyTranslationSink, Interfaces.ISimpleTranslationProgress
    {
        private Interfaces.IXlateHelperInfo _sourceInfo;
        private Interfaces.ITranslationSource _source;
        private Interfaces.ITranslationSink _sink;
        private Interfaces.IFancyTranslationSink _fancySink;
        private Interfaces.ISimpleTranslationProgress _progress;

        /// <summary>
        /// The as casts never throw on a missing interface, so a null dispFilter leaves all five
        /// fields null and turns every method into a no-op or a default value.
        /// </summary>
        public TranslationFilter(object dispFilter)
        {
            _sourceInfo = dispFilter as Interfaces.IXlateHelperInfo;
            _source = dispFilter as Interfaces.ITranslationSource;
            _sink = dispFilter as Interfaces.ITranslationSink;
            _fancySink = dispFilter as Interfaces.IFancyTranslationSink;
            _progress = dispFilter as Interfaces.ISimpleTranslationProgress;
        }

        public string ReadCharacters()
        {

            // If the object implements both the helper-info interface and a plain source, only the
            // helper-info route is used.
            if (_sourceInfo != null)
            {
                return _sourceInfo.ReadCharacters();
            }
            else if (_source != null)
            {
                return _source.ReadCharacters();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// With neither a helper-info nor a sink available, the data is dropped without error.
        /// </summary>
        public void WriteCharacters(string data)
        {
            if (_sourceInfo != null)
            {
                _sourceInfo.WriteCharacters(data);
            }
            else if (_sink != null)
            {
                _sink.WriteCharacters(data);
            }
        }

        /// <summary>
        /// The twelve arguments pass through unchanged and in the same order, so any target must
        /// accept exactly this signature.
        /// </summary>
        public void WriteSentence(object sharedWordEntryArray_DictID, object sharedWordEntryArray_DictWordLen, object srcWordsArray_Start, object srcWordsArray_Length, object srcWordsArray_PartOfSpeech, object srcWordsArray_WhichSharedWordEntry, object trgWordsArray_Start, object trgWordsArray_Length, object trgWordsArray_PartOfSpeech, object trgWordsArray_WhichSharedWordEntry, int inputTextConsumed, string outputText)
        {
            // The cast is made at call time rather than cached; when _sourceInfo is null it yields
            // null and the cached _fancySink is tried instead.
            IFancyTranslationSink fancySink = _sourceInfo as IFancyTranslationSink;
            if (fancySink != null)
            {
                fancySink.WriteSentence(sharedWordEntryArray_DictID, sharedWordEntryArray_DictWordLen, srcWordsArray_Start, srcWordsArray_Length, srcWordsArray_PartOfSpeech, srcWordsArray_WhichSharedWordEntry, trgWordsArray_Start, trgWordsArray_Length, trgWordsArray_PartOfSpeech, trgWordsArray_WhichSharedWordEntry, inputTextConsumed, outputText);
            }
            else if (_fancySink != null)
            {
                _fancySink.WriteSentence(sharedWordEntryArray_DictID, sharedWordEntryArray_DictWordLen, srcWordsArray_Start, srcWordsArray_Length, srcWordsArray_PartOfSpeech, srcWordsArray_WhichSharedWordEntry, trgWordsArray_Start, trgWordsArray_Length, trgWordsArray_PartOfSpeech, trgWordsArray_WhichSharedWordEntry, inputTextConsumed, outputText);
            }
        }

        public float NotificationFrequency
        {
            get
            {
                // Same call-time query as WriteSentence; the -1 fallback matches the fixed value
                // TranslationEngineProgress reports.
                ISimpleTranslationProgress progress = _sourceInfo as ISimpleTranslationProgress;
                if (progress != null)
                    return progress.NotificationFrequency;
                else if (_progress != null)
                    return _progress.NotificationFrequency;
                else
                    return -1;
            }
        }

        public void NoteBytesProcessed(int nBytes)
        {
            ISimpleTranslationProgress progress = _sourceInfo as ISimpleTranslationProgress;
            if (progress != null)
            {
                progress.NoteBytesProcessed(nBytes);
            }
            else if (_progress != null)
            {
                _progress.NoteBytesProcessed(nBytes);
            }
        }

        /// <summary>
        /// No state is kept, so each call is forwarded, and a repeated Done reaches the target
        /// again.
        /// </summary>
        public void Done(bool terminatedNormally)
        {

            ISimpleTranslationProgress progress = _sourceInfo as ISimpleTranslationProgress;
            if (progress != null)
            {
                progress.Done(terminatedNormally);
            }
            else if (_progress != null)
            {
                _progress.Done(terminatedNormally);
            }
        }
    }
}
