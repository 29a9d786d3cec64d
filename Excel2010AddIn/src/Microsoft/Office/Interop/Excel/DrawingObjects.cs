/*
 * Declares Excel's DrawingObjects collection with two members: ShapeRange, which returns the
 * collection's shapes as one range, and _Default, an int property that DefaultMember names as the
 * default.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// DrawingObjects : Microsoft Excel Object Library.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("0002086F-0000-0000-C000-000000000046")]
	[DefaultMember("_Default")]
	public interface DrawingObjects : IEnumerable
    {
		#region Variable PropertyDispIDAttribute
		[DispId(1528)]
		ShapeRange ShapeRange
		{
			[DispId(1528)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// Dispatch ID 0 marks this as the value read or written when the collection itself is used
		/// as a value.
		/// </summary>
		[DispId(0)]
		int _Default
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			set;
		}
		#endregion  Variable PropertyDispId 
	}
}
