/*
 * Imports an embedded COM interface that finds sentence ends in a translation source object. Each
 * search starts from an unsigned position and takes an IDispatch error-reporting object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxvaNex;

[Guid("CFDBC606-08BA-4E52-B452-7496813C6760")]
[ComImport]
[CompilerGenerated]
[TypeIdentifier]
public interface ISentenceEndFinder3
{
    [DispId(202)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.U4)]
    uint FindNextEnd([MarshalAs(UnmanagedType.IDispatch)] [In] object translationSource, [MarshalAs(UnmanagedType.U4)] [In] uint startFrom, [MarshalAs(UnmanagedType.IDispatch)] [In] object ErrorInterface);

    /// <summary>
    /// The result is a VARIANT rather than a uint, so callers must check the object's runtime type.
    /// The extra argument is a time limit in milliseconds.
    /// </summary>
    [DispId(203)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object FindNextEndsTimed([MarshalAs(UnmanagedType.IDispatch)] [In] object translationSource, [MarshalAs(UnmanagedType.U4)] [In] uint startFrom, [MarshalAs(UnmanagedType.IDispatch)] [In] object ErrorInterface, [MarshalAs(UnmanagedType.U4)] [In] uint millisec);
}
