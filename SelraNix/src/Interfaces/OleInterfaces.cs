using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace SelraNix.Interfaces
{
    /// <summary>
    /// The system's STATSTG enumerator, returned by IStorage.EnumElements.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000D-0000-0000-C000-000000000046")]
    public interface IEnumSTATSTG
    {
        [PreserveSig]
        int Next(int celt, [Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] System.Runtime.InteropServices.ComTypes.STATSTG[] rgelt, out int pceltFetched);

        [PreserveSig]
        int Skip(int celt);

        void Reset();

        void Clone(out IEnumSTATSTG ppenum);
    }

    /// <summary>
    /// The system's IPersistStream, through which engine preferences are saved to and loaded from
    /// a stream.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000109-0000-0000-C000-000000000046")]
    public interface IPersistStream
    {
        void GetClassID(out Guid pClassID);

        [PreserveSig]
        int IsDirty();

        void Load([In] IStream pStm);

        void Save([In] IStream pStm, [In][MarshalAs(UnmanagedType.Bool)] bool fClearDirty);

        void GetSizeMax(out long pcbSize);
    }
}
