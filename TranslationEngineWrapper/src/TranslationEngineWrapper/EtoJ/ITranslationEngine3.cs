/*
 * Declares the full dual COM interface of the translation engine. Its members are a specification
 * object, a shallow clone, preferences and error-reporting objects, and default preferences. It
 * also translates a BSTR as whole text or as a single sentence, and starts a translation from
 * source, sink, progress and context objects. The order of declaration sets the vtable slots that
 * early-bound clients use, so members must not be reordered.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ;

/// <summary>
/// Same GUID as the embedded IxvaNex ITranslationEngine3; the DispIds that both declare must stay
/// equal.
/// </summary>
[ComVisible(true)]
[Guid("86D6B72A-0CC8-471F-945A-8886AE472DE5")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface ITranslationEngine3
{
    [DispId(101)]
    object TranslationEngineSpecification
    {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
    }

    [DispId(111)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object ShallowClone();

    [DispId(120)]
    object Preferences
    {
        [DispId(120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
        [DispId(120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.IDispatch)]
        set;
    }

    /// <summary>
    /// Unlike the specification property above, this can be set as well as read.
    /// </summary>
    [DispId(121)]
    object ErrorInterface
    {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
        [param: In]
        [param: MarshalAs(UnmanagedType.IDispatch)]
        set;
    }

    [DispId(131)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetDefaultPreferences();

    /// <summary>
    /// Translate and TranslateOneSentence both take and return one BSTR. They differ here only in
    /// name and dispatch id, so any difference in behavior lies in the implementation.
    /// </summary>
    [DispId(141)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string Translate([MarshalAs(UnmanagedType.BStr)] [In] string sourceText);

    [DispId(142)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string TranslateOneSentence([MarshalAs(UnmanagedType.BStr)] [In] string sourceText);

    [DispId(151)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object StartTranslation([MarshalAs(UnmanagedType.IDispatch)] [In] object translationSource, [MarshalAs(UnmanagedType.IDispatch)] [In] object translationSink, [MarshalAs(UnmanagedType.IDispatch)] [In] object translationProgress, [MarshalAs(UnmanagedType.IDispatch)] [In] object startContext);
}
