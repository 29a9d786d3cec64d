// Stand-in for Microsoft PowerPoint (ProgID "PowerPoint.Application"): not rebuilt; a plain
// in-memory PowerPoint holding presentations of slides with shapes (text boxes, placeholders, auto
// shapes, comments, tables, groups) and document windows with a selection, implementing the
// interop types the code uses.
//
// File format (whatever the extension), one item a line, fields split by tabs:
//   # ...                                    a comment
//   slide                                    starts a slide
//   textbox|placeholder|autoshape|comment<TAB>Name<TAB>Text    a shape with a text frame
//   table<TAB>Name<TAB>Rows<TAB>Columns      a table; its cells follow row by row as
//   cell<TAB>Text
//   group<TAB>Name                           a group of the shapes up to the matching
//   end
//   font<TAB>Start<TAB>Length<TAB>Name       the font of characters Start.. (1-based) of the text just before
// In Text, \r ends a paragraph, \v is a line break, and \n \t \\ stand for line feed, tab, backslash.
// A paragraph may also end in \r\n, as PowerPoint 97-2003 wrote it: Text holds both characters, but
// Length and the positions of Characters and Replace count the pair as one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;
using P = Microsoft.Office.Interop.PowerPoint;

namespace OfficeStandIn.PowerPoint
{
    [ProgId("PowerPoint.Application")]
    public class Application : P.Application
    {
        internal readonly List<DocumentWindow> WindowList = new List<DocumentWindow>();
        internal DocumentWindow Active;

        public P.DocumentWindow ActiveWindow { get { return Active; } }
        public P.DocumentWindows Windows { get { return new DocumentWindows(WindowList); } }
        /// <summary>No window handles here.</summary>
        public int HWND { get { return 0; } }
        public P.Presentations Presentations { get { return new Presentations(this); } }
        public MsoTriState Visible { get; set; }

        public void Quit()
        {
            WindowList.Clear();
            Active = null;
        }
    }

    public class Presentations : P.Presentations
    {
        private readonly Application app;
        internal Presentations(Application app) { this.app = app; }

