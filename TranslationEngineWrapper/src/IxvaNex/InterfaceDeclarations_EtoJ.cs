/*
 * Declares two COM interfaces that extend IDictionaryBrowsing. One turns a word into a named
 * inflected form. The other creates, validates and updates user dictionary entries. The wrapper
 * code casts the object returned by GetDictionaryBrowsingInterface to these interfaces to reach
 * those calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxvaNex
{
    [ComImport]
    [Guid("2CA1ADB8-4431-4B7A-9743-CFF0EC3E6A6C")]
    [TypeIdentifier]
    public interface IDictionaryBrowsing_InflectionHelper : IDictionaryBrowsing
    {
        /// <summary>
        /// Takes a word and an inflection name and returns the inflected form as a BSTR; the lookup
        /// helper uses it to get the plural of a noun.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(801)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CreateInflection([In, MarshalAs(UnmanagedType.BStr)] string originalWord, [In, MarshalAs(UnmanagedType.BStr)] string inflection);

    }

    [ComImport]
    [TypeIdentifier]
    [Guid("5B3BAA1C-F7CD-4CF6-A94A-74CB38F12E47")]
    public interface IDictionaryBrowsing_UDEditing : IDictionaryBrowsing
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(412)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object NewEntry();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(413)]
        void ValidateEntry([In, MarshalAs(UnmanagedType.IDispatch)] object udEntry, [In, MarshalAs(UnmanagedType.IDispatch)] object udEntryErrorInterface);

        /// <summary>
        /// The wrapper's delete path passes a null new entry, and both callers pass null for the
        /// error interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(414)]
        void UpdateEntry([In, MarshalAs(UnmanagedType.BStr)] string udName, [In, MarshalAs(UnmanagedType.IDispatch)] object origUDEntry, [In, MarshalAs(UnmanagedType.IDispatch)] object newUDEntry, [In, MarshalAs(UnmanagedType.IDispatch)] object udEntryErrorInterface);

    }
}
