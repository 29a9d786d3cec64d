/*
 * Translates the text of a Word document in place. It reads the document one character at a time
 * and groups the characters into blocks. Each block's text goes to an external translation helper,
 * and the result is typed back through the active window's Selection. RALNONOTrans sets up the
 * static state, runs TranslateSentences over the body and then over text held in shapes, and
 * restores the view at the end. TranslateSentences feeds each visible character to
 * EntryTransBlock, which gathers source text and its document ranges until a break character hands
 * the block to TermTransBlock. All state is static, so two runs at once would share it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace SupportOffice
{
    public static class WordTranslator
    {
        /// <summary>
        /// コリャ英和！の本体ツール名
        /// </summary>
        public const string RALNONO_TOOLBAR = "コリャ英和！2026";
        /// <summary>
        /// このプログラムの説明
        /// </summary>
        public const string AddinName = "コリャ英和！2026 ファイル翻訳 for Word";

        public const string LaunchAppWorning = "翻訳処理のためMicrosoft Wordを起動しています。\r\n" +
            "翻訳が終了するまでMicrosoft Wordを使用しないでください。";
        public const string CloseAppWorning = "翻訳処理のためMicrosoft Wordを起動しています。\r\n" +
            "Microsoft Wordを閉じるには、「終了」でなく「閉じる」を実行してください。";

        /// <summary>
        /// Values of the lType argument. NormalTranslate and MultiTranslate compare
        /// m_lTranslateType against these to choose between writing over the original and appending
        /// the translation after it.
        /// </summary>
        public const long ralnonoOverWrite = 1L;
        public const long ralnonoInsert = 2L;

        public const string ralnonoMSG1_1 = "翻訳モジュールの起動に失敗しました。";
        public const string ralnonoMSG1_2 = "コリャ英和！2026が正しくインストールされていることを確認してください。";
        public const string ralnonoMSG2_2 = "翻訳処理中にエラーが発生しました。処理を中断します。";
        public const string ralnonoMSG2_3 = "翻訳処理中に例外エラーが発生しました。処理を中断します。";

        /// <summary>
        /// Character codes that EntryTransBlock and AdjustString compare against the first char of
        /// each Word character. Codes 9 and 11 are turned into text, and codes 1, 2 and 5 close the
        /// current range. Code 13 matches no branch in EntryTransBlock, so it falls to the branch
        /// that ends the whole block.
        /// </summary>
        public const int ralnonoCodeInlineShape = 1;
        public const int ralnonoCodeFootnote = 2;
        public const int ralnonoCodeComment = 5;
        public const int ralnonoCodeTAB = 9;
        public const int ralnonoCodeCR = 11;
        public const int ralnonoCodeCRLF = 13;

        public const int msoCanvas = 20;
        public const int msoGroup = 6;
        public const int msoText = 17;

        private static long m_lTranslateType;
        private static string m_strSourceLanguage;
        private static string m_strTargetLanguage;
        /// <summary>
        /// Document ranges that hold the translatable characters of the current block. While a
        /// block is open, m_lTransCount indexes the last slot, which stays null until a
        /// translatable character fills it. After TermTransBlock runs, m_lTransCount is the number
        /// of filled ranges.
        /// </summary>
        private static Word.Range[] m_myFieldRanges;
        private static long m_lFieldCount;
        private static long m_lTransCount;
        private static Word.Range[] m_myTransRanges;
        /// <summary>
        /// Text sent to the translator for the current block. It also holds the substitute strings
        /// for non-translated items, such as the field marker or a newline for an inline shape.
        /// </summary>
        private static string m_strSource;
        /// <summary>
        /// Number of the field the previous character was in, starting at 1, or 0 after
        /// InitTransBlock. The field marker is added only once for each run of characters from the
        /// same field.
        /// </summary>
        private static long m_lPreField;
        private static bool m_bShowAll;
        /// <summary>
        /// True at the start of a pass and after each block end. While it is true, characters in
        /// symbol fonts are skipped. It becomes false as soon as a visible character is entered.
        /// </summary>
        private static bool m_bSentenceBegining;
        private static string m_strSrcFont;
        private static string m_strDstFont;

        /// <summary>
        /// Set by RALNONOTrans before any pass and cleared after a run that ends without an
        /// exception. StartTranslate, StopTranslate, InitFields and the two translate methods use
        /// these fields.
        /// </summary>
        private static Word.Application g_wdApplication;
        private static Word.Document g_wdDocRead;

        /// <summary>
        /// Set per run from the language settings. A single-byte source gets newlines or spaces in
        /// place of breaks and inline shapes, and a single-byte target gets a trailing space after
        /// each translation.
        /// </summary>
        private static bool m_bIsDoubleBytesSource = false;
        private static bool m_bIsDoubleBytesTarget = false;
        private static int m_nNMTFlag = 0;

        private static SolviDex.XlateHelper fHelper;

        /// <summary>
        /// Counts the characters in shape text, walking the shapes in the same way as the shape
        /// pass in RALNONOTrans. A group counts only its text boxes. A canvas counts the text boxes
        /// inside its groups plus its other items that have text. Any other shape counts only when
        /// TextFrame.HasText is -1, which is the Office true value. Any exception is shown in a
        /// message box, and the count then becomes 0.
        /// </summary>
        public static long CountShapesCharacters(Word.Document wdDocRead)
        {
            long lCount = 0;
            try
            {
                foreach (Word.Shape wdShape in wdDocRead.Content.ShapeRange)
                {
                    switch (wdShape.Type)
                    {
                        case MsoShapeType.msoGroup:
                            foreach (object subShape in wdShape.GroupItems)
                            {
                                if (subShape is Word.Shape shape && shape.Type == MsoShapeType.msoTextBox)
                                {
                                    lCount += shape.TextFrame.TextRange.Characters.Count;
                                }
                            }
                            break;
                        case MsoShapeType.msoCanvas:
                            foreach (object subShape in wdShape.GroupItems)
                            {
                                if (subShape is Word.Shape shape)
                                {
                                    if (shape.Type == MsoShapeType.msoGroup)
                                    {
                                        foreach (object subGroupShape in shape.GroupItems)
                                        {
                                            if (subGroupShape is Word.Shape groupShape && groupShape.Type == MsoShapeType.msoTextBox)
                                            {
                                                lCount += groupShape.TextFrame.TextRange.Characters.Count;
                                            }
                                        }
                                    }
                                    else if (shape.TextFrame.HasText == -1)
                                    {
                                        lCount += shape.TextFrame.TextRange.Characters.Count;
                                    }
                                }
                            }
                            break;

                        default:
                            if (wdShape.TextFrame.HasText == -1)
                            {
                                lCount += wdShape.TextFrame.TextRange.Characters.Count;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return 0;
            }
            return lCount;
        }

        /// <summary>
        /// Returns true only when the body pass and every shape pass finish with a positive result.
        /// A cancel (-1) returns false without a message. Any other non-positive result returns
        /// false and shows the processing-error message. An exception stops the run, shows the
        /// exception text and then the interruption message, and returns false.
        /// </summary>
        public static bool RALNONOTrans(object xlateHelper, Word.Application wdApplication, Word.Document wdDocRead, long lType, int nNMTFlag)
        {
            bool bStatus = true;

            try
            {
                m_nNMTFlag = nNMTFlag;
                bStatus = true;
                m_lTranslateType = lType;
                // Every flag translates through the helper handed in. With flag 0 the engine pair
                // is read; with flag 1 only the double-byte settings come from the shared engine
                // pair and preference; other values change neither and keep the settings from the
                // previous run.
                fHelper = xlateHelper as SolviDex.XlateHelper;
                if (m_nNMTFlag == 0)
                {
                    if (!LoadEngine())
                    {
                        MessageBox.Show(ralnonoMSG1_1 + Environment.NewLine + ralnonoMSG1_2, AddinName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    m_bIsDoubleBytesSource = IsDoubleBytesLanguage(m_strSourceLanguage);
                    m_bIsDoubleBytesTarget = IsDoubleBytesLanguage(m_strTargetLanguage);
                }
                else
                {
                    if (m_nNMTFlag == 1)
                    {
                        m_bIsDoubleBytesSource = IsDoubleBytesLanguage(SupportCommonModule.GetCurrentEnginePair());
                        m_bIsDoubleBytesTarget = IsDoubleBytesLanguage(SupportCommonModule.GetCurrentEnginePref());
                    }
                }

                g_wdApplication = wdApplication;
                g_wdDocRead = wdDocRead;
                // Setting UserControl to false tells Word that the document is under program
                // control rather than the user's.
                g_wdDocRead.UserControl = false;

                StartTranslate();

                long lBlockLen = 0;
                // The range spans from the start of the first paragraph to the end of the last, so
                // it covers the whole main body.
                Word.Range myRange = wdDocRead.Range(wdDocRead.Paragraphs[1].Range.Start, wdDocRead.Paragraphs[wdDocRead.Paragraphs.Count].Range.End);

                lBlockLen = TranslateSentences(wdDocRead, myRange);

                // Shapes are walked only when the body pass returned a positive value. Each shape
                // pass starts a new block, because TranslateSentences resets the block state.
                if (lBlockLen > 0)
                {
                    if (wdDocRead.Shapes.Count > 0)
                    {
                        foreach (Word.Shape wdShape in wdDocRead.Content.ShapeRange)
                        {
                            switch (wdShape.Type)
                            {
                                case MsoShapeType.msoGroup:
                                    if (wdShape.GroupItems.Count > 0)
                                    {
                                        foreach (object subShape in wdShape.GroupItems)
                                        {
                                            if (lBlockLen > 0 && subShape is Word.Shape shape && shape.Type == MsoShapeType.msoTextBox)
                                            {
                                                // A shape pass runs only while every pass before
                                                // it succeeded, so the first cancel or failure
                                                // stops the walk and decides the status below.
                                                lBlockLen = TranslateSentences(wdDocRead, shape.TextFrame.TextRange);
                                            }
                                        }
                                    }
                                    break;
                                case MsoShapeType.msoCanvas:
                                    if (wdShape.GroupItems.Count > 0)
                                    {
                                        foreach (object subShape in wdShape.GroupItems)
                                        {
                                            if (subShape is Word.Shape shape)
                                            {
                                                if (shape.Type == MsoShapeType.msoGroup)
                                                {
                                                    if (shape.GroupItems.Count > 0)
                                                    {
                                                        foreach (object subGroupShape in shape.GroupItems)
                                                        {
                                                            if (lBlockLen > 0 && subGroupShape is Word.Shape groupShape && groupShape.Type == MsoShapeType.msoTextBox)
                                                            {
                                                                lBlockLen = TranslateSentences(wdDocRead, groupShape.TextFrame.TextRange);
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (lBlockLen > 0 && shape.TextFrame.HasText == -1)
                                                {
                                                    lBlockLen = TranslateSentences(wdDocRead, shape.TextFrame.TextRange);
                                                }
                                            }
                                        }
                                    }
                                    break;

                                default:
                                    if (lBlockLen > 0 && wdShape.TextFrame.HasText == -1)
                                    {
                                        lBlockLen = TranslateSentences(wdDocRead, wdShape.TextFrame.TextRange);
                                    }
                                    break;
                            }
                        }
                    }
                }

                // The window view and visibility are restored before the status is judged, so the
                // user's view comes back even when translation failed or was cancelled.
                StopTranslate();
                UnloadEngine();

                // A result of -2 comes from TranslateSentences, which has already shown the
                // exception text. This branch then adds the general processing-error message.
                if (lBlockLen <= 0)
                {
                    if (lBlockLen == -1)
                    {
                        bStatus = false;
                    }
                    else
                    {
                        bStatus = false;
                        MessageBox.Show(ralnonoMSG2_2, AddinName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                g_wdDocRead = null;
                g_wdApplication = null;

                return bStatus;
            }
            catch (Exception e)
            {
                StopTranslate();
                UnloadEngine();
                MessageBox.Show(e.Message);
                MessageBox.Show(ralnonoMSG2_3, AddinName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }
        }

        /// <summary>
        /// Splits the current engine pair at the first " to ", ignoring case, and the 4 added to
        /// the index is the length of that separator. For example, "English to Japanese" gives
        /// index 7, source "English" and target "Japanese". When the separator is missing or at
        /// position 0, both language fields keep their previous values. Errors are passed to
        /// AddInErr and make the method return false.
        /// </summary>
        private static bool LoadEngine()
        {
            bool bLoad = false;
            try
            {
                string currentPair = SupportCommonModule.GetCurrentEnginePair();
                int sepIdx = currentPair.IndexOf(" to ", StringComparison.OrdinalIgnoreCase);
                if (sepIdx > 0)
                {
                    m_strSourceLanguage = currentPair.Substring(0, sepIdx);
                    m_strTargetLanguage = currentPair.Substring(sepIdx + 4);
                }
                SupportCommonModule.GetSharedFontName(ref m_strSrcFont, ref m_strDstFont);
                bLoad = true;
            }
            catch (Exception e)
            {
                SupportCommonModule.AddInErr(e, "");
            }
            return bLoad;
        }

        private static void UnloadEngine()
        {
        }

        /// <summary>
        /// Saves the ShowAll setting before forcing it on, so StopTranslate can put it back. The
        /// application is minimized and made visible because the translate methods work through the
        /// active window's Selection.
        /// </summary>
        private static void StartTranslate()
        {
            m_bShowAll = g_wdDocRead.ActiveWindow.View.ShowAll;
            g_wdDocRead.ActiveWindow.View.ShowAll = true;

            g_wdApplication.WindowState = Word.WdWindowState.wdWindowStateMinimize;
            g_wdApplication.Visible = true;
        }

        /// <summary>
        /// Restores ShowAll only when the document still has an active window, then hides Word.
        /// </summary>
        private static void StopTranslate()
        {
            if (g_wdDocRead.ActiveWindow != null)
            {
                g_wdDocRead.ActiveWindow.View.ShowAll = m_bShowAll;
            }
            g_wdApplication.Visible = false;
        }


        /// <summary>
        /// Collects the code range of each field from the whole story of the current selection.
        /// Each range is widened by one character on both sides so that it also covers the field's
        /// enclosing characters. Any exception is swallowed.
        /// </summary>
        private static void InitFields()
        {
            long i = 0;
            Word.Range myRange;

            try
            {
                myRange = g_wdDocRead.ActiveWindow.ActivePane.Selection.Range;
                myRange.WholeStory();
                m_lFieldCount = myRange.Fields.Count;

                m_lFieldCount = 0;
                m_myFieldRanges = new Word.Range[m_lFieldCount];
                for (i = 1; i <= m_lFieldCount; i++)
                {
                    m_myFieldRanges[i - 1] = myRange.Fields[(int)i].Code;
                    m_myFieldRanges[i - 1].MoveStart(Word.WdUnits.wdCharacter, -1);
                    m_myFieldRanges[i - 1].MoveEnd(Word.WdUnits.wdCharacter, 1);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the number of the first stored field range that contains the character, starting
        /// at 1, or 0 when none does. IsInTheFields walks the ranges in order, so the count of
        /// stored fields sets the cost.
        /// </summary>
        private static long IsInTheFields(Word.Range myChar)
        {
            if (m_lFieldCount <= 0)
                return 0;

            for (int i = 0; i < m_lFieldCount; i++)
            {
                if (myChar.InRange(m_myFieldRanges[i]))
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Always returns 1. Without the trailing space, translations from a single-byte target
        /// language that are typed next to each other would run together.
        /// </summary>
        private static long ExecuteTranslation(string strSrc, out string strDst)
        {
            strDst = fHelper.SyncTranslate(strSrc);
            if (!m_bIsDoubleBytesTarget)
            {
                strDst = strDst + " ";
            }
            return 1;
        }

        /// <summary>
        /// Exact, case-sensitive matching against full English names and short language codes. Any
        /// other spelling counts as single-byte.
        /// </summary>
        private static bool IsDoubleBytesLanguage(string strLang)
        {
            if (strLang == "Japanese" || strLang == "Chinese" || strLang == "Korean" || strLang == "zh-CN" || strLang == "zh-TW" || strLang == "ja" || strLang == "ko")
                return true;
            return false;
        }


        /// <summary>
        /// Starts an empty block with a single null slot, so EntryTransBlock can test
        /// m_myTransRanges[m_lTransCount] right away.
        /// </summary>
        private static void InitTransBlock()
        {
            m_lTransCount = 0;
            m_myTransRanges = new Word.Range[1];
            m_strSource = "";
            m_lPreField = 0;
        }

        /// <summary>
        /// Classifies one character. It adds the character's substitute text to m_strSource and
        /// either extends the current range or closes it. A character that matches no case ends the
        /// block, which is then translated, and the method returns the translation's result. The
        /// result is 1 otherwise. For example, in "See [picture] here" the text "See " fills slot
        /// 0, the picture closes it, and " here" fills slot 1. The paragraph mark then sends the
        /// block to MultiTranslate as two ranges.
        /// </summary>
        private static long EntryTransBlock(Word.Document wdDocRead, Word.Range myChar)
        {
            long lLen = 1;
            bool bIsTranslateTargetString;
            bool bIsBlockChange = false;
            string strChangeString;
            long lFieldNo;
            char cChar;
            string strChar;

            strChar = myChar.Text;
            // An empty Text is treated as a space, so strChar[0] can be read safely and the
            // character counts as printable.
            if (string.IsNullOrEmpty(strChar))
            {
                strChar = " ";
            }
            cChar = strChar[0];

            lFieldNo = IsInTheFields(myChar);

            if (lFieldNo > 0)
            {
                bIsBlockChange = true;
                bIsTranslateTargetString = false;
                // The marker is added only on entry into a field that differs from the previous
                // one, so a field's many characters give one marker.
                strChangeString = (m_lPreField == lFieldNo ? "" : "＃");
                m_lPreField = lFieldNo;
            }
            else if (IsInlineShape(myChar, wdDocRead))
            {
                bIsBlockChange = true;
                bIsTranslateTargetString = false;
                strChangeString = (!m_bIsDoubleBytesSource ? Environment.NewLine : "");
            }
            else if (cChar >= ' ' || cChar < 0)
            {
                bIsBlockChange = false;
                bIsTranslateTargetString = true;
                if (!m_bIsDoubleBytesSource)
                {
                    if (strChar == "\u3000")
                    {
                        strChangeString = " ";
                    }
                    else if (strChar == "’")
                    {
                        strChangeString = "'";
                    }
                    else
                    {
                        strChangeString = strChar;
                    }
                }
                else
                {
                    strChangeString = strChar;
                }
            }
            else if (cChar == ralnonoCodeTAB)
            {
                bIsBlockChange = false;
                bIsTranslateTargetString = true;
                strChangeString = " ";
            }
            else if (cChar == ralnonoCodeCR)
            {
                bIsBlockChange = false;
                bIsTranslateTargetString = true;
                strChangeString = (!m_bIsDoubleBytesSource ? Environment.NewLine : "");
            }
            else if (cChar == ralnonoCodeInlineShape)
            {
                bIsBlockChange = true;
                bIsTranslateTargetString = false;
                strChangeString = (!m_bIsDoubleBytesSource ? " " : "");
            }

            else if (cChar == ralnonoCodeFootnote)
            {
                bIsBlockChange = true;
                bIsTranslateTargetString = false;
                strChangeString = "";
            }

            else if (cChar == ralnonoCodeComment)
            {
                bIsBlockChange = true;
                bIsTranslateTargetString = false;
                strChangeString = "";
            }
            else
            {
                // The break character itself is not added to m_strSource. The block is translated,
                // and then a new empty block starts with the sentence-start flag set.
                lLen = TermTransBlock();
                InitTransBlock();
                m_bSentenceBegining = true;
                return lLen;
            }

            // A break opens a new slot only when the current slot is in use. Several breaks in a
            // row therefore share one empty slot, and the array grows by exactly one each time.
            if (bIsBlockChange == true && m_myTransRanges[m_lTransCount] != null)
            {
                m_lTransCount++;
                Array.Resize(ref m_myTransRanges, (int)m_lTransCount + 1);
            }

            if (bIsTranslateTargetString == true)
            {
                if (m_myTransRanges[m_lTransCount] == null)
                {
                    m_myTransRanges[m_lTransCount] = myChar;
                }
                else
                {
                    // The range is extended by moving its End. This assumes characters arrive in
                    // document order, which TranslateSentences ensures by moving forward one
                    // character at a time.
                    m_myTransRanges[m_lTransCount].End = myChar.End;
                }
            }
            m_strSource += strChangeString;
            return lLen;
        }

        /// <summary>
        /// Counts a filled last slot, so that m_lTransCount becomes the number of ranges. An empty
        /// block, or one with no source text, returns 1 so that the pass goes on without
        /// translating. One range goes through NormalTranslate and several through MultiTranslate.
        /// </summary>
        private static long TermTransBlock()
        {
            long lReturn = 0;

            if (m_myTransRanges[m_lTransCount] != null)
            {
                m_lTransCount++;
            }
            if (m_lTransCount == 0 || m_strSource == "")
            {
                return 1;
            }
            if (m_lTransCount == 1)
            {
                lReturn = NormalTranslate();
            }
            else
            {
                lReturn = MultiTranslate();
            }
            return lReturn;
        }

        /// <summary>
        /// Matches the font name exactly against a fixed list of symbol fonts. Any other name,
        /// including an empty one, returns false.
        /// </summary>
        public static bool IsSpecialFontUsed(Word.Range theChar)
        {
            bool bReturn = true;

            switch (theChar.Font.Name)
            {
                case "Webdings":
                case "MT Extra":
                case "Wingdings":
                case "Wingdings 2":
                case "Wingdings 3":
                case "Marlett":
                case "Monotype Sorts":
                case "MS Outlook":
                    bReturn = true;
                    break;

                default:
                    bReturn = false;
                    break;
            }

            return bReturn;
        }

        public static bool IsHiddenFontUsed(Word.Range theChar)
        {
            // Word reports Hidden as -1 only when the whole range is hidden. A mixed or undefined
            // range does not count as hidden.
            return (theChar.Font.Hidden == -1);
        }

        /// <summary>
        /// Works on a duplicate so the caller's range is not moved. Returns -1 when the user
        /// cancels and -2 on an exception, after showing its text. Otherwise it returns the last
        /// block result, and the final pending block is flushed only when every earlier step
        /// succeeded.
        /// </summary>
        private static long TranslateSentences(Word.Document wdDocRead, Word.Range selectRange)
        {
            long lReturn = 1;
            Word.Range myChar;

            try
            {
                Word.Range rd = selectRange.Duplicate;

                InitFields();

                InitTransBlock();
                m_bSentenceBegining = true;

                while (rd.Start < rd.End)
                {
                    // Progress is reported and window messages are pumped once for each character,
                    // so the cancel check below can see user input during a long pass.
                    SupportCommonModule.NoteProcessed(1L);

                    Application.DoEvents();

                    if (SupportCommonModule.IsCancel())
                        return -1;

                    myChar = rd.Characters[1];
                    string str = myChar.Text;
                    // The final paragraph mark of the range, when it is the only character left,
                    // is not entered, so it never starts or closes a block.
                    if ((!string.IsNullOrEmpty(str)) && str[0] == ralnonoCodeCRLF && rd.Start == rd.End - 1)
                        break;

                    rd.MoveStart(Word.WdUnits.wdCharacter, 1);

                    // Symbol-font characters are dropped only while a block has not yet started.
                    // Once a visible character is entered, they pass to EntryTransBlock like any
                    // other character. Hidden characters are always skipped.
                    if (!(m_bSentenceBegining && IsSpecialFontUsed(myChar)))
                    {
                        if (!(myChar.Font.Hidden == -1))
                        {
                            if (m_bSentenceBegining)
                            {
                                m_bSentenceBegining = false;
                            }

                            lReturn = EntryTransBlock(wdDocRead, myChar);
                            if (lReturn <= 0)
                            {
                                break;
                            }
                        }
                    }
                }

                if (lReturn > 0)
                {
                    lReturn = TermTransBlock();
                }

                return lReturn;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return (-2);
            }
        }

        /// <summary>
        /// Compares the character's exact start and end with every inline shape in the document.
        /// The cost of each character grows with the number of inline shapes.
        /// </summary>
        private static bool IsInlineShape(Word.Range range, Word.Document doc)
        {
            foreach (Word.InlineShape shape in doc.InlineShapes)
            {
                if (shape.Range.Start == range.Start && shape.Range.End == range.End)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Translates a block held in one range. It selects the original, keeps its font name, and
        /// takes the configured target font or that font when none is set. The whole selection gets
        /// the size of its first printable character, and errors in this step are ignored. The
        /// translation is then placed according to m_lTranslateType.
        /// </summary>
        private static long NormalTranslate()
        {
            string strTarget;
            string strFont;
            Word.Range myChar;
            long lReturn = ExecuteTranslation(m_strSource, out strTarget);

            if (lReturn <= 0)
            {
                return lReturn;
            }

            m_myTransRanges[0].Select();

            if (string.IsNullOrEmpty(g_wdDocRead.ActiveWindow.ActivePane.Selection.Text))
            {
                strFont = "";
            }
            else
            {
                strFont = g_wdDocRead.ActiveWindow.ActivePane.Selection.Font.Name;
            }
            var selection = g_wdDocRead.ActiveWindow.ActivePane.Selection;

            if (string.IsNullOrEmpty(m_strDstFont))
            {
                m_strDstFont = strFont;
            }

            try
            {
                int length = selection.Characters.Count;
                for (int i = 1; i <= length; i++)
                {
                    myChar = selection.Characters[i];
                    if (myChar.Text[0] >= ' ' || myChar.Text[0] < 0)
                    {
                        if (!string.IsNullOrEmpty(selection.Text))
                        {
                            selection.Font.Size = myChar.Font.Size;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            // Insert keeps the original and types a manual line break plus the translation after
            // it, in the target font. The original font is set again for the text that follows.
            if (m_lTranslateType == ralnonoInsert)
            {
                selection.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                selection.Font.Name = m_strDstFont;
                selection.TypeText("\v" + strTarget);
                selection.Font.Name = strFont;
            }
            else
            {
                // In any other mode, the translation is typed over the selected original. When the
                // range text and the selection text differ, the selection is collapsed to its end
                // first and a line break is added before the translation, so the translation is
                // appended rather than replacing the original.
                if (!string.IsNullOrEmpty(selection.Text))
                {
                    selection.Font.Name = m_strDstFont;
                }

                if (m_myTransRanges[0].Text != selection.Text)
                {
                    selection.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    strTarget = "\v" + strTarget;
                }
                selection.TypeText(strTarget);
                if (!string.IsNullOrEmpty(selection.Text))
                {
                    selection.Font.Name = strFont;
                }
            }

            return lReturn;
        }

        /// <summary>
        /// Translates a block spread over several ranges. The selection runs from the start of the
        /// first range to the end of the last, so it also covers the non-translated items between
        /// them. Font and size are handled as in NormalTranslate. Any type other than overwrite or
        /// insert types nothing.
        /// </summary>
        private static long MultiTranslate()
        {
            string strFont;
            string strTarget;
            Word.Range myChar;

            long lReturn = ExecuteTranslation(m_strSource, out strTarget);

            if (lReturn <= 0)
            {
                return lReturn;
            }

            g_wdDocRead.ActiveWindow.ActivePane.Selection.SetRange(m_myTransRanges[0].Start, m_myTransRanges[m_lTransCount - 1].End);

            strFont = g_wdDocRead.ActiveWindow.ActivePane.Selection.Font.Name;
            var selection = g_wdDocRead.ActiveWindow.ActivePane.Selection;

            if (string.IsNullOrEmpty(m_strDstFont))
            {
                m_strDstFont = strFont;
            }

            try
            {
                int length = selection.Characters.Count;
                for (int i = 1; i <= length; i++)
                {
                    myChar = selection.Characters[i];
                    if (myChar.Text[0] >= ' ' || myChar.Text[0] < 0)
                    {
                        selection.Font.Size = myChar.Font.Size;
                        break;
                    }
                }
            }
            catch
            {
            }

            if (m_lTranslateType == ralnonoOverWrite)
            {
                // Overwrite mode here keeps the original. It types the translation and a line
                // break at the start, then a fixed label in the original font. The first range
                // then starts after that label.
                selection.Collapse(Word.WdCollapseDirection.wdCollapseStart);
                selection.Font.Name = m_strDstFont;
                selection.TypeText(strTarget + "\v");
                selection.Font.Name = strFont;
                selection.TypeText("原文：");
                m_myTransRanges[0].Start = g_wdDocRead.Application.Selection.End;
            }
            else if (m_lTranslateType == ralnonoInsert)
            {
                selection.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                selection.Font.Name = m_strDstFont;
                selection.TypeText("\v" + strTarget);
                selection.Font.Name = strFont;
            }

            return lReturn;
        }

        /// <summary>
        /// Maps control characters to plain text. Printable characters are kept, codes 13 and 11
        /// become newlines, a tab becomes a space, and every other control character is dropped.
        /// For example, "a", tab, "b" and code 13 give "a b" plus a newline. Any exception returns
        /// "".
        /// </summary>
        private static string AdjustString(string sSource)
        {
            try
            {
                int lPos = sSource.Length;
                string strDest = "";

                for (int i = 0; i < lPos; i++)
                {
                    string strChar = sSource.Substring(i, 1);
                    int lChar = strChar[0];
                    string strTemp = "";

                    if (lChar >= ' ' || lChar < 0)
                    {
                        strTemp = strChar;
                    }
                    else if (lChar == ralnonoCodeCRLF)
                    {
                        strTemp = Environment.NewLine;
                    }
                    else if (lChar == ralnonoCodeTAB)
                    {
                        strTemp = " ";
                    }
                    else if (lChar == ralnonoCodeCR)
                    {
                        strTemp = Environment.NewLine;
                    }
                    else if (lChar == ralnonoCodeInlineShape)
                    {
                        strTemp = "";
                    }
                    else if (lChar == ralnonoCodeFootnote)
                    {
                        strTemp = "";
                    }
                    else if (lChar == ralnonoCodeComment)
                    {
                        strTemp = "";
                    }
                    else
                    {
                        strTemp = "";
                    }
                    strDest = strDest + strTemp;
                }

                return strDest;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Acts only when the document's full name equals SourceFile and its active window is
        /// visible. When it is the only open document, the whole application is hidden. Otherwise,
        /// only that document's windows are hidden, so other documents stay on screen.
        /// </summary>
        public static void HideTranslateDocument(Word.Application App, Word.Document Doc, Word.Window Wn, string SourceFile)
        {
            var DocId = Doc.FullName;

            if (SourceFile == DocId)
            {
                if (Doc.ActiveWindow.Visible)
                {
                    if (App.Documents.Count == 1)
                    {
                        App.Visible = false;
                    }
                    else
                    {
                        foreach (Word.Window wind in Doc.Windows)
                        {
                            wind.Visible = false;
                        }
                    }
                }
            }
        }
    }
}