        /// <summary>Reads the file; with WithWindow the presentation gets a window that becomes active.</summary>
        public P.Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse,
            MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var presentation = new Presentation(app);
            presentation.Load(File.ReadAllLines(FileName, Encoding.UTF8));
            if (WithWindow != MsoTriState.msoFalse) {
                var window = new DocumentWindow(presentation);
                presentation.WindowList.Add(window);
                app.WindowList.Add(window);
                app.Active = window;
            }
            return presentation;
        }
    }

    public class Presentation : P.Presentation
    {
        internal readonly Application App;
        internal readonly List<Slide> SlideList = new List<Slide>();
        internal readonly List<DocumentWindow> WindowList = new List<DocumentWindow>();

        internal Presentation(Application app) { App = app; }

        public P.Slides Slides { get { return new Slides(SlideList); } }
        public P.DocumentWindows Windows { get { return new DocumentWindows(WindowList); } }

        public void SaveAs(string FileName, P.PpSaveAsFileType FileFormat = P.PpSaveAsFileType.ppSaveAsDefault,
            MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            File.WriteAllText(FileName, Serialize(), new UTF8Encoding(false));
        }

        public void Close()
        {
            foreach (DocumentWindow window in WindowList.ToList())
                window.Close();
        }

        internal void Load(string[] lines)
        {
            var containers = new Stack<List<Shape>>();
            TextFrame last = null;
            Table table = null;
            int cell = 0;
            foreach (string line in lines) {
                string[] f = line.Split('\t');
                switch (f[0]) {
                case "slide":
                    var slide = new Slide();
                    SlideList.Add(slide);
                    containers.Clear();
                    containers.Push(slide.ShapeList);
                    break;
                case "textbox":
                case "placeholder":
                case "autoshape":
                case "comment":
                    var shape = new Shape(f[1], Kinds[f[0]]) { Frame = new TextFrame(Unescape(f[2])) };
                    containers.Peek().Add(shape);
                    last = shape.Frame;
                    break;
                case "table":
                    table = new Table(int.Parse(f[2]), int.Parse(f[3]));
                    containers.Peek().Add(new Shape(f[1], MsoShapeType.msoTable) { TableData = table });
                    cell = 0;
                    break;
                case "cell":
                    last = table.Cells[cell / table.Cells.GetLength(1), cell % table.Cells.GetLength(1)].Frame;
                    last.Replace(0, 0, Unescape(f[1]));
                    cell++;
                    break;
                case "group":
                    var group = new Shape(f[1], MsoShapeType.msoGroup);
                    containers.Peek().Add(group);
                    containers.Push(group.Children);
                    break;
                case "end":
                    containers.Pop();
                    break;
                case "font":
                    for (int i = int.Parse(f[1]) - 1, n = 0; n < int.Parse(f[2]); i++, n++)
                        last.Fonts[i] = f[3];
                    break;
                }
            }
        }

        private static readonly Dictionary<string, MsoShapeType> Kinds = new Dictionary<string, MsoShapeType> {
            { "textbox", MsoShapeType.msoTextBox }, { "placeholder", MsoShapeType.msoPlaceholder },
            { "autoshape", MsoShapeType.msoAutoShape }, { "comment", MsoShapeType.msoComment },
        };

        /// <summary>The presentation in the file format above.</summary>
        internal string Serialize()
        {
            var text = new StringBuilder();
            foreach (Slide slide in SlideList) {
                text.Append("slide\n");
                foreach (Shape shape in slide.ShapeList)
                    Write(text, shape);
            }
            return text.ToString();
        }

        private static void Write(StringBuilder text, Shape shape)
        {
            if (shape.Type == MsoShapeType.msoGroup) {
                text.Append("group\t" + shape.Name + "\n");
                foreach (Shape child in shape.Children)
                    Write(text, child);
                text.Append("end\n");
            }
            else if (shape.TableData != null) {
                Cell[,] cells = shape.TableData.Cells;
                text.Append("table\t" + shape.Name + "\t" + cells.GetLength(0) + "\t" + cells.GetLength(1) + "\n");
                foreach (Cell cell in cells) {
                    text.Append("cell\t" + Escape(cell.Frame.Text) + "\n");
                    WriteFonts(text, cell.Frame);
                }
            }
            else {
                text.Append(Kinds.First(k => k.Value == shape.Type).Key + "\t" + shape.Name + "\t" + Escape(shape.Frame.Text) + "\n");
                WriteFonts(text, shape.Frame);
            }
        }

        /// <summary>One font line for each run of characters with the same set font.</summary>
        private static void WriteFonts(StringBuilder text, TextFrame frame)
        {
            for (int i = 0; i < frame.Fonts.Count; ) {
                int n = 1;
                while (i + n < frame.Fonts.Count && frame.Fonts[i + n] == frame.Fonts[i]) n++;
                if (frame.Fonts[i] != null)
                    text.Append("font\t" + (i + 1) + "\t" + n + "\t" + frame.Fonts[i] + "\n");
                i += n;
            }
        }

        internal static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\v", "\\v");
        }

        internal static string Unescape(string s)
        {
            var text = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                if (s[i] == '\\' && i + 1 < s.Length) {
                    char e = s[++i];
                    text.Append(e == 't' ? '\t' : e == 'n' ? '\n' : e == 'r' ? '\r' : e == 'v' ? '\v' : e);
                }
                else
                    text.Append(s[i]);
            }
            return text.ToString();
        }
    }

    public class DocumentWindows : P.DocumentWindows
    {
        private readonly List<DocumentWindow> windows;
        internal DocumentWindows(List<DocumentWindow> windows) { this.windows = windows; }
        public int Count { get { return windows.Count; } }
        /// <summary>Over a copy, so a window may close while the caller walks them.</summary>
        public IEnumerator GetEnumerator() { return windows.ToList().GetEnumerator(); }
    }

    public class DocumentWindow : P.DocumentWindow
    {
        internal readonly Presentation Presentation;
        internal DocumentWindow(Presentation presentation)
        {
            Presentation = presentation;
            ViewType = P.PpViewType.ppViewNormal;
            Selection = new Selection();
        }

        public P.PpViewType ViewType { get; internal set; }
        public P.Selection Selection { get; internal set; }

        public void Close()
        {
            Presentation.WindowList.Remove(this);
            Application app = Presentation.App;
            app.WindowList.Remove(this);
            if (app.Active == this)
                app.Active = app.WindowList.LastOrDefault();
        }
    }

    /// <summary>What the window has selected: nothing, slides, shapes, or text of one shape.</summary>
    public class Selection : P.Selection
    {
        internal Selection() { Type = P.PpSelectionType.ppSelectionNone; }
        internal Selection(P.PpSelectionType type, List<Slide> slides, List<Shape> shapes, TextRange text)
        {
            Type = type;
            SlideRange = new SlideRange(slides);
            ShapeRange = shapes == null ? null : new ShapeRange(shapes);
            TextRange = text;
        }

        public P.PpSelectionType Type { get; private set; }
        public P.TextRange TextRange { get; private set; }
        public P.ShapeRange ShapeRange { get; private set; }
        public P.SlideRange SlideRange { get; private set; }
    }

    public class Slides : P.Slides
    {
        private readonly List<Slide> slides;
        internal Slides(List<Slide> slides) { this.slides = slides; }
        public int Count { get { return slides.Count; } }
        public P.Slide this[object Index] { get { return slides[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return slides.ToList().GetEnumerator(); }
    }

    public class SlideRange : P.SlideRange
    {
        private readonly List<Slide> slides;
        internal SlideRange(List<Slide> slides) { this.slides = slides; }
        public IEnumerator GetEnumerator() { return slides.ToList().GetEnumerator(); }
    }

    public class Slide : P.Slide
    {
        internal readonly List<Shape> ShapeList = new List<Shape>();
        public P.Shapes Shapes { get { return new Shapes(ShapeList); } }
    }

    /// <summary>Shapes, ShapeRange and GroupShapes alike: a list of shapes, 1-based.</summary>
    public class Shapes : P.Shapes, P.ShapeRange, P.GroupShapes
    {
        private readonly List<Shape> shapes;
        internal Shapes(List<Shape> shapes) { this.shapes = shapes; }
        public int Count { get { return shapes.Count; } }
        public P.Shape this[object Index] { get { return shapes[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return shapes.ToList().GetEnumerator(); }
    }

    public class ShapeRange : Shapes
    {
        internal ShapeRange(List<Shape> shapes) : base(shapes) { }
    }

    public class Shape : P.Shape
    {
        internal readonly string Name;
        internal TextFrame Frame;
        internal Table TableData;
        internal readonly List<Shape> Children = new List<Shape>();

        internal Shape(string name, MsoShapeType type)
        {
            Name = name;
            Type = type;
        }

        public MsoShapeType Type { get; private set; }
        public MsoTriState HasTextFrame { get { return Frame != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public P.TextFrame TextFrame { get { return Frame; } }
        public MsoTriState HasTable { get { return TableData != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public P.Table Table { get { return TableData; } }
        public P.GroupShapes GroupItems { get { return new Shapes(Children); } }
    }

    public class Table : P.Table
    {
        internal readonly Cell[,] Cells;

        internal Table(int rows, int columns)
        {
            Cells = new Cell[rows, columns];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++)
                    Cells[r, c] = new Cell();
        }

        public P.Rows Rows { get { return new Dimension(Cells.GetLength(0)); } }
        public P.Columns Columns { get { return new Dimension(Cells.GetLength(1)); } }
        public P.Cell Cell(int Row, int Column) { return Cells[Row - 1, Column - 1]; }
    }

    /// <summary>A table's rows or columns; only their number is asked.</summary>
    public class Dimension : P.Rows, P.Columns
    {
        internal Dimension(int count) { this.count = count; }
        private readonly int count;
        int P.Rows.Count { get { return count; } }
        int P.Columns.Count { get { return count; } }
    }

    public class Cell : P.Cell
    {
        internal readonly TextFrame Frame = new TextFrame("");
        public P.Shape Shape { get { return new Shape("", MsoShapeType.msoTextBox) { Frame = Frame }; } }
    }

    /// <summary>A shape's text and the font set on each character (null: the default font).</summary>
    public class TextFrame : P.TextFrame
    {
        internal const string DefaultFontName = "Calibri";
        internal string Text = "";
        internal readonly List<string> Fonts = new List<string>();

        internal TextFrame(string text) { Replace(0, 0, text); }

        public MsoTriState HasText { get { return Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public P.TextRange TextRange { get { return new TextRange(this, 0, -1); } }

        /// <summary>Replaces count characters at index; the new ones take the font of the first replaced (or the preceding) character.</summary>
        internal void Replace(int index, int count, string with)
        {
            string font = count > 0 ? Fonts[index] : index > 0 ? Fonts[index - 1] : null;
            Text = Text.Remove(index, count).Insert(index, with);
            Fonts.RemoveRange(index, count);
            Fonts.InsertRange(index, Enumerable.Repeat(font, with.Length));
        }
    }

    /// <summary>
    /// Characters Start.. (0-based, in Text) of a text frame; Length -1 runs to the end of the text.
    /// Length and the positions the members take count a paragraph's \r\n as one character.
    /// </summary>
    public class TextRange : P.TextRange
    {
        private readonly TextFrame frame;
        private readonly int start;
        private int length;

        internal TextRange(TextFrame frame, int start, int length)
        {
            this.frame = frame;
            this.start = start;
            this.length = length;
        }

        /// <summary>The range's length in Text.</summary>
        private int Count { get { return length < 0 ? frame.Text.Length - start : length; } }

        /// <summary>The index in Text count positions after index: the \n of \r\n takes none.</summary>
        private int Advance(int index, int count)
        {
            string text = frame.Text;
            for (; count > 0 && index < text.Length; count--) {
                index++;
                if (index < text.Length && text[index] == '\n' && text[index - 1] == '\r')
                    index++;
            }
            return index;
        }

        public int Length { get { return Text.Replace("\r\n", "\r").Length; } }
        public string Text { get { return frame.Text.Substring(start, Count); } }
        public object Parent { get { return frame; } }
        public P.Font Font { get { return new Font(frame, start, Count); } }

        /// <summary>Replaces the first FindWhat after the first After positions of the range; null when there is none.</summary>
        public P.TextRange Replace(string FindWhat, string ReplaceWhat, int After = 0, MsoTriState MatchCase = MsoTriState.msoFalse,
            MsoTriState WholeWords = MsoTriState.msoFalse)
        {
            string text = Text;
            if (After < 0 || After > Length)
                return null;
            int at = text.IndexOf(FindWhat, Advance(start, After) - start, MatchCase == MsoTriState.msoFalse ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            if (at < 0)
                return null;
            frame.Replace(start + at, FindWhat.Length, ReplaceWhat);
            if (length >= 0)
                length += ReplaceWhat.Length - FindWhat.Length;
            return new TextRange(frame, start + at, ReplaceWhat.Length);
        }

        /// <summary>Length positions from position Start (1-based, within the range), cut to the range.</summary>
        public P.TextRange Characters(int Start = -1, int Length = -1)
        {
            int end = start + Count;
            int from = Math.Min(Advance(start, Math.Max(Start - 1, 0)), end);
            int count = Length < 0 ? end - from : Math.Min(Advance(from, Length), end) - from;
            return new TextRange(frame, from, count);
        }
    }

    public class Font : P.Font
    {
        private readonly TextFrame frame;
        private readonly int start, length;

        internal Font(TextFrame frame, int start, int length)
        {
            this.frame = frame;
            this.start = start;
            this.length = length;
        }

        /// <summary>The font of the first character.</summary>
        public string Name
        {
            get { return length > 0 && frame.Fonts[start] != null ? frame.Fonts[start] : TextFrame.DefaultFontName; }
            set
            {
                for (int i = start; i < start + length; i++)
                    frame.Fonts[i] = value;
            }
        }
    }
}
