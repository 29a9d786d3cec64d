// Stand-in for Microsoft Word (the application behind Word.Application): Office is not rebuilt;
// a plain in-memory Word implementing the interop interfaces the code calls. A document is a plain
// text file: each line is a paragraph (ending in "\r" in the story, as in Word), a BEL character
// ends a table cell ("\r\a" in the story), U+0001 is an inline shape, and U+0013 code U+0014
// result U+0015 is a field. The document has one font. Ranges keep their place when text is edited.
// A PDF is opened as its text and exported from the text (WordPdf.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;
using W = Microsoft.Office.Interop.Word;

namespace OfficeStandIn.Word
{
    /// <summary>
    /// Imitates Word in memory: a WordApplication holds its WordDocument list and the active
    /// document, and each document keeps all its text in one StringBuilder story. WordRange,
    /// WordSelection and the collection classes are start and end offsets into that story. Every
    /// WordRange registers itself with its document, so Edit can shift the offsets of each range
    /// still alive after a change. Open reads a file, or a PDF's text, into a story; Save, SaveAs2
    /// and ExportAsFixedFormat write it back out.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Word.Application")]
    public class WordApplication : W.Application
    {
        internal readonly List<WordDocument> documents = new List<WordDocument>();
        internal WordDocument active;
        internal string clipboard = "";
        private readonly DocumentList documentList;
        private readonly OptionsImpl options = new OptionsImpl();
        private int untitled;

        public WordApplication() { documentList = new DocumentList(this); }

        public W.Documents Documents { get { return documentList; } }
        public W.Selection Selection { get { return Active.window.selection; } }
        public W.Window ActiveWindow { get { return Active.window; } }
        public W.Document ActiveDocument { get { return Active; } }
        public W.Options Options { get { return options; } }
        /// <summary>
        /// Fixed at "16.0" whatever is installed, whereas Word reports its own version.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public bool Visible { get; set; }
        public W.WdWindowState WindowState { get; set; }
        public object WordBasic { get { return new WordBasicCommands(); } }
        public W.WdAlertLevel DisplayAlerts { get; set; } = W.WdAlertLevel.wdAlertsAll;
        public MsoAutomationSecurity AutomationSecurity { get; set; } = MsoAutomationSecurity.msoAutomationSecurityByUI;

        public event W.ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event W.ApplicationEvents4_WindowActivateEventHandler WindowActivate;

        private WordDocument Active {
            get {
                if (active == null) throw new COMException("This command is not available because no document is open.");
                return active;
            }
        }

        /// <summary>
        /// Only closes each document, passing SaveChanges on to Close; the application object stays
        /// usable afterwards, unlike Word, whose process ends on Quit.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (WordDocument document in documents.ToArray())
                document.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }

        internal WordDocument AddDocument(string fullName, string story)
        {
            var document = new WordDocument(this, fullName ?? "Document" + (++untitled), story);
            documents.Add(document);
            document.Activate();
            return document;
        }

        internal bool CancelClose(WordDocument document)
        {
            bool cancel = false;
            DocumentBeforeClose?.Invoke(document, ref cancel);
            return cancel;
        }

        internal void Activated(WordDocument document)
        {
            active = document;
            WindowActivate?.Invoke(document, document.window);
        }

        /// <summary>File text to story: lines become paragraphs, BEL ends a cell.</summary>
        internal static string ToStory(string fileText)
        {
            string story = fileText.Replace("\r\n", "\n").Replace('\n', '\r').Replace("\a", "\r\a");
            return story.EndsWith("\r") ? story : story + "\r";
        }

        /// <summary>Story to file text.</summary>
        internal static string ToFileText(string story)
        {
            return story.Replace("\r\a", "\a").Replace('\r', '\n');
        }

        private sealed class DocumentList : W.Documents
        {
            private readonly WordApplication app;
            public DocumentList(WordApplication app) { this.app = app; }
            public int Count { get { return app.documents.Count; } }
            public IEnumerator GetEnumerator() { return app.documents.ToList().GetEnumerator(); }

