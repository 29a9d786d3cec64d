// Stand-in for Microsoft Excel (ProgID "Excel.Application"): not rebuilt; a plain in-memory Excel
// holding workbooks of worksheets (cells with values and fonts, row heights and column widths,
// shapes with text) that implements the interop types the code uses. Selection objects carry
// Excel's class names (Range, Rectangle, TextBox, DrawingObjects) because the add-in switches on
// TypeName(Selection).
//
// File format (whatever the extension): plain tab-separated text, one line per row, cells split by
// tabs; in cell text \\ \t \n \r stand for backslash, tab, line feed, carriage return, and a
// leading \# for '#'; a cell that reads as a number holds a number, as in Excel; a cell
// starting with '=' holds a formula, kept as its text (not computed: Value2 gives that text). Lines
// starting with '#' are not rows:
//   #sheet<TAB>Name                 starts a worksheet (without one, the rows go to "Sheet1")
//   #shape<TAB>Kind<TAB>Name<TAB>Text   a shape on the current sheet; Kind is Rectangle or TextBox
//   #font<TAB>A1-or-shape<TAB>Name  the font of a cell (or shape) of the current sheet
//   #protect                        the workbook's structure is protected
//   any other '#' line is a comment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;
using X = Microsoft.Office.Interop.Excel;

namespace OfficeStandIn.Excel
{
    [ProgId("Excel.Application")]
    public class Application : X.Application
    {
        internal readonly List<Workbook> Books = new List<Workbook>();
        internal Workbook Active;
        /// <summary>What Copy() left for Paste(): the copied range.</summary>
        internal Range Clipboard;

        public X.Workbook ActiveWorkbook { get { return Active; } }
        public dynamic ActiveSheet { get { return Active == null ? null : Active.ActiveSheet; } }
        public dynamic Selection { get { return Active == null ? null : Active.ActiveSheet.Selection; } }
        public X.Window ActiveWindow { get { return Active == null ? null : Active.Window; } }
        public X.Workbooks Workbooks { get { return new Workbooks(this); } }
        public X.XlCutCopyMode CutCopyMode { get; set; }
        /// <summary>
        /// Always "16.0" in this stub, whatever is installed, unlike Excel, which reports its own
        /// version.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public bool Visible { get; set; }

        /// <summary>
        /// Books are dropped without saving and without any prompt, unlike Excel, which asks about
        /// unsaved workbooks unless alerts are off.
        /// </summary>
        public void Quit()
        {
            Books.Clear();
            Active = null;
        }
    }

    public class Workbooks : X.Workbooks
    {
        private readonly Application app;
        internal Workbooks(Application app) { this.app = app; }

        /// <summary>
        /// Every argument but Filename is ignored (ReadOnly, Password, Format and the rest), and
        /// the file is read as the tab-separated text described above, unlike Excel, which opens
        /// real workbook formats and applies these options.
        /// </summary>
        public X.Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            var book = new Workbook(app, Path.GetFullPath(Filename));
            book.Load(File.ReadAllLines(Filename, Encoding.UTF8));
            return book.Show();
        }

