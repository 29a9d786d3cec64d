/*
 * Imports an embedded COM interface that holds one read-write float per inflection name, reached
 * through a string indexer with dispatch id 12. Because of TypeIdentifier and the Guid, it is
 * type-equivalent to any other declaration with the same GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxvaNex;

[Guid("436FCB16-D899-4A5D-8CF1-AF6197A14BC0")]
[ComImport]
[CompilerGenerated]
[TypeIdentifier]
public interface IDictionaryLookupResultEntry_LearningData
{
    [DispId(12)]
    [IndexerName("LearningCount")]
    float this[[MarshalAs(UnmanagedType.BStr)] [In] string inflectionName]
    {
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.R4)]
        get;
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.R4)]
        set;
    }
}
