/*
 * Declares a reduced COM view of an Office TextRange2 with two members: Text, read and written as
 * a BSTR under dispatch ID 0 and so also the default member, and Font, which returns a Font2. The
 * range can also be enumerated.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Microsoft.Office.Core
{
    [ComImport]
    [Guid("000C0397-0000-0000-C000-000000000046")]
    [DefaultMember("Text")]
    public interface TextRange2 : _IMsoDispObj , IEnumerable
    {
        #region DefaultPropertyAttribute DispIdAttribute
		[DispId(0)]
		string Text
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		#endregion DefaultProperty DefaultPopertyAttribute DispIdAttribute
		[DispId(11)]
		Font2 Font
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(11)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
