/*
 * Imports an embedded subset of the translation engine's COM interface: read-write preferences,
 * default preferences, and starting a translation. Dispatch ids 120, 131 and 151 are the same
 * values the full EtoJ declaration uses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxvaNex;

[Guid("86D6B72A-0CC8-471F-945A-8886AE472DE5")]
[ComImport]
[CompilerGenerated]
[TypeIdentifier]
public interface ITranslationEngine3
{
    [DispId(120)]
    object Preferences
    {
        [DispId(120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
        [DispId(120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.IDispatch)]
        set;
    }

    [DispId(131)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetDefaultPreferences();

    /// <summary>
    /// The source, sink, progress and context objects and the result all cross as IDispatch. Each
    /// object passed in must therefore be COM-visible.
    /// </summary>
    [DispId(151)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object StartTranslation([MarshalAs(UnmanagedType.IDispatch)] [In] object translationSource, [MarshalAs(UnmanagedType.IDispatch)] [In] object translationSink, [MarshalAs(UnmanagedType.IDispatch)] [In] object translationProgress, [MarshalAs(UnmanagedType.IDispatch)] [In] object startContext);
}
