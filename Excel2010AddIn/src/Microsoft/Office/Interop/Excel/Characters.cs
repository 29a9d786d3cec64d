/*
 * Declares Excel's Characters object, a span of a cell's text, down to its Font property under
 * dispatch ID 146, through which that span's formatting is read or changed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("00020878-0000-0000-C000-000000000046")]
	public interface Characters
    {
		#region Variable PropertyDispIDAttribute
		[DispId(146)]
		Font Font
		{
			[DispId(146)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}
		#endregion  Variable PropertyDispId 
	}
}
