/*
 * Declares shared constants and small value types: one static class of type-library GUID strings,
 * one static class of COM programmatic ids, three public enums, a four-field struct and an
 * internal seek-origin enum. Nothing here runs logic or holds state. Every member is a
 * compile-time constant, an enum value or a plain data field, so no call order applies. Callers
 * read the constants by name, and nothing in this file checks that a GUID string parses or that an
 * id is registered.
 */
namespace SelraNix
{
    /// <summary>
    /// Holds GUID strings without braces, in the 8-4-4-4-12 hex layout, which new Guid(s),
    /// Guid.Parse and Guid.TryParse all accept as written. Some entries are upper case and some are
    /// lower case. Parsing ignores case, so two Guid values built from differently cased text are
    /// equal, but an ordinal string comparison is not. To match text read from elsewhere, compare
    /// parsed Guid values or use StringComparison.OrdinalIgnoreCase.
    /// </summary>
    public static class Typelibs
    {
        /// <summary>
        /// Upper-case hex, so Guid.ToString(), which prints lower case by default, does not give
        /// back this exact text after a round trip through Guid.
        /// </summary>
        public const string kTranslationEngineLocatorLib = "7480A7E0-2A57-4A5A-840C-D933853CB174";
        /// <summary>
        /// Lower-case hex, so parsing this value and calling ToString() returns exactly this
        /// string, which is not the case for the upper-case entries.
        /// </summary>
        public const string kXlateHelperLib = "84b9547f-c2bb-44ba-a8a4-96cd3151e5ba";

        /// <summary>
        /// The values from here to the end of the class follow no shared prefix or sequence, so
        /// each must be copied exactly. Changing one hex digit still gives a well-formed GUID that
        /// parsing accepts without complaint.
        /// </summary>
        public const string kEJTranslationEngineLib = "F4138036-C396-4C4A-9DCD-CD45FE705984";
        public const string kJETranslationEngineLib = "9DF51547-2062-4F39-9FE8-7ECF2FD55275";
        public const string kArgosTranslationEngineLib = "92F1C59A-6378-4EAE-86C1-959AA96C4BAE";
        public const string kCompositeTranslationEngineLib = "2350DCB2-750D-4FF1-A784-F4E9EF1FF677";
        /// <summary>
        /// This entry and the three after it are lower case, like kXlateHelperLib. The entries
        /// around them are upper case.
        /// </summary>
        public const string kSupportWordLib = "54000eec-34fe-4446-a1d3-1e608504b89a";
        public const string kSupportExcelLib = "b12e1f64-3a59-4e07-938a-3aec8d76af52";
        public const string kSupportPPTLib = "33760c53-3721-47fd-9a3f-188b70abaa96";
        public const string kSupportPDFLib = "5125a3b3-d29e-445a-98c4-c5b5501ce664";
        /// <summary>
        /// Upper case again. Guid.TryParse returns true for this text, as for every entry in this
        /// class, because each has the right group lengths and only hex digits.
        /// </summary>
        public const string kGrinderLib = "5829A74D-D301-3726-86D7-0460BAFCD8D3";
        public const string kTranslationEnvManagerLib = "BC8652E0-0EC0-3D1E-B0EF-7D15E8011171";
    }


    /// <summary>
    /// Has no explicit values, so the members take 0, 1 and 2 in declaration order, and
    /// default(UILANGUAGETYPE) or a zero-filled field is UILANGUAGE_LANGUAGE_ONLY. Inserting a
    /// member anywhere but at the end renumbers the members after it, which changes the meaning of
    /// any value already stored or passed as an integer. Casting an int such as 5 to this type
    /// compiles and yields a value that matches no name, so a switch over it needs a default
    /// branch.
    /// </summary>
    public enum UILANGUAGETYPE
    {
        UILANGUAGE_LANGUAGE_ONLY,
        UILANGUAGE_LANGUAGE_FROM,
        UILANGUAGE_LANGUAGE_TO
    };

    /// <summary>
    /// English is 0 and Japanese is 1, so an uninitialized UILanguage field reads as English.
    /// Enum.IsDefined(typeof(UILanguage), 2) is false, which makes it one way to reject an
    /// out-of-range integer before casting.
    /// </summary>
    public enum UILanguage
    {
        English,
        Japanese
    };

    /// <summary>
    /// FALSE is 0 and TRUE is 1. There is no implicit conversion from bool, so callers write
    /// (UILANGUAGESHORTCUT)(flag ? 1 : 0). Any other int cast to this type names neither member.
    /// The comma after the last member is legal C# and adds no value.
    /// </summary>
    public enum UILANGUAGESHORTCUT
    {
        UILANGUAGE_SHORTCUT_FALSE,
        UILANGUAGE_SHORTCUT_TRUE,
    }

    /// <summary>
    /// A mutable value type with four 32-bit unsigned fields and no layout attribute. C# therefore
    /// gives it sequential layout, 16 bytes in size with no padding. Assigning or passing a Word
    /// copies all four fields, so changing a local copy leaves the original unchanged. To update an
    /// element of a Word[], index the array directly, as in words[i].fLength = n. default(Word) has
    /// every field set to 0.
    /// </summary>
    public struct Word
    {
        /// <summary>
        /// fStart and fLength are unsigned, so arithmetic on them wraps in an unchecked context.
        /// For example, fStart 4294967290 plus fLength 10 gives 4, and fLength - 1 with fLength 0
        /// gives 4294967295. A checked block throws OverflowException instead. Nothing in this type
        /// checks either field against a bound.
        /// </summary>
        public uint fStart;
        public uint fLength;

