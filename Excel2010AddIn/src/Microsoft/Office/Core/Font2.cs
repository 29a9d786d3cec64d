/*
 * Declares Office's Font2 COM interface cut down to one member, Name, whose getter and setter
 * share dispatch ID 30 and carry the font name as a BSTR in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Microsoft.Office.Core
{
    [ComImport]
    [Guid("000C039A-0000-0000-C000-000000000046")]
    public interface Font2 : _IMsoDispObj
    {
        #region  VariablePropertyDispIDAttribute
        [DispId(30)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            set;
        }
        #endregion  Variable PropertyDispId 
    }

}
