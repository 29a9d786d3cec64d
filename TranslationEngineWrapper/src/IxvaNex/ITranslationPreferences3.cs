/*
 * Imports an embedded COM interface over named translation preferences. The Preference indexer
 * reads and writes a string by name, and ClearPreference takes a name. PreferenceTags returns a
 * VARIANT, exposed as object, and is read-only here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxvaNex;

[Guid("8C179E33-2944-4AD0-BE02-00CE3EB2988C")]
[ComImport]
[CompilerGenerated]
[TypeIdentifier]
public interface ITranslationPreferences3
{
    [DispId(1)]
    [IndexerName("Preference")]
    string this[[MarshalAs(UnmanagedType.BStr)] [In] string prefName]
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ClearPreference([MarshalAs(UnmanagedType.BStr)] [In] string prefName);

    [DispId(4)]
    object PreferenceTags
    {
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        get;
    }
}