        /// <summary>
        /// A raw uint with no enum attached, so every value from 0 to 4294967295 is accepted. The
        /// set of meaningful codes is not defined here.
        /// </summary>
        public uint fPartOfSpeech;                          // PartOfSpeech Info.
        /// <summary>
        /// The field is a uint, not a bool, so it can hold any unsigned value. Turning it into a
        /// bool needs an explicit test such as fWhichSharedWordEntry != 0.
        /// </summary>
        public uint fWhichSharedWordEntry;          // The word is composed with shared word entry or not( TRUE or FALSE)
    };



    /// <summary>
    /// COM programmatic ids resolved through the registry, for example by Type.GetTypeFromProgID.
    /// Each is const, so edits reach callers only after they are recompiled. Every engine id
    /// follows the pattern "ELMEZA" + pair code + "TranslationEngine.TranslationEngine", and each
    /// engine is followed by nine editor and browser ids.
    /// </summary>
    public static class ProgIDs
    {
        /// <summary>
        /// The ids in this first block each have the form K28, then a component name, a dot and a
        /// class name, and none carries a language pair code. A typo in any value compiles without
        /// error. It only shows up at run time, when lookup by that id fails; for example,
        /// Type.GetTypeFromProgID returns null in that case.
        /// </summary>
        public const string kProgID_TranslationEngineLocator = "K28TranslationEngineLocator.Locator";
        public const string kProgID_TranslationStyleManagerApplication = "K28TranslationStyleManager.Application";
        public const string kProgID_DictionaryBrowser = "K28DictionaryBrowser.Application";
        public const string kProgID_FilterLanguagePair = "K28FilterLanguages.FilterLanguagePair";
        public const string kProgID_EWDictionaryBrowserExeApplication = "K28EWDictionaryBrowserExe.Application";
        public const string kProgID_GrinderApplication = "K28Grinder.Application";

        /// <summary>
        /// These two ids share the component K28Helper, so only the class name after the dot tells
        /// them apart.
        /// </summary>
        public const string kProgID_RalnonoHelperXlateHelper = "K28Helper.XlateHelper";
        public const string kProgID_RalnonoHelperVBAHelper = "K28Helper.VBAHelper";

        /// <summary>
        /// These four document-support ids have similarly named keys in Typelibs, such as
        /// kSupportWordLib. The pairing is by name only: nothing in this file links a ProgID to a
        /// GUID.
        /// </summary>
        public const string kProgID_SupportWord_SupportWordClass = "K28SupportWord.SupportWordClass";
        /// <summary>
        /// The component here is K28SupportExcel2007, not K28SupportExcel. Building this id from
        /// the constant's name would give the wrong text, so use the constant itself.
        /// </summary>
        public const string kProgID_SupportExcel_SupportExcelClass = "K28SupportExcel2007.SupportExcelClass";
        public const string kProgID_SupportPPT_SupportPPTClass = "K28SupportPPT.SupportPPTClass";
        public const string kProgID_SupportPDF_SupportPDFClass = "K28SupportPDF.SupportPDFClass";

        public const string kProgID_AddinManagerApplication = "K28AddinManagerExe.Application";
        public const string kProgID_DelOfficeAddinClass = "K28DelOfficeAddin.DelOfficeAddinClass";

        /// <summary>
        /// Starts the per-pair engine groups. Each engine value is K28, then the pair code, then
        /// TranslationEngine.TranslationEngine, and the constant's name carries the same pair code,
        /// here EJ. The nine constants that follow in the group share that pair code in their
        /// names.
        /// </summary>
        public const string kProgID_EJTranslationEngine = "K28EJTranslationEngine.TranslationEngine";
        public const string kProgID_EJOptionsEditor = "";
        public const string kProgID_EJDictBrowser = "";
        public const string kProgID_EJUDEditor = "";
        public const string kProgID_EJEntryEditor = "";
        public const string kProgID_EJTMAEditor = "";
        public const string kProgID_EJFuzzyEditor = "";
        public const string kProgID_EJUSEFEditor = "";
        public const string kProgID_EJPreEditor = "";
        public const string kProgID_EJPostEditor = "";

        /// <summary>
        /// JE reverses EJ. Every pair group in this class appears in both directions, with the
        /// reverse group placed directly after the forward one. The composite block at the end is
        /// the only group without a pair code.
        /// </summary>
        public const string kProgID_JETranslationEngine = "K28JETranslationEngine.TranslationEngine";
        public const string kProgID_JEOptionsEditor = "";
        public const string kProgID_JEDictBrowser = "";
        public const string kProgID_JEUDEditor = "";
        public const string kProgID_JEEntryEditor = "";
        public const string kProgID_JETMAEditor = "";
        public const string kProgID_JEFuzzyEditor = "";
        public const string kProgID_JEUSEFEditor = "";
        public const string kProgID_JEPreEditor = "";
        public const string kProgID_JEPostEditor = "";