            public W.Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
                ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
                ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
                ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
            {
                // Every argument but FileName is ignored (read-only, passwords, format, revert),
                // unlike Word, which honours them. A missing file throws a .NET IO exception
                // rather than the COMException Word raises.
                string path = Path.GetFullPath((string)FileName);
                return app.AddDocument(path, ToStory(WordPdf.IsPdf(path) ? WordPdf.ReadText(path) : File.ReadAllText(path)));
            }

            public W.Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
            {
                // Template is ignored and the new document is always one empty paragraph, unlike
                // Word, which starts from the template's content.
                return app.AddDocument(null, "\r");
            }
        }

        private sealed class OptionsImpl : W.Options
        {
            public bool IMEAutomaticControl { get; set; } = true;
        }
    }

    /// <summary>WordBasic commands reached late-bound.</summary>
    public class WordBasicCommands
    {
        /// <summary>The stand-in runs no macros, so there are none to disable.</summary>
        public void DisableAutoMacros() { }
    }

    public class WordDocument : W.Document
    {
        internal readonly WordApplication app;
        internal readonly StringBuilder story;
        internal readonly WordWindow window;
        internal readonly FontImpl font = new FontImpl();
        private readonly List<WeakReference<WordRange>> live = new List<WeakReference<WordRange>>();
        private string fullName;

        internal WordDocument(WordApplication app, string fullName, string story)
        {
            this.app = app;
            this.fullName = fullName;
            this.story = new StringBuilder(story);
            window = new WordWindow(this);
        }

        internal int Length { get { return story.Length; } }

        internal void Track(WordRange range) { live.Add(new WeakReference<WordRange>(range)); }

        /// <summary>Replaces [start, end) with text; every range keeps its place. Returns the inserted length.</summary>
        internal int Edit(int start, int end, string text)
        {
            text = (text ?? "").Replace("\r\n", "\r").Replace('\n', '\r');
            story.Remove(start, end - start).Insert(start, text);
            int n = text.Length;
            live.RemoveAll(w => !w.TryGetTarget(out _));
            foreach (WeakReference<WordRange> w in live) {
                WordRange r;
                if (!w.TryGetTarget(out r)) continue;
                bool empty = r.start == r.end;
                r.start = Shift(r.start, start, end, n, true);
                r.end = Shift(r.end, start, end, n, empty);
            }
            return n;
        }

        // Text inserted at a range's start or end stays outside it; text replaced inside it stays inside.
        private static int Shift(int p, int s, int e, int n, bool movesOnInsert)
        {
            if (p < s) return p;
            if (p == s) return s == e && movesOnInsert ? p + n : p;
            if (p >= e) return p + n - (e - s);
            return s + Math.Min(p - s, n);
        }

        internal void Save(string path)
        {
            File.WriteAllText(path, WordApplication.ToFileText(story.ToString()));
        }

        public string FullName { get { return fullName; } }
        public W.Window ActiveWindow { get { return window; } }
        /// <summary>
        /// Always wdNoProtection, whereas Word reports the document's actual protection.
        /// </summary>
        public W.WdProtectionType ProtectionType { get { return W.WdProtectionType.wdNoProtection; } }
        public W.Characters Characters { get { return new CharactersImpl(this, 0, Length); } }
        public W.Range Content { get { return new WordRange(this, 0, Length); } }
        public W.Shapes Shapes { get { return new NoShapes(); } }
        /// <summary>
        /// Always exactly one window, while Word lets a document have several.
        /// </summary>
        public W.Windows Windows { get { return new WindowsImpl(window); } }
        public W.Application Application { get { return app; } }
        public bool UserControl { get; set; } = true;

        public W.InlineShapes InlineShapes {
            get {
                var shapes = new List<W.InlineShape>();
                for (int i = 0; i < Length; i++)
                    if (story[i] == '\u0001') shapes.Add(new InlineShapeImpl(new WordRange(this, i, i + 1)));
                return new InlineShapesImpl(shapes);
            }
        }

        public W.Paragraphs Paragraphs {
            get {
                var paragraphs = new List<W.Paragraph>();
                int start = 0;
                for (int i = 0; i < Length; i++) {
                    if (story[i] == '\r' && (i + 1 >= Length || story[i + 1] != '\a')) {
                        paragraphs.Add(new ParagraphImpl(new WordRange(this, start, i + 1)));
                        start = i + 1;
                    }
                }
                return new ParagraphsImpl(paragraphs);
            }
        }

        public W.Range Range(ref object Start, ref object End)
        {
            int s = Start == null || Start is System.Reflection.Missing ? 0 : Convert.ToInt32(Start);
            int e = End == null || End is System.Reflection.Missing ? Length : Convert.ToInt32(End);
            return new WordRange(this, s, e);
        }

        public void Select()
        {
            Activate();
            window.selection.SetRange(0, Length);
        }

        public void Activate() { app.Activated(this); }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (app.CancelClose(this)) return;
            object save = SaveChanges;
            // A missing SaveChanges or wdPromptToSaveChanges closes without saving and without
            // asking, whereas Word may prompt when there are unsaved changes.
            if (save is bool ? (bool)save : save is W.WdSaveOptions || save is int ? Convert.ToInt32(save) == (int)W.WdSaveOptions.wdSaveChanges : false)
                Save(fullName);
            app.documents.Remove(this);
            if (app.active == this) app.active = app.documents.LastOrDefault();
        }

        public void SaveAs2(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks,
            ref object CompatibilityMode)
        {
            // FileFormat and the other options are ignored: the story is always written as plain
            // text, not in the format Word would write.
            if (FileName is string) fullName = Path.GetFullPath((string)FileName);
            Save(fullName);
        }

        public void ExportAsFixedFormat(string OutputFileName, W.WdExportFormat ExportFormat, bool OpenAfterExport, W.WdExportOptimizeFor OptimizeFor,
            W.WdExportRange Range, int From, int To, W.WdExportItem Item, bool IncludeDocProps, bool KeepIRM, W.WdExportCreateBookmarks CreateBookmarks,
            bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            // Any format but PDF writes the plain text, where Word would export the requested
            // fixed format.
            if (ExportFormat == W.WdExportFormat.wdExportFormatPDF) WordPdf.Write(OutputFileName, WordApplication.ToFileText(story.ToString()));
            else Save(OutputFileName);
        }
    }

    public class WordRange : W.Range
    {
        internal readonly WordDocument doc;
        internal int start, end;

        internal WordRange(WordDocument doc, int start, int end)
        {
            this.doc = doc;
            this.start = Math.Max(0, Math.Min(start, doc.Length));
            this.end = Math.Max(this.start, Math.Min(end, doc.Length));
            doc.Track(this);
        }

        /// <summary>An empty range gives null, as an empty BSTR reaches .NET.</summary>
        public string Text {
            get { return start == end ? null : doc.story.ToString(start, end - start); }
            set {
                int s = start;
                int n = doc.Edit(start, end, value);
                start = s;
                end = s + n;
            }
        }

        public int Start {
            get { return start; }
            set { start = Math.Max(0, Math.Min(value, doc.Length)); if (end < start) end = start; }
        }

        public int End {
            get { return end; }
            set { end = Math.Max(0, Math.Min(value, doc.Length)); if (start > end) start = end; }
        }

        public W.Font Font { get { return doc.font; } }
        public W.Characters Characters { get { return new CharactersImpl(doc, start, end); } }
        public W.Range Duplicate { get { return new WordRange(doc, start, end); } }
        public W.ShapeRange ShapeRange { get { return new NoShapes(); } }

        /// <summary>Fields whose start lies in the range: U+0013 code U+0014 result U+0015 (the result part optional).</summary>
        public W.Fields Fields {
            get {
                var fields = new List<W.Field>();
                var open = new Stack<int>();
                var separator = new Dictionary<int, int>();
                for (int i = 0; i < doc.Length; i++) {
                    char c = doc.story[i];
                    if (c == '\u0013') open.Push(i);
                    else if (c == '\u0014' && open.Count > 0) separator[open.Peek()] = i;
                    else if (c == '\u0015' && open.Count > 0) {
                        int p = open.Pop();
                        int codeEnd = separator.ContainsKey(p) ? separator[p] : i;
                        if (p >= start && p < end) fields.Add(new FieldImpl(new WordRange(doc, p + 1, codeEnd), p));
                    }
                }
                return new FieldsImpl(fields.OrderBy(f => ((FieldImpl)f).position).ToList());
            }
        }

        public void WholeStory() { start = 0; end = doc.Length; }

        public int MoveStart(ref object Unit, ref object Count)
        {
            int old = start;
            Start = start + Amount(Unit, Count);
            return start - old;
        }

        public int MoveEnd(ref object Unit, ref object Count)
        {
            int old = end;
            End = end + Amount(Unit, Count);
            return end - old;
        }

        private static int Amount(object unit, object count)
        {
            // Any unit but characters throws NotSupportedException, unlike Word, which also moves
            // by words, sentences, paragraphs and other units.
            if (unit != null && !(unit is System.Reflection.Missing) && Convert.ToInt32(unit) != (int)W.WdUnits.wdCharacter)
                throw new NotSupportedException("Only character units are supported.");
            return count == null || count is System.Reflection.Missing ? 1 : Convert.ToInt32(count);
        }

        public bool InRange(W.Range Range)
        {
            var other = Range as WordRange;
            return other != null && other.doc == doc && start >= other.start && end <= other.end;
        }

        public void Select() { doc.window.selection.SetRange(start, end); }

        /// <summary>
        /// Pastes the application's own clipboard string as plain text, not the system clipboard
        /// Word pastes from.
        /// </summary>
        public void Paste() { Text = doc.app.clipboard; }
    }

    public class WordSelection : W.Selection
    {
        private readonly WordRange range;

        internal WordSelection(WordDocument doc) { range = new WordRange(doc, 0, 0); }

        public string Text { get { return range.Text; } set { range.Text = value; } }
        public W.Range Range { get { return range.Duplicate; } }
        public W.Font Font { get { return range.Font; } }
        public W.Characters Characters { get { return range.Characters; } }
        public int Start { get { return range.Start; } set { range.Start = value; } }
        public int End { get { return range.End; } set { range.End = value; } }

        public W.WdSelectionType Type {
            get {
                if (range.start == range.end) return W.WdSelectionType.wdSelectionIP;
                string text = range.Text;
                if (text == "\u0001") return W.WdSelectionType.wdSelectionInlineShape;
                if (text.IndexOf('\a') >= 0) return W.WdSelectionType.wdSelectionColumn;
                return W.WdSelectionType.wdSelectionNormal;
            }
        }

        /// <summary>The table cells the selection touches; a cell ends with "\r\a".</summary>
        public W.Cells Cells {
            get {
                var cells = new List<W.Cell>();
                StringBuilder story = range.doc.story;
                int cellStart = 0;
                for (int i = 0; i < story.Length; i++) {
                    if (story[i] != '\r') continue;
                    if (i + 1 < story.Length && story[i + 1] == '\a') {
                        if (cellStart < range.end && i + 2 > range.start)
                            cells.Add(new CellImpl(new WordRange(range.doc, cellStart, i + 2)));
                        i++;
                    }
                    cellStart = i + 1;
                }
                // Outside a table this gives an empty collection, where Word raises an error.
                return new CellsImpl(cells);
            }
        }

        public void Collapse(ref object Direction)
        {
            bool toEnd = Direction != null && !(Direction is System.Reflection.Missing)
                && Convert.ToInt32(Direction) == (int)W.WdCollapseDirection.wdCollapseEnd;
            if (toEnd) range.start = range.end;
            else range.end = range.start;
        }

        /// <summary>Typing replaces the selection and leaves the caret after the typed text.</summary>
        public void TypeText(string Text)
        {
            range.Text = Text;
            range.start = range.end;
        }

        public void SetRange(int Start, int End)
        {
            range.Start = Start;
            range.End = End;
        }

        public void WholeStory() { range.WholeStory(); }

        /// <summary>
        /// Copies into the application's own string rather than the system clipboard Word uses.
        /// </summary>
        public void Copy() { range.doc.app.clipboard = range.Text ?? ""; }
    }

    public class WordWindow : W.Window
    {
        private readonly WordDocument doc;
        internal readonly WordSelection selection;
        private readonly ViewImpl view = new ViewImpl();

        internal WordWindow(WordDocument doc)
        {
            this.doc = doc;
            selection = new WordSelection(doc);
        }

        public W.Pane ActivePane { get { return new PaneImpl(selection); } }
        public W.View View { get { return view; } }
        public W.Document Document { get { return doc; } }
        /// <summary>
        /// Always 0, where Word gives the window's handle.
        /// </summary>
        public int Hwnd { get { return 0; } }
        public bool Visible { get; set; } = true;

        private sealed class PaneImpl : W.Pane
        {
            public PaneImpl(W.Selection selection) { Selection = selection; }
            public W.Selection Selection { get; }
        }

        private sealed class ViewImpl : W.View
        {
            public bool ShowAll { get; set; }
            public W.WdViewType Type { get; set; } = W.WdViewType.wdPrintView;
        }
    }

    internal sealed class FontImpl : W.Font
    {
        public string Name { get; set; } = "Century";
        public int Hidden { get; set; }
        public int Bold { get; set; }
        public int Italic { get; set; }
        public float Size { get; set; } = 10.5f;
    }

    internal sealed class CharactersImpl : W.Characters
    {
        private readonly WordDocument doc;
        private readonly int start, end;
        public CharactersImpl(WordDocument doc, int start, int end) { this.doc = doc; this.start = start; this.end = end; }
        public int Count { get { return end - start; } }

        /// <summary>Indexed from 1.</summary>
        public W.Range this[int Index] {
            get {
                if (Index < 1 || Index > Count) throw new COMException("The requested member of the collection does not exist.");
                return new WordRange(doc, start + Index - 1, start + Index);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = start; i < end; i++) yield return new WordRange(doc, i, i + 1);
        }
    }

    internal sealed class FieldImpl : W.Field
    {
        internal readonly int position;
        private WordRange code;
        public FieldImpl(WordRange code, int position) { this.code = code; this.position = position; }
        public W.Range Code { get { return code; } set { code.Text = value.Text; } }
    }

    internal sealed class FieldsImpl : W.Fields
    {
        private readonly List<W.Field> fields;
        public FieldsImpl(List<W.Field> fields) { this.fields = fields; }
        public int Count { get { return fields.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException, not the COMException Word
        /// raises; the paragraph indexer below behaves the same.
        /// </summary>
        public W.Field this[int Index] { get { return fields[Index - 1]; } }
        public IEnumerator GetEnumerator() { return fields.GetEnumerator(); }
    }

    internal sealed class CellImpl : W.Cell
    {
        public CellImpl(W.Range range) { Range = range; }
        public W.Range Range { get; }
    }

    internal sealed class CellsImpl : W.Cells
    {
        private readonly List<W.Cell> cells;
        public CellsImpl(List<W.Cell> cells) { this.cells = cells; }
        public IEnumerator GetEnumerator() { return cells.GetEnumerator(); }
    }

    internal sealed class InlineShapeImpl : W.InlineShape
    {
        public InlineShapeImpl(W.Range range) { Range = range; }
        public W.Range Range { get; }
    }

    internal sealed class InlineShapesImpl : W.InlineShapes
    {
        private readonly List<W.InlineShape> shapes;
        public InlineShapesImpl(List<W.InlineShape> shapes) { this.shapes = shapes; }
        public IEnumerator GetEnumerator() { return shapes.GetEnumerator(); }
    }

    internal sealed class ParagraphImpl : W.Paragraph
    {
        public ParagraphImpl(W.Range range) { Range = range; }
        public W.Range Range { get; }
    }

    internal sealed class ParagraphsImpl : W.Paragraphs
    {
        private readonly List<W.Paragraph> paragraphs;
        public ParagraphsImpl(List<W.Paragraph> paragraphs) { this.paragraphs = paragraphs; }
        public int Count { get { return paragraphs.Count; } }
        public W.Paragraph this[int Index] { get { return paragraphs[Index - 1]; } }
        public IEnumerator GetEnumerator() { return paragraphs.GetEnumerator(); }
    }

    internal sealed class WindowsImpl : W.Windows
    {
        private readonly W.Window window;
        public WindowsImpl(W.Window window) { this.window = window; }
        public int Count { get { return 1; } }
        public IEnumerator GetEnumerator() { yield return window; }
    }

    /// <summary>A plain text document has no floating shapes.</summary>
    internal sealed class NoShapes : W.Shapes, W.ShapeRange
    {
        public int Count { get { return 0; } }
        public IEnumerator GetEnumerator() { yield break; }
    }
}
