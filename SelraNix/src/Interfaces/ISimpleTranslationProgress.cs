/*
 * Declares a dual COM interface for progress reporting during a translation: a float notification
 * rate, a count of processed units, and a completion flag.
 */
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces;

[ComVisible(true)]
[Guid("611AB464-EA65-4293-BB22-3DC3D07133A6")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface ISimpleTranslationProgress
{
    [DispId(1)]
    float NotificationFrequency { get; }

    [DispId(2)]
    void NoteBytesProcessed(int nCharacters);

    [DispId(3)]
    void Done([MarshalAs(UnmanagedType.Bool)] bool terminatedNormally);
}
