/*
 * Declares Excel's Areas collection with only its indexer under dispatch ID 170, returning one
 * Range for each separate block of a multi-block range. The collection can also be enumerated.
 * Excel numbers areas from 1, so Index 1 is the first block.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    ///  Areas : Microsoft Excel Object Library.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("00020860-0000-0000-C000-000000000046")]
    public interface Areas : IEnumerable
    {
        #region DefaultProperty DefaultPopertyAttribute DispIdAttribute
        /// <summary>
        /// Default Property for Areas 
        /// </summary>
        /// <value>Range</value>
        [DispId(170)]
        Range this[[In] int Index]
        {
            [DispId(170)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }
        #endregion DefaultProperty DefaultPopertyAttribute DispIdAttribute
    }
}