        /// <summary>
        /// A composite format string for string.Format with two slots, filled with the source and
        /// target codes. For example, string.Format(kProgID_TranslationEngine, "E", "J") gives
        /// "ELMEZAEJTranslationEngine.TranslationEngine". Its prefix differs from the "ELMEZA"
        /// ids below, so a formatted id never equals one of those constants. Passing fewer than two
        /// arguments makes string.Format throw FormatException.
        /// </summary>
        public const string kProgID_TranslationEngine = "ELMEZA{0}{1}TranslationEngine.TranslationEngine";

        /// <summary>
        /// This value starts with K28, while the format string just above starts with ELMEZA. So
        /// string.Format(kProgID_TranslationEngine, "E", "F") returns
        /// ELMEZAEFTranslationEngine.TranslationEngine, which differs from this constant. Code that
        /// builds ids from pair codes and code that reads these constants therefore end up with
        /// different strings.
        /// </summary>
        public const string kProgID_EFTranslationEngine = "K28EFTranslationEngine.TranslationEngine";
        public const string kProgID_EFOptionsEditor = "";
        public const string kProgID_EFDictBrowser = "";
        public const string kProgID_EFUDEditor = "";
        public const string kProgID_EFEntryEditor = "";
        public const string kProgID_EFTMAEditor = "";
        public const string kProgID_EFFuzzyEditor = "";
        public const string kProgID_EFUSEFEditor = "";
        public const string kProgID_EFPreEditor = "";
        public const string kProgID_EFPostEditor = "";

        /// <summary>
        /// The names are case-sensitive and differ only in the order of the codes. Using
        /// kProgID_FETranslationEngine in place of kProgID_EFTranslationEngine compiles without
        /// warning but names the reverse direction.
        /// </summary>
        public const string kProgID_FETranslationEngine = "K28FETranslationEngine.TranslationEngine";
        public const string kProgID_FEOptionsEditor = "";
        public const string kProgID_FEDictBrowser = "";
        public const string kProgID_FEUDEditor = "";
        public const string kProgID_FEEntryEditor = "";
        public const string kProgID_FETMAEditor = "";
        public const string kProgID_FEFuzzyEditor = "";
        public const string kProgID_FEUSEFEditor = "";
        public const string kProgID_FEPreEditor = "";
        public const string kProgID_FEPostEditor = "";

        public const string kProgID_EGTranslationEngine = "K28EGTranslationEngine.TranslationEngine";
        public const string kProgID_EGOptionsEditor = "";
        public const string kProgID_EGDictBrowser = "";
        public const string kProgID_EGUDEditor = "";
        public const string kProgID_EGEntryEditor = "";
        public const string kProgID_EGTMAEditor = "";
        public const string kProgID_EGFuzzyEditor = "";
        public const string kProgID_EGUSEFEditor = "";
        public const string kProgID_EGPreEditor = "";
        public const string kProgID_EGPostEditor = "";

        public const string kProgID_GETranslationEngine = "K28GETranslationEngine.TranslationEngine";
        public const string kProgID_GEOptionsEditor = "";
        public const string kProgID_GEDictBrowser = "";
        public const string kProgID_GEUDEditor = "";
        public const string kProgID_GEEntryEditor = "";
        public const string kProgID_GETMAEditor = "";
        public const string kProgID_GEFuzzyEditor = "";
        public const string kProgID_GEUSEFEditor = "";
        public const string kProgID_GEPreEditor = "";
        public const string kProgID_GEPostEditor = "";

        /// <summary>
        /// EI here and EId further down are separate pairs. Their values,
        /// K28EITranslationEngine.TranslationEngine and K28EIdTranslationEngine.TranslationEngine,
        /// differ by one letter. A substring search for K28EI therefore matches both.
        /// </summary>
        public const string kProgID_EITranslationEngine = "K28EITranslationEngine.TranslationEngine";
        public const string kProgID_EIOptionsEditor = "";
        public const string kProgID_EIDictBrowser = "";
        public const string kProgID_EIUDEditor = "";
        public const string kProgID_EIEntryEditor = "";
        public const string kProgID_EITMAEditor = "";
        public const string kProgID_EIFuzzyEditor = "";
        public const string kProgID_EIUSEFEditor = "";
        public const string kProgID_EIPreEditor = "";
        public const string kProgID_EIPostEditor = "";

        public const string kProgID_IETranslationEngine = "K28IETranslationEngine.TranslationEngine";
        public const string kProgID_IEOptionsEditor = "";
        public const string kProgID_IEDictBrowser = "";
        public const string kProgID_IEUDEditor = "";
        public const string kProgID_IEEntryEditor = "";
        public const string kProgID_IETMAEditor = "";
        public const string kProgID_IEFuzzyEditor = "";
        public const string kProgID_IEUSEFEditor = "";
        public const string kProgID_IEPreEditor = "";
        public const string kProgID_IEPostEditor = "";

        public const string kProgID_EPTranslationEngine = "K28EPTranslationEngine.TranslationEngine";
        public const string kProgID_EPOptionsEditor = "";
        public const string kProgID_EPDictBrowser = "";
        public const string kProgID_EPUDEditor = "";
        public const string kProgID_EPEntryEditor = "";
        public const string kProgID_EPTMAEditor = "";
        public const string kProgID_EPFuzzyEditor = "";
        public const string kProgID_EPUSEFEditor = "";
        public const string kProgID_EPPreEditor = "";
        public const string kProgID_EPPostEditor = "";

