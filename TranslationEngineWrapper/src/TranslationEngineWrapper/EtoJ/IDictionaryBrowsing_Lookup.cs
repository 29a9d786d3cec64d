/*
 * Declares a dual COM interface for dictionary lookups. It exposes preferences and schema objects,
 * lists the supported lookup targets, modes and parts of speech as BSTR safe arrays, and has a
 * Lookup call that takes a callback object.
 */
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ;

[ComVisible(true)]
[Guid("40B4B3BC-2D07-4C85-BC84-5F06AAF46CDA")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IDictionaryBrowsing_Lookup
{
    [DispId(101)]
    object TranslationPreferencesObject { get; }

    [DispId(102)]
    object DictionaryBrowsingSchema { get; }

    [DispId(201)]
    string[] SupportedLookupOns
    {
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        get;
    }

    [DispId(202)]
    string[] SupportedLookupModes
    {
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        get;
    }

    [DispId(203)]
    string[] SupportedLookupPOSes
    {
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        get;
    }

    /// <summary>
    /// Nothing is returned, so any results must come back through the lookupResultCallback
    /// argument. That argument is marshaled as IDispatch and so must be a COM-visible object.
    /// </summary>
    [DispId(211)]
    void Lookup([MarshalAs(UnmanagedType.BStr)] string text, [MarshalAs(UnmanagedType.BStr)] string lookupOn,
        [MarshalAs(UnmanagedType.BStr)] string lookupMode, [MarshalAs(UnmanagedType.BStr)] string lookupPOS,
        [MarshalAs(UnmanagedType.IDispatch)] object lookupResultCallback);
}
