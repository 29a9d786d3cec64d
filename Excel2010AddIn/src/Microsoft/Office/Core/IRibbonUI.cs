/*
 * Exposes only InvalidateControl from the ribbon handle Office passes to Ribbon_Load; ExcelRibbon
 * calls it by control ID so Office re-runs that control's get callbacks, such as enabled or
 * visible.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    [ComImport]
    [Guid("000C03A7-0000-0000-C000-000000000046")]
    public interface IRibbonUI
    {
        /// <summary>
        /// Ribbon UIの再取得を行わせる
        /// </summary>
        /// <param name="ControlID"></param>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InvalidateControl([In][MarshalAs(UnmanagedType.BStr)] string ControlID);
    }
}
