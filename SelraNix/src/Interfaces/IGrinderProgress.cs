using System.Runtime.InteropServices;

namespace SelraNix.Interfaces;

/// <summary>
/// Progress object that Grinder hands to the whole-file translators (SupportWord, SupportExcel,
/// SupportPPT and SupportPDF). They report the total size, then each amount processed as it is
/// done (to be added up), poll IsCancel and call Done when a job ends; Grinder waits for Done
/// before its next step. SupportPDF also leaves the names of its temporary files in fHandleFile,
/// as "&lt;Word file&gt;■■&lt;translated Word file&gt;". SupportCommonModule calls these members
/// late-bound.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface IGrinderProgress
{
    [DispId(1)]
    void NoteTotalSize(int totalSize);

    [DispId(2)]
    void NoteProcessed(int sizeProcessed);

    [DispId(3)]
    void Done([MarshalAs(UnmanagedType.VariantBool)] bool bTranslate);

    [DispId(4)]
    [return: MarshalAs(UnmanagedType.VariantBool)]
    bool IsCancel();

    [DispId(5)]
    string fHandleFile { get; set; }
}