        public const string kProgID_PETranslationEngine = "K28PETranslationEngine.TranslationEngine";
        public const string kProgID_PEOptionsEditor = "";
        public const string kProgID_PEDictBrowser = "";
        public const string kProgID_PEUDEditor = "";
        public const string kProgID_PEEntryEditor = "";
        public const string kProgID_PETMAEditor = "";
        public const string kProgID_PEFuzzyEditor = "";
        public const string kProgID_PEUSEFEditor = "";
        public const string kProgID_PEPreEditor = "";
        public const string kProgID_PEPostEditor = "";

        public const string kProgID_ESTranslationEngine = "K28ESTranslationEngine.TranslationEngine";
        public const string kProgID_ESOptionsEditor = "";
        public const string kProgID_ESDictBrowser = "";
        public const string kProgID_ESUDEditor = "";
        public const string kProgID_ESEntryEditor = "";
        public const string kProgID_ESTMAEditor = "";
        public const string kProgID_ESFuzzyEditor = "";
        public const string kProgID_ESUSEFEditor = "";
        public const string kProgID_ESPreEditor = "";
        public const string kProgID_ESPostEditor = "";

        public const string kProgID_SETranslationEngine = "K28SETranslationEngine.TranslationEngine";
        public const string kProgID_SEOptionsEditor = "";
        public const string kProgID_SEDictBrowser = "";
        public const string kProgID_SEUDEditor = "";
        public const string kProgID_SEEntryEditor = "";
        public const string kProgID_SETMAEditor = "";
        public const string kProgID_SEFuzzyEditor = "";
        public const string kProgID_SEUSEFEditor = "";
        public const string kProgID_SEPreEditor = "";
        public const string kProgID_SEPostEditor = "";

        /// <summary>
        /// The groups can be listed at run time. Taking fields of typeof(ProgIDs) whose IsLiteral
        /// is true and whose name ends in TranslationEngine gives the engine ids. That set also
        /// includes kProgID_TranslationEngine, whose value is a format string rather than an id,
        /// and kProgID_CompositeTranslationEngine.
        /// </summary>
        public const string kProgID_EKTranslationEngine = "K28EKTranslationEngine.TranslationEngine";
        public const string kProgID_EKOptionsEditor = "";
        public const string kProgID_EKDictBrowser = "";
        public const string kProgID_EKUDEditor = "";
        public const string kProgID_EKEntryEditor = "";
        public const string kProgID_EKTMAEditor = "";
        public const string kProgID_EKFuzzyEditor = "";
        public const string kProgID_EKUSEFEditor = "";
        public const string kProgID_EKPreEditor = "";
        public const string kProgID_EKPostEditor = "";

        public const string kProgID_KETranslationEngine = "K28KETranslationEngine.TranslationEngine";
        public const string kProgID_KEOptionsEditor = "";
        public const string kProgID_KEDictBrowser = "";
        public const string kProgID_KEUDEditor = "";
        public const string kProgID_KEEntryEditor = "";
        public const string kProgID_KETMAEditor = "";
        public const string kProgID_KEFuzzyEditor = "";
        public const string kProgID_KEUSEFEditor = "";
        public const string kProgID_KEPreEditor = "";
        public const string kProgID_KEPostEditor = "";

        /// <summary>
        /// JK and KJ pair two codes, neither of which is E, as do the Cs and Ct groups below. The
        /// engine value still follows the same K28 pattern.
        /// </summary>
        public const string kProgID_JKTranslationEngine = "K28JKTranslationEngine.TranslationEngine";
        public const string kProgID_JKOptionsEditor = "";
        public const string kProgID_JKDictBrowser = "";
        public const string kProgID_JKUDEditor = "";
        public const string kProgID_JKEntryEditor = "";
        public const string kProgID_JKTMAEditor = "";
        public const string kProgID_JKFuzzyEditor = "";
        public const string kProgID_JKUSEFEditor = "";
        public const string kProgID_JKPreEditor = "";
        public const string kProgID_JKPostEditor = "";

        public const string kProgID_KJTranslationEngine = "K28KJTranslationEngine.TranslationEngine";
        public const string kProgID_KJOptionsEditor = "";
        public const string kProgID_KJDictBrowser = "";
        public const string kProgID_KJUDEditor = "";
        public const string kProgID_KJEntryEditor = "";
        public const string kProgID_KJTMAEditor = "";
        public const string kProgID_KJFuzzyEditor = "";
        public const string kProgID_KJUSEFEditor = "";
        public const string kProgID_KJPreEditor = "";
        public const string kProgID_KJPostEditor = "";

        /// <summary>
        /// CsCt and CtCs have only the engine id, with none of the nine editor and browser
        /// constants the other pair groups carry. Reflection that builds a name such as
        /// kProgID_CsCtOptionsEditor gets null back from typeof(ProgIDs).GetField.
        /// </summary>
        public const string kProgID_CsCtTranslationEngine = "K28CsCtTranslationEngine.TranslationEngine";
        public const string kProgID_CtCsTranslationEngine = "K28CtCsTranslationEngine.TranslationEngine";

