/*
 * Declares an embedded COM interop interface, identified by its GUID for type equivalence, with
 * one int-returning method at dispatch ID 11.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace FILTERLANGUAGESLib
{
    [ComImport]
    [TypeIdentifier]
    [Guid("8A7A2A0C-4173-46E7-89BF-24AD2069F69D")]
    public interface IFilterLanguagePair2
    {
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int IsExJFullSpec();
    }
}
