/*
 * Connects the Excel host to a shared translation library (AddinLib) and turns the current
 * selection into text for its translation, viewer and dictionary tools. Ribbon creation builds
 * AddinLib, Startup captures the UI dispatcher, and Shutdown saves engine settings to the same
 * registry subkey that LoadSettings reads. The two translation commands create a fresh
 * OfficeHelperLib and then call Translation, which dispatches on the selection's COM type name.
 * For cell ranges, Translation hands each cell to OneTranslate; shapes are translated directly.
 * Most other public methods forward engine, style and context-menu queries straight to AddinLib.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Excel  = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Threading.Tasks;

namespace Excel2010AddIn
{

   [global::Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
   [global::System.Security.Permissions.PermissionSet(global::System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
   public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase {
      /// <summary>
      /// Creates AddinLib and the ribbon together, once, on the first call, and returns the same
      /// ribbon on later calls. Every method here that touches AddinLib, including
      /// ThisAddIn_Shutdown, depends on this having run first, because no other shown code assigns
      /// AddinLib.
      /// </summary>
      protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() {
          if (ribbon == null) {
              // AddinLib is created before the ribbon, so the ExcelRibbon constructor can already
              // reach the library through this add-in.
              AddinLib = new AddinCommonLibrary.CommonLibrary();
              ribbon = new ExcelRibbon(this);
          }

          return ribbon;
      }

        #region "アドイン変数"
        // 共通ライブラリとリボン
        private AddinCommonLibrary.CommonLibrary AddinLib;
        private ExcelRibbon ribbon;
        /// <summary>
        /// Holds the dispatcher of the thread that ran ThisAddIn_Startup. It is passed to every
        /// ShowCancelDialog and HideCancelDialog call, so the cancel dialog is always driven
        /// through that dispatcher.
        /// </summary>
        private System.Windows.Threading.Dispatcher _dispatcher;
        /// <summary>
        /// Set in ThisAddIn_Startup when the reported OS major version is 10 or higher; otherwise
        /// it keeps its default of false.
        /// </summary>
        private bool IsWIN10;

        // 設定の保存先（HKCU ...\KoryaV28\Addin2007\Excel）とヘルプ
        private const string fRegistrySubkey = "Excel";
        /// <summary>
        /// Both help commands pass this same file to LaunchHtmlHelp. They differ only in which of
        /// the two contents constants below they pass.
        /// </summary>
        private const string fHtmlHelpFile = "Korya_offline_UG.pdf";
        private const string fHelpContents = "";
        private const string fHelpContentsOnline = "";

        // メッセージのタイトル
        private const string ralnonoAddinName = "コリャ英和！2026 for Excel";

        // 改行（Shift+Enter）の文字コード
        private const int ralnonoCodeCR = 11;

        // ErrorMsgDisplay で表示するエラー番号
        private int fGlobalErrorId;

        // セルと図形の操作（コマンドごとに作成）
        private OfficeHelperLibrary.OfficeHelperLib fOfficeHelper;

        // 訳文に合わせてフォントサイズとセルの大きさを調整する
        private bool m_bAutoSizeAdjustMode;

        // 描画重視フォント名（原文側・訳文側）
        private string m_strSrcFont;
        private string m_strDstFont;
        #endregion

        /// <summary>
        /// Exposes the captured dispatcher. The setter replaces the dispatcher used by all later
        /// cancel-dialog calls, so it should only be set to a dispatcher that can show UI.
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return _dispatcher; }
            set { _dispatcher = value; }
        }
        /// <summary>
        /// Captures Dispatcher.CurrentDispatcher on the thread that raises Startup. Any exception
        /// is swallowed, so a failure here leaves _dispatcher or IsWIN10 at their defaults without
        /// any message.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e) {
            try
            {
                //OSがWIN10以上ならtrue
                _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

                // Only the major version is compared, so for example a reported 10.0 sets the flag
                // and 6.3 does not.
                if (Environment.OSVersion.Version.Major  >= 10)
                {
                    IsWIN10 = true;
                }

            }catch(Exception)
            {
            }

        }

        /// <summary>
        /// Writes the engine status under fRegistrySubkey. This is the counterpart of LoadSettings,
        /// so settings changed during the session are read back by the next LoadSettings call.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            AddinLib.SaveEngineStatus(fRegistrySubkey);

        }


        /// <summary>
        /// Excel reports a null ActiveWorkbook when no workbook is open. Every selection-based
        /// command checks this first, before it reads Selection or ActiveSheet.
        /// </summary>
        private bool IsDocumentOpen()
        {
            return (Application.ActiveWorkbook != null);
        }

        /// <summary>
        /// The text of the selection: the text cells of a cell range, row by row, one a line (CR
        /// between), or the text of the selected shapes; "" with no workbook.
        /// </summary>
        private string GetSelectedText()
        {
            if (!this.IsDocumentOpen()) return "";

            // Uses a local helper and a local errorId, so reading the selection for the viewer
            // tools never replaces fOfficeHelper or changes fGlobalErrorId used by the translation
            // commands.
            OfficeHelperLibrary.OfficeHelperLib helper = new OfficeHelperLibrary.OfficeHelperLib();
            System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
            // Microsoft.VisualBasic's TypeName returns the COM type name of the selection, such as
            // "Range". A selection kind with no case below leaves texts empty, so the method
            // returns "".
            switch (Microsoft.VisualBasic.Information.TypeName(Application.Selection))
            {
                case "Range":
                    {
                        Excel.Range rngSelection = (Excel.Range)Application.Selection;
                        Excel.Worksheet activeWorksheet = (Excel.Worksheet)(Application.ActiveSheet);
                        Excel.Range rngUsedRange = activeWorksheet.UsedRange;
                        double dbBegX = 1, dbBegY = 1, dbEndX = 1, dbEndY = 1;
                        int errorId = 0;
                        // TargetRect narrows the selection against the used range and writes the
                        // bounds into the four doubles. A return of 0 means no target, and the
                        // method then returns whatever has been collected, which is "".
                        if (helper.TargetRect(ref Application, ref rngSelection, ref rngUsedRange, ref dbBegX, ref dbBegY, ref dbEndX, ref dbEndY, ref errorId, ref activeWorksheet) == 0) break;
                        // The doubles are truncated to longs and used as 1-based row (X) and
                        // column (Y) indexes into the selection. For example, if TargetRect
                        // reports 1..2 for both, the cells are read in the order [1,1], [1,2],
                        // [2,1], [2,2], that is, row by row.
                        for (long i = (long)dbBegX; i <= (long)dbEndX; i++) {
                            for (long j = (long)dbBegY; j <= (long)dbEndY; j++) {
                                Excel.Range rngCell = rngSelection[i, j];
                                string strText = helper.GetText(ref Application, ref rngCell);
                                // Empty cells are skipped, so they add no blank lines to the
                                // joined result.
                                if (strText != "") texts.Add(strText);
                            }
                        }
                    }
                    break;
                // A single selected rectangle or text box is resolved through GetShapeRange. Its
                // text is added without checking HasText first.
                case "Rectangle":
                case "TextBox":
                    texts.Add(helper.GetShapeRange(ref Application).TextFrame2.TextRange.Text);
                    break;
                case "DrawingObjects":
                    {
                        // With several shapes selected, every shape's text is added in ShapeRange
                        // order, using 1-based indexes.
                        Excel.ShapeRange shapes = ((Excel.DrawingObjects)Application.Selection).ShapeRange;
                        for (int i = 1; i <= shapes.Count; i++) {
                            texts.Add(shapes.Item(i).TextFrame2.TextRange.Text);
                        }
                    }
                    break;
            }
            // The parts are joined with a bare CR, for example "a", "b" gives "a\rb". SendToTA
            // later turns that CR into LF through AdjustTextString, but the viewer commands
            // receive it unchanged.
            return string.Join("\r", texts);
        }




        //--------------------------------------------------------------------
        //	エンジン設定初期化
        //--------------------------------------------------------------------
        public bool LoadSettings()
        {
            // Always returns true. Any failure inside LoadEngineStatus can only show up as an
            // exception.
            AddinLib.LoadEngineStatus(fRegistrySubkey);

            return true;
        }

        /// <summary>
        /// Passes its result from AddinLib through unchanged, with a fixed argument of false.
        /// </summary>
        public bool InitializeEngines()
        {
            return AddinLib.InitializeEngines(false);
        }

        //--------------------------------------------------------------------
        //	スタイル初期化
        //--------------------------------------------------------------------
        public bool InitializeStyles()
        {

            return AddinLib.InitializeStyles();
        }

        //--------------------------------------------------------------------
        //	エンジン状態確認
        //--------------------------------------------------------------------
        public bool IsEngineAvailable()
        {
            // Reads AddinLib's current flag. Nothing is cached here, so each call reflects the
            // library's state at that moment.
            return AddinLib.EngineAvailable;

        }

        /// <summary>
        /// Shows the message chosen by fGlobalErrorId in an OK box titled with ralnonoAddinName.
        /// Callers must set fGlobalErrorId first, either directly (0 or 6) or through TargetRect's
        /// ref argument.
        /// </summary>
        private void ErrorMsgDisplay()
        {
            string strMsg;

            // Ids 0 to 9 each have their own message. For example, 0 reports that no workbook is
            // open, and 6 reports that an error happened during translation.
            switch (fGlobalErrorId)
            {
                case 0:
                    strMsg = "ブックが開いていません";
                    break;
                case 1:
                    strMsg = "何も選択されていません";
                    break;
                case 2:
                    strMsg = "選択範囲内に翻訳対象がありません";
                    break;
                case 3:
                    strMsg = "文字だけ選択してください。";
                    break;
                case 4:
                    strMsg = "対象不明な選択。翻訳できません";
                    break;
                case 5:
                    strMsg = "翻訳エンジン初期化できません";
                    break;
                case 6:
                    strMsg = "翻訳中にエラーが発生しました";
                    break;
                case 7:
                    strMsg = "ユーザにより中断されました";
                    break;
                case 8:
                    strMsg = "選択範囲が複数存在しています";
                    break;
                case 9:
                    strMsg = "翻訳対象となる選択範囲が広すぎます"; ;
                    break;
                // Any id outside 0 to 9, including a negative one, falls through to a generic
                // unknown-cause message.
                default:
                    strMsg = "原因不明エラー";
                    break;
            }

            // MessageBox.Show blocks until the user closes the box, so the command that called
            // ErrorMsgDisplay does not return before then.
            System.Windows.Forms.MessageBox.Show(strMsg,ralnonoAddinName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

         
        /// <summary>
        /// Translates one cell and writes the result back into it. Any exception is caught and
        /// returns false, so a failing cell stops the loop in Translation.
        /// </summary>
        private async Task<bool>  OneTranslate(Excel.Range TargetCell,bool bInsert)
        {
            try
            {
                string strJaSrc;

                double dbX1, dbX2, dbY1, dbY2;

                // Reads the cell text through fOfficeHelper. TranslationOverwrite or
                // TranslationInsert must have created fOfficeHelper before Translation calls this
                // method.
                strJaSrc = fOfficeHelper.GetText(ref Application, ref TargetCell);

                // Shows the cancel dialog again for this cell with a zero window handle. The
                // dialog is then hidden after each cell's translation finishes.
                AddinLib.ShowCancelDialog(_dispatcher, IntPtr.Zero);
                // Uses the library's static CommonLibrary.Token, not a local
                // CancellationTokenSource. If the translation throws or is cancelled, control goes
                // to the catch below, and the cell is left unchanged.
                String translatedTarget = await AddinLib.TranslateAsync(strJaSrc, AddinCommonLibrary.CommonLibrary.Token);

                AddinLib.HideCancelDialog(_dispatcher);

                // Runs only when m_bAutoSizeAdjustMode is true. The font size and cell size are
                // adjusted before the translated text is written.
                if (m_bAutoSizeAdjustMode == true) {
                    dbY1 = 1;
                    dbY2 = 1;
                    dbX1 = 1;
                    dbX2 = 1;
                    // The four doubles start at 1 and are filled in by CalcTargetTextboxRect,
                    // called with the fixed values 600 and 0. bInsert is passed by ref, so this
                    // call can change which write branch runs below.
                    AddinLib.CalcTargetTextboxRect(ref bInsert, 600,
                        0,
                        ref dbY1, ref dbY2, ref dbX1, ref dbX2);

                    double srcFontSize = TargetCell.Font.Size;
                    double srcWidth = (double)TargetCell.Width;
                    double srcHeight = (double)TargetCell.Height;
                    // Takes the cell's current width and height before the resize, then computes
                    // the target font size from the translated text and the computed rectangle,
                    // with the doubles narrowed to float.
                    double dstFontSize = fOfficeHelper.AdjustDstTargetFontSize(TargetCell, translatedTarget, true, (float)dbY1, (float)dbY2, (float)dbX1, (float)dbX2);

                    // Resizes the cell from its original width and height and the new font size.
                    this.fOfficeHelper.ResizeCell(ref TargetCell, srcWidth, srcHeight, dstFontSize);

                }
                // Blocks the calling thread for 100 ms before each cell is written. In a range of
                // 50 cells, this alone adds about 5 seconds.
                Thread.Sleep(100);

                // In overwrite mode, the cell is replaced by the translation and given the
                // destination font. In insert mode, the original text is kept and followed by a
                // newline and the translation.
                if (!bInsert) {
                    fOfficeHelper.PutText(ref Application, ref TargetCell, ref translatedTarget);
                    // m_strDstFont is filled by Translation through GetSharedFontName before any
                    // cell is visited, so OneTranslate should only be reached through Translation.
                    fOfficeHelper.SetFontName(ref Application, ref TargetCell, ref this.m_strDstFont);
                } else {
                    // No font is set in insert mode, so the cell keeps its original font for both
                    // the source text and the translation.
                    fOfficeHelper.PutText(ref Application, ref TargetCell, strJaSrc + "\n" + translatedTarget);
                }
            }
            catch (Exception)
            {
                // Any exception, including a cancelled translation, becomes false. The cancel
                // dialog shown above for this cell may still be open at that point, and
                // Translation's loop then hides it.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works on the current selection, chosen by its COM type name. Handled names are "Range",
        /// "Rectangle", "TextBox" and "DrawingObjects". Any other kind does nothing and still
        /// returns true. The method returns false only when no workbook is open, TargetRect finds
        /// no target or an error is caught, which is shown to the user.
        /// </summary>
        private async Task<bool> Translation(bool bInsert)
        {
            if (!this.IsDocumentOpen())
            {
                fGlobalErrorId = 0;
                ErrorMsgDisplay();
                return (false);
            }

            Excel.Worksheet activeWorksheet = (Excel.Worksheet)(Application.ActiveSheet);

            // The type name decides the branch below. Names not handled there do nothing and still
            // return true.
            string strSelectedKind = Microsoft.VisualBasic.Information.TypeName(Application.Selection);

            m_strSrcFont = "";
            m_strDstFont = "";
            // Both font fields are cleared and then filled by the library. Only m_strDstFont is
            // applied, and only in overwrite mode.
            AddinLib.GetSharedFontName(out m_strSrcFont, out m_strDstFont);

            try
            {
                // Reads the active window handle through Globals.ThisAddIn. If this throws, for
                // example when Excel has no active window, control goes to the catch below, which
                // reports error 6.
                IntPtr hwnd = (IntPtr)Globals.ThisAddIn.Application.ActiveWindow.Hwnd;
                switch (strSelectedKind)
                {
                    case "Range":
                        {
                            Excel.Range rngSelection = (Excel.Range)Application.Selection;
                            Excel.Range rngTargetRange;
                            Excel.Range rngTargetCell;
                            Excel.Range rngUsedRange = activeWorksheet.UsedRange;
                            rngTargetRange = rngSelection;
                            double dbBegX = 1, dbBegY = 1, dbEndX = 1, dbEndY = 1;

                            // fGlobalErrorId is passed by ref, so when TargetRect returns 0, the
                            // id it sets decides the message shown in the else branch.
                            if (fOfficeHelper.TargetRect(ref Application, ref rngTargetRange, ref rngUsedRange, ref dbBegX, ref dbBegY, ref dbEndX, ref dbEndY, ref fGlobalErrorId, ref activeWorksheet) != 0)
                            {
                                AddinLib.ShowCancelDialog(_dispatcher, hwnd);

                                // The bounds are truncated once to longs. Rows run from lBegX to
                                // lEndX and columns from lBegY to lEndY, all relative to the
                                // selection.
                                long lBegY = (long)dbBegY, lEndY = (long)dbEndY, lBegX = (long)dbBegX, lEndX = (long)dbEndX;
                                // Cells are processed row by row, each row from left to right,
                                // which is the same order GetSelectedText uses.
                                for (long i = lBegX; i <= lEndX; i++) {
                                    rngTargetCell = rngTargetRange[i, lBegY];
                                    // Activates the first cell of each row before that row's cells
                                    // are translated, so the active cell moves down the sheet as
                                    // the work goes on.
                                    rngTargetCell.Activate();
                                    for (long j = lBegY; j <= lEndY; j++) {
                                        rngTargetCell = rngTargetRange[i, j];
                                        // The first cell that fails stops the whole range. Cells
                                        // already translated keep their new text, and the method
                                        // returns true without showing an error.
                                        if (await this.OneTranslate(rngTargetCell, bInsert) == false) {
                                            AddinLib.HideCancelDialog(_dispatcher);
                                            return true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No cancel dialog has been shown on this path, so only the
                                // message for TargetRect's error id is displayed.
                                ErrorMsgDisplay();
                                return (false);
                            }
                        }
                        break;
                    case "Rectangle":
                        {
                            Excel.Shape shSelection;
                            // Resolves the selected shape through the helper. A shape without text
                            // breaks out to the final HideCancelDialog, which then runs without a
                            // preceding Show.
                            shSelection = fOfficeHelper.GetShapeRange(ref Application);
                            //go on textbox only
                            if (shSelection.TextFrame2.HasText != Office.MsoTriState.msoTrue) break;

                            // The dialog is shown only after the text check, so a shape with no
                            // text never opens it.
                            AddinLib.ShowCancelDialog(_dispatcher, hwnd);

                            string strJaSrc = shSelection.TextFrame2.TextRange.Text;

                            // A new source is created for each command. Only
                            // OperationCanceledException from this await is swallowed; any other
                            // error reaches the outer catch and shows error 6.
                            CancellationTokenSource cts = new CancellationTokenSource();

                            String translatedTarget = "";
                            try
                            {
                                translatedTarget = await AddinLib.TranslateAsync(strJaSrc,cts.Token);

                                // Same write rule as OneTranslate, applied to the shape's
                                // TextFrame2: overwrite replaces the text and sets the destination
                                // font, and insert appends the translation after a newline.
                                if (!bInsert)
                                {
                                    shSelection.TextFrame2.TextRange.Text = translatedTarget;
                                    shSelection.TextFrame2.TextRange.Font.Name = this.m_strDstFont;
                                }
                                else
                                {
                                    shSelection.TextFrame2.TextRange.Text = strJaSrc + "\n" + translatedTarget;
                                    //リサイズしない防止のため、以降フォント規定再設定は　しない。
                                }
                            }
                            catch (OperationCanceledException)
                            {
                            }

                        }
                        break;
                    // Handled exactly like "Rectangle". A change to one branch needs the same
                    // change in the other to keep the two shape kinds consistent.
                    case "TextBox":
                        {
                            Excel.Shape shSelection;
                            shSelection = fOfficeHelper.GetShapeRange(ref Application);

                            //go on textbox only
                            if (shSelection.TextFrame2.HasText != Office.MsoTriState.msoTrue) break;

                            AddinLib.ShowCancelDialog(_dispatcher, hwnd);
                            string strJaSrc;
                            strJaSrc = shSelection.TextFrame2.TextRange.Text;

                            CancellationTokenSource cts = new CancellationTokenSource();
                            String translatedTarget = "";
                            try
                            {
                                translatedTarget = await AddinLib.TranslateAsync(strJaSrc,cts.Token);

                                if (!bInsert)
                                {
                                    shSelection.TextFrame2.TextRange.Text = translatedTarget;
                                    shSelection.TextFrame2.TextRange.Font.Name = this.m_strDstFont;
                                }
                                else
                                {
                                    shSelection.TextFrame2.TextRange.Text = strJaSrc + "\n" + translatedTarget;
                                    //リサイズしない防止のため、以降フォント規定再設定は　しない。
                                }
                            }
                            catch (OperationCanceledException)
                            {
                            }
                        }
                        break;
                    case "DrawingObjects":
                        {

                            Excel.DrawingObjects shSelections;
                            // The as cast yields null if the selection is not DrawingObjects, and
                            // then the branch exits without showing the dialog.
                            shSelections = Application.Selection as Excel.DrawingObjects;

                            if (shSelections == null) break;
                            AddinLib.ShowCancelDialog(_dispatcher, hwnd);

                            // The count is read once before the loop. Shapes are visited by
                            // 1-based index in ShapeRange order.
                            int iCount = shSelections.ShapeRange.Count;
                            for (int i = 1; i <= iCount; i++)
                            {
                                Excel.Shape shape = shSelections.ShapeRange.Item(i);
                                // Shapes without text are skipped. Only shapes with text are
                                // translated and rewritten.
                                if (shape.TextFrame2.HasText != Office.MsoTriState.msoTrue)
                                    continue;

                                string strJaSrc = shape.TextFrame2.TextRange.Text;

                                // Each shape gets its own token source. A cancellation on one
                                // shape is swallowed and the loop moves on to the next shape.
                                CancellationTokenSource cts = new CancellationTokenSource();
                                String translatedTarget = "";
                                try
                                {
                                    translatedTarget = await AddinLib.TranslateAsync(strJaSrc,cts.Token);

                                    if (!bInsert)
                                    {
                                        shape.TextFrame2.TextRange.Text = translatedTarget;


                                        shape.TextFrame2.TextRange.Font.Name = this.m_strDstFont;
                                    }
                                    else
                                    {
                                        shape.TextFrame2.TextRange.Text = strJaSrc + "\n" + translatedTarget;
                                        //リサイズしない防止のため、以降フォント規定再設定は　しない。
                                    }
                                }
                                catch (OperationCanceledException)
                                {
                                }

                            }

                        }
                        break;
                    // Any other selection kind changes nothing. It still reaches the final
                    // HideCancelDialog and returns true.
                    default:
                        {

                        }
                        break;
                }


            }
            catch (Exception)
            {
                // The cancel dialog is closed before the error message is shown.
                fGlobalErrorId = 6;
                AddinLib.HideCancelDialog(_dispatcher);
                ErrorMsgDisplay();
                return (false);
            }
            // Runs for every path that did not return earlier. This includes paths where a shape
            // had no text.
            AddinLib.HideCancelDialog(_dispatcher);

            // Reached after every completed branch. This also covers the default case and shapes
            // with no text.
            return true;
        }

        /// <summary>
        /// Overwrite command: the translation replaces the original text. Exceptions that escape
        /// Translation are turned into false here without a message.
        /// </summary>
        public async Task<bool> TranslationOverwrite()
        {
            try
            {
                // A new helper is created for each command. Translation and OneTranslate both use
                // this field, so it must be assigned before Translation runs.
                fOfficeHelper = new OfficeHelperLibrary.OfficeHelperLib();
                return await Translation(false);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Insert command: the same flow as TranslationOverwrite with bInsert set to true, so the
        /// translation is added after the original text and no font is changed.
        /// </summary>
        public async Task<bool> TranslationInsert()
        {
            try
            {
                fOfficeHelper = new OfficeHelperLibrary.OfficeHelperLib();
                return await Translation(true);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Cleans selected text before it goes to the translation assistant. Characters at or above
        /// the space character are kept. CR and ralnonoCodeCR become LF, and tab becomes a space. Every
        /// other control character is dropped. For example, "a\tb\rc" becomes "a b\nc". A null
        /// input, or an exception, gives "".
        /// </summary>
        private string AdjustTextString(string src)
        {
            // Starts empty, so a null src or an exception partway through gives "" or whatever has
            // been built so far. An exception partway through is caught and returns the partial
            // text.
            string AdjustedString = "";

            try{
                int i, iLen;
                char cTemp;
                string strTmp;

                if (src!= null)
                {
                    iLen = src.Length;
                    for (i = 0; i < iLen; i++)
                    {
                        cTemp = src[i];

                        strTmp = "";
                        // Everything from the space character up is kept as is, including all
                        // non-ASCII characters. The checks below handle only the control
                        // characters under 32.
                        if (cTemp >= ' ')
                        {
                            strTmp = cTemp.ToString();
                        }
                        else if (cTemp == '\r')
                        {
                            strTmp = "\n";
                        }
                        else if (cTemp == '\t')
                        {
                            strTmp = " ";
                        }
                        else if (cTemp == ralnonoCodeCR)
                        {
                            strTmp = "\n";
                        }
                        else if (cTemp == 1) // Chr(1)
                        {
                            strTmp = "";
                        }
                        else if (cTemp == 2) // Chr(2)
                        {
                            strTmp = "";
                        }
                        else if (cTemp == 5) // Chr(5)
                        {
                            strTmp = "";
                        }
                        else
                        {
                            strTmp = "";
                        }

                        // Builds the result one character at a time by string concatenation, so
                        // the cost grows with the square of the input length.
                        AdjustedString += strTmp;
                    }
                }
            }
            catch
            {
            }

            return AdjustedString;
        }

        /// <summary>
        /// Sends the cleaned selection text to the translation assistant. It returns false only
        /// when an exception is thrown.
        /// </summary>
        public bool SendToTA()
        {
            try
            {
                if (!this.IsDocumentOpen())
                {
                    // With no workbook open, nothing is launched, yet the method still reports
                    // success.
                    return true;
                }

                // The CR-joined selection text is cleaned before launch, so CR and ralnonoCodeCR
                // line breaks arrive as LF and tabs arrive as spaces.
                string SelectedText = AdjustTextString(GetSelectedText());

                AddinLib.LaunchTranslationAssistant(SelectedText);
            }
            catch (Exception)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Unlike SendToTA, this passes the raw CR-joined selection text without cleaning it.
        /// Exceptions are not caught here.
        /// </summary>
        public bool LaunchTranslationViewer()
        {
            string SelectedText = GetSelectedText();

            return AddinLib.LaunchTranslationViewer(SelectedText);
        }
        /// <summary>
        /// Same as LaunchTranslationViewer, but for the dictionary viewer: it passes the raw
        /// selection text and returns the library's result.
        /// </summary>
        public bool LaunchDictionaryViewer()
        {
            string SelectedText = GetSelectedText();
            return AddinLib.LaunchDictionaryViewer(SelectedText);
        }
        public bool LaunchStyleManager()
        {
            string EnginePairsName = "";

            return AddinLib.LaunchStyleManager(EnginePairsName);
        }

        /// <summary>
        /// Passes the help file with the local contents constant.
        /// </summary>
        public bool LaunchHtmlHelp()
        {
            return AddinLib.LaunchHtmlHelp(fHtmlHelpFile, fHelpContents);
        }

        /// <summary>
        /// Passes the same help file with the online contents constant.
        /// </summary>
        public bool LaunchHtmlHelpOnline()
        {
            return AddinLib.LaunchHtmlHelp(fHtmlHelpFile, fHelpContentsOnline);
        }

        public bool LaunchContextMenuSetup()
        {
            return AddinLib.LaunchContextMenuSetup();
            
        }


        ////////////////////////////////////////////////////////////////////////////////////////////////
        // 右クリックメニュー制御
        ////////////////////////////////////////////////////////////////////////////////////////////////
        //右クリックメニューのテキストを反映する。
        public String GetSelectEnginePairContextMenuLabelTO()
        {
            // This block of context-menu label and visibility methods forwards to AddinLib and
            // returns its values unchanged.
            return AddinLib.GetSelectEnginePairContextMenuLabelTO();
        }
        public String GetSelectEnginePairContextMenuLabelTI()
        {
            return AddinLib.GetSelectEnginePairContextMenuLabelTI();
        }
        public String GetSelectEnginePairContextMenuLabelTA()
        {
            return AddinLib.GetSelectEnginePairContextMenuLabelTA();
        }

        public String GetLookupDictionaryContextMenuLabel()
        {
            return AddinLib.GetLookupDictionaryContextMenuLabel();
        }
        public String GetGCTSelectEnginePairContextMenuLabelTO()
        {
            return AddinLib.GetGCTSelectEnginePairContextMenuLabelTO();
        }
        public String GetGCTSelectEnginePairContextMenuLabelTI()
        {
            return AddinLib.GetGCTSelectEnginePairContextMenuLabelTI();
        }

        public String GetContextMenuTextContent()
        {
            return AddinLib.GetContextMenuString();
        }
        public String GetContextMenuTextContentSub()
        {
            return AddinLib.GetContextMenuStringSub();
        }
        public bool IsContextMenuVisible()
        {
            return AddinLib.IsContextMenuVisible();
        }
        /// <summary>
        /// Passes the type value straight to AddinLib without checking it.
        /// </summary>
        public void SetEngineTypeContextMenu(int type)
        {
            AddinLib.SetEngineTypeContextMenu(type);
        }

        ////

        public int GetEnginePairCount()
        {
            // The engine-pair group provides a count, a name by index, the selected index and a
            // setter. Indexes are passed to AddinLib unchecked, so range rules are whatever the
            // library enforces.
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

        ////

        public int GetEngineSourceCount()
        {
            // The engine-source group follows the same count, name, selected and set pattern as
            // the engine pairs.
            return AddinLib.EngineSourceCount;
        }

        public string GetEngineSourceName(int index)
        {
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

        ////

        public int GetEngineTargetCount()
        {
            // The engine-target group follows the same pattern. Its selected index is read from
            // AddinLib each time, not cached here.
            return AddinLib.EngineTargetCount;
        }

        public string GetEngineTargetName(int index)
        {
            return AddinLib.GetEngineTargetName(index);
        }

        public int GetSelectedEngineTarget()
        {

            return AddinLib.SelectedEngineTarget;
        }

        public void SetEngineTargetIndex(int selectedIndex)
        {
            AddinLib.SetEngineTargetIndex(selectedIndex);
        }

        ////

        public int GetEngineStyleCount()
        {
            // The engine-style group follows the same pattern as the other three groups.
            return AddinLib.EngineStyleCount;
        }

        public string GetEngineStyleName(int index)
        {
            return AddinLib.GetEngineStyleName(index);
        }

        public int GetSelectedEngineStyle()
        {
            return AddinLib.SelectedEngineStyle;
        }

        public void SetEngineStyleIndex(int selectedIndex)
        {
            AddinLib.SetEngineStyleIndex(selectedIndex);
        }
        #region VSTO の編集用に生成されたコード

        /// <summary>
        /// デザイナのサポートに必要なメソッドです。
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InternalStartup()
        {
            // Attaches the Startup and Shutdown handlers. FinishInitialization calls this just
            // before OnStartup, so the handlers are in place when Startup is raised.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
        #endregion

        /// <summary>
        /// Created in InitializeControls. It must exist before BeginInitialization calls BeginInit
        /// on it and before OnShutdown disposes it.
        /// </summary>
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;

        internal Microsoft.Office.Tools.SmartTagCollection VstoSmartTags;

        private global::System.Object missing;

        /// <summary>
        /// Assigned in Initialize from the host item. Every Excel call in this class goes through
        /// this field or through Globals.ThisAddIn.Application, which points to the same object.
        /// </summary>
        internal global::Microsoft.Office.Interop.Excel.Application Application;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, global::System.IServiceProvider serviceProvider) : 
                base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            // Stores the factory in Globals before any initialization. InitializeControls later
            // casts Globals.Factory to create the task pane and smart tag collections.
            this.missing = global::System.Type.Missing;
            Globals.Factory = factory;
        }
        
        #region Generated by VSTO

        /// <summary>
        /// Required by the Visual Studio Tools for Office designer.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize() {
            // Order matters here: Application and Globals.ThisAddIn are set before the cached
            // data, controls and components are set up, so those steps can already reach the host.
            base.Initialize();
            this.Application = base.GetHostItem<Microsoft.Office.Interop.Excel.Application>(typeof(Microsoft.Office.Interop.Excel.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }
        
        /// <summary>
        /// このメソッドは ThisAddInBase.Initialize メソッドへの最後の呼び出しとして呼び出され、
        /// アドインのプロジェクト アイテムのコードを含めることはできません。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization() {
            // The handlers must be attached before OnStartup raises Startup. Otherwise
            // ThisAddIn_Startup would not run, and the dispatcher would never be captured.
            this.InternalStartup();
            this.OnStartup();
        }
        
        /// <summary>
        /// このメソッドは ThisAddInBase.InitializeCachedData メソッドへの最後の呼び出しとして呼び出され、
        /// アドインのプロジェクト アイテムのコードを含めることはできません。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings() {
            // Wraps BindToData between BeginInitialization and EndInitialization, which open and
            // close the init scope in mirror order.
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData() {
            // Without a DataHost, nothing is cached. Cached data is filled only once the host
            // reports that its cache is initialized.
            if ((this.DataHost == null)) {
                return;
            }
            if (this.DataHost.IsCacheInitialized) {
                this.DataHost.FillCachedData(this);
            }
        }
        
        /// <summary>
        /// このメソッドはアドイン プロパティ データボンディングに必要です。
        /// アドインのプロジェクト アイテムのコードを含めることはできません。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData() {
        }
        
        /// <summary>
        /// このメソッドはアドイン プロパティ データボンディングに必要です。
        /// アドインのプロジェクト アイテムのコードを含めることはできません。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName) {
            // StartCaching, StopCaching, IsCached and NeedsFill each forward the member name to
            // DataHost for this add-in. They assume DataHost is not null.
            this.DataHost.StartCaching(this, MemberName);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName) {
            this.DataHost.StopCaching(this, MemberName);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName) {
            return this.DataHost.IsCached(this, MemberName);
        }
        
        /// <summary>
        /// このメソッドはデザイナのサポートに必要です。
        /// アドインのプロジェクト アイテムのコードを含めることはできません。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization() {
            // Calls BeginInit on the add-in, then on CustomTaskPanes, then on VstoSmartTags. Both
            // collections must already exist, which InitializeControls ensures.
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
            this.VstoSmartTags.BeginInit();
        }
        
        /// <summary>
        /// このメソッドはデザイナのサポートに必要です。
        /// アドインのプロジェクト アイテムのコードを含めることはできません。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization() {
            // Ends initialization in reverse order to BeginInitialization, so the smart tags close
            // first and the add-in itself closes last.
            this.VstoSmartTags.EndInit();
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls() {
            // Both collections are created through the factory stored by the constructor, with
            // this add-in as their owner.
            this.CustomTaskPanes = ((Microsoft.Office.Tools.Factory)(Globals.Factory)).CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
            this.VstoSmartTags = ((Microsoft.Office.Tools.Factory)(Globals.Factory)).CreateSmartTagCollection(null, null, "VstoSmartTags", "VstoSmartTags", this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName) {
            // Reports whether DataHost still has to fill the named member for this add-in.
            return this.DataHost.NeedsFill(this, MemberName);
        }

        /// <summary>
        /// このメソッドは、AddinBase の Shutdown メソッドへの最後の呼び出しとして呼び出され、アドインのプロジェクト アイテムのコードを含めることはできません。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown() {
            // Disposes the smart tags and then the task panes before the base shutdown runs.
            VstoSmartTags.Dispose();
            CustomTaskPanes.Dispose();
            base.OnShutdown();
        }
        #endregion


    }
}