        /// <summary>
        /// Pair codes of different lengths are joined with no separator.
        /// string.Format(kProgID_TranslationEngine, "J", "Cs") and
        /// string.Format(kProgID_TranslationEngine, "JC", "s") produce the same text, so the split
        /// into source and target is known only to the caller.
        /// </summary>
        public const string kProgID_JCsTranslationEngine = "K28JCsTranslationEngine.TranslationEngine";
        public const string kProgID_JCsOptionsEditor = "";
        public const string kProgID_JCsDictBrowser = "";
        public const string kProgID_JCsUDEditor = "";
        public const string kProgID_JCsEntryEditor = "";
        public const string kProgID_JCsTMAEditor = "";
        public const string kProgID_JCsFuzzyEditor = "";
        public const string kProgID_JCsUSEFEditor = "";
        public const string kProgID_JCsPreEditor = "";
        public const string kProgID_JCsPostEditor = "";

        public const string kProgID_CsJTranslationEngine = "K28CsJTranslationEngine.TranslationEngine";
        public const string kProgID_CsJOptionsEditor = "";
        public const string kProgID_CsJDictBrowser = "";
        public const string kProgID_CsJUDEditor = "";
        public const string kProgID_CsJEntryEditor = "";
        public const string kProgID_CsJTMAEditor = "";
        public const string kProgID_CsJFuzzyEditor = "";
        public const string kProgID_CsJUSEFEditor = "";
        public const string kProgID_CsJPreEditor = "";
        public const string kProgID_CsJPostEditor = "";

        public const string kProgID_JCtTranslationEngine = "K28JCtTranslationEngine.TranslationEngine";
        public const string kProgID_JCtOptionsEditor = "";
        public const string kProgID_JCtDictBrowser = "";
        public const string kProgID_JCtUDEditor = "";
        public const string kProgID_JCtEntryEditor = "";
        public const string kProgID_JCtTMAEditor = "";
        public const string kProgID_JCtFuzzyEditor = "";
        public const string kProgID_JCtUSEFEditor = "";
        public const string kProgID_JCtPreEditor = "";
        public const string kProgID_JCtPostEditor = "";

        public const string kProgID_CtJTranslationEngine = "K28CtJTranslationEngine.TranslationEngine";
        public const string kProgID_CtJOptionsEditor = "";
        public const string kProgID_CtJDictBrowser = "";
        public const string kProgID_CtJUDEditor = "";
        public const string kProgID_CtJEntryEditor = "";
        public const string kProgID_CtJTMAEditor = "";
        public const string kProgID_CtJFuzzyEditor = "";
        public const string kProgID_CtJUSEFEditor = "";
        public const string kProgID_CtJPreEditor = "";
        public const string kProgID_CtJPostEditor = "";

        /// <summary>
        /// ECs and CsE put the two-letter code Cs next to E. As with JCs, the value alone does not
        /// show where one code ends and the other begins.
        /// </summary>
        public const string kProgID_ECsTranslationEngine = "K28ECsTranslationEngine.TranslationEngine";
        public const string kProgID_ECsOptionsEditor = "";
        public const string kProgID_ECsDictBrowser = "";
        public const string kProgID_ECsUDEditor = "";
        public const string kProgID_ECsEntryEditor = "";
        public const string kProgID_ECsTMAEditor = "";
        public const string kProgID_ECsFuzzyEditor = "";
        public const string kProgID_ECsUSEFEditor = "";
        public const string kProgID_ECsPreEditor = "";
        public const string kProgID_ECsPostEditor = "";

        public const string kProgID_CsETranslationEngine = "K28CsETranslationEngine.TranslationEngine";
        public const string kProgID_CsEOptionsEditor = "";
        public const string kProgID_CsEDictBrowser = "";
        public const string kProgID_CsEUDEditor = "";
        public const string kProgID_CsEEntryEditor = "";
        public const string kProgID_CsETMAEditor = "";
        public const string kProgID_CsEFuzzyEditor = "";
        public const string kProgID_CsEUSEFEditor = "";
        public const string kProgID_CsEPreEditor = "";
        public const string kProgID_CsEPostEditor = "";

        public const string kProgID_ECtTranslationEngine = "K28ECtTranslationEngine.TranslationEngine";
        public const string kProgID_ECtOptionsEditor = "";
        public const string kProgID_ECtDictBrowser = "";
        public const string kProgID_ECtUDEditor = "";
        public const string kProgID_ECtEntryEditor = "";
        public const string kProgID_ECtTMAEditor = "";
        public const string kProgID_ECtFuzzyEditor = "";
        public const string kProgID_ECtUSEFEditor = "";
        public const string kProgID_ECtPreEditor = "";
        public const string kProgID_ECtPostEditor = "";

        public const string kProgID_CtETranslationEngine = "K28CtETranslationEngine.TranslationEngine";
        public const string kProgID_CtEOptionsEditor = "";
        public const string kProgID_CtEDictBrowser = "";
        public const string kProgID_CtEUDEditor = "";
        public const string kProgID_CtEEntryEditor = "";
        public const string kProgID_CtETMAEditor = "";
        public const string kProgID_CtEFuzzyEditor = "";
        public const string kProgID_CtEUSEFEditor = "";
        public const string kProgID_CtEPreEditor = "";
        public const string kProgID_CtEPostEditor = "";

