/*
 * Translates the text of every worksheet in the active Excel workbook in place, cell by cell, and
 * shows errors in message boxes. XlateSelected first checks for an active workbook with
 * IsBookOpenned and loads the fonts into the static font fields. For each sheet it then gets the
 * used area's bounds from RangeRect, which parses the R1C1 address with RowColumn, Mid and Right.
 * It then sends each cell to OneTranslate, which reads the destination font loaded earlier, so
 * OneTranslate depends on XlateSelected having run first. Cancellation and progress are handled
 * once per row, not per cell.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using K28XlateHelper;

namespace SupportOffice
{
    public static class ExcelTranslator
    {
        public const string RALNONO_TOOLBAR = "コリャ英和！2026";
        /// <summary>
        /// Used as the caption of every message box this class shows.
        /// </summary>
        public const string AddinName = "コリャ英和！2026 ファイル翻訳 for Excel";
        public const string LaunchAppWorning = "翻訳処理のためMicrosoft Excelを起動しています。" + "\r\n" +
                                                 "翻訳中にMicrosoft Excelを使用する場合、スタートメニューから起動して" + "\r\n" +
                                                 "「ファイル」メニューでファイルを開いてください。";

        public const long conOverWrite = 1;
        public const long conInterlinear = 2;
        /// <summary>
        /// Read by ErrorMsgDisplay. Being static, it starts at 0, so calling ErrorMsgDisplay before
        /// anything sets it shows the "no book open" message.
        /// </summary>
        static long GlobalErrorId;
        /// <summary>
        /// Filled by GetSharedFontName at the start of XlateSelected. OneTranslate applies
        /// m_strDstFont to each translated cell.
        /// </summary>
        static string m_strSrcFont, m_strDstFont;
        #region "Error Message"
        public static void ErrorMsgDisplay()
        {
            try
            {
                string msgStr;
                // Ids outside 0 to 9 fall to the generic unknown-cause message.
                switch (GlobalErrorId)
                {
                    case 0: msgStr = "ブックが開いていません"; break;
                    case 1: msgStr = "何も選択されていません"; break;
                    case 2: msgStr = "選択範囲内に翻訳対象がありません"; break;
                    case 3: msgStr = "文字だけ選択してください。"; break;
                    case 4: msgStr = "対象不明な選択。翻訳できません"; break;
                    case 5: msgStr = "翻訳エンジン初期化できません"; break;
                    case 6: msgStr = "翻訳中にエラーが発生しました"; break;
                    case 7: msgStr = "ユーザにより中断されました"; break;
                    case 8: msgStr = "選択範囲が複数存在しています"; break;
                    case 9: msgStr = "翻訳対象となる選択範囲が広すぎます"; break;
                    default: msgStr = "原因不明エラー"; break;
                }

                MessageBox.Show(msgStr, AddinName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // An exception raised while showing the message is reported through the plain
                // error box instead.
                AddInErr(ex);
            }
        }
        #endregion
        #region "Support"
        /// <summary>
        /// Translates every worksheet's used area cell by cell. It returns true only after all
        /// sheets are walked. It returns false when no book is active, when the user cancels, when
        /// an exception is caught, or when the workbook has no sheets, because bContinue stays false.
        /// </summary>
        public static bool XlateSelected(object pExcel, Workbook exDocRead, long lXType, int nNMTFlag)
        {
            bool XlateSelectedRet = false;
            try
            {
                if (!IsBookOpenned(pExcel))
                {
                    return XlateSelectedRet;
                }
                // Must run before the sheet walk, because OneTranslate reads m_strDstFont. The ref
                // arguments let the shared module fill both fields.
                SupportCommonModule.GetSharedFontName(ref m_strSrcFont, ref m_strDstFont);
                //Excelのシート数分繰り返す
                Sheets xlSheets;
                xlSheets = exDocRead.Worksheets;
                double tStartRow=0, tStartCol=0, tEndRow=0, tEndCol=0;
                long lRow = 0, lCol = 0, lSRow = 0, lSCol = 0, lERow = 0, lECol = 0;
                long lMaxProcessSet = 0;
                bool bContinue = false;

                foreach (Worksheet exSheet in xlSheets)
                {
                    RangeRect(exSheet.UsedRange, ref tStartRow, ref tStartCol, ref tEndRow, ref tEndCol);
                    // RangeRect gives whole numbers as doubles, so these conversions do not change
                    // their values.
                    lSRow = Convert.ToInt64(tStartRow); lSCol = Convert.ToInt64(tStartCol);
                    lERow = Convert.ToInt64(tEndRow); lECol = Convert.ToInt64(tEndCol);
                    // Cells per row, e.g. columns 1 to 5 give 5. It is reported as progress once
                    // per row, before that row's cells are translated.
                    lMaxProcessSet = lECol - lSCol + 1;
                    for (lRow = lSRow; lRow <= lERow; lRow++)
                    {
                        // Checked before each row, so a cancel takes effect at the next row
                        // boundary. It returns false without reaching EXIT_XLSel.
                        if (SupportCommonModule.IsCancel())
                        {
                           return false;
                        }
                        SupportCommonModule.NoteProcessed(lMaxProcessSet);
                        for (lCol = lSCol; lCol <= lECol; lCol++)
                        {
                            bContinue = OneTranslate(exSheet.Cells[lRow, lCol] as Range, lXType, nNMTFlag);
                            // bContinue is true when translation should continue. A false from
                            // OneTranslate ends the walk across all sheets.
                            if (!bContinue)
                            {
                                goto EXIT_XLSel;
                            }
                        }
                    }
                }
            EXIT_XLSel:
                XlateSelectedRet = bContinue;
            }
            catch (Exception ex)
            {
                AddInErr(ex);
            }
            return XlateSelectedRet;
        }

        /// <summary>
        /// Replaces a cell's text with its translation and sets the target font. Empty cells,
        /// numbers (dates too), other values that are not text, and formulas are left untouched.
        /// An error is reported and still returns true, so the walk goes on to the next cell.
        /// </summary>
        public static bool OneTranslate(Range TargetCell, long lXType, int nNMTFlag)
        {
            try
            {
                // Value2 is a string only for text. Numbers and dates come back as double and are
                // skipped. HasFormula is a bool for a single cell, which is what XlateSelected
                // passes in.
                if (TargetCell.Value2 is string && TargetCell.Value2.ToString() != "" && !(bool)TargetCell.HasFormula)
                {
                    string strBefore = TargetCell.Value2.ToString();
                    TargetCell.Value2 = SupportCommonModule.SyncTranslate(strBefore,
                                                       SupportCommonModule.GetCurrentEnginePair(),
                                                       SupportCommonModule.GetCurrentEnginePref(),
                                                       nNMTFlag);
                    // Set only after the translated text is written, so a failed translation
                    // leaves the cell's font unchanged.
                    TargetCell.Font.Name = m_strDstFont;
                }

                return true;
            }
            catch (Exception ex)
            {
                AddInErr(ex);
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Finds the 1-based bounds of a range from its R1C1 address. For "R2C1:R10C5" it gives
        /// start (2,1) and end (10,5). If anything throws, the error goes to the caller, so a sheet
        /// whose bounds can't be read isn't walked with another sheet's bounds.
        /// </summary>
        public static void RangeRect(Range oneRange, ref double dStRow, ref double dStColumn, ref double dEdRow, ref double dEdColumn)
        {
            Range xlLastRange;
            string strSplit = ":", strStartPos, strEndPos;
            int lStart;
            double LngRow, LngColumn;
            int lRet;
            try
            {
                // The sheet's last used cell fills in the open end of whole-row or whole-column
                // addresses.
                xlLastRange = oneRange.SpecialCells(XlCellType.xlCellTypeLastCell, System.Type.Missing);
                long tDataRow = xlLastRange.Row;
                long tDataColumn = xlLastRange.Column;
                // The R1C1 style puts row and column as numbers, e.g. "R2C1:R10C5" instead of
                // "A2:E10", which RowColumn can parse.
                string strAddress = oneRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlR1C1, Type.Missing, Type.Missing];
                lStart = strAddress.IndexOf(strSplit);
                // Turns the 0-based index of ':' into the 1-based position that Mid and Right
                // expect. With no colon, -1 stays -1 and the else branch runs.
                lStart = lStart + ((lStart >= 0) ? 1 : 0);
                if (lStart > 0)
                {
                    // For "R2C1:R10C5", lStart is 5, so Mid gives "R2C1" and Right takes the last
                    // 5 characters, "R10C5".
                    strStartPos = Mid(strAddress, 1, lStart - 1);
                    strEndPos = Right(strAddress, strAddress.Length - lStart);

                    lRet = RowColumn(strStartPos, out LngRow, out LngColumn);
                    // A start with only a row (1) begins at column 1. A start with only a column
                    // (2) begins at row 1.
                    switch (lRet)
                    {
                        case 1: LngColumn = 1; break;
                        case 2: LngRow = 1; break;
                    }
                    dStRow = LngRow;
                    dStColumn = LngColumn;

                    lRet = RowColumn(strEndPos, out LngRow, out LngColumn);
                    // For "R1:R3", the end part "R3" returns 1, so the end column becomes the last
                    // used cell's column.
                    switch (lRet)
                    {
                        case 1: LngColumn = tDataColumn; break;
                        case 2: LngRow = tDataRow; break;
                    }
                    dEdRow = LngRow;
                    dEdColumn = LngColumn;
                }
                else
                {
                    // Without a colon the address is a single cell or line, so the start and end
                    // come from the same parse.
                    lRet = RowColumn(strAddress, out LngRow, out LngColumn);
                    switch (lRet)
                    {
                        case 0:
                            dStRow = LngRow;
                            dStColumn = LngColumn;
                            break;
                        case 1:
                            dStRow = LngRow;
                            dStColumn = 1;
                            break;
                        case 2:
                            dStRow = 1;
                            dStColumn = LngColumn;
                            break;
                    }
                    dEdRow = LngRow;
                    dEdColumn = LngColumn;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Splits one R1C1 position into a row and a column and returns its kind: 0 when both are
        /// present, 1 for row only, 2 for column only, and -1 when neither is present.
        /// </summary>
        public static int RowColumn(string strPos, out double dRow, out double dColumn)
        {
            //指定位置を、１個の文字列から行と列に分解
            string strR = "65536";
            string strC = "256";
            dRow = 0;
            dColumn = 0;
            // Both positions are 1-based, and 0 when the letter is absent.
            int lColumn = strPos.IndexOf("C") + 1, lRow = strPos.IndexOf("R") + 1;
            int lRet = 0;
            if (lColumn > 0)
            {
                if (lRow > 0)
                {
                    // For "R12C5", lColumn is 4, so Mid(strPos, 2, 2) gives "12" and Right(strPos,
                    // 1) gives "5".
                    strR = Mid(strPos, 2, lColumn - 2);
                    strC = Right(strPos, strPos.Length - lColumn);
                    lRet = 0;
                }
                else
                {
                    // For "C3", lColumn is 1 and Right(strPos, 1) gives "3". The row stays at its
                    // default.
                    strC = Right(strPos, strPos.Length - (lColumn));
                    lRet = 2;
                }
            }
            else if (lRow > 0)
            {
                // For "R4", Right(strPos, 1) gives "4". The column stays at its default.
                strR = Right(strPos, strPos.Length - (lRow));
                lRet = 1;
            }
            else
            {
                lRet = -1;
            }
            // When parsing fails, TryParse leaves the out value at 0.
            double.TryParse(strR, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out dRow);
            double.TryParse(strC, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out dColumn);
            return lRet;
        }
        #region "Excel Support"
        public static bool IsBookOpenned(object pExcel)
        {
            try
            {
                var exApp = pExcel as Microsoft.Office.Interop.Excel.Application;
                // If pExcel is not an Excel Application, exApp is null and this line throws. The
                // catch reports the error and returns false.
                if (exApp.ActiveWorkbook == null)
                {
                    GlobalErrorId = 0;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AddInErr(ex);
                return false;
            }
        }
        #endregion
        #region "Utility"
        /// <summary>
        /// Starting at start position s for length
        /// characters. If length is longer, gets all
        /// text to the right.
        /// </summary>
        static string Mid(string s, int start, int length)
        {
            if (s == null || s.Length < start)
            {
                return "";
            }
            // Start is 1-based. Math.Min keeps Substring within the string when length runs past
            // the end, e.g. Mid("R10C5", 2, 9) gives "10C5".
            return s.Substring(start - 1, System.Math.Min(length, s.Length - (start - 1)));
        }
        /// <summary>
        /// Returns the right side of string starting
        /// with the length of length.
        /// </summary>
        static string Right(string s, int length)
        {
            // A length longer than the string returns the whole string, and null returns null.
            if (s == null || s.Length < length)
            {
                return s;
            }
            return s.Substring(s.Length - length, length);
        }
        static void AddInErr(Exception ex)
        {
            // Shows only the exception's message, not its type or stack trace.
            MessageBox.Show("Error: " + ex.Message, AddinName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
