/*
 * Walks every slide of a PowerPoint presentation, sends each line of text found in its shapes to a
 * translation service, and writes the result back into the same text range. The result either
 * replaces the source or follows it. XlateSelected loads the shared font names and passes the
 * slides to XlateSlideRange, which visits each top-level shape. XlateShape acts by shape type,
 * recursing into groups and walking table cells, and XlateTextRange splits text at line breaks and
 * calls Xlation for each run. A false result at any level stops the whole walk and is returned
 * upward, and the static font fields hold whatever the last XlateSelected call loaded.
 */
using Microsoft.Office.Interop.PowerPoint;

namespace SupportOffice
{
    public static class PowerPointTranslator
    {
        public const string RALNONO_TOOLBAR = "コリャ英和！2026";
        public const string AddinName = RALNONO_TOOLBAR + " ファイル翻訳 for PowerPoint";
        public const string LaunchAppWorning = "翻訳処理のためMicrosoft PowerPointを起動しています.\r\n" +
                                        "翻訳が終了するまでMicrosoft PowerPointを使用しないでください。";

        /// <summary>
        /// Character code 11 is treated as a line break alongside CR and LF when splitting text,
        /// and it is also inserted between source and translation in interlinear mode.
        /// </summary>
        private const int RALNONOCodeCR = 11;

        /// <summary>
        /// Output modes for lXType. Only conOverWrite is ever compared against, so any other value,
        /// conInterlinear included, produces the source followed by the translation.
        /// </summary>
        public const long conOverWrite = 1;
        public const long conInterlinear = 2;
        /// <summary>
        /// Set to 7 by Xlation when a cancel is detected.
        /// </summary>
        static long GlobalErrorId;

        /// <summary>
        /// Filled through ref by GetSharedFontName on each XlateSelected call; the destination font
        /// is applied to every inserted translation.
        /// </summary>
        static string m_strSrcFont;
        static string m_strDstFont;

