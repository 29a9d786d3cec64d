using System.Runtime.InteropServices;

namespace SelraNix.Interfaces;

/// <summary>
/// A translation run on a background thread (TranslationEngineWrapper.BackgroundTranslation):
/// Start hands it the preferences, source, sink, progress, error interface and engine helper;
/// Progress is the number of input characters translated so far (-1 before Start, a failure's
/// HRESULT after one), Running whether it still runs, Terminate asks it to stop.
/// </summary>
[ComVisible(true)]
[Guid("ACED5DEB-1E67-475A-A834-FDA9E8F2C686")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface IBackgroundTranslation2
{
    [DispId(1)]
    void Terminate();

    [DispId(2)]
    void Start([MarshalAs(UnmanagedType.IDispatch)] object translationPreferences,
        [MarshalAs(UnmanagedType.IDispatch)] object translationSource,
        [MarshalAs(UnmanagedType.IDispatch)] object translationSink,
        [MarshalAs(UnmanagedType.IDispatch)] object translationProgress,
        [MarshalAs(UnmanagedType.IDispatch)] object errorInterface,
        [MarshalAs(UnmanagedType.IDispatch)] object oldEngineHelper);

    [DispId(3)]
    int Progress { get; }

    [DispId(4)]
    bool Running { get; }

    [DispId(5)]
    object TranslationContextResult { get; }
}
