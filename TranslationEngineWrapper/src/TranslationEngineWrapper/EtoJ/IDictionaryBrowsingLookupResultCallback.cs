/*
 * Declares a dual COM callback that receives one IDispatch lookup item per call through dispatch
 * id 101.
 */
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ;

[ComVisible(true)]
[Guid("76D5E686-1447-4310-BCC2-AD072054337B")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IDictionaryBrowsingLookupResultCallback
{
    [DispId(101)]
    void LookupResult([MarshalAs(UnmanagedType.IDispatch)] object nextItem);
}
