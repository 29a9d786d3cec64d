// Stand-in for the Word interop types (Microsoft.Office.Interop.Word) that the code names and the
// first commit's declarations (Word2010AddIn/src/Microsoft) lack: Office is not rebuilt; plain
// declarations with the members the code calls. OfficeStandIn.Word implements them in memory.
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Declares the Word interop interfaces, event delegates and enums the code names, each with
    /// only the members the code calls. Calls compiled against them reach the in-memory
    /// OfficeStandIn.Word classes through the CoClass on Application. Most enums list only a few of
    /// Word's members.
    /// </summary>
    [ComImport]
    [Guid("00020970-0000-0000-C000-000000000046")]
    public interface _Application
    {
        Documents Documents { get; }
        Selection Selection { get; }
        Window ActiveWindow { get; }
        Document ActiveDocument { get; }
        Options Options { get; }
        string Version { get; }
        bool Visible { get; set; }
        WdWindowState WindowState { get; set; }
        object WordBasic { get; }
        WdAlertLevel DisplayAlerts { get; set; }
        MsoAutomationSecurity AutomationSecurity { get; set; }
        void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);

    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
    }

    /// <summary>`new Application()` creates the in-memory Word.</summary>
    [ComImport]
    [Guid("00020970-0000-0000-C000-000000000046")]
    [CoClass(typeof(OfficeStandIn.Word.WordApplication))]
    public interface Application : _Application, ApplicationEvents4_Event
    {
    }

    public partial interface Documents
    {
        Document Open([In] ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object AddToRecentFiles,
            [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument,
            [Optional] ref object WritePasswordTemplate, [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog, [Optional] ref object XMLTransform);
        Document Add([Optional] ref object Template, [Optional] ref object NewTemplate, [Optional] ref object DocumentType, [Optional] ref object Visible);
    }

    public partial interface Characters
    {
        int Count { get; }
    }

    [ComImport]
    [Guid("0002096B-0000-0000-C000-000000000046")]
    public interface _Document
    {
        string FullName { get; }
        InlineShapes InlineShapes { get; }
        Window ActiveWindow { get; }
        WdProtectionType ProtectionType { get; }
        Characters Characters { get; }
        Range Content { get; }
        Paragraphs Paragraphs { get; }
        Shapes Shapes { get; }
        Windows Windows { get; }
        Application Application { get; }
        bool UserControl { get; set; }
        Range Range([Optional] ref object Start, [Optional] ref object End);
        void Select();
        void Activate();
        void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
        void SaveAs2([Optional] ref object FileName, [Optional] ref object FileFormat, [Optional] ref object LockComments, [Optional] ref object Password,
            [Optional] ref object AddToRecentFiles, [Optional] ref object WritePassword, [Optional] ref object ReadOnlyRecommended, [Optional] ref object EmbedTrueTypeFonts,
            [Optional] ref object SaveNativePictureFormat, [Optional] ref object SaveFormsData, [Optional] ref object SaveAsAOCELetter, [Optional] ref object Encoding,
            [Optional] ref object InsertLineBreaks, [Optional] ref object AllowSubstitutions, [Optional] ref object LineEnding, [Optional] ref object AddBiDiMarks,
            [Optional] ref object CompatibilityMode);
        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor,
            WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks,
            bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, [Optional] ref object FixedFormatExtClassPtr);
    }

    [ComImport]
    [Guid("0002096B-0000-0000-C000-000000000046")]
    public interface Document : _Document
    {
    }

    [ComImport]
    [Guid("0002095E-0000-0000-C000-000000000046")]
    public interface Range
    {
        string Text { get; set; }
        int Start { get; set; }
        int End { get; set; }
        Font Font { get; }
        Fields Fields { get; }
        Characters Characters { get; }
        Range Duplicate { get; }
        ShapeRange ShapeRange { get; }
        void WholeStory();
        int MoveStart([Optional] ref object Unit, [Optional] ref object Count);
        int MoveEnd([Optional] ref object Unit, [Optional] ref object Count);
        bool InRange(Range Range);
        void Select();
        void Paste();
    }

    [ComImport]
    [Guid("00020975-0000-0000-C000-000000000046")]
    public interface Selection
    {
        string Text { get; set; }
        WdSelectionType Type { get; }
        Range Range { get; }
        Font Font { get; }
        Characters Characters { get; }
        Cells Cells { get; }
        int Start { get; set; }
        int End { get; set; }
        void Collapse([Optional] ref object Direction);
        void TypeText(string Text);
        void SetRange(int Start, int End);
        void WholeStory();
        void Copy();
    }

    [ComImport]
    [Guid("00020952-0000-0000-C000-000000000046")]
    public interface Font
    {
        string Name { get; set; }
        int Hidden { get; set; }
        int Bold { get; set; }
        int Italic { get; set; }
        float Size { get; set; }
    }

    [ComImport]
    [Guid("00020962-0000-0000-C000-000000000046")]
    public interface Window
    {
        Pane ActivePane { get; }
        View View { get; }
        Document Document { get; }
        int Hwnd { get; }
        bool Visible { get; set; }
    }

    [ComImport]
    [Guid("00020961-0000-0000-C000-000000000046")]
    public interface Windows : IEnumerable
    {
        int Count { get; }
    }

    [ComImport]
    [Guid("00020960-0000-0000-C000-000000000046")]
    public interface Pane
    {
        Selection Selection { get; }
    }

    [ComImport]
    [Guid("00020965-0000-0000-C000-000000000046")]
    public interface View
    {
        bool ShowAll { get; set; }
        WdViewType Type { get; set; }
    }

    [ComImport]
    [Guid("00020958-0000-0000-C000-000000000046")]
    public interface Paragraphs : IEnumerable
    {
        int Count { get; }
        Paragraph this[int Index] { get; }
    }

    [ComImport]
    [Guid("00020957-0000-0000-C000-000000000046")]
    public interface Paragraph
    {
        Range Range { get; }
    }

    [ComImport]
    [Guid("000209A0-0000-0000-C000-000000000046")]
    public interface Shapes : IEnumerable
    {
        int Count { get; }
    }

    [ComImport]
    [Guid("000209B5-0000-0000-C000-000000000046")]
    public interface ShapeRange : IEnumerable
    {
        int Count { get; }
    }

    [ComImport]
    [Guid("000209B6-0000-0000-C000-000000000046")]
    public interface GroupShapes : IEnumerable
    {
        int Count { get; }
    }

    [ComImport]
    [Guid("000209A1-0000-0000-C000-000000000046")]
    public interface Shape
    {
        MsoShapeType Type { get; }
        GroupShapes GroupItems { get; }
        TextFrame TextFrame { get; }
    }

    [ComImport]
    [Guid("000209B2-0000-0000-C000-000000000046")]
    public interface TextFrame
    {
        int HasText { get; }
        Range TextRange { get; }
    }

    public enum WdSelectionType
    {
        wdNoSelection = 0,
        wdSelectionIP = 1,
        wdSelectionNormal = 2,
        wdSelectionFrame = 3,
        wdSelectionColumn = 4,
        wdSelectionRow = 5,
        wdSelectionBlock = 6,
        wdSelectionInlineShape = 7,
        wdSelectionShape = 8,
    }

    public enum WdUnits { wdCharacter = 1 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1, wdWindowStateMinimize = 2 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }
    public enum WdViewType { wdNormalView = 1, wdPrintView = 3 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyReading = 3 }
    public enum WdNewDocumentType { wdNewBlankDocument = 0 }
    public enum WdSaveFormat { wdFormatXMLDocument = 12, wdFormatXMLDocumentMacroEnabled = 13, wdFormatDocumentDefault = 16 }
    public enum WdAlertLevel { wdAlertsNone = 0, wdAlertsAll = -1 }
    /// <summary>
    /// Word also has an XPS export format; only PDF is declared here.
    /// </summary>
    public enum WdExportFormat { wdExportFormatPDF = 17 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0 }
}