        public const string kProgID_ERTranslationEngine = "K28ERTranslationEngine.TranslationEngine";
        public const string kProgID_EROptionsEditor = "";
        public const string kProgID_ERDictBrowser = "";
        public const string kProgID_ERUDEditor = "";
        public const string kProgID_EREntryEditor = "";
        public const string kProgID_ERTMAEditor = "";
        public const string kProgID_ERFuzzyEditor = "";
        public const string kProgID_ERUSEFEditor = "";
        public const string kProgID_ERPreEditor = "";
        public const string kProgID_ERPostEditor = "";

        public const string kProgID_RETranslationEngine = "K28RETranslationEngine.TranslationEngine";
        public const string kProgID_REOptionsEditor = "";
        public const string kProgID_REDictBrowser = "";
        public const string kProgID_REUDEditor = "";
        public const string kProgID_REEntryEditor = "";
        public const string kProgID_RETMAEditor = "";
        public const string kProgID_REFuzzyEditor = "";
        public const string kProgID_REUSEFEditor = "";
        public const string kProgID_REPreEditor = "";
        public const string kProgID_REPostEditor = "";

        /// <summary>
        /// EU and EUr share a prefix. An ordinal StartsWith("K28EU") test matches the values of
        /// both kProgID_EUTranslationEngine and kProgID_EUrTranslationEngine.
        /// </summary>
        public const string kProgID_EUTranslationEngine = "K28EUTranslationEngine.TranslationEngine";
        public const string kProgID_EUOptionsEditor = "";
        public const string kProgID_EUDictBrowser = "";
        public const string kProgID_EUUDEditor = "";
        public const string kProgID_EUEntryEditor = "";
        public const string kProgID_EUTMAEditor = "";
        public const string kProgID_EUFuzzyEditor = "";
        public const string kProgID_EUUSEFEditor = "";
        public const string kProgID_EUPreEditor = "";
        public const string kProgID_EUPostEditor = "";

        public const string kProgID_UETranslationEngine = "K28UETranslationEngine.TranslationEngine";
        public const string kProgID_UEOptionsEditor = "";
        public const string kProgID_UEDictBrowser = "";
        public const string kProgID_UEUDEditor = "";
        public const string kProgID_UEEntryEditor = "";
        public const string kProgID_UETMAEditor = "";
        public const string kProgID_UEFuzzyEditor = "";
        public const string kProgID_UEUSEFEditor = "";
        public const string kProgID_UEPreEditor = "";
        public const string kProgID_UEPostEditor = "";

        /// <summary>
        /// ETl and the ET group further down both begin with ET. Their names, and likewise their
        /// values, differ at the third character of the pair code.
        /// </summary>
        public const string kProgID_ETlTranslationEngine = "K28ETlTranslationEngine.TranslationEngine";
        public const string kProgID_ETlOptionsEditor = "";
        public const string kProgID_ETlDictBrowser = "";
        public const string kProgID_ETlUDEditor = "";
        public const string kProgID_ETlEntryEditor = "";
        public const string kProgID_ETlTMAEditor = "";
        public const string kProgID_ETlFuzzyEditor = "";
        public const string kProgID_ETlUSEFEditor = "";
        public const string kProgID_ETlPreEditor = "";
        public const string kProgID_ETlPostEditor = "";

        public const string kProgID_TlETranslationEngine = "K28TlETranslationEngine.TranslationEngine";
        public const string kProgID_TlEOptionsEditor = "";
        public const string kProgID_TlEDictBrowser = "";
        public const string kProgID_TlEUDEditor = "";
        public const string kProgID_TlEEntryEditor = "";
        public const string kProgID_TlETMAEditor = "";
        public const string kProgID_TlEFuzzyEditor = "";
        public const string kProgID_TlEUSEFEditor = "";
        public const string kProgID_TlEPreEditor = "";
        public const string kProgID_TlEPostEditor = "";

        public const string kProgID_EVTranslationEngine = "K28EVTranslationEngine.TranslationEngine";
        public const string kProgID_EVOptionsEditor = "";
        public const string kProgID_EVDictBrowser = "";
        public const string kProgID_EVUDEditor = "";
        public const string kProgID_EVEntryEditor = "";
        public const string kProgID_EVTMAEditor = "";
        public const string kProgID_EVFuzzyEditor = "";
        public const string kProgID_EVUSEFEditor = "";
        public const string kProgID_EVPreEditor = "";
        public const string kProgID_EVPostEditor = "";

        public const string kProgID_VETranslationEngine = "K28VETranslationEngine.TranslationEngine";
        public const string kProgID_VEOptionsEditor = "";
        public const string kProgID_VEDictBrowser = "";
        public const string kProgID_VEUDEditor = "";
        public const string kProgID_VEEntryEditor = "";
        public const string kProgID_VETMAEditor = "";
        public const string kProgID_VEFuzzyEditor = "";
        public const string kProgID_VEUSEFEditor = "";
        public const string kProgID_VEPreEditor = "";
        public const string kProgID_VEPostEditor = "";

        /// <summary>
        /// The value for pair EA is K28EATranslationEngine.TranslationEngine. The nine constants
        /// after it keep the group shape used since EJ, with only the pair code in their names
        /// changed.
        /// </summary>
        public const string kProgID_EATranslationEngine = "K28EATranslationEngine.TranslationEngine";
        public const string kProgID_EAOptionsEditor = "";
        public const string kProgID_EADictBrowser = "";
        public const string kProgID_EAUDEditor = "";
        public const string kProgID_EAEntryEditor = "";
        public const string kProgID_EATMAEditor = "";
        public const string kProgID_EAFuzzyEditor = "";
        public const string kProgID_EAUSEFEditor = "";
        public const string kProgID_EAPreEditor = "";
        public const string kProgID_EAPostEditor = "";

