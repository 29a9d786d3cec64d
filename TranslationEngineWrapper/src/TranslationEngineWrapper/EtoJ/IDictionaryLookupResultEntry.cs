/*
 * Declares a dual COM interface that describes one dictionary lookup result. The dictionary name
 * and the source and translation part of speech, sub-part, inflection pattern, gender and dialect
 * are read-only BSTR properties. Inflections, semantic slots and miscellaneous attributes are
 * fetched by name. Dispatch ids group the members: 101 for the dictionary, 111–116 for the source
 * side, 121–126 for the translation side, and 131 and 141 for by-name lookups.
 */
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ;

[ComVisible(true)]
[Guid("5B003DD0-5665-43A8-88C7-607939659316")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IDictionaryLookupResultEntry
{
    [DispId(101)]
    string DictionaryName
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(111)]
    string SourcePartOfSpeech
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(112)]
    string SourceSubPartOfSpeech
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    /// <summary>
    /// The result comes back through an out VARIANT instead of a return value, so its runtime type
    /// is not fixed and callers must check it.
    /// </summary>
    [DispId(113)]
    void get_SourceInflection([In] [MarshalAs(UnmanagedType.BStr)] string inflection, [MarshalAs(UnmanagedType.Struct)] out object pRetVal);

    [DispId(114)]
    string SourceInflectionPattern
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(115)]
    string SourceGender
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(116)]
    string SourceDialect
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(121)]
    string TranslationPartOfSpeech
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(122)]
    string TranslationSubPartOfSpeech
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    /// <summary>
    /// This has the same out-VARIANT shape as get_SourceInflection, applied to the translation
    /// side.
    /// </summary>
    [DispId(123)]
    void get_TranslationInflection([In] [MarshalAs(UnmanagedType.BStr)] string inflection, [MarshalAs(UnmanagedType.Struct)] out object pRetVal);

    [DispId(124)]
    string TranslationInflectionPattern
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(125)]
    string TranslationGender
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    [DispId(126)]
    string TranslationDialect
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    /// <summary>
    /// Returns a BSTR safe array, received as string[], for the named slot.
    /// </summary>
    [DispId(131)]
    [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
    string[] SemanticSlot([MarshalAs(UnmanagedType.BStr)] string slotName);

    [DispId(141)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string MiscelaneousAttribute([MarshalAs(UnmanagedType.BStr)] string attributeName);
}