        /// <summary>
        /// Returns true only when every shape on every slide was handled. Exceptions caught here
        /// are swallowed and yield false, while errors deeper down are reported through AddInErr
        /// before false comes back.
        /// </summary>
        public static bool XlateSelected(Presentation ppDocRead, long lXType, int nNMTFlag)
        {
            bool xlateSelected = false;

            try
            {
                SupportCommonModule.GetSharedFontName(ref m_strSrcFont, ref m_strDstFont);

                // 選択範囲
                if (!XlateSlideRange(ppDocRead.Slides, lXType, nNMTFlag))
                    return xlateSelected;

                xlateSelected = true;
            }
            catch (System.Exception)
            {
            }

            return xlateSelected;
        }
        /// <summary>
        /// Slides and Shapes are 1-based COM collections, hence the loops from 1 to Count. The walk
        /// stops at the first shape that fails, leaving later shapes untranslated.
        /// </summary>
        static bool XlateSlideRange(Slides theSlideRange, long lXType, int nNMTFlag)
        {
            bool xlateSlideRange = false;

            try
            {
                for (int i = 1; i <= theSlideRange.Count; i++)
                {
                    Shapes shs = theSlideRange[i].Shapes;
                    for (int j = 1; j <= shs.Count; j++)
                    {
                        // One progress unit per top-level shape, matching the total the caller
                        // computes from Shapes.Count per slide; shapes inside groups and table
                        // cells add no units.
                        SupportCommonModule.NoteProcessed(1);

                        if (!XlateShape(shs[j], lXType, nNMTFlag))
                            return xlateSlideRange;
                    }
                }
                xlateSlideRange = true;
            }
            catch (System.Exception err)
            {
                SupportCommonModule.AddInErr(err, "");
            }

            return xlateSlideRange;
        }
        static bool XlateShape(Shape theShape, long lXType, int nNMTFlag)
        {
            bool xlateShape = false;

            try
            {
                Microsoft.Office.Core.MsoShapeType stp = theShape.Type;
                // Shape types not listed here fall through with no work and still count as
                // success.
                switch (stp)
                {
                    case Microsoft.Office.Core.MsoShapeType.msoTable:
                        Table tbl = theShape.Table;
                        // Each table cell exposes its own Shape; cells without text are skipped by
                        // HasTextShapeInShape.
                        for (int r = 1; r <= tbl.Rows.Count; r++)
                        {
                            for (int c = 1; c <= tbl.Columns.Count; c++)
                            {
                                Shape sht = tbl.Cell(r, c).Shape;
                                if (HasTextShapeInShape(sht))
                                {
                                    if (!XlateTextRange(sht.TextFrame.TextRange, lXType, nNMTFlag))
                                        return xlateShape;
                                }
                            }
                        }
                        break;

                    case Microsoft.Office.Core.MsoShapeType.msoTextBox:
                        if (HasTextShapeInShape(theShape))
                        {
                            if (!XlateTextRange(theShape.TextFrame.TextRange, lXType, nNMTFlag))
                                return xlateShape;
                        }
                        break;

                    case Microsoft.Office.Core.MsoShapeType.msoComment:
                        if (HasTextShapeInShape(theShape))
                        {
                            if (!XlateTextRange(theShape.TextFrame.TextRange, lXType, nNMTFlag))
                                return xlateShape;
                        }
                        break;

                    case Microsoft.Office.Core.MsoShapeType.msoAutoShape:
                        if (HasTextShapeInShape(theShape))
                        {
                            if (!XlateTextRange(theShape.TextFrame.TextRange, lXType, nNMTFlag))
                                return xlateShape;
                        }
                        break;

                    case Microsoft.Office.Core.MsoShapeType.msoPlaceholder:
                        if (HasTextShapeInShape(theShape))
                        {
                            if (!XlateTextRange(theShape.TextFrame.TextRange, lXType, nNMTFlag))
                                return xlateShape;
                        }
                        break;

                    // Groups recurse, so nested groups are walked to any depth; their children are
                    // not counted for progress.
                    case Microsoft.Office.Core.MsoShapeType.msoGroup:
                        GroupShapes gss = theShape.GroupItems;
                        for (int i = 1; i <= gss.Count; i++)
                        {
                            if (!XlateShape(gss[i], lXType, nNMTFlag))
                                return xlateShape;
                        }
                        break;
                }
                xlateShape = true;
            }
            catch (System.Exception err)
            {
                SupportCommonModule.AddInErr(err, "");
            }
            return xlateShape;
        }
        /// <summary>
        /// Splits the text into runs separated by CR, LF or code 11 and translates each non-empty
        /// run in place. i is the 1-based start of the current run, lCPos the character examined,
        /// and lEndPos the last position; after a replacement both positions shift by the length
        /// change. Example in overwrite mode: for "Hello\rWorld" (length 11) the CR at 6 closes run
        /// 1..5; a 7-character translation adds 2, the scan resumes at 9, i becomes 9, and after
        /// the loop run 9..13 is translated.
        /// </summary>
        static bool XlateTextRange(TextRange thisTextRange, long lXType, int nNMTFlag)
        {
            bool xlateTextRange = false;

            long lCRCount = 0;
            long lCPos = 0;
            long i = 1;
            // Grows by one for each LF met inside a run of breaks, so the scan can reach the end
            // of Text even though Length does not count those characters.
            long lEndPos = thisTextRange.Length;
            string strChr = "";
            bool bIsSpace = false;
            bool bIsNotSpace = false;
            string strSrc = "";
            string strDst = "";
            string strDst2 = "";

            long afterLength = 0;



            try
            {
                bIsSpace = false;
                bIsNotSpace = false;
                xlateTextRange = false;
                i = 1;
                lCPos = i;
                lCRCount = 0;

                do
                {
                    // Text is read afresh each pass, so it reflects earlier replacements;
                    // positions are 1-based, hence the -1 for Substring.
                    strChr = thisTextRange.Text.Substring((int)lCPos - 1, 1);
                    if (strChr == "\r" || strChr == "\n" || strChr[0] == RALNONOCodeCR)
                    {
                        // Only the first break character of a consecutive run closes the pending
                        // text; further breaks just move the scan forward.
                        if (!bIsSpace)
                        {
                            bIsSpace = true;
                            // bIsNotSpace keeps an empty run from being translated, for example
                            // when the text starts with a break.
                            if (bIsNotSpace)
                            {
                                strSrc = thisTextRange.Text.Substring((int)i - 1, (int)(lCPos - i));

                                if (Xlation(strSrc, out strDst, nNMTFlag))
                                {
                                    // Interlinear output keeps the source, then code 11, then the
                                    // translation.
                                    if (lXType == conOverWrite)
                                        strDst2 = strDst;
                                    else
                                        strDst2 = strSrc + (char)RALNONOCodeCR + strDst;
                                }
                                else
                                    return xlateTextRange;

                                // The start offset is reduced by the number of extra LF characters
                                // seen, since PowerPoint's Replace and Characters positions do not
                                // count them while Text does.
                                thisTextRange.Replace(strSrc, strDst2, (int)i - (int)lCRCount - 1,
                                    Microsoft.Office.Core.MsoTriState.msoFalse,
                                    Microsoft.Office.Core.MsoTriState.msoFalse);
                                // The font is set only on translated characters: in overwrite mode
                                // from the run start over the whole replacement, in interlinear
                                // mode after the source and the separator, e.g. a run at 1 with a
                                // 5-character source puts the translation at 7.
                                if (lXType == conOverWrite)
                                    thisTextRange.Characters((int)i - (int)lCRCount, strDst2.Length).Font.Name = m_strDstFont;
                                else
                                    thisTextRange.Characters((int)i - (int)lCRCount + strSrc.Length + 1, strDst.Length).Font.Name = m_strDstFont;
                                // Shifting lCPos by the length change lands it on the break
                                // character that closed the run; the increment at the end of the
                                // loop then moves past it.
                                afterLength = strDst2.Length - strSrc.Length;
                                lEndPos += afterLength;
                                lCPos += afterLength;
                                bIsNotSpace = false;
                            }
                        }
                        else
                        {
                            // An LF after another break is counted so later Replace and Characters
                            // offsets can be corrected, and lEndPos is extended because Length
                            // left it out.
                            if (strChr == "\n")
                            {
                                lEndPos += 1;
                                ++lCRCount;
                            }
                        }
                    }
                    else
                    {
                        bIsNotSpace = true;
                        // The first non-break character after breaks starts a new run.
                        if (bIsSpace)
                        {
                            i = lCPos;
                            bIsSpace = false;
                        }
                    }
                    lCPos += 1;
                } while (!(lCPos > lEndPos));

                // A run still open at the end is translated here; lCPos is then lEndPos + 1, so
                // the length lCPos - i reaches the last character.
                if (!bIsSpace)
                {
                    strSrc = thisTextRange.Text.Substring((int)i - 1, (int)(lCPos - i));
                    if (Xlation(strSrc, out strDst, nNMTFlag))
                    {
                        if (lXType == conOverWrite)
                            strDst2 = strDst;
                        else
                            strDst2 = strSrc + (char)RALNONOCodeCR + strDst;
                    }
                    else
                        return xlateTextRange;

                    thisTextRange.Replace(strSrc, strDst2, (int)i - (int)lCRCount - 1,
                        Microsoft.Office.Core.MsoTriState.msoFalse,
                        Microsoft.Office.Core.MsoTriState.msoFalse);
                    if (lXType == conOverWrite)
                        thisTextRange.Characters((int)i - (int)lCRCount, strDst2.Length).Font.Name = m_strDstFont;
                    else
                        thisTextRange.Characters((int)i - (int)lCRCount + strSrc.Length + 1, strDst.Length).Font.Name = m_strDstFont;
                }
                xlateTextRange = true;
            }
            catch (System.Exception err)
            {
                SupportCommonModule.AddInErr(err, "");
            }
            return xlateTextRange;
        }

        /// <summary>
        /// Checks for cancel before each translation, so cancelling stops the walk at the next run.
        /// On cancel or exception xlateStr stays empty and false is returned, which every caller
        /// passes upward.
        /// </summary>
        static bool Xlation(string srcStr, out string xlateStr, int nNMTFlag)
        {
            xlateStr = "";

            try
            {
                if (SupportCommonModule.IsCancel())
                {
                    GlobalErrorId = 7;
                    return false;
                }

                // The engine pair and preference come from shared state the caller sets before the
                // walk; nNMTFlag is passed through unchanged.
                xlateStr = SupportCommonModule.SyncTranslate(srcStr, SupportCommonModule.GetCurrentEnginePair(), SupportCommonModule.GetCurrentEnginePref(), nNMTFlag);

                return true;
            }
            catch (System.Exception err)
            {
                SupportCommonModule.AddInErr(err, "");
                return false;
            }
        }

        /// <summary>
        /// Requires both a text frame and non-empty text; XlateTextRange depends on this, since it
        /// reads the first character without checking the length.
        /// </summary>
        static bool HasTextShapeInShape(Shape theShape)
        {
            if (theShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                if (theShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
