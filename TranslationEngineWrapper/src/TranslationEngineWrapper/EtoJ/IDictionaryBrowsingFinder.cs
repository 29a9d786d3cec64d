/*
 * Declares a dual COM interface with one call that takes a preferences object and returns a
 * dictionary-browsing object, both passed as IDispatch.
 */
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ;

[ComVisible(true)]
[Guid("F133107A-3B09-4615-B00D-406269A004BE")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface IDictionaryBrowsingFinder
{
    [DispId(901)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetDictionaryBrowsingInterface([MarshalAs(UnmanagedType.IDispatch)] object translationPreferences);
}
