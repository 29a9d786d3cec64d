/*
 * Adds machine translation of the Word selection, with a ribbon and a shared library doing the
 * engine work. A run goes Translation → StartTranslate → TranslateSentences for the whole range or
 * for each table cell → StopTranslate. TranslateSentences feeds one character at a time to
 * EntryTransBlock, which keeps the source text, a parallel style string and a list of Word ranges
 * in shared m_ fields. Each control character, or the end of the range, hands that block to
 * TermTransBlock, which translates through ExecuteTranslation and writes the result with
 * NormalTranslate for one range or MultiTranslate for several. StartTranslate must run before and
 * StopTranslate after, since they save and restore Word options and show and hide the cancel
 * dialog; most public methods simply forward to the library.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Office = Microsoft.Office.Core;
using System.Security.Permissions;
using Word = Microsoft.Office.Interop.Word;
using Word2010AddIn;
using AddinCommonLibrary;

namespace Word2010AddIn
{
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn
    {
        #region "Office ユーザー インターフェイスを作成するメソッド"
        /// <summary>
        /// Builds the library and ribbon on the first call and returns the same ribbon after that.
        /// If either constructor throws, the exception is dropped, ribbon stays null and null is
        /// returned, so a later call tries again. AddinLib is created only here, not in
        /// ThisAddIn_Startup, so every method that forwards to it depends on this having run; only
        /// ThisAddIn_Shutdown checks it for null.
        /// </summary>
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            if (ribbon == null)
            {
                try
                {
                    AddinLib = new AddinCommonLibrary.CommonLibrary();
                    ribbon = new Word2010AddIn.WordRibbon(this);
                }
                catch (Exception)
                {
                }
            }
            return ribbon;
        }
        #endregion

        #region "アドイン変数"
        // 共通ライブラリとリボン
        private AddinCommonLibrary.CommonLibrary AddinLib;
        /// <summary>
        /// Non-null once CreateRibbonExtensibilityObject has succeeded, which also keeps it from
        /// building a second ribbon.
        /// </summary>
        private Word2010AddIn.WordRibbon ribbon;
        /// <summary>
        /// Dispatcher of the thread that raised Startup; StartTranslate and StopTranslate hand it
        /// to the library to show and hide the cancel dialog.
        /// </summary>
        private System.Windows.Threading.Dispatcher _dispatcher;
        /// <summary>
        /// Set once at startup, true when the OS major version is 10 or higher and false otherwise.
        /// </summary>
        private bool IsWIN10;

        // 設定の保存先（HKCU ...\KoryaV28\Addin2007\Word）とヘルプ
        private readonly string fRegistrySubkey = "Word";
        /// <summary>
        /// Help file name given to LaunchHtmlHelp by both help methods, which differ only in the
        /// contents argument.
        /// </summary>
        private const string fHtmlHelpFile = "Korya_offline_UG.pdf";
        private const string fHelpContents = "";
        private const string fHelpContentsOnline = "";

        // メッセージ
        private const string ralnonoAddinName = "コリャ英和！2026 for Word";
        /// <summary>
        /// Texts shown in message boxes titled ralnonoAddinName: MSG2_2 when translation fails,
        /// MSG3 to MSG6 from IsSelected, MSG7 when a block exceeds 8192 characters, and MSG9 when
        /// the document has no file on disk.
        /// </summary>
        private const string ralnonoMSG2_2 = "翻訳処理中にエラーが発生しました。処理を中断します。";
        private const string ralnonoMSG3 = "文書が開いていません。";
        private const string ralnonoMSG4 = "何も選択されていません。";
        private const string ralnonoMSG5 = "ブロック選択は翻訳できません。";
        private const string ralnonoMSG6 = "文字だけ選択してください。";
        private const string ralnonoMSG7 = "翻訳対象となる選択範囲が広すぎます。";
        private const string ralnonoMSG9 = "文書を保存してから実行してください。";

        // 改行（Shift+Enter）の文字コード
        private const int ralnonoCodeCR = 11;

        // 翻訳ブロック
        private long m_lFieldCount;
        /// <summary>
        /// One range per field in the story, each field code widened by one character at both ends;
        /// filled by InitFields and searched by IsInTheFields.
        /// </summary>
        private Word.Range[] m_myFieldRanges;
        /// <summary>
        /// Index of the slot now being filled in m_myTransRanges; after TermTransBlock it instead
        /// counts the filled slots.
        /// </summary>
        private long m_lTransCount;
        /// <summary>
        /// NormalTranslate uses slot 0 alone; MultiTranslate uses the span from slot 0 to the last
        /// filled slot.
        /// </summary>
        private Word.Range[] m_myTransRanges;
        /// <summary>
        /// Index of the last field seen, so a run of characters from one field adds a single "＃"
        /// marker.
        /// </summary>
        private long m_lPreField;
        /// <summary>
        /// Text sent to the engine for the current block, built piece by piece in EntryTransBlock.
        /// </summary>
        private string m_strSource;
        /// <summary>
        /// Style letters from IsFontStyleChar, one per character of m_strSource, passed along with
        /// it to ExecuteTranslation.
        /// </summary>
        private string m_strPosSpec;
        /// <summary>
        /// True at the start of each range and after a control character closes a block; while
        /// true, TranslateSentences skips characters in symbol fonts.
        /// </summary>
        private bool m_SentenceBegining;
        /// <summary>
        /// Taken once per run in Translation; decides whether an inline shape adds a line break to
        /// the source.
        /// </summary>
        private bool m_bIsDoubleBytesSource;
        // false: 上書き, true: 挿入
        private bool m_lTranslateType;
        // 翻訳中に変えて戻す設定
        private bool m_bIMEMode;
        /// <summary>
        /// ShowAll and IMEAutomaticControl values are saved by StartTranslate and put back by
        /// StopTranslate.
        /// </summary>
        private bool m_bShowAll;

        /// <summary>
        /// A value set here replaces the dispatcher captured at startup for the cancel dialog
        /// calls.
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return _dispatcher; }
            set { _dispatcher = value; }
        }
        #endregion

        #region "アドイン開始時の初期設定"
        /// <summary>
        /// Captures the dispatcher of the thread that raises Startup, for later use by the cancel
        /// dialog.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            this._dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            // For example version 10.0 sets IsWIN10, while 6.1 leaves it false.
            if (System.Environment.OSVersion.Version.Major >= 10 )
            {
                IsWIN10 = true;
            }

            return;
        }

        /// <summary>
        /// Saves the engine state under the Word subkey, but only when the library was created by
        /// CreateRibbonExtensibilityObject.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e) {

            if (AddinLib != null)
            {
                AddinLib.SaveEngineStatus(this.fRegistrySubkey);
            }
            return;
        }

        #endregion

        #region "選択文字列を取得する"
        private bool IsDocumentOpen() {
            return (Application.Documents.Count > 0);
        }

        /// <summary>
        /// Returns the raw selection text, which can hold paragraph marks, cell marks and other
        /// control characters; SendToTA cleans it with AdjustTextString, LaunchDictionaryViewer
        /// does not.
        /// </summary>
        private string GetSelectedText() {

            if (IsDocumentOpen())
                return Application.Selection.Text;
            else
                return "";
        }
        #endregion

        #region "レジストリ関連の処理 "
        /// <summary>
        /// Loads the engine state that shutdown saved under the same subkey; always reports true,
        /// and throws if the library has not been created.
        /// </summary>
        public bool LoadSettings()
        {
            AddinLib.LoadEngineStatus(fRegistrySubkey);
            return true;
        }
        #endregion

        #region "初期化処理 "
        /// <summary>
        /// Passes false to the library's engine setup and returns its result.
        /// </summary>
        public bool InitializeEngines() {
            return AddinLib.InitializeEngines(false);
        }

        public bool InitializeStyles() {
            return AddinLib.InitializeStyles();
        }
        #endregion

        #region "エンジン作成ステータス "
        public bool IsEngineAvailable() {
            return AddinLib.EngineAvailable;
        }

        #endregion

        #region "入力文字列の調整"
        /// <summary>
        /// Normalizes text for the translation assistant. Printable characters are kept, CR and
        /// ralnonoCodeCR become "\n", tab becomes a space, and all other control characters are
        /// dropped. For example "a\tb\r" becomes "a b\n".
        /// </summary>
        private string AdjustTextString(string src) {

            // The result grows by concatenation, one piece per input character, so an empty input
            // gives an empty result.
            string dst = "";

            int length = src.Length;
            for (int i = 0; i < length; i++)
            {
                char ch = src[i];
                string converted = "";

                if (ch >= 0x20)
                {
                    converted = new string(ch, 1);
                }
                else if (ch == '\r')
                {
                    converted = "\n";
                }
                else if (ch == '\t')
                {
                    converted = " ";
                }
                else if (ch == ralnonoCodeCR)
                {
                    converted = "\n";
                }
                else if (ch == (char)0x01)
                {
                    converted = "";
                }
                else if (ch == (char)0x02)
                {
                    converted = "";
                }
                else if (ch == (char)0x05)
                {
                    converted = "";
                }
                else
                {
                    converted = "";
                }

                dst += converted;

            }
            return dst;
        }
        #endregion

        #region "選択範囲を調査する"
        /// <summary>
        /// Reports whether the current selection can be translated. lSelectionType is written back
        /// before the switch, so Translation can pick per-cell handling for column selections.
        /// strErrMsg is set only for the listed failure types, or to ralnonoMSG3 when no document
        /// is open. Any exception returns false with strErrMsg left as the caller passed it.
        /// </summary>
        private bool IsSelected(ref string strErrMsg, ref Word.WdSelectionType lSelectionType)
        {
            bool result = false;

            try
            {
                if (!IsDocumentOpen())
                {
                    strErrMsg = ralnonoMSG3;
                    return result;
                }

                lSelectionType = Application.Selection.Type;

                // Only normal, column and row selections return true. An insertion point or no
                // selection gives ralnonoMSG4, a block gives ralnonoMSG5, and both shape kinds give
                // ralnonoMSG6. A frame returns false with an empty message.
                switch (lSelectionType)
                {
                    case Word.WdSelectionType.wdSelectionIP:
                        strErrMsg = ralnonoMSG4;
                        break;
                    case Word.WdSelectionType.wdNoSelection:
                        strErrMsg = ralnonoMSG4;
                        break;
                    case Word.WdSelectionType.wdSelectionBlock:
                        strErrMsg = ralnonoMSG5;
                        break;
                    case Word.WdSelectionType.wdSelectionFrame:
                        strErrMsg = "";
                        break;
                    case Word.WdSelectionType.wdSelectionInlineShape:
                        strErrMsg = ralnonoMSG6;
                        break;
                    case Word.WdSelectionType.wdSelectionShape:
                        strErrMsg = ralnonoMSG6;
                        break;
                    case Word.WdSelectionType.wdSelectionNormal:
                    case Word.WdSelectionType.wdSelectionColumn:
                    case Word.WdSelectionType.wdSelectionRow:
                        result = true;
                        break;
                }
            }
            catch
            {

                return false;

            }

            return result;
        }
        #endregion

        #region "フィールドの調査"
        /// <summary>
        /// Records the range of every field for IsInTheFields. WholeStory widens the selection
        /// range to its whole story, so fields outside the selection are listed too. Word
        /// collections are 1-based, hence Fields[i + 1]. Any exception stops the loop and is
        /// swallowed.
        /// </summary>
        private void InitFields()
        {
            try
            {
                Word.Range thisRange = this.Application.ActiveWindow.ActivePane.Selection.Range;

                thisRange.WholeStory();

                m_lFieldCount = thisRange.Fields.Count;

                // With no fields the array becomes length 0 and the loop does nothing.
                System.Array.Resize(ref m_myFieldRanges, (int)m_lFieldCount);

                for (int i = 0; i < m_lFieldCount; i++)
                {
                    Word.Range FieldRng = thisRange.Fields[i + 1].Code;

                    object theUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                    object theCount1 = -1;
                    object theCount2 = 1;

                    // Widening by one character at each end makes the characters just before and
                    // after the code count as inside the field too.
                    FieldRng.MoveStart(ref theUnit, ref theCount1);
                    FieldRng.MoveEnd(ref theUnit, ref theCount2);

                    m_myFieldRanges[i] = FieldRng;

                }

            }
            catch
            {
            }
        }
        #endregion

        #region "翻訳ブロック生成"

        /// <summary>
        /// Resets the block to one empty slot and clears the collected text and style letters.
        /// </summary>
        private void InitTransBlock()
        {
            m_lTransCount = 0;

            System.Array.Resize(ref m_myTransRanges, (int)m_lTransCount + 1);

            // Array.Resize keeps existing elements, so slot 0 could still hold a range from the
            // previous block; clearing it empties the slot.
            System.Array.Clear(m_myTransRanges, 0, 1);

            m_strSource = "";
            m_strPosSpec = "";
            // No field yet: IsInTheFields gives 0-based indexes, so the first field gets its marker too.
            m_lPreField = -1;
        }

        /// <summary>
        /// Closes the current block and translates it. The last slot is counted only when it holds
        /// a range, so m_lTransCount becomes the number of filled slots: [r0, r1, null] with count
        /// 2 stays 2, while [r0, r1] with count 1 becomes 2. A block made only of field markers has
        /// text but no range and returns 1 untranslated, so the caller keeps going. The block is
        /// not reset here; callers use InitTransBlock.
        /// </summary>
        private async Task<long> TermTransBlock()
        {

            if (m_myTransRanges[m_lTransCount] != null) m_lTransCount++;

            // 0件または文字列が無ければ，翻訳を行わない．
            if (m_lTransCount == 0 || m_strSource == "")
            {
                return 1;
            }

            if (m_lTransCount == 1) // 単一の翻訳
            {
                return await NormalTranslate();
            }
            else // 複数の翻訳
            {
                return await MultiTranslate();
            }

        }

        /// <summary>
        /// 特殊フォントが使用されているかどうか
        /// 特殊フォントは翻訳しない
        /// </summary>
        private bool IsSpecialFontUsed(Word.Range theChar)
        {
            // Matches the font name exactly, case included, against a fixed list of symbol fonts;
            // any other name is not special.
            bool IsSpecial = true;
            string FontName = theChar.Font.Name;

            if ((FontName == "Webdings") || (FontName == "Wingdings") || (FontName == "Wingdings 2") ||
                (FontName == "Wingdings 3") || (FontName == "Marlett") || (FontName == "Monotype Sorts") ||
                (FontName == "MS Outlook") || (FontName == "MT Extra")
                )
            {
                IsSpecial = true;
            }
            else
            {
                IsSpecial = false;
            }

            return IsSpecial;
        }

        /// <summary>
        /// Word reports a true font property as a nonzero value, so any nonzero Hidden counts as
        /// hidden.
        /// </summary>
        private bool IsHiddenFontUsed(Word.Range theChar)
        {
            return (theChar.Font.Hidden != 0);
        }

        /// <summary>
        /// Returns the 0-based index of the first field range containing the character, or -1 when
        /// there are no fields, none contains it or the check throws.
        /// </summary>
        private long IsInTheFields(Word.Range myChar)
        {
            // これから翻訳対象の字句が，指定フィールド出力範囲内にあるかどうか
            if (m_lFieldCount <= 0) return -1;

            try
            {
                for (int i = 0; i < m_lFieldCount; i++)
                {
                    if (myChar.InRange(m_myFieldRanges[i]))
                    {
                        return i;
                    }
                }
            }
            catch
            {
            }

            return -1;
        }

        /// <summary>
        /// Bold and italic are tested together first, so a bold italic character gets "D" rather
        /// than "B"; plain text gets "A".
        /// </summary>
        private string IsFontStyleChar(Word.Range myChar)
        {

            if ((myChar.Font.Bold != 0) && (myChar.Font.Italic != 0))
                return "D";

            if (myChar.Font.Bold != 0)
                return "B";

            if (myChar.Font.Italic != 0)
                return "C";

            return "A";
        }

        /// <summary>
        /// Counts a range as an inline shape only when its start and end equal those of one of the
        /// document's inline shapes; every character read scans all of them, so the cost grows with
        /// their number.
        /// </summary>
        private static bool IsInlineShape(Word.Range range, Word.Document doc)
        {
            foreach (Word.InlineShape inlineShape in doc.InlineShapes)
            {
                if (inlineShape.Range.Start == range.Start && inlineShape.Range.End == range.End)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Feeds one character into the current block. Printable text, tabs and ralnonoCodeCR set
        /// IsSpecial and extend the current range. A field, an inline shape or control character
        /// 0x01, 0x02 or 0x05 sets Continue, which closes the current range so later text starts a
        /// new one. Any other control character translates the block at once and starts a fresh
        /// one.
        /// </summary>
        private async Task<long> EntryTransBlock(Word.Range myChar)
        {

            long result = 1;
            bool IsSpecial;
            bool Continue;
            string AddText;
            // The field check comes first, so a character inside a field range never joins a
            // translation range even when printable.
            long FieldIndex = IsInTheFields(myChar);

            if (FieldIndex >= 0)
            {
                Continue = true;
                IsSpecial = false;

                // Only the first character of a field run adds "＃". Ordinary text does not reset
                // m_lPreField, so field 2, then text, then field 2 again adds one marker in all,
                // while field 2 followed by field 3 adds two.
                if (m_lPreField == FieldIndex)
                {
                    AddText = "";
                }
                else
                {
                    AddText = "＃";
                }
                m_lPreField = FieldIndex;
            }
            else if (IsInlineShape(myChar, Application.ActiveWindow.Document))
            {
                Continue = true;
                IsSpecial = false;
                AddText = (m_bIsDoubleBytesSource ? "" : System.Environment.NewLine);
            }
            else 
            {
                char ch;

                // A null Text gives 0, which falls to the last branch and ends the block.
                if (myChar.Text != null) ch = myChar.Text[0];
                else                    ch = (char)0;

                if (ch >= 0x20)
                {
                    Continue = false;
                    IsSpecial = true;

                    // 漢字ソースがスペースを含む場合の対応
                    if (!AddinLib.IsDoubleBytesLanguage(AddinLib.CurrentEngineSource)) {
                        if      (myChar.Text[0] == 0x3000) AddText = " ";
                        else if (myChar.Text[0] == 0x2019) AddText = "'";
                        else                               AddText = myChar.Text.Substring(0,1);
                    } else {
                        AddText = myChar.Text.Substring(0, 1);
                    }

                }
                else if (ch == (char)0x09)
                {
                    Continue = false;
                    IsSpecial = true;
                    AddText = " ";
                }
                else if (ch == ralnonoCodeCR)
                {
                    Continue = false;
                    IsSpecial = true;
                    // The range still grows, but only a source that is not double-byte gets "\r\n"
                    // in the text.
                    if (!AddinLib.IsDoubleBytesLanguage(AddinLib.CurrentEngineSource)) {
                        AddText = "\r\n";
                    } else {
                        AddText = "";
                    }
                }
                else if (ch == (char)0x01)
                {
                    Continue = true;
                    IsSpecial = false;
                    // Control character 0x01 adds a space only for a source that is not
                    // double-byte.
                    if (!AddinLib.IsDoubleBytesLanguage(AddinLib.CurrentEngineSource))
                    {
                        AddText = " ";
                    }
                    else
                    {
                        AddText = "";
                    }
                }
                else if (ch == (char)0x02)
                {
                    Continue = true;
                    IsSpecial = false;
                    AddText = "";
                }
                else if (ch == (char)0x05)
                {
                    Continue = true;
                    IsSpecial = false;
                    AddText = "";
                }
                else
                {
                    // Any other control character, such as a paragraph mark 0x0D, translates the
                    // block, resets the state and marks the next character as a sentence start.
                    // The character itself adds nothing, and a result of 0 or less stops
                    // TranslateSentences.
                    result = await TermTransBlock();
                    InitTransBlock();
                    m_SentenceBegining = true;
                    return result;
                }
            }

            // A new slot is opened only once the current slot holds a range, so m_myTransRanges
            // always has m_lTransCount + 1 entries and only the last may still be null.
            if ((Continue) && (m_myTransRanges[m_lTransCount] != null))
            {
                m_lTransCount++;
                System.Array.Resize(ref m_myTransRanges, (int)(m_lTransCount + 1));
            }

            // The first text character fills the empty slot and later ones move its End, so a slot
            // spans from the first to the last text character of its run.
            if (IsSpecial)
            {
                if (m_myTransRanges[m_lTransCount] == null)
                {
                    m_myTransRanges.SetValue(myChar, m_lTransCount);
                }
                else
                {
                    m_myTransRanges[m_lTransCount].End = myChar.End;
                }
            }

            m_strSource += AddText;

            // Each non-empty piece adds one letter and "\r\n" gets a second, so m_strPosSpec keeps
            // one letter per character. Environment.NewLine from the inline-shape branch is "\r\n"
            // on Windows and gets two as well.
            if ((AddText.Length > 0))
            {
                m_strPosSpec += IsFontStyleChar(myChar);
            }
            if (AddText == "\r\n")
            {
                m_strPosSpec += IsFontStyleChar(myChar);
            }

            return result;

        }
        #endregion

        #region "翻訳作業開始・終了"

        /// <summary>
        /// Saves Word's IME automatic control and ShowAll, turns the first off and the second on,
        /// hands the selection range back through thisRange, then shows the library's cancel dialog
        /// over the active Word window.
        /// </summary>
        private void StartTranslate(ref Word.Range thisRange)
        {
            m_bIMEMode = Application.Options.IMEAutomaticControl;
            Application.Options.IMEAutomaticControl = false;

            m_bShowAll = Application.ActiveWindow.View.ShowAll;
            Application.ActiveWindow.View.ShowAll = true;

            thisRange = Application.Selection.Range;

            // 中断ダイアログ表示
            System.IntPtr hParent = new System.IntPtr(Globals.ThisAddIn.Application.ActiveWindow.Hwnd);
            AddinLib.ShowCancelDialog(_dispatcher, hParent );
        }

        /// <summary>
        /// Hides the dialog first, then restores both saved options only while a window is active;
        /// otherwise they stay as StartTranslate left them.
        /// </summary>
        private void StopTranslate()
        {
            // 中断ダイアログを閉じる
            AddinLib.HideCancelDialog(_dispatcher);

            if (Application.ActiveWindow != null)
            {
                Application.ActiveWindow.View.ShowAll = m_bShowAll;
                Application.Options.IMEAutomaticControl = m_bIMEMode;
            }
        }
        #endregion

        #region "原文の読み取り"
        /// <summary>
        /// Translates one range by consuming it from the front: each pass reads its first
        /// character, moves Start one character forward, then decides whether to enter it. Returns
        /// the last block result, -1 on cancel or when nothing was entered, and -2 when any
        /// exception is thrown, including one from ExecuteTranslation.
        /// </summary>
        private async Task<long> TranslateSentences(Word.Range SelectRange)
        {

            long result = -1;

            try
            {
                Word.Range myRange = SelectRange;

                InitFields();
                InitTransBlock();

                m_SentenceBegining = true;

                while (myRange.Start < myRange.End)
                {
                    if (AddinLib.IsCancel())
                    {
                        result = -1;
                        break;
                    }

                    Word.Range myChar = myRange.Characters[1];

                    char ch;
                    if (myChar.Text != null) ch = myChar.Text[0];
                    else                    ch = (char)0;
                
                    // A paragraph mark that is the only character left is the range's final one
                    // and is skipped, so it never triggers a block; TermTransBlock below
                    // translates what is pending instead.
                    if ( (ch == 0x0D) && (myRange.Start == myRange.End - 1)) {
                        // 最終行の最終行末の改行は翻訳しない
                        break;
                    }

                    object theUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                    object theCount = 1;

                    // Start moves before the skip checks so that each continue still advances;
                    // without it the loop would read the same character forever.
                    myRange.MoveStart(ref theUnit, ref theCount);

                    // 行の先頭の場合の特殊フォントチェック
                    if (m_SentenceBegining && IsSpecialFontUsed(myChar)) continue;

                    // 隠し文字チェック
                    if (IsHiddenFontUsed(myChar)) continue;

                    if (m_SentenceBegining) m_SentenceBegining = false;

                    result = await EntryTransBlock(myChar);

                    // 0 from a canceled engine call or -9 for an over-long block stops reading,
                    // and the pending block stays untranslated.
                    if (result <= 0) break;
                }


                // For example, a range whose characters are all hidden never calls
                // EntryTransBlock, so result stays -1 and nothing is translated.
                if (result > 0) {
                    result = await TermTransBlock();
                }

            }

            catch
            {
                result = -2;
                return result;
            }

            return result;
        }
        #endregion

        #region "通常の翻訳"
        /// <summary>
        /// Writes the result for a block with one range. It selects that range, gives the whole
        /// selection the size of its first printable character, and types the result in the
        /// library's shared Japanese font, falling back to the selection's font when that name is
        /// empty. Insert mode collapses to the end and types "\n" plus the result after the
        /// original. The other mode types over the selection, which replaces the original when
        /// Word's ReplaceSelection option is on. Failed or canceled results return before the
        /// document is touched.
        /// </summary>
        private async Task<long> NormalTranslate()
        {
            string  translatedText = "";
            TranslateResult TR = await ExecuteTranslation(m_strSource, m_strPosSpec);

            if (TR.lResult <= 0) return TR.lResult;

            translatedText = TR.Translated;

            Word.Range thisRange = (Word.Range)m_myTransRanges.GetValue(0);
                
            thisRange.Select();

            string sharedEnglishFontName;
            string sharedJapaneseFontName;
            AddinLib.GetSharedFontName(out sharedEnglishFontName, out sharedJapaneseFontName);

            string oldFontName = "";
            if (Application.Selection.Text != null) oldFontName = Application.Selection.Font.Name;

            if (sharedJapaneseFontName == "")
                sharedJapaneseFontName = oldFontName;

            foreach(Word.Range tmpChar in Application.Selection.Characters )  {
                if(tmpChar.Text[0] >= 0x20)
                {
                    if (Application.Selection.Text == null)
                        break;
                    Application.Selection.Font.Size = tmpChar.Font.Size;
                    break;
            }
            }

            if (m_lTranslateType)
            {
                translatedText = "\n" + translatedText;

                // 挿入モード
                object theDirection = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;
                Application.Selection.Collapse(ref theDirection);

                Application.Selection.Font.Name = sharedJapaneseFontName;
                Application.Selection.TypeText(translatedText);
                Application.Selection.Font.Name = oldFontName;
            }
            else
            {
                if (Application.Selection.Text != null)
                    Application.Selection.Font.Name = sharedJapaneseFontName;

                // 挿入モード
                if (thisRange.Text != Application.Selection.Text) {

                    translatedText = "\n" + translatedText;

                    object theDirection = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;
                    Application.Selection.Collapse(ref theDirection);

                }

                Application.Selection.TypeText(translatedText);

                // FONT設定を戻す
                if (Application.Selection.Text != null) 
                    Application.Selection.Font.Name = oldFontName;
            }
            return TR.lResult;
        }
        #endregion

        #region "複数文の一括翻訳"

        /// <summary>
        /// Writes the result for a block of several ranges. The selection spans from the start of
        /// slot 0 to the end of slot m_lTransCount - 1, which is the last filled slot because
        /// TermTransBlock turned the count into the number of filled slots. Both modes collapse to
        /// the start, so the translation goes before the original. With m_lTranslateType false it
        /// is followed by "\r" and the label 原文：, and with true it is preceded by "\r".
        /// </summary>
        private async Task<long> MultiTranslate()
        {
            string  translatedText = "";

            TranslateResult TR = await ExecuteTranslation(m_strSource, m_strPosSpec);
            if (TR.lResult <= 0) return TR.lResult;

            translatedText = TR.Translated;

            Word.Range thisRangeTop = (Word.Range)m_myTransRanges.GetValue(0);
            Word.Range thisRangeBottom = (Word.Range)m_myTransRanges.GetValue(m_lTransCount - 1 );

            Application.Selection.SetRange(thisRangeTop.Start, thisRangeBottom.End);

            string sharedEnglishFontName;
            string sharedJapaneseFontName;
            AddinLib.GetSharedFontName( out sharedEnglishFontName, out sharedJapaneseFontName);

            string oldFontName = Application.Selection.Font.Name;

            if (sharedJapaneseFontName == "") sharedJapaneseFontName = oldFontName;

            foreach(Word.Range tmpChar in Application.Selection.Characters )  {
                if(tmpChar.Text[0] >= 0x20)
                {
                     Application.Selection.Font.Size = tmpChar.Font.Size;
                     break;
                }
            }

            if (!m_lTranslateType)
            {

                translatedText +=  "\r";

                // 挿入モード
                object theDirection = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
                Application.Selection.Collapse(ref theDirection);

                Application.Selection.Font.Name = sharedJapaneseFontName;
                Application.Selection.TypeText(translatedText);
                Application.Selection.Font.Name = oldFontName;


                Application.Selection.TypeText("原文：");

                // Slot 0 is moved to start after the label, where the original text now begins.
                Word.Range tmpRange = (Word.Range)m_myTransRanges.GetValue(0);
                tmpRange.Start = Application.Selection.End;
                m_myTransRanges.SetValue(tmpRange, 0);

            }
            else
            {

                translatedText = "\r" + translatedText;

                // 挿入モード
                object theDirection = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
                Application.Selection.Collapse(ref theDirection);
                Application.Selection.Font.Name = sharedJapaneseFontName;
                Application.Selection.TypeText(translatedText);
                Application.Selection.Font.Name = oldFontName;
            }

            return TR.lResult;
        }
        #endregion

        #region "翻訳実行"

        /// <summary>
        /// 翻訳作業を実行する
        /// </summary>
        private async Task<TranslateResult> ExecuteTranslation(string strSrc, string strPos)
        {
            try
            {
                CancellationTokenSource cts = new CancellationTokenSource();

                string retStr = "";

                if (strSrc.Length > 8192)
                {
                    return new TranslateResult()
                    {
                        lResult = -9, 
                        Translated = ""
                    };
                }

                retStr = await AddinLib.TranslateAsync(strSrc, cts.Token);

                if (!AddinLib.IsDoubleBytesLanguage(AddinLib.CurrentEngineTarget)) {
                    retStr += " ";
                }

                return new TranslateResult()
                {
                    lResult = 1,
                    Translated = retStr
                };
            }
            catch (OperationCanceledException)
            {

                return new TranslateResult()
                {
                    lResult = 0,
                    Translated = ""
                };

            }
        }
        #endregion

        #region "メイン1 作業開始"

        /// <summary>
        /// Translates the selection in overwrite (false) or insert (true) mode and returns false
        /// only when an exception escapes. The selection check comes before StartTranslate, so a
        /// rejected selection changes no Word option. StopTranslate runs before any message box, so
        /// the dialog is closed and the options restored by then.
        /// </summary>
        private async Task<bool> Translation(bool bInsert)
        {

            string       ErrMsg = "";
            Word.WdSelectionType theType = Word.WdSelectionType.wdNoSelection;

            m_lTranslateType = bInsert;

            m_bIsDoubleBytesSource = AddinLib.IsDoubleBytesLanguage(AddinLib.CurrentEngineSource);

            // Set by StartTranslate, so the catch below knows StopTranslate is owed.
            Word.Range thisRange = null;

            try
            {
                if (!IsSelected(ref ErrMsg, ref theType))
                {
                    MessageBox.Show(ErrMsg, ralnonoAddinName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                StartTranslate(ref thisRange);

                long result = 0;

                if (theType == Word.WdSelectionType.wdSelectionColumn)
                {
                    Word.Cells myCells = Application.Selection.Cells;

                    // Column selections go cell by cell; a cell whose text is only the end-of-cell
                    // mark "\r\a" is skipped, and a result of 0 or less stops the remaining cells.
                    foreach (Word.Cell myCell in myCells)
                    {
                        if (myCell.Range.Text != "\r\a")
                        {
                            Word.Range theRng = myCell.Range;
                            result = await TranslateSentences(theRng);
                            if (result <= 0) break;
                        }
                    }
                }
                else
                {
                    // Normal and row selections are translated as one range.
                    Word.Range theRng = Application.Selection.Range;
                    result = await TranslateSentences(theRng);
                
                }

                StopTranslate();

                // Only -1 (canceled or nothing read) is silent. -9 shows the length message, and 0
                // or -2 shows ralnonoMSG2_2.
                if (result <= 0)
                {
                    if (result == -9)
                    {
                        MessageBox.Show(ralnonoMSG7, ralnonoAddinName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (result != -1)
                    {
                        MessageBox.Show(ralnonoMSG2_2, ralnonoAddinName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch
            {
                if (thisRange != null) StopTranslate();
                return false;
            }
            return true;
        }

        #endregion

        #region "ファイル翻訳実行"
        /// <summary>
        /// Copies the saved file and hands the copy to the library. The copy name puts "_" before
        /// the last dot, so report.docx becomes report_.docx, overwriting any earlier copy. Because
        /// the file on disk is copied, unsaved edits are not in it. A path with no dot makes
        /// Substring throw, which FileTranslation turns into false.
        /// </summary>
        private bool FileTranslate()
        {
            string fileName = Application.ActiveDocument.FullName;

            // A document never saved to disk has no file to copy and gets ralnonoMSG9 instead.
            if (File.Exists(fileName))
            {
                string newName = fileName.Substring(0, fileName.LastIndexOf(".")) + "_" + fileName.Substring(fileName.LastIndexOf("."));
                System.IO.File.Copy(fileName, newName, true);

                AddinLib.LaunchGrinder( newName );
            }
            else
            {
                MessageBox.Show(ralnonoMSG9, ralnonoAddinName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return true;
        }
        #endregion

        #region "エンジン情報"
        /// <summary>
        /// The engine pair, source, target and style accessors forward straight to the library,
        /// which owns the lists and the selected indexes.
        /// </summary>
        public int GetEnginePairCount()
        {
            return AddinLib.EnginePairCount;
        }

        public string GetEnginePairName(int index)
        {
            return AddinLib.GetEnginePairName(index);
        }

        public int GetSelectedEnginePair()
        {
            return AddinLib.SelectedEnginePair;
        }

        public void SetEnginePairIndex(int selectedIndex)
        {
            AddinLib.SetEnginePairIndex(selectedIndex);
        }

        public int GetEngineSourceCount() {
            return AddinLib.EngineSourceCount;
        }

        public string GetEngineSourceName(int index) {
            return AddinLib.GetEngineSourceName(index);
        }

        public int GetSelectedEngineSource()
        {
            return AddinLib.SelectedEngineSource;
        }

        public void SetEngineSourceIndex(int selectedIndex)
        {
            AddinLib.SetEngineSourceIndex(selectedIndex);
        }

        public int GetEngineTargetCount() {
            return AddinLib.EngineTargetCount;
        }

        public string GetEngineTargetName(int index) {
            return AddinLib.GetEngineTargetName(index);
        }

        public int GetSelectedEngineTarget() {
            return AddinLib.SelectedEngineTarget;
        }

        public void SetEngineTargetIndex(int selectedIndex) {
            AddinLib.SetEngineTargetIndex(selectedIndex);
        }

        public int GetEngineStyleCount() {
            return AddinLib.EngineStyleCount;
        }

        public string GetEngineStyleName(int index) {
            return AddinLib.GetEngineStyleName(index);
        }

        public int GetSelectedEngineStyle() {
            return AddinLib.SelectedEngineStyle;
        }

        public void SetEngineStyleIndex(int selectedIndex) {
            AddinLib.SetEngineStyleIndex(selectedIndex);
        }
        #endregion
        

        #region "翻訳実行用ボタン"
        /// <summary>
        /// 上書きで翻訳実行
        /// </summary>
        public async Task<bool> TranslationOverwrite()
        {
            // Returns true without doing anything when no document is open, and false when an
            // exception escapes.
            try
            {
                if (IsDocumentOpen() == false) {
                    return true;
                }

                // false selects overwrite mode in Translation.
                return await Translation(false);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 挿入で翻訳実行
        /// </summary>
        public async Task<bool> TranslationInsert()
        {
            try
            {
                if (IsDocumentOpen() == false) {
                    return true;
                }

                // true selects insert mode in Translation.
                return await Translation(true);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文書全体を翻訳実行
        /// </summary>
        public bool FileTranslation()
        {
            try
            {
                if (IsDocumentOpen() == false) {
                    return true;
                }
                // Exceptions from copying the file reach the catch below and become false.
                return FileTranslate();
            }
            catch
            {

                return false;

            }
        }

        /// <summary>
        /// 選択文字列をTAに送る
        /// </summary>
        public bool SendToTA() {
            // Returns true when no document is open, and false only when normalizing or launching
            // throws.
            try {
                if (IsDocumentOpen() == false)
                {
                    return true;
                }

                string selText = AdjustTextString(GetSelectedText());

                AddinLib.LaunchTranslationAssistant(selText);

            }
            catch {
                return false;
            }
            return true;
        }

        /// <summary>
        /// TAから翻訳結果を受け取る
        /// </summary>
        public bool GetFromTA()
        {
            // Returns true and does nothing with the document.
            return true;
        }

        /// <summary>
        /// 辞書参照ウィンドウ表示
        /// </summary>
        public bool LaunchDictionaryViewer() {
            // Unlike SendToTA, the keyword is the raw selection text, not passed through
            // AdjustTextString, and there is no open-document guard here.
            string keyword = GetSelectedText();
            return AddinLib.LaunchDictionaryViewer(keyword);
        }

        /// <summary>
        /// 翻訳スタイル管理ウィンドウ
        /// </summary>
        public bool LaunchStyleManager() {
            return AddinLib.LaunchStyleManager("");
        }

        /// <summary>
        /// オンラインマニュアル表示
        /// </summary>
        public bool LaunchHtmlHelp() {
            return AddinLib.LaunchHtmlHelp(fHtmlHelpFile, fHelpContents);
        }

        /// <summary>
        /// オンラインマニュアル表示（オンラインサイト）
        /// </summary>
        public bool LaunchHtmlHelpOnline() {
            return AddinLib.LaunchHtmlHelp(fHtmlHelpFile, fHelpContentsOnline);
        }

        /// <summary>
        /// コンテキスト設定
        /// </summary>
        public bool LaunchContextMenuSetup() {
            return AddinLib.LaunchContextMenuSetup();
        }

        /// <summary>
        /// Context menu labels and settings are read from and written to the library unchanged.
        /// </summary>
        public string GetSelectEnginePairContextMenuLabelTO() {
            return AddinLib.GetSelectEnginePairContextMenuLabelTO();
        }

        public string GetSelectEnginePairContextMenuLabelTI() {
            return AddinLib.GetSelectEnginePairContextMenuLabelTI();
        }

        public string GetSelectEnginePairContextMenuLabelTA() {
            return AddinLib.GetSelectEnginePairContextMenuLabelTA();
        }

        public string GetLookupDictionaryContextMenuLabel() {
            return AddinLib.GetLookupDictionaryContextMenuLabel();
        }

        public string GetContextMenuTextContent()
        {
            return AddinLib.GetContextMenuString();
        }
        public string GetContextMenuTextContentSub()
        {
            return AddinLib.GetContextMenuStringSub();
        }
        public bool IsContextMenuVisible()
        {
            return AddinLib.IsContextMenuVisible();
        }
        public void SetEngineTypeContextMenu(int type)
        {
            AddinLib.SetEngineTypeContextMenu(type);
        }
        #endregion

        #region VSTO で生成されたコード

        /// <summary>
        ///デザイナーのサポートに必要なメソッドです。
        ///このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InternalStartup()
        {
            // Hooks the startup and shutdown handlers; without it the dispatcher is not captured
            // and the engine state is not saved.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion

    }
}
