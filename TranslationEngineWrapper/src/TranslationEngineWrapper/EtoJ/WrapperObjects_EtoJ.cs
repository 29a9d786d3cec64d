/*
 * Wraps a COM translation engine, created from a fixed CLSID, for two jobs: browsing and editing a
 * single dictionary, and translating text. Both helper classes reset the engine to its default
 * preferences, clear every Dictionary_ and HTML tag, and then install their own dictionary tags.
 * Each blocking call creates an auto-reset event and hands it to a COM callback object, either
 * LookupResultCallback or TranslationEngineProgress. It then starts the engine call, waits with a
 * message loop until the callback sets the event, and closes the handle. MemoryTranslationSource
 * feeds the input text once, MemoryTranslationSink collects output text and word alignment arrays,
 * and UDTranslationErrorHelper gathers validation errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IxvaNex;
using SelraNix;
using SelraNix.Interfaces;
using SelraNix.Utils;
using HtmlAgilityPack;
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ
{
    /// <summary>
    /// Holds its own engine instance limited to one dictionary. Each public method does nothing, or
    /// reports false, when the constructor could not obtain the finder or the preferences.
    /// </summary>
    public class NorvevelEJDictionaryLookupHelper
    {

        /// <summary>
        /// These strings are passed as they stand to the engine's lookup, inflection and entry
        /// calls, so their exact text matters.
        /// </summary>
        private const string kDictionaryBrowsingLookup_AllEntries = "AllEntries";

        private const string kDictionaryBrowsingLookup_StartsWith = "StartsWith";

        private const string kDictionaryBrowsingLookup_EndsWith = "EndsWith";

        private const string kDictionaryBrowsingLookup_ExactMatch = "ExactMatch";

        private const string kDictionaryBrowsingLookup_RoughMatch = "RoughMatch";

        private const string kDictionaryBrowsingLookup_AnyPOS = "AnyPOS";

        private const string kDictionaryBrowsingLookup_MatchSourceText = "SourceText";

        private const string kDictionaryBrowsingLookup_MatchTranslationText = "TranslationText";

        private const string kDictionaryBrowsingLookup_MatchAnyText = "AnyText";

        private const string kDictionaryBrowsingSchema_POS_Noun = "Noun";

        /// <summary>
        /// Used with get_SourceInflection and get_TranslationInflection to get the forms of every
        /// inflection at once.
        /// </summary>
        private const string kDictionaryBrowsingSchema_Inflection_ANY = "Match Any Inflection";

        private const string kDictionaryBrowsingSchema_Inflection_Noun_BaseForm = "Noun Base Form";

        private const string kDictionaryBrowsingSchema_Inflection_Noun_Singular = "Singular";

        private const string kDictionaryBrowsingSchema_Inflection_Noun_Plural = "Plural";

        private const int kBadLearning = -2;

        private const int kMinLearning = -1;

        private const int kMaxLearning = 1;

        /// <summary>
        /// Nonzero only while Lookup is waiting; Lookup closes it and sets it back to zero once the
        /// wait ends.
        /// </summary>
        private IntPtr fwaitForBlockingXlateEvent = IntPtr.Zero;

        private const int S_OK = unchecked((int)0x00000000);

        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// Set once in the constructor. norvevelFinder is the engine itself viewed as
        /// IDictionaryBrowsingFinder, and norvevelPrefs stays null when the engine's preferences
        /// are not a TranslationPreferences.
        /// </summary>
        private IxvaNex.TranslationEngine norvevelEJEngine { get; set; }
        private IxvaNex.TranslationPreferences norvevelPrefs { get; set; }
        private IxvaNex.IDictionaryBrowsingFinder norvevelFinder { get; set; }
        public List<int> TdUdIDs { get; private set; }

        /// <summary>
        /// Creates a fresh engine from its CLSID and resets it to default preferences. It then
        /// clears every Dictionary_ and HTML tag and sets Dictionary_0 to dictName, so the browsing
        /// interface is requested with that single dictionary.
        /// </summary>
        public NorvevelEJDictionaryLookupHelper(string dictName)
        {

            this.norvevelEJEngine = (IxvaNex.TranslationEngine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("4A4AE5DF-6A3B-4112-99DB-2815BFB971E5")));
            if (this.norvevelEJEngine != null)
            {
                this.norvevelFinder = this.norvevelEJEngine as IxvaNex.IDictionaryBrowsingFinder;
                this.norvevelEJEngine.Preferences = this.norvevelEJEngine.GetDefaultPreferences();
                IxvaNex.TranslationPreferences newPrefs = this.norvevelEJEngine.Preferences as IxvaNex.TranslationPreferences;
                if (newPrefs != null)
                {
                    // Clearing all Dictionary_ tags first removes any default dictionaries, so
                    // Dictionary_0 set below is the only one left.
                    foreach (string tag in (newPrefs.PreferenceTags as Array))
                    {
                        if (tag.StartsWith("Dictionary_") || tag == "HTML")
                        {
                            newPrefs.ClearPreference(tag);
                        }
                    }

                    newPrefs["Dictionary_0"] = dictName;
                    this.norvevelPrefs = newPrefs;

                }
            }
        }

        /// <summary>
        /// Fetches every entry of any part of speech with an empty search text. It fills entries
        /// with each entry's first source form mapped to its first translation form. Returns false
        /// and leaves entries untouched when no lookup could run; an entry missing either form is
        /// skipped.
        /// </summary>
        public bool OpenLookupAll(string dictName, ref Dictionary<string, string> entries)
        {

            string newText = "";
            string newRefineOn = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingLookup_MatchSourceText;
            string newMode = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingLookup_AllEntries;
            string newPos = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingLookup_AnyPOS;

            List<IxvaNex.IDictionaryLookupResultEntry> resultEntries = this.Lookup(newText, newRefineOn, newMode, newPos);
            if (resultEntries != null)
            {
                // Cleared only when the lookup ran; on a null result false is returned.
                entries.Clear();
                foreach (IxvaNex.IDictionaryLookupResultEntry entry in resultEntries)
                {
                    string srcWord = null;
                    string trgWord = null;
                    NorvevelEJDictionaryLookupHelper.GetSrcTrgWordsFromEntry(entry, ref srcWord, ref trgWord);
                    if (srcWord != null && trgWord != null)
                    {
                        // Two entries with the same first source form keep the last one.
                        entries[srcWord] = trgWord;
                    }
                }
            }
            return resultEntries != null;
        }

        /// <summary>
        /// Runs one dictionary lookup and blocks until the callback signals completion. Returns
        /// null when the finder, the preferences or the IDictionaryBrowsing_Lookup interface is
        /// missing. Otherwise it returns the entries the callback collected, which may be an empty
        /// list. A failed wait closes the handle and throws a COMException with E_FAIL.
        /// </summary>
        private List<IxvaNex.IDictionaryLookupResultEntry> Lookup(string text, string on, string mode, string pos)
        {
            if (this.norvevelFinder == null || this.norvevelPrefs == null)
            {
                return null;
            }

            // The browsing interface is requested again on every call, using the preferences set
            // in the constructor.
            IxvaNex.IDictionaryBrowsing_Lookup nextDict = this.norvevelFinder.GetDictionaryBrowsingInterface(this.norvevelPrefs) as IxvaNex.IDictionaryBrowsing_Lookup;
            if (nextDict == null)
            {
                return null;
            }

            // The arguments give an unnamed event with auto-reset and an unsignaled start, so one
            // SetEvent from the callback releases exactly one wait.
            this.fwaitForBlockingXlateEvent = NativeMethods.CreateEvent(IntPtr.Zero, false, false, null);
            if (this.fwaitForBlockingXlateEvent == IntPtr.Zero)
            {
                throw new System.Runtime.InteropServices.COMException("CreateEvent failed", E_FAIL);
            }

            NativeMethods.ResetEvent(this.fwaitForBlockingXlateEvent);

            LookupResultCallback newResultCallback = new LookupResultCallback(this.fwaitForBlockingXlateEvent);

            // Results arrive through newResultCallback.LookupResult; the wait below ends only when
            // that callback sets the event.
            nextDict.Lookup(text, on, mode, pos, newResultCallback);
            if (!WaitHelper.AtlWaitWithMessageLoop(this.fwaitForBlockingXlateEvent))
            {
                NativeMethods.CloseHandle(this.fwaitForBlockingXlateEvent);
                this.fwaitForBlockingXlateEvent = IntPtr.Zero;
                throw new System.Runtime.InteropServices.COMException("Translation wait failed", E_FAIL);
            }

            NativeMethods.CloseHandle(this.fwaitForBlockingXlateEvent);
            this.fwaitForBlockingXlateEvent = IntPtr.Zero;
            return newResultCallback.LookupResults;
        }

        /// <summary>
        /// Writes the first source form and the first translation form, taken over all inflections,
        /// into the matching ref arguments. A missing or empty array leaves that argument as it
        /// was. OpenLookupAll passes null for both, so an entry lacking a form ends up skipped.
        /// Throws a COMException for a null entry.
        /// </summary>
        private static void GetSrcTrgWordsFromEntry(IxvaNex.IDictionaryLookupResultEntry entry, ref string srcword, ref string trgword)
        {
            if (entry == null)
            {
                throw new System.Runtime.InteropServices.COMException("get IDictionaryLookupResultEntry failed");
            }

            // 全ての品詞のSource
            object srcObj;
            entry.get_SourceInflection(NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_ANY, out srcObj);
            System.Array srcForms = (srcObj as Array);
            if (srcForms != null)
            {
                // foreach with break takes the first element whatever the array's lower bound is,
                // which matters for arrays coming from COM.
                foreach (object lWord in srcForms)
                {
                    srcword = lWord.ToString();
                    break;
                }
            }
            // 全ての品詞のTarget
            object trgObj;
            entry.get_TranslationInflection(NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_ANY, out trgObj);
            System.Array trgForms = (trgObj as Array);
            if (trgForms != null)
            {
                foreach (object lWord in trgForms)
                {
                    trgword = lWord.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// Adds or replaces a noun entry in dictName. An existing exact source match is used as the
        /// entry to replace; when none exists the entry is added. A validation or update call that
        /// fails throws to the caller.
        /// </summary>
        public void AddUDEntry(string source, string translation, string dictName)
        {
            if (this.norvevelFinder == null || this.norvevelPrefs == null)
            {
                return;
            }

            string newText = source;
            string newRefineOn = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingLookup_MatchSourceText;
            string newMode = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingLookup_ExactMatch;
            string newPos = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_POS_Noun;
            // An exact, noun-only match on the source text; if several entries match, only the
            // first one returned is replaced.
            List<IxvaNex.IDictionaryLookupResultEntry> resultEntries = Lookup(newText, newRefineOn, newMode, newPos);

            // The same browsing object also supplies the inflection helper used below for the
            // plural.
            object norvevelDict = this.norvevelFinder.GetDictionaryBrowsingInterface(this.norvevelPrefs);
            IxvaNex.IDictionaryBrowsing_UDEditing norvevelUDDict = norvevelDict as IxvaNex.IDictionaryBrowsing_UDEditing;
            if (norvevelUDDict == null)
            {
                return;
            }

            // current entry
            IxvaNex.IDictionaryLookupResultEntry oldEntry = null;
            // When the lookup found nothing or could not run, oldEntry stays null and UpdateEntry
            // receives null as the original entry.
            if (resultEntries != null && resultEntries.Count > 0)
            {
                oldEntry = resultEntries[0];
            }

            // create new entry
            object newEntry = norvevelUDDict.NewEntry();
            // The one object from NewEntry is used both as the entry builder and as its learning
            // data view.
            IxvaNex.IDictionaryLookupResultEntry_UDEntry builder = newEntry as IxvaNex.IDictionaryLookupResultEntry_UDEntry;
            IxvaNex.IDictionaryLookupResultEntry_LearningData newLearningData = newEntry as IxvaNex.IDictionaryLookupResultEntry_LearningData;

            // The engine builds the plural from the untrimmed source; Trim applies only to the
            // values stored in the entry.
            string pluralSourceWord = (norvevelDict as IxvaNex.IDictionaryBrowsing_InflectionHelper).CreateInflection(source,NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_Noun_Plural);
            builder[NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_Noun_Singular] = source.Trim();
            builder[NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_Noun_Plural] = pluralSourceWord.Trim();
            builder.SourcePartOfSpeech = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_POS_Noun;
            builder.set_TranslationInflection(NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_Noun_BaseForm, translation.Trim());
            builder.TranslationPartOfSpeech = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_POS_Noun;
            builder.PreferredPOS = 1;
            // Both noun forms get learning weight 1.0, the same value as kMaxLearning.
            newLearningData[NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_Noun_Singular] = 1.0f;
            newLearningData[NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_Inflection_Noun_Plural] = 1.0f;

            // validate
            var errorHelper = new UDTranslationErrorHelper(false, dictName);
            // errorHelper is created with batchErrors false and tagged with dictName;
            // ValidateEntry logs any problems into it instead of throwing.
            try
            {
                norvevelUDDict.ValidateEntry(newEntry, errorHelper);

                // 変更の知られている自分の辞書のみを変更
                if (errorHelper.ErrorCount == 0)
                {
                    // Any logged message, including a note or warning, counts in ErrorCount and
                    // stops the update without raising an exception.
                    norvevelUDDict.UpdateEntry(dictName, oldEntry, newEntry, null);
                }
            }
            catch { throw; }


        }

        /// <summary>
        /// Finds the first exact noun match for source and passes it to UpdateEntry with a null new
        /// entry. Does nothing when the finder, the preferences or the editing interface is
        /// missing, or when nothing matches.
        /// </summary>
        public void DeleteUDEntry(string source, string translation, string dictName)
        {
            if (this.norvevelFinder == null || this.norvevelPrefs == null)
            {
                return;
            }

            string newText = source;
            string newRefineOn = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingLookup_MatchSourceText;
            string newMode = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingLookup_ExactMatch;
            string newPos = NorvevelEJDictionaryLookupHelper.kDictionaryBrowsingSchema_POS_Noun;
            List<IxvaNex.IDictionaryLookupResultEntry> resultEntries = Lookup(newText, newRefineOn, newMode, newPos);

            object norvevelDict = this.norvevelFinder.GetDictionaryBrowsingInterface(this.norvevelPrefs);
            IxvaNex.IDictionaryBrowsing_UDEditing norvevelUDDict = norvevelDict as IxvaNex.IDictionaryBrowsing_UDEditing;
            if (norvevelUDDict == null)
            {
                return;
            }
            if (resultEntries == null || resultEntries.Count == 0)
            {
                return;
            }

            // delete entry
            IxvaNex.IDictionaryLookupResultEntry oldEntry = resultEntries[0];
            IxvaNex.IDictionaryLookupResultEntry newEntry = null;
            try
            {
                norvevelUDDict.UpdateEntry(dictName, oldEntry, newEntry, null);

            }
            catch { throw; }

        }

    }

    /// <summary>
    /// Collects the entries the engine pushes one at a time during a lookup and sets the waiter's
    /// event when the lookup ends. Items that are not IDictionaryLookupResultEntry are dropped
    /// without error.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LookupResultCallback : IDictionaryBrowsingLookupResultCallback
    {
        public List<IxvaNex.IDictionaryLookupResultEntry> LookupResults { get; private set; }
        /// <summary>
        /// Lookup creates and closes this handle; the callback only sets it.
        /// </summary>
        private IntPtr _waitEvent;

        public LookupResultCallback(IntPtr waitEvent)
        {
            this._waitEvent = waitEvent;
            this.LookupResults = new List<IxvaNex.IDictionaryLookupResultEntry>();
        }

        /// <summary>
        /// Called once per result and then once with null. If storing an entry throws, the waiter
        /// is released first and E_ABORT goes back to the engine, so Lookup returns the entries
        /// gathered before the failure.
        /// </summary>
        public void LookupResult([MarshalAs(UnmanagedType.IDispatch)]object nextItem)
        {
            if (nextItem == null)
            {
                // Broadcast a null item to signal "complete" to the waiter.
                NativeMethods.SetEvent(_waitEvent);
            }
            else
            {
                try
                {
                    var entry = nextItem as IxvaNex.IDictionaryLookupResultEntry;
                    if (entry != null)
                        LookupResults.Add(entry);
                }
                catch (Exception)
                {
                    // Release the waiter before aborting the lookup.
                    NativeMethods.SetEvent(_waitEvent);

                    Marshal.ThrowExceptionForHR(unchecked((int)0x80004004)); // E_ABORT
                }
            }
        }
    }

    /// <summary>
    /// Serves a fixed string in chunks of at most 32768 characters, and each read advances the
    /// offset. Once the text is used up it returns empty strings. Example: a 70000-character text
    /// is read as 32768, 32768 and 4464 characters, then as an empty string.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MemoryTranslationScanner : ITranslationSource
    {
        private string fSrcText;
        private int fCurOffset;

        public MemoryTranslationScanner()
        {
            fSrcText = string.Empty;
            fCurOffset = 0;
        }

        public MemoryTranslationScanner(string text)
        {
            // A null text becomes empty, so the very first read returns an empty string.
            fSrcText = text ?? string.Empty;
            fCurOffset = 0;
        }

        #region ITranslationSource methods

        public string ReadCharacters()
        {
            if (fSrcText == null)
                throw new ArgumentNullException("fSrcText");

            var chunkSize = Math.Min(fSrcText.Length - fCurOffset, 32768); // 32K max chunk
            var retString = fSrcText.Substring(fCurOffset, chunkSize);
            fCurOffset += chunkSize;
            return retString;
        }
        #endregion

    }

    /// <summary>
    /// Hands over the whole text on the first ReadCharacters call and an empty string on every
    /// later call; the read loops in FindNextEnd stop at that empty string. A null srcText comes
    /// back as null on the first read.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MemoryTranslationSource : ITranslationSource
    {
        private string _data;
        private bool _srcTextHasBeenRead;

        public MemoryTranslationSource(string srcText)
        {
            this._data = srcText;
            this._srcTextHasBeenRead = false;
        }

        public string ReadCharacters()
        {
            try
            {
                if (_srcTextHasBeenRead)
                {
                    return string.Empty;
                }
                else
                {
                    string retVal = this._data;
                    // Drops the reference so the text is not held after it has been handed out.
                    this._data = string.Empty;
                    this._srcTextHasBeenRead = true;
                    return retVal;
                }
            }
            catch (Exception ex)
            {
                throw new COMException("ReadCharacters failed", ex);
            }
        }
    }

    /// <summary>
    /// Receives engine output either as plain text through WriteCharacters, which appends, or as
    /// one sentence with its alignment arrays through WriteSentence, which replaces the text and
    /// every array. The arrays start as empty int arrays, so before any WriteSentence call
    /// GetTranslatedInfo hands out empty arrays rather than null.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MemoryTranslationSink : ITranslationSink, IFancyTranslationSink
    {
        private string _data = string.Empty;
        private object _dicIDs = new int[0];
        private object _dictWordLen = new int[0];
        private object _srcOrders = new int[0];
        private object _srcStarts = new int[0];
        private object _srcLengthes = new int[0];
        private object _srcPOSes = new int[0];
        private object _trgOrders = new int[0];
        private object _trgStarts = new int[0];
        private object _trgLengthes = new int[0];
        private object _trgPOSes = new int[0];
        private int _inputTextConsumed;

        public string GetTranslatedText()
        {
            return _data;
        }

        /// <summary>
        /// Copies the stored references into the ref arguments and returns the text; the arrays are
        /// passed on exactly as the engine gave them.
        /// </summary>
        public string GetTranslatedInfo(ref object dicIDs, ref object dictWordLen, ref object srcOrders, ref object srcStarts, ref object srcLengthes, ref object srcPOSes, ref object trgOrders, ref object trgStarts, ref object trgLengthes, ref object trgPOSes, ref int inputTextConsumed)
        {
            dicIDs = this._dicIDs;
            dictWordLen = this._dictWordLen;
            srcOrders = this._srcOrders;
            srcStarts = this._srcStarts;
            srcLengthes = this._srcLengthes;
            srcPOSes = this._srcPOSes;
            trgOrders = this._trgOrders;
            trgStarts = this._trgStarts;
            trgLengthes = this._trgLengthes;
            trgPOSes = this._trgPOSes;

            inputTextConsumed = this._inputTextConsumed;
            return _data;
        }

        public void WriteCharacters(string data)
        {
            try
            {
                _data += data;
            }
            catch (Exception ex)
            {
                throw new COMException("WriteCharacters failed", ex);
            }
        }

        /// <summary>
        /// A later call overwrites everything from an earlier one, so only the last sentence's data
        /// is kept. The WhichSharedWordEntry arrays become the source and target order arrays. The
        /// shared word entry IDs and lengths become dicIDs and dictWordLen.
        /// </summary>
        public void WriteSentence([MarshalAs(UnmanagedType.Struct)] object sharedWordEntryArray_DictID, [MarshalAs(UnmanagedType.Struct)] object sharedWordEntryArray_DictWordLen, [MarshalAs(UnmanagedType.Struct)]  object srcWordsArray_Start, [MarshalAs(UnmanagedType.Struct)] object srcWordsArray_Length, [MarshalAs(UnmanagedType.Struct)] object srcWordsArray_PartOfSpeech, [MarshalAs(UnmanagedType.Struct)] object srcWordsArray_WhichSharedWordEntry, [MarshalAs(UnmanagedType.Struct)] object trgWordsArray_Start, [MarshalAs(UnmanagedType.Struct)]  object trgWordsArray_Length, [MarshalAs(UnmanagedType.Struct)] object trgWordsArray_PartOfSpeech, [MarshalAs(UnmanagedType.Struct)] object trgWordsArray_WhichSharedWordEntry, int inputTextConsumed, [MarshalAs(UnmanagedType.BStr)] string outputText)
        {
            this._data = outputText;
            this._inputTextConsumed = inputTextConsumed;

            this._dicIDs = sharedWordEntryArray_DictID;
            this._dictWordLen = sharedWordEntryArray_DictWordLen;
            this._srcOrders = srcWordsArray_WhichSharedWordEntry;
            this._srcStarts = srcWordsArray_Start;
            this._srcLengthes = srcWordsArray_Length;
            this._srcPOSes = srcWordsArray_PartOfSpeech;
            this._trgOrders = trgWordsArray_WhichSharedWordEntry;
            this._trgStarts = trgWordsArray_Start;
            this._trgLengthes = trgWordsArray_Length;
            this._trgPOSes = trgWordsArray_PartOfSpeech;

        }
    }

    /// <summary>
    /// Progress object for StartTranslation. Its only effect is to set the event Translate waits on
    /// when the engine calls Done, whether or not the translation ended normally; byte counts are
    /// ignored.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TranslationEngineProgress : ISimpleTranslationProgress
    {
        private IntPtr _waitEvent;

        public TranslationEngineProgress(System.IntPtr eventHandle)
        {
            this._waitEvent = eventHandle;
        }

        // Implementation of ISimpleTranslationProgress interface members

        public float NotificationFrequency
        {
            get
            {
                // A negative value means the default notification frequency is used.
                return -1.0f;
            }
        }

        public void NoteBytesProcessed(int nBytes)
        {
        }

        /// <summary>
        /// With a zero handle, Done throws a COMException instead of setting anything.
        /// </summary>
        public void Done(bool terminatedNormally)
        {
            // Signal the wait event so the translation thread can move ahead...
            if (_waitEvent == IntPtr.Zero)
            {
                throw new COMException("Invalid event handle");
            }
            NativeMethods.SetEvent(_waitEvent);
        }
    }

    /// <summary>
    /// Error interface handed to ValidateEntry. Each LogError call appends one ErrorInfo, so
    /// ErrorCount is the number of messages of any severity.
    /// </summary>
    public class UDTranslationErrorHelper : ITranslationError
    {

        public UDTranslationErrorHelper(bool batchErrors, string dictionary)
        {
            _batchErrors = batchErrors;
            _dictionary = dictionary;
        }

        public class ErrorInfo
        {
            public int SeverityCode { get; set; }
            public int ErrorCode { get; set; }
            public bool ValidError { get; set; }
            public bool BatchError { get; set; }
            public bool ErrorHasBeenEdited { get; set; }
            public string Severity { get; set; }
            public string ErrorMessage { get; set; }
            public string LongDescription { get; set; }
            public string ShortDescription { get; set; }
            public string Dictionary { get; set; }
            public object ErrorObject { get; set; }
        }

        private readonly List<ErrorInfo> _errorInfos = new List<ErrorInfo>();
        private readonly bool _batchErrors;
        private readonly string _dictionary;

        /// <summary>
        /// ErrorMessage is messageSummary as passed in. arg1 is kept as ErrorObject only when it is
        /// a COM object, so a plain value such as a string is not stored.
        /// </summary>
        public void LogError(int severityCode, int errorCode, object arg1, object arg2, object arg3, object arg4, string messageSummary)
        {
            var info = new ErrorInfo
            {
                ValidError = true,
                SeverityCode = severityCode,
                ErrorCode = errorCode,
                BatchError = _batchErrors,
                Dictionary = _dictionary,
                Severity = MapSeverityToString(severityCode),
                ErrorMessage = this.FormulateMessage(severityCode, errorCode, arg1, arg2, arg3, arg4, messageSummary),
                ErrorHasBeenEdited = false
            };

            if (System.Runtime.InteropServices.Marshal.IsComObject(arg1))
            {
                info.ErrorObject = arg1;
            }

            _errorInfos.Add(info);
        }

        /// <summary>
        /// Maps the four SeverityCodes constants to display words; any other value gives "Unknown".
        /// </summary>
        public static string MapSeverityToString(int severity)
        {
            switch (severity)
            {
                case SeverityCodes.kTranslationSeverity_Informational:
                    return "Note";
                case SeverityCodes.kTranslationSeverity_Warning:
                    return "Warning";
                case SeverityCodes.kTranslationSeverity_Error:
                    return "Error";
                case SeverityCodes.kTranslationSeverity_FatalError:
                    return "Severe Error";
                default:
                    return "Unknown";
            }
        }
        private string FormulateMessage(int severityCode, int errorCode, object arg1, object arg2, object arg3, object arg4, string messageSummary)
        {
            return messageSummary;
        }

        public int ErrorCount
        {
            get { return _errorInfos.Count; }
        }

        /// <summary>
        /// Returns only the first logged error and throws InvalidOperationException when none was
        /// logged, so check ErrorCount first.
        /// </summary>
        public ErrorInfo GetErrorInfo()
        {
            if (_errorInfos.Count == 0)
            {
                throw new InvalidOperationException("エラー情報がありません。");
            }
            return _errorInfos[0];
        }
    }

    /// <summary>
    /// Translates text with one engine held in a static field, so every instance shares the engine
    /// and its preferences. The constructor creates the engine only if no earlier instance did, and
    /// SetNewPreferences on any instance changes what every instance translates with. TdUdIDs and
    /// ModeHtml belong to each instance.
    /// </summary>
    public class NorvevelEJTranslationHelper
    {
        // Constructor
        public NorvevelEJTranslationHelper(SelraNix.ITranslationPreferences3 newPrefs)
        {
            // TdUdIDs must exist before SetNewPreferences runs, because that method clears and
            // refills it.
            this.TdUdIDs = new List<int>();
            if (norvevelEJEngine == null)
            {
                norvevelEJEngine = (IxvaNex.TranslationEngine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("4A4AE5DF-6A3B-4112-99DB-2815BFB971E5")));
            }

            this.SetNewPreferences(newPrefs);
        }

        /// <summary>
        /// Resets the engine to its defaults and clears its Dictionary_ and HTML tags, then copies
        /// every Dictionary_ and HTML tag from newPrefs in newPrefs order. With a null newPrefs,
        /// the engine keeps its defaults minus nothing, and TdUdIDs is left empty.
        /// </summary>
        public void SetNewPreferences(SelraNix.ITranslationPreferences3 newPrefs)
        {
            if (norvevelEJEngine != null)
            {
                this.TdUdIDs.Clear();

                norvevelEJEngine.Preferences = norvevelEJEngine.GetDefaultPreferences();
                IxvaNex.TranslationPreferences norvevelPrefs = norvevelEJEngine.Preferences as IxvaNex.TranslationPreferences;

                if (newPrefs != null && norvevelPrefs != null)
                {
                    // 現在のPreferenceをクリア
                    foreach (string tag in (norvevelPrefs.PreferenceTags as Array))
                    {
                        if (tag.StartsWith("Dictionary_") || tag == "HTML")
                        {
                            norvevelPrefs.ClearPreference(tag);
                        }
                    }
                    // 新規のPreferenceを追加
                    int i = 0;
                    // i counts the copied tags, HTML included, so it gives a tag's position among
                    // them and not the number in its Dictionary_ name. Example: Dictionary_0 = a
                    // general dictionary, HTML = 0, Dictionary_1 = a user dictionary gives
                    // positions 0, 1 and 2, and TdUdIDs becomes [2].
                    foreach (string tag in (newPrefs.PreferenceTags as Array))
                    {
                        if (tag.StartsWith("Dictionary_") || tag == "HTML")
                        {
                            string prefValue = newPrefs[tag];
                            if (newPrefs.IsUserDictionaryName(prefValue)
                                || newPrefs.IsTechnicalDictionaryName(prefValue))
                            {
                                this.TdUdIDs.Add(i);
                            }
                            if (tag == "HTML")
                            {
                                // Any value other than "0" turns HTML mode on; when newPrefs has
                                // no HTML tag, ModeHtml keeps its earlier value.
                                this.ModeHtml = (prefValue != "0") ? true : false;
                            }
                            norvevelPrefs[tag] = prefValue;
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Feeds srcSentence through a MemoryTranslationSource and collects output in a
        /// MemoryTranslationSink. It starts the engine with a TranslationEngineProgress tied to a
        /// fresh auto-reset event and waits until Done sets that event. Returns the sink's text and
        /// fills the ref arguments with its arrays. When no engine exists it returns null and
        /// leaves the arguments untouched. The event handle is closed on every path after
        /// CreateEvent succeeds.
        /// </summary>
        public string Translate(string srcSentence, ref object dicIDs, ref object dictWordLen, ref object srcOrders, ref object srcStarts, ref object srcLengthes, ref object srcPOSes, ref object trgOrders, ref object trgStarts, ref object trgLengthes, ref object trgPOSes, ref int inputTextConsumed)
        {
            if (norvevelEJEngine != null)
            {
                MemoryTranslationSource srcData = new MemoryTranslationSource(srcSentence);
                MemoryTranslationSink newData = new MemoryTranslationSink();
                this.fwaitForBlockingXlateEvent = NativeMethods.CreateEvent(IntPtr.Zero, false, false, null);
                if (this.fwaitForBlockingXlateEvent == IntPtr.Zero)
                {
                    throw new COMException("CreateEvent failed", E_FAIL);
                }
                NativeMethods.ResetEvent(this.fwaitForBlockingXlateEvent);
                object progress = new TranslationEngineProgress(this.fwaitForBlockingXlateEvent);

                IntPtr pStream = IntPtr.Zero;

                try
                {
                    //stream
                    Guid streamGuid = typeof(ITranslationSource).GUID;
                    // CoGetInterfaceAndReleaseStream also releases the stream, so pStream must not
                    // be used after it.
                    Marshal.ThrowExceptionForHR(NativeMethods.CoMarshalInterThreadInterfaceInStream(ref streamGuid, srcData, out pStream));
                    object srcUnk = null;
                    Marshal.ThrowExceptionForHR(NativeMethods.CoGetInterfaceAndReleaseStream(pStream, ref streamGuid, out srcUnk));

                    // A null task is treated as failure before any wait begins.
                    object nextTask = norvevelEJEngine.StartTranslation(srcUnk, newData, progress, null);
                    if (nextTask == null)
                    {
                        NativeMethods.CloseHandle(this.fwaitForBlockingXlateEvent);
                        this.fwaitForBlockingXlateEvent = IntPtr.Zero;
                        throw new COMException("StartTranslation failed");
                    }

                    if (!WaitHelper.AtlWaitWithMessageLoop(this.fwaitForBlockingXlateEvent))
                    {
                        NativeMethods.CloseHandle(this.fwaitForBlockingXlateEvent);
                        this.fwaitForBlockingXlateEvent = IntPtr.Zero;
                        throw new COMException("Translation wait failed", E_FAIL);
                    }

                    NativeMethods.CloseHandle(this.fwaitForBlockingXlateEvent);
                    this.fwaitForBlockingXlateEvent = IntPtr.Zero;

                    // Once Done has been signaled the sink holds the final output. If no sentence
                    // was written, the arrays are the sink's empty defaults and inputTextConsumed
                    // is 0.
                    return newData.GetTranslatedInfo(ref dicIDs, ref dictWordLen, ref srcOrders, ref srcStarts, ref srcLengthes, ref srcPOSes, ref trgOrders, ref trgStarts, ref trgLengthes, ref trgPOSes, ref inputTextConsumed);
                }
                catch
                {
                    if (this.fwaitForBlockingXlateEvent != IntPtr.Zero)
                    {
                        NativeMethods.CloseHandle(this.fwaitForBlockingXlateEvent);
                        this.fwaitForBlockingXlateEvent = IntPtr.Zero;
                    }
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// 文末取得するメソッド
        /// </summary>
        [return: MarshalAs(UnmanagedType.U4)]
        public uint FindNextEnd([MarshalAs(UnmanagedType.IDispatch)]object translationSource, uint startFrom, [MarshalAs(UnmanagedType.IDispatch)]object errorInterface)
        {
            // Reads translationSource to its end and gives the engine a new
            // MemoryTranslationSource holding the whole text, so startFrom indexes that combined
            // text. Returns 0 when there is no engine, the engine lacks ISentenceEndFinder3, or
            // translationSource is not an ITranslationSource.
            if (norvevelEJEngine != null)
            {
                IxvaNex.ISentenceEndFinder3 sentenceEndFinder = norvevelEJEngine as IxvaNex.ISentenceEndFinder3;
                SelraNix.Interfaces.ITranslationSource srcSentence = translationSource as SelraNix.Interfaces.ITranslationSource;
                if (sentenceEndFinder != null && srcSentence != null)
                {
                    StringBuilder srcSentenceTmp = new StringBuilder();
                    // Stops at the first null or empty chunk, so a source that returns an empty
                    // chunk early is cut short at that point.
                    do
                    {
                        string tmpString = srcSentence.ReadCharacters();
                        if (string.IsNullOrEmpty(tmpString))
                        {
                            break;
                        }
                        srcSentenceTmp.Append(tmpString);
                    }
                    while (true);
                    MemoryTranslationSource srcData = new MemoryTranslationSource(srcSentenceTmp.ToString());
                    return sentenceEndFinder.FindNextEnd(srcData, startFrom, errorInterface);
                }
            }
            return 0;
        }

        /// <summary>
        /// 文末取得する（時間指定）
        /// </summary>
        public object FindNextEndsTimed([MarshalAs(UnmanagedType.IDispatch)]object translationSource, uint startFrom, [MarshalAs(UnmanagedType.IDispatch)]object errorInterface, uint millisec)
        {
            // Same buffering as FindNextEnd, with millisec passed on to the timed finder. Returns
            // null when there is no engine or an interface is missing. Any exception raised
            // inside, including one from reading the source, is rethrown as a COMException
            // carrying E_FAIL.
            if (norvevelEJEngine != null)
            {
                try
                {
                    IxvaNex.ISentenceEndFinder3 sentenceEndFinder = norvevelEJEngine as IxvaNex.ISentenceEndFinder3;
                    SelraNix.Interfaces.ITranslationSource srcSentence = translationSource as SelraNix.Interfaces.ITranslationSource;
                    if (sentenceEndFinder != null && srcSentence != null)
                    {
                        StringBuilder srcSentenceTmp = new StringBuilder();
                        do
                        {
                            string tmpString = srcSentence.ReadCharacters();
                            if (string.IsNullOrEmpty(tmpString))
                            {
                                break;
                            }
                            srcSentenceTmp.Append(tmpString);
                        }
                        while (true);
                        MemoryTranslationSource srcData = new MemoryTranslationSource(srcSentenceTmp.ToString());
                        return sentenceEndFinder.FindNextEndsTimed(srcData, startFrom, errorInterface, millisec);
                    }
                }
                catch
                {
                    throw new COMException("FindNextEndsTimed failed", E_FAIL);
                }
            }
            return null;
        }


        /// <summary>
        /// Static, so the first constructor call creates it and every instance of this class then
        /// shares it.
        /// </summary>
        private static IxvaNex.TranslationEngine norvevelEJEngine;

        public List<Int32> TdUdIDs { get; private set; }
        public bool ModeHtml { get; private set; }
        /// <summary>
        /// Nonzero only while Translate is waiting for Done; zero otherwise.
        /// </summary>
        private IntPtr fwaitForBlockingXlateEvent = IntPtr.Zero;
        #region Contants
        private const int S_OK = unchecked((int)0x00000000);
        private const int E_FAIL = unchecked((int)0x80004005);
        #endregion

    }
}