        public const string kProgID_AETranslationEngine = "K28AETranslationEngine.TranslationEngine";
        public const string kProgID_AEOptionsEditor = "";
        public const string kProgID_AEDictBrowser = "";
        public const string kProgID_AEUDEditor = "";
        public const string kProgID_AEEntryEditor = "";
        public const string kProgID_AETMAEditor = "";
        public const string kProgID_AEFuzzyEditor = "";
        public const string kProgID_AEUSEFEditor = "";
        public const string kProgID_AEPreEditor = "";
        public const string kProgID_AEPostEditor = "";

        public const string kProgID_EIdTranslationEngine = "K28EIdTranslationEngine.TranslationEngine";
        public const string kProgID_EIdOptionsEditor = "";
        public const string kProgID_EIdDictBrowser = "";
        public const string kProgID_EIdUDEditor = "";
        public const string kProgID_EIdEntryEditor = "";
        public const string kProgID_EIdTMAEditor = "";
        public const string kProgID_EIdFuzzyEditor = "";
        public const string kProgID_EIdUSEFEditor = "";
        public const string kProgID_EIdPreEditor = "";
        public const string kProgID_EIdPostEditor = "";

        public const string kProgID_IdETranslationEngine = "K28IdETranslationEngine.TranslationEngine";
        public const string kProgID_IdEOptionsEditor = "";
        public const string kProgID_IdEDictBrowser = "";
        public const string kProgID_IdEUDEditor = "";
        public const string kProgID_IdEEntryEditor = "";
        public const string kProgID_IdETMAEditor = "";
        public const string kProgID_IdEFuzzyEditor = "";
        public const string kProgID_IdEUSEFEditor = "";
        public const string kProgID_IdEPreEditor = "";
        public const string kProgID_IdEPostEditor = "";

        public const string kProgID_EUrTranslationEngine = "K28EUrTranslationEngine.TranslationEngine";
        public const string kProgID_EUrOptionsEditor = "";
        public const string kProgID_EUrDictBrowser = "";
        public const string kProgID_EUrUDEditor = "";
        public const string kProgID_EUrEntryEditor = "";
        public const string kProgID_EUrTMAEditor = "";
        public const string kProgID_EUrFuzzyEditor = "";
        public const string kProgID_EUrUSEFEditor = "";
        public const string kProgID_EUrPreEditor = "";
        public const string kProgID_EUrPostEditor = "";

        public const string kProgID_UrETranslationEngine = "K28UrETranslationEngine.TranslationEngine";
        public const string kProgID_UrEOptionsEditor = "";
        public const string kProgID_UrEDictBrowser = "";
        public const string kProgID_UrEUDEditor = "";
        public const string kProgID_UrEEntryEditor = "";
        public const string kProgID_UrETMAEditor = "";
        public const string kProgID_UrEFuzzyEditor = "";
        public const string kProgID_UrEUSEFEditor = "";
        public const string kProgID_UrEPreEditor = "";
        public const string kProgID_UrEPostEditor = "";

        /// <summary>
        /// The pair code ET ends in T, so the value reads K28ETTranslationEngine with two Ts in a
        /// row. Dropping one gives K28ETranslationEngine, which matches no constant in this class.
        /// </summary>
        public const string kProgID_ETTranslationEngine = "K28ETTranslationEngine.TranslationEngine";
        public const string kProgID_ETOptionsEditor = "";
        public const string kProgID_ETDictBrowser = "";
        public const string kProgID_ETUDEditor = "";
        public const string kProgID_ETEntryEditor = "";
        public const string kProgID_ETTMAEditor = "";
        public const string kProgID_ETFuzzyEditor = "";
        public const string kProgID_ETUSEFEditor = "";
        public const string kProgID_ETPreEditor = "";
        public const string kProgID_ETPostEditor = "";

        public const string kProgID_TETranslationEngine = "K28TETranslationEngine.TranslationEngine";
        public const string kProgID_TEOptionsEditor = "";
        public const string kProgID_TEDictBrowser = "";
        public const string kProgID_TEUDEditor = "";
        public const string kProgID_TEEntryEditor = "";
        public const string kProgID_TETMAEditor = "";
        public const string kProgID_TEFuzzyEditor = "";
        public const string kProgID_TEUSEFEditor = "";
        public const string kProgID_TEPreEditor = "";
        public const string kProgID_TEPostEditor = "";

        public const string kProgID_EHTranslationEngine = "K28EHTranslationEngine.TranslationEngine";
        public const string kProgID_EHOptionsEditor = "";
        public const string kProgID_EHDictBrowser = "";
        public const string kProgID_EHUDEditor = "";
        public const string kProgID_EHEntryEditor = "";
        public const string kProgID_EHTMAEditor = "";
        public const string kProgID_EHFuzzyEditor = "";
        public const string kProgID_EHUSEFEditor = "";
        public const string kProgID_EHPreEditor = "";
        public const string kProgID_EHPostEditor = "";