        /// <summary>A new book with one worksheet (the only template the code passes).</summary>
        public X.Workbook Add(object Template = null)
        {
            int n = app.Books.Count + 1;
            while (app.Books.Any(b => b.Name == "Book" + n)) n++;
            var book = new Workbook(app, "Book" + n);
            book.AddSheet("Sheet1", 0);
            return book.Show();
        }
    }

    public class Workbook : X.Workbook
    {
        internal readonly Application App;
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        internal Worksheet ActiveSheet;
        internal readonly Window Window;
        private string fullName;

        internal Workbook(Application app, string fullName)
        {
            App = app;
            this.fullName = fullName;
            Window = new Window(this);
        }

        public string Name { get { return Path.GetFileName(fullName); } }
        public string FullName { get { return fullName; } }
        public X.Sheets Worksheets { get { return new Sheets(this); } }
        public X.Sheets Sheets { get { return new Sheets(this); } }
        public X.Windows Windows { get { return new Windows(this); } }
        public bool ProtectStructure { get; internal set; }
        /// <summary>
        /// Always false in this stub, unlike Excel, which reports whether the workbook's windows
        /// are protected.
        /// </summary>
        public bool ProtectWindows { get { return false; } }
        public bool CheckCompatibility { get; set; }

        /// <summary>
        /// FileFormat, Password and the other options are ignored: the file is always written as
        /// the tab-separated text, unlike Excel, which writes the format asked for.
        /// </summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, X.XlSaveAsAccessMode AccessMode = X.XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null)
        {
            fullName = Path.GetFullPath((string)Filename);
            File.WriteAllText(fullName, Serialize(), new UTF8Encoding(false));
        }

        /// <summary>
        /// When SaveChanges is omitted, the book is closed without saving or asking, unlike Excel,
        /// which prompts when there are unsaved changes. A book from Add has the bare name BookN,
        /// so saving it writes that name under the current directory, where Excel would ask for a
        /// file name.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
                SaveAs(Filename is string ? Filename : fullName);
            App.Books.Remove(this);
            if (App.Active == this)
                App.Active = App.Books.LastOrDefault();
        }

        internal Workbook Show()
        {
            App.Books.Add(this);
            App.Active = this;
            return this;
        }

        internal Worksheet AddSheet(string name, int index)
        {
            var sheet = new Worksheet(this, name);
            SheetList.Insert(index, sheet);
            ActiveSheet = sheet;
            return sheet;
        }

        internal void Load(string[] lines)
        {
            Worksheet sheet = null;
            int row = 0;
            foreach (string line in lines) {
                string[] f = line.Split('\t');
                if (f[0] == "#sheet") {
                    sheet = AddSheet(Unescape(f[1]), SheetList.Count);
                    row = 0;
                }
                else if (f[0] == "#shape") {
                    sheet = sheet ?? AddSheet("Sheet1", 0);
                    sheet.Shapes.Add(new Shape(sheet, f[1], Unescape(f[2]), f.Length > 3 ? Unescape(f[3]) : ""));
                }
                else if (f[0] == "#font") {
                    sheet = sheet ?? AddSheet("Sheet1", 0);
                    Shape shape = sheet.Shapes.FirstOrDefault(s => s.Name == Unescape(f[1]));
                    if (shape != null)
                        shape.FontName = f[2];
                    else
                        sheet.Cell(Worksheet.ParseRow(f[1]), Worksheet.ParseColumn(f[1]), true).FontName = f[2];
                }
                else if (f[0] == "#protect")
                    ProtectStructure = true;
                else if (!line.StartsWith("#")) {
                    sheet = sheet ?? AddSheet("Sheet1", 0);
                    row++;
                    for (int c = 0; c < f.Length; c++)
                        if (f[c] != "")
                            sheet.Cell(row, c + 1, true).Value = CellValue(Unescape(f[c]));
                }
            }
            if (sheet == null)
                AddSheet("Sheet1", 0);
            ActiveSheet = SheetList[0];
        }

        /// <summary>A number when the text reads as one (Value2 gives a double then), else the text.</summary>
        private static object CellValue(string text)
        {
            double number;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : text;
        }

        /// <summary>The book in the file format above.</summary>
        internal string Serialize()
        {
            var text = new StringBuilder();
            if (ProtectStructure)
                text.Append("#protect\n");
            bool plain = SheetList.Count == 1 && SheetList[0].Name == "Sheet1";
            foreach (Worksheet sheet in SheetList) {
                if (!plain)
                    text.Append("#sheet\t" + Escape(sheet.Name) + "\n");
                var used = sheet.CellMap.Where(p => p.Value.Value != null).Select(p => p.Key).ToList();
                int rows = used.Count == 0 ? 0 : used.Max(k => Worksheet.KeyRow(k));
                for (int r = 1; r <= rows; r++) {
                    int cols = used.Where(k => Worksheet.KeyRow(k) == r).Select(k => Worksheet.KeyColumn(k)).DefaultIfEmpty(0).Max();
                    var cells = new List<string>();
                    for (int c = 1; c <= cols; c++) {
                        Cell cell = sheet.Cell(r, c, false);
                        cells.Add(cell == null ? "" : Escape(Convert.ToString(cell.Value, CultureInfo.InvariantCulture)));
                    }
                    if (cells.Count > 0 && cells[0].StartsWith("#"))
                        cells[0] = "\\" + cells[0];
                    text.Append(string.Join("\t", cells) + "\n");
                }
                foreach (Shape shape in sheet.Shapes)
                    text.Append("#shape\t" + shape.Kind + "\t" + Escape(shape.Name) + "\t" + Escape(shape.Text) + "\n");
                foreach (var p in sheet.CellMap.Where(p => p.Value.FontName != null).OrderBy(p => p.Key))
                    text.Append("#font\t" + Worksheet.A1(Worksheet.KeyRow(p.Key), Worksheet.KeyColumn(p.Key), false) + "\t" + p.Value.FontName + "\n");
                foreach (Shape shape in sheet.Shapes.Where(s => s.FontName != null))
                    text.Append("#font\t" + Escape(shape.Name) + "\t" + shape.FontName + "\n");
            }
            return text.ToString();
        }

        internal static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        internal static string Unescape(string s)
        {
            var text = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                if (s[i] == '\\' && i + 1 < s.Length) {
                    char e = s[++i];
                    text.Append(e == 't' ? '\t' : e == 'n' ? '\n' : e == 'r' ? '\r' : e);
                }
                else
                    text.Append(s[i]);
            }
            return text.ToString();
        }
    }

    /// <summary>A workbook has one window.</summary>
    public class Window : X.Window
    {
        private readonly Workbook book;
        internal Window(Workbook book) { this.book = book; }
        /// <summary>No window handles here.</summary>
        public int Hwnd { get { return 0; } }
        public void Activate() { book.App.Active = book; }
    }

    public class Windows : X.Windows
    {
        private readonly Workbook book;
        internal Windows(Workbook book) { this.book = book; }
        /// <summary>
        /// Index is ignored: the book's single window comes back for any index, unlike Excel, which
        /// selects a window by index or caption and raises an error for a bad one.
        /// </summary>
        public X.Window this[object Index] { get { return book.Window; } }
    }

    public class Sheets : X.Sheets
    {
        private readonly Workbook book;
        internal Sheets(Workbook book) { this.book = book; }

        public int Count { get { return book.SheetList.Count; } }

        /// <summary>By 1-based number or by name.</summary>
        public dynamic this[object Index]
        {
            get
            {
                string name = Index as string;
                // Names are matched case-sensitively here, unlike Excel, where sheet names are
                // case-insensitive.
                return name != null ? book.SheetList.First(s => s.Name == name) : book.SheetList[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>A new worksheet after After, before Before, or before the active sheet; it becomes active.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Count and Type are ignored, so exactly one worksheet is added, unlike Excel, which
            // adds Count sheets of the given type.
            int index = After is Worksheet ? book.SheetList.IndexOf((Worksheet)After) + 1
                : Before is Worksheet ? book.SheetList.IndexOf((Worksheet)Before)
                : book.SheetList.IndexOf(book.ActiveSheet);
            int n = book.SheetList.Count + 1;
            while (book.SheetList.Any(s => s.Name == "Sheet" + n)) n++;
            return book.AddSheet("Sheet" + n, index);
        }

        public IEnumerator GetEnumerator() { return book.SheetList.ToList().GetEnumerator(); }
    }

    internal class Cell
    {
        public object Value;
        public string FontName;
        public double FontSize = Worksheet.DefaultFontSize;
    }

    public class Worksheet : X.Worksheet
    {
        internal const string DefaultFontName = "Calibri";
        internal const double DefaultFontSize = 11;
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        /// <summary>A row's default height in points; a column's default width in characters, 48 points.</summary>
        internal const double DefaultRowHeight = 15, DefaultColumnWidth = 8.43, PointsPerCharacter = 48 / 8.43;

        internal readonly Workbook Book;
        internal readonly Dictionary<long, Cell> CellMap = new Dictionary<long, Cell>();
        internal readonly List<Shape> Shapes = new List<Shape>();
        /// <summary>Rows and columns whose size was set (RowHeight in points, ColumnWidth in characters).</summary>
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        /// <summary>What Application.Selection gives while this sheet is active.</summary>
        internal object Selection;

        internal Worksheet(Workbook book, string name)
        {
            Book = book;
            Name = name;
            Selection = new Range(this, 1, 1, 1, 1);
        }

        public string Name { get; set; }
        /// <summary>
        /// Both protection flags are fixed at false in this stub, unlike Excel, which reflects the
        /// sheet's protection settings.
        /// </summary>
        public bool ProtectionMode { get { return false; } }
        public bool ProtectScenarios { get { return false; } }

        /// <summary>From the first to the last row and column holding a value or a font.</summary>
        public X.Range UsedRange
        {
            get
            {
                var keys = CellMap.Where(p => p.Value.Value != null || p.Value.FontName != null).Select(p => p.Key).ToList();
                if (keys.Count == 0)
                    return new Range(this, 1, 1, 1, 1);
                return new Range(this, keys.Min(k => KeyRow(k)), keys.Min(k => KeyColumn(k)), keys.Max(k => KeyRow(k)), keys.Max(k => KeyColumn(k)));
            }
        }

        public X.Range Cells { get { return new Range(this, 1, 1, MaxRows, MaxColumns); } }

        public void Select(object Replace = null)
        {
            Book.ActiveSheet = this;
            Book.App.Active = Book;
        }

        /// <summary>Pastes what Copy() left at the top-left cell of this sheet's selection.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            // Link is ignored, and only a range left by this stub's Copy can be pasted, unlike
            // Excel, which pastes whatever the system clipboard holds.
            Range target = Destination as Range ?? Selection as Range ?? new Range(this, 1, 1, 1, 1);
            Book.App.Clipboard.CopyTo(target);
        }

        internal Cell Cell(int row, int column, bool create)
        {
            Cell cell;
            if (!CellMap.TryGetValue(Key(row, column), out cell) && create)
                CellMap[Key(row, column)] = cell = new Cell();
            return cell;
        }

        internal static long Key(int row, int column) { return ((long)row << 16) | (long)column; }
        internal static int KeyRow(long key) { return (int)(key >> 16); }
        internal static int KeyColumn(long key) { return (int)(key & 0xFFFF); }

        internal static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        internal static string A1(int row, int column, bool absolute)
        {
            return (absolute ? "$" : "") + ColumnName(column) + (absolute ? "$" : "") + row;
        }

        /// <summary>The row and column of an A1 reference such as "B12".</summary>
        internal static int ParseRow(string a1) { return int.Parse(new string(a1.Where(char.IsDigit).ToArray())); }
        internal static int ParseColumn(string a1)
        {
            return a1.Where(char.IsLetter).Aggregate(0, (n, c) => n * 26 + char.ToUpperInvariant(c) - 'A' + 1);
        }
    }

    /// <summary>A block of cells of one worksheet, rows R1..R2 and columns C1..C2 (1-based).</summary>
    public class Range : X.Range
    {
        internal readonly Worksheet Sheet;
        internal readonly int R1, C1, R2, C2;
        /// <summary>What Count counts: cells, or rows (a range from Rows), or columns (from Columns).</summary>
        internal enum Counting { Cells, Rows, Columns }
        private readonly Counting counting;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, Counting counting = Counting.Cells)
        {
            Sheet = sheet;
            R1 = r1; C1 = c1; R2 = r2; C2 = c2;
            this.counting = counting;
        }

        private IEnumerable<Tuple<int, int>> Each()
        {
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++)
                    yield return Tuple.Create(r, c);
        }

        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = R1 + Convert.ToInt32(RowIndex) - 1, c = C1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Sheet, r, c, r, c);
            }
        }

        /// <summary>The last cell: the bottom-right corner of the sheet's used range.</summary>
        public X.Range SpecialCells(X.XlCellType Type, object Value = null)
        {
            var used = (Range)Sheet.UsedRange;
            return new Range(Sheet, used.R2, used.C2, used.R2, used.C2);
        }

        public int Row { get { return R1; } }
        public int Column { get { return C1; } }

        /// <summary>
        /// External and RelativeTo are ignored, and the R1C1 style is always absolute, unlike
        /// Excel, which can prefix the book and sheet name and give relative R[n]C[n] references.
        /// </summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, X.XlReferenceStyle ReferenceStyle = X.XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            bool rowAbsolute = !(RowAbsolute is bool) || (bool)RowAbsolute;
            bool columnAbsolute = !(ColumnAbsolute is bool) || (bool)ColumnAbsolute;
            Func<int, int, string> one = (r, c) => ReferenceStyle == X.XlReferenceStyle.xlR1C1 ? "R" + r + "C" + c
                : (columnAbsolute ? "$" : "") + Worksheet.ColumnName(c) + (rowAbsolute ? "$" : "") + r;
            return R1 == R2 && C1 == C2 ? one(R1, C1) : one(R1, C1) + ":" + one(R2, C2);
        }

        public X.RangeAddress Address { get { return new RangeAddress(this); } }

        /// <summary>One cell: its value (null when empty); more cells: a rows × columns array.</summary>
        public dynamic Value2
        {
            get
            {
                if (R1 == R2 && C1 == C2) {
                    Cell cell = Sheet.Cell(R1, C1, false);
                    return cell == null ? null : cell.Value;
                }
                var values = new object[R2 - R1 + 1, C2 - C1 + 1];
                foreach (var rc in Each()) {
                    Cell cell = Sheet.Cell(rc.Item1, rc.Item2, false);
                    values[rc.Item1 - R1, rc.Item2 - C1] = cell == null ? null : cell.Value;
                }
                return values;
            }
            set
            {
                // An array assigned to a multi-cell range is stored whole in every cell, unlike
                // Excel, which spreads its elements over the cells. A numeric string stays a
                // string here, where Excel stores a number.
                object v = value is string && (string)value == "" ? null : (object)value;
                foreach (var rc in Each())
                    Sheet.Cell(rc.Item1, rc.Item2, true).Value = v;
            }
        }

        /// <summary>Whether the cell holds a formula: its text starts with '='.</summary>
        public dynamic HasFormula { get { return Value2 is string && ((string)Value2).StartsWith("="); } }

        public X.Font Font { get { return new Font(this); } }

        /// <summary>In points: the columns' widths (48 a column by default: 8.43 digits of the default font).</summary>
        public dynamic Width { get { return Enumerable.Range(C1, C2 - C1 + 1).Sum(c => ColumnWidthOf(c) * Worksheet.PointsPerCharacter); } }

        /// <summary>In points: the rows' heights (15 a row by default).</summary>
        public dynamic Height { get { return Enumerable.Range(R1, R2 - R1 + 1).Sum(r => RowHeightOf(r)); } }

        public X.Range Rows { get { return new Range(Sheet, R1, C1, R2, C2, Counting.Rows); } }
        public X.Range Columns { get { return new Range(Sheet, R1, C1, R2, C2, Counting.Columns); } }

        public int Count
        {
            get
            {
                int rows = R2 - R1 + 1, columns = C2 - C1 + 1;
                return counting == Counting.Rows ? rows : counting == Counting.Columns ? columns : rows * columns;
            }
        }

        public dynamic RowHeight
        {
            get
            {
                var heights = Enumerable.Range(R1, R2 - R1 + 1).Select(RowHeightOf).Distinct().Take(2).ToList();
                return heights.Count == 1 ? (object)heights[0] : null;
            }
            set
            {
                // Any value is stored without a range check, unlike Excel, which rejects row
                // heights above 409 points and column widths above 255 characters.
                for (int r = R1; r <= R2; r++)
                    Sheet.RowHeights[r] = Convert.ToDouble(value);
            }
        }

        public dynamic ColumnWidth
        {
            get
            {
                var widths = Enumerable.Range(C1, C2 - C1 + 1).Select(ColumnWidthOf).Distinct().Take(2).ToList();
                return widths.Count == 1 ? (object)widths[0] : null;
            }
            set
            {
                for (int c = C1; c <= C2; c++)
                    Sheet.ColumnWidths[c] = Convert.ToDouble(value);
            }
        }

        private double RowHeightOf(int row)
        {
            double height;
            return Sheet.RowHeights.TryGetValue(row, out height) ? height : Worksheet.DefaultRowHeight;
        }

        private double ColumnWidthOf(int column)
        {
            double width;
            return Sheet.ColumnWidths.TryGetValue(column, out width) ? width : Worksheet.DefaultColumnWidth;
        }

        public void Activate()
        {
            Sheet.Select();
        }

        public void Select()
        {
            Sheet.Select();
            Sheet.Selection = this;
        }

        /// <summary>With a destination, copies there; otherwise keeps the range for Worksheet.Paste.</summary>
        public void Copy(object Destination = null)
        {
            if (Destination is Range)
                CopyTo((Range)Destination);
            else
                Sheet.Book.App.Clipboard = this;
        }

        /// <summary>The cells of the range; without create, empty cells read as new (default) cells.</summary>
        internal IEnumerable<Cell> CellsIn(bool create)
        {
            return Each().Select(rc => Sheet.Cell(rc.Item1, rc.Item2, create) ?? new Cell());
        }

        /// <summary>Copies values and fonts, this range's top-left cell going to target's top-left cell.</summary>
        internal void CopyTo(Range target)
        {
            // Only values and fonts are copied, and formula text is copied unchanged, unlike
            // Excel, which also copies formats and adjusts relative references.
            foreach (var rc in Each().ToList()) {
                Cell from = Sheet.Cell(rc.Item1, rc.Item2, false);
                Cell to = target.Sheet.Cell(target.R1 + rc.Item1 - R1, target.C1 + rc.Item2 - C1, true);
                to.Value = from == null ? null : from.Value;
                to.FontName = from == null ? null : from.FontName;
                to.FontSize = from == null ? Worksheet.DefaultFontSize : from.FontSize;
            }
        }
    }

    public class RangeAddress : X.RangeAddress
    {
        private readonly Range range;
        internal RangeAddress(Range range) { this.range = range; }

        public string this[object RowAbsolute, object ColumnAbsolute, X.XlReferenceStyle ReferenceStyle, object External, object RelativeTo]
        {
            get { return range.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo); }
        }
    }

    /// <summary>The font of a range's cells; reading gives null when the cells differ.</summary>
    public class Font : X.Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }

        public object Name
        {
            get
            {
                var names = range.CellsIn(false).Select(c => c.FontName ?? Worksheet.DefaultFontName).Distinct().ToList();
                return names.Count == 1 ? names[0] : null;
            }
            set
            {
                foreach (Cell cell in range.CellsIn(true))
                    cell.FontName = (string)value;
            }
        }

        public dynamic Size
        {
            get
            {
                var sizes = range.CellsIn(false).Select(c => c.FontSize).Distinct().ToList();
                return sizes.Count == 1 ? (object)sizes[0] : null;
            }
            set
            {
                foreach (Cell cell in range.CellsIn(true))
                    cell.FontSize = Convert.ToDouble(value);
            }
        }
    }

    /// <summary>A shape on a worksheet with a text frame; Kind is "Rectangle" or "TextBox".</summary>
    public class Shape : X.Shape, TextFrame2, TextRange2, Font2
    {
        internal readonly Worksheet Sheet;
        internal readonly string Kind;
        internal string FontName;

        internal Shape(Worksheet sheet, string kind, string name, string text)
        {
            Sheet = sheet;
            Kind = kind;
            Name = name;
            Text = text;
        }

        public string Name { get; private set; }
        public TextFrame2 TextFrame2 { get { return this; } }

        // TextFrame2
        public MsoTriState HasText { get { return Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public TextRange2 TextRange { get { return this; } }

        // TextRange2: the whole text
        public string Text { get; set; }
        public Font2 Font { get { return this; } }
        public IEnumerator GetEnumerator() { return new[] { this }.GetEnumerator(); }

        // Font2
        string Font2.Name
        {
            get { return FontName ?? Worksheet.DefaultFontName; }
            set { FontName = value; }
        }

        /// <summary>The object Application.Selection gives when this shape alone is selected.</summary>
        internal object AsSelection()
        {
            return Kind == "TextBox" ? (object)new TextBox(this) : new Rectangle(this);
        }
    }

    public class ShapeRange : X.ShapeRange
    {
        internal readonly List<Shape> Shapes;
        internal ShapeRange(IEnumerable<Shape> shapes) { Shapes = shapes.ToList(); }

        public int Count { get { return Shapes.Count; } }

        /// <summary>By 1-based number or by name.</summary>
        public X.Shape Item(object Index)
        {
            string name = Index as string;
            return name != null ? Shapes.First(s => s.Name == name) : Shapes[Convert.ToInt32(Index) - 1];
        }
    }

    /// <summary>Application.Selection when one shape is selected (TypeName gives the subclass's name).</summary>
    public abstract class DrawingObject
    {
        internal readonly Shape Shape;
        protected DrawingObject(Shape shape) { Shape = shape; }
        public string Name { get { return Shape.Name; } }
        public X.ShapeRange ShapeRange { get { return new ShapeRange(new[] { Shape }); } }
    }

    public class Rectangle : DrawingObject
    {
        internal Rectangle(Shape shape) : base(shape) { }
    }

    public class TextBox : DrawingObject
    {
        internal TextBox(Shape shape) : base(shape) { }
    }

    /// <summary>Application.Selection when several shapes are selected.</summary>
    public class DrawingObjects : X.DrawingObjects
    {
        private readonly List<Shape> shapes;
        internal DrawingObjects(IEnumerable<Shape> shapes) { this.shapes = shapes.ToList(); }

        public X.ShapeRange ShapeRange { get { return new ShapeRange(shapes); } }
        public int _Default { get; set; }
        public IEnumerator GetEnumerator() { return shapes.Select(s => s.AsSelection()).ToList().GetEnumerator(); }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>Stand-in for VSTO's Excel factory handed to ThisAddIn's constructor.</summary>
    public class ApplicationFactory : Microsoft.Office.Tools.Factory
    {
    }
}
