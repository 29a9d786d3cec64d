/*
 * Imports an embedded COM interface for reading and writing the fields of a dictionary entry. The
 * fields are the source and translation parts of speech as strings, per-inflection source and
 * translation text, and an integer preferred part of speech. Every member can be both read and
 * written, and each getter and setter pair shares one dispatch id. The source inflection is a
 * string indexer, while the translation inflection has the same shape written as explicit accessor
 * methods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxvaNex;

[Guid("69E84020-6CF1-419E-9CCE-400D35F6137F")]
[ComImport]
[CompilerGenerated]
[TypeIdentifier]
public interface IDictionaryLookupResultEntry_UDEntry
{
    [DispId(1111)]
    string SourcePartOfSpeech
    {
        [DispId(1111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
        [DispId(1111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }

    [DispId(1013)]
    [IndexerName("SourceInflection")]
    string this[[MarshalAs(UnmanagedType.BStr)] [In] string inflection]
    {
        [DispId(1013)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
        [DispId(1013)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }

    [DispId(1021)]
    string TranslationPartOfSpeech
    {
        [DispId(1021)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
        [DispId(1021)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }

    /// <summary>
    /// These are explicit get_ and set_ methods rather than a second indexer, because a C#
    /// interface cannot declare two indexers that both take one string. Both methods carry dispatch
    /// id 1023, so COM sees one parameterized property.
    /// </summary>
    [DispId(1023)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [SpecialName]
    string get_TranslationInflection([MarshalAs(UnmanagedType.BStr)] [In] string inflection);

    [DispId(1023)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_TranslationInflection([MarshalAs(UnmanagedType.BStr)] [In] string inflection, [MarshalAs(UnmanagedType.BStr)] [In] string text);

    /// <summary>
    /// This is an integer marshaled as a four-byte signed value, unlike the string parts of speech
    /// above.
    /// </summary>
    [DispId(1042)]
    int PreferredPOS
    {
        [DispId(1042)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        get;
        [DispId(1042)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.I4)]
        set;
    }
}
