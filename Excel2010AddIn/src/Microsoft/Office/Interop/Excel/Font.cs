/*
 * Declares Excel's Font object with just Name and Size. Name travels as a VARIANT, boxed as object
 * rather than typed as string, so callers must check its type; Size is dynamic, so each access to
 * it is bound at run time.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("0002084D-0000-0000-C000-000000000046")]
	public interface Font
    {
		#region Variable PropertyDispIDAttribute
		[DispId(110)]
		object Name
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(110)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			[DispId(110)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			set;
		}
		#endregion  Variable PropertyDispId 

		[DispId(104)]
		dynamic Size { get; set; }
	}
}
