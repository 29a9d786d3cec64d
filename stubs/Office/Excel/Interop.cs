// Stand-in for Excel's interop types (Microsoft.Office.Interop.Excel, and Office Core's TextFrame2
// that only Excel's shapes return) that the code uses and the first commit's declarations in
// Excel2010AddIn/src/Microsoft lack: plain declarations with the called members only; Excel itself
// is not rebuilt. OfficeStandIn.Excel implements them in memory.
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>`new Application()` creates the in-memory Excel (CoClass).</summary>
    [ComImport]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [CoClass(typeof(OfficeStandIn.Excel.Application))]
    public interface Application
    {
        Workbook ActiveWorkbook { get; }
        dynamic ActiveSheet { get; }
        dynamic Selection { get; }
        Window ActiveWindow { get; }
        Workbooks Workbooks { get; }
        XlCutCopyMode CutCopyMode { get; set; }
        string Version { get; }
        bool Visible { get; set; }
        /// <summary>For 011's Term (to be written as 008's, which quits PowerPoint).</summary>
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null);
        Workbook Add(object Template = null);
    }

    public interface _Workbook
    {
        string Name { get; }
        string FullName { get; }
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        Windows Windows { get; }
        bool ProtectStructure { get; }
        bool ProtectWindows { get; }
        bool CheckCompatibility { get; set; }
        void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Windows
    {
        Window this[object Index] { get; }
    }

    public interface Window
    {
        int Hwnd { get; }
        void Activate();
    }

    public interface Sheets : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
        dynamic Add(object Before = null, object After = null, object Count = null, object Type = null);
    }

    public interface Worksheet
    {
        string Name { get; set; }
        Range UsedRange { get; }
        Range Cells { get; }
        bool ProtectionMode { get; }
        bool ProtectScenarios { get; }
        void Select(object Replace = null);
        void Paste(object Destination = null, object Link = null);
    }

    public interface Range
    {
        /// <summary>Relative to the range's top-left cell, 1-based; the indexes arrive boxed (long or int).</summary>
        dynamic this[object RowIndex, object ColumnIndex] { get; }
        Range SpecialCells(XlCellType Type, object Value = null);
        int Row { get; }
        int Column { get; }
        string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null);
        /// <summary>Excel's indexed property Address[…], which C# can only call (011 ExcelTranslator).</summary>
        RangeAddress Address { get; }
        dynamic Value2 { get; set; }
        dynamic HasFormula { get; }
        Font Font { get; }
        dynamic Width { get; }
        dynamic Height { get; }
        /// <summary>The range's rows (Rows.Count is their number) and columns (Columns.Count).</summary>
        Range Rows { get; }
        Range Columns { get; }
        int Count { get; }
        /// <summary>In points; null when the rows differ.</summary>
        dynamic RowHeight { get; set; }
        /// <summary>In characters of the default font; null when the columns differ.</summary>
        dynamic ColumnWidth { get; set; }
        void Activate();
        void Select();
        void Copy(object Destination = null);
    }

    /// <summary>Gives Range.Address its five indexed arguments (not an Excel type: C# cannot declare indexed properties).</summary>
    public interface RangeAddress
    {
        string this[object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo] { get; }
    }

    public interface Shape
    {
        string Name { get; }
        TextFrame2 TextFrame2 { get; }
    }

    public interface ShapeRange
    {
        int Count { get; }
        Shape Item(object Index);
    }

    public enum XlCellType
    {
        xlCellTypeLastCell = 11,
    }

    public enum XlReferenceStyle
    {
        xlA1 = 1,
        xlR1C1 = -4150,
    }

    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167,
    }

    public enum XlCutCopyMode
    {
        xlCopy = 1,
    }

    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143,
        xlOpenXMLWorkbookMacroEnabled = 52,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }
}

namespace Microsoft.Office.Core
{
    /// <summary>Text frame of an Excel shape (Office Core type; only Excel's Shape.TextFrame2 returns it here).</summary>
    public interface TextFrame2
    {
        MsoTriState HasText { get; }
        TextRange2 TextRange { get; }
    }
}