        public const string kProgID_HETranslationEngine = "K28HETranslationEngine.TranslationEngine";
        public const string kProgID_HEOptionsEditor = "";
        public const string kProgID_HEDictBrowser = "";
        public const string kProgID_HEUDEditor = "";
        public const string kProgID_HEEntryEditor = "";
        public const string kProgID_HETMAEditor = "";
        public const string kProgID_HEFuzzyEditor = "";
        public const string kProgID_HEUSEFEditor = "";
        public const string kProgID_HEPreEditor = "";
        public const string kProgID_HEPostEditor = "";

        /// <summary>
        /// EFa could be read as EF plus a, and kProgID_EFTranslationEngine already exists for EF.
        /// Lookups by name must use the full code EFa. With the format string, the arguments ("E",
        /// "Fa") and ("EF", "a") give identical text.
        /// </summary>
        public const string kProgID_EFaTranslationEngine = "K28EFaTranslationEngine.TranslationEngine";
        public const string kProgID_EFaOptionsEditor = "";
        public const string kProgID_EFaDictBrowser = "";
        public const string kProgID_EFaUDEditor = "";
        public const string kProgID_EFaEntryEditor = "";
        public const string kProgID_EFaTMAEditor = "";
        public const string kProgID_EFaFuzzyEditor = "";
        public const string kProgID_EFaUSEFEditor = "";
        public const string kProgID_EFaPreEditor = "";
        public const string kProgID_EFaPostEditor = "";

        public const string kProgID_FaETranslationEngine = "K28FaETranslationEngine.TranslationEngine";
        public const string kProgID_FaEOptionsEditor = "";
        public const string kProgID_FaEDictBrowser = "";
        public const string kProgID_FaEUDEditor = "";
        public const string kProgID_FaEEntryEditor = "";
        public const string kProgID_FaETMAEditor = "";
        public const string kProgID_FaEFuzzyEditor = "";
        public const string kProgID_FaEUSEFEditor = "";
        public const string kProgID_FaEPreEditor = "";
        public const string kProgID_FaEPostEditor = "";

        /// <summary>
        /// EB is the last pair group before the composite block. Adding a new pair means adding a
        /// group in this same shape. These are plain constants, so no table or list elsewhere in
        /// this file has to change.
        /// </summary>
        public const string kProgID_EBTranslationEngine = "K28EBTranslationEngine.TranslationEngine";
        public const string kProgID_EBOptionsEditor = "";
        public const string kProgID_EBDictBrowser = "";
        public const string kProgID_EBUDEditor = "";
        public const string kProgID_EBEntryEditor = "";
        public const string kProgID_EBTMAEditor = "";
        public const string kProgID_EBFuzzyEditor = "";
        public const string kProgID_EBUSEFEditor = "";
        public const string kProgID_EBPreEditor = "";
        public const string kProgID_EBPostEditor = "";

        public const string kProgID_BETranslationEngine = "K28BETranslationEngine.TranslationEngine";
        public const string kProgID_BEOptionsEditor = "";
        public const string kProgID_BEDictBrowser = "";
        public const string kProgID_BEUDEditor = "";
        public const string kProgID_BEEntryEditor = "";
        public const string kProgID_BETMAEditor = "";
        public const string kProgID_BEFuzzyEditor = "";
        public const string kProgID_BEUSEFEditor = "";
        public const string kProgID_BEPreEditor = "";
        public const string kProgID_BEPostEditor = "";

        /// <summary>
        /// The composite block is the only group with a locator id. The locator and engine ids
        /// share the component K28CompositeTranslationEngine and differ only after the dot, where
        /// this one names CompositeEngineLocator. Typelibs has a similarly named
        /// kCompositeTranslationEngineLib, linked by name only.
        /// </summary>
        public const string kProgID_CompositeTranslationEngineLocator = "K28CompositeTranslationEngine.CompositeEngineLocator";
        /// <summary>
        /// The word Composite stands where other groups put a pair code. No call to the format
        /// string above can yield this value, because the format string's prefix is ELMEZA and this
        /// value's prefix is K28.
        /// </summary>
        public const string kProgID_CompositeTranslationEngine = "K28CompositeTranslationEngine.TranslationEngine";
        public const string kProgID_CompositeOptionsEditor = "";
        public const string kProgID_CompositeDictBrowser = "";
        public const string kProgID_CompositeUDEditor = "";
        public const string kProgID_CompositeEntryEditor = "";
        public const string kProgID_CompositeTMAEditor = "";
        public const string kProgID_CompositeFuzzyEditor = "";
        public const string kProgID_CompositeUSEFEditor = "";
        public const string kProgID_CompositePreEditor = "";
        public const string kProgID_CompositePostEditor = "";
    }

    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly, unlike the public
    /// types above. Its values 0, 1 and 2 match the origin numbers that COM IStream.Seek takes as
    /// dwOrigin. They also line up with System.IO.SeekOrigin Begin, Current and End, so
    /// (SeekOrigin)(int)STREAM_SEEK.STREAM_SEEK_END is SeekOrigin.End. The explicit int base and
    /// values keep these numbers fixed even if the members are reordered.
    /// </summary>
    enum STREAM_SEEK : int
    {
        STREAM_SEEK_SET = 0,
        STREAM_SEEK_CUR = 1,
        STREAM_SEEK_END = 2,
    }



}
