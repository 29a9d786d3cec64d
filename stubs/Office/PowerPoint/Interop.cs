// Stand-in for PowerPoint's interop types (Microsoft.Office.Interop.PowerPoint) that the code uses:
// plain declarations with the called members only; PowerPoint itself is not rebuilt.
// OfficeStandIn.PowerPoint implements them in memory.
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>`new Application()` creates the in-memory PowerPoint (CoClass).</summary>
    [ComImport]
    [Guid("91493442-5A91-11CF-8700-00AA0060263B")]
    [CoClass(typeof(OfficeStandIn.PowerPoint.Application))]
    public interface Application
    {
        DocumentWindow ActiveWindow { get; }
        DocumentWindows Windows { get; }
        int HWND { get; }
        Presentations Presentations { get; }
        MsoTriState Visible { get; set; }
        void Quit();
    }

    public interface Presentations
    {
        Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse,
            MsoTriState WithWindow = MsoTriState.msoTrue);
    }

    public interface Presentation
    {
        Slides Slides { get; }
        DocumentWindows Windows { get; }
        void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault,
            MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed);
        void Close();
    }

    public interface DocumentWindows : IEnumerable
    {
        int Count { get; }
    }

    public interface DocumentWindow
    {
        PpViewType ViewType { get; }
        Selection Selection { get; }
        void Close();
    }

    public interface Selection
    {
        PpSelectionType Type { get; }
        TextRange TextRange { get; }
        ShapeRange ShapeRange { get; }
        SlideRange SlideRange { get; }
    }

    public interface Slides : IEnumerable
    {
        int Count { get; }
        Slide this[object Index] { get; }
    }

    /// <summary>
    /// Only enumeration is declared here, while PowerPoint's SlideRange also offers Count and an
    /// indexer.
    /// </summary>
    public interface SlideRange : IEnumerable
    {
    }

    public interface Slide
    {
        Shapes Shapes { get; }
    }

    public interface Shapes : IEnumerable
    {
        int Count { get; }
        Shape this[object Index] { get; }
    }

    /// <summary>
    /// Only enumeration is declared here, while PowerPoint's ShapeRange also offers Count and an
    /// indexer.
    /// </summary>
    public interface ShapeRange : IEnumerable
    {
    }

    public interface GroupShapes : IEnumerable
    {
        int Count { get; }
        Shape this[object Index] { get; }
    }

    public interface Shape
    {
        MsoShapeType Type { get; }
        MsoTriState HasTextFrame { get; }
        TextFrame TextFrame { get; }
        MsoTriState HasTable { get; }
        Table Table { get; }
        GroupShapes GroupItems { get; }
    }

    public interface Table
    {
        Rows Rows { get; }
        Columns Columns { get; }
        Cell Cell(int Row, int Column);
    }

    public interface Rows
    {
        int Count { get; }
    }

    public interface Columns
    {
        int Count { get; }
    }

    public interface Cell
    {
        Shape Shape { get; }
    }

    public interface TextFrame
    {
        MsoTriState HasText { get; }
        TextRange TextRange { get; }
    }

    public interface TextRange
    {
        string Text { get; }
        int Length { get; }
        /// <summary>The TextFrame the range belongs to.</summary>
        object Parent { get; }
        TextRange Replace(string FindWhat, string ReplaceWhat, int After = 0, MsoTriState MatchCase = MsoTriState.msoFalse,
            MsoTriState WholeWords = MsoTriState.msoFalse);
        TextRange Characters(int Start = -1, int Length = -1);
        Font Font { get; }
    }

    public interface Font
    {
        string Name { get; set; }
    }

    /// <summary>
    /// Only three of PowerPoint's view types are declared here; their numbers match those in the
    /// library.
    /// </summary>
    public enum PpViewType
    {
        ppViewSlideSorter = 7,
        ppViewNormal = 9,
        ppViewNotesPage = 10,
    }

    public enum PpSelectionType
    {
        ppSelectionNone = 0,
        ppSelectionSlides = 1,
        ppSelectionShapes = 2,
        ppSelectionText = 3,
    }

    /// <summary>
    /// Only the default save format is declared here; 11 is its value in the library as well.
    /// </summary>
    public enum PpSaveAsFileType
    {
        ppSaveAsDefault = 11,
    }
}
