using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace OfficeHelperLibrary
{
    /// <summary>
    /// Reads and writes the text of Excel cells and shapes for the add-ins' translation commands,
    /// finds the cells of a selection to translate, and fits a cell to a translated text.
    /// Only cells holding text are read and written: empty cells and numbers stay as they are.
    /// </summary>
    public class OfficeHelperLib
    {
        //! 既定のフォントサイズ（フォントが混在するセル）
        private const double fDefaultFontSize = 11.0;
        //! 縮小するフォントサイズの下限
        private const double fMinFontSize = 6.0;
        //! 行の高さ（フォントサイズ比）
        private const double fLineSpacing = 1.2;

        //! TargetRect のエラー番号（ErrorMsgDisplay の番号）
        private const int fErrNothingSelected = 1;
        private const int fErrNoTarget = 2;

        //--------------------------------------------------------------------
        //	セルのテキスト
        //--------------------------------------------------------------------
        /// <summary>
        /// The text of a cell, or "" when the cell holds no text (empty, or a number).
        /// </summary>
        public string GetText(ref Excel.Application app, ref Excel.Range TargetCell)
        {
            string strText = TargetCell.Value2 as string;
            return strText ?? "";
        }

        /// <summary>
        /// Writes a text into a cell that holds text; other cells are left alone.
        /// </summary>
        public void PutText(ref Excel.Application app, ref Excel.Range TargetCell, ref string strText)
        {
            if (GetText(ref app, ref TargetCell) == "") return;
            TargetCell.Value2 = strText;
        }

        public void PutText(ref Excel.Application app, ref Excel.Range TargetCell, string strText)
        {
            PutText(ref app, ref TargetCell, ref strText);
        }

        /// <summary>
        /// Sets the font of a cell that holds text; an empty font name changes nothing.
        /// </summary>
        public void SetFontName(ref Excel.Application app, ref Excel.Range TargetCell, ref string strFontName)
        {
            if (string.IsNullOrEmpty(strFontName) || GetText(ref app, ref TargetCell) == "") return;
            TargetCell.Font.Name = strFontName;
        }

        //--------------------------------------------------------------------
        //	翻訳対象のセル範囲
        //--------------------------------------------------------------------
        /// <summary>
        /// The cells of the selection that lie in the used range, as 1-based indexes into the
        /// selection: rows dbBegX..dbEndX, columns dbBegY..dbEndY. Returns 0 and sets lErrorId
        /// when nothing is selected (1) or the selection holds no used cell (2), else 1.
        /// </summary>
        public int TargetRect(ref Excel.Application app, ref Excel.Range rngTarget, ref Excel.Range rngUsed,
            ref double dbBegX, ref double dbBegY, ref double dbEndX, ref double dbEndY, ref int lErrorId, ref Excel.Worksheet sheet)
        {
            if (rngTarget == null)
            {
                lErrorId = fErrNothingSelected;
                return 0;
            }
            Excel.Range rngUsedRange = rngUsed ?? sheet.UsedRange;

            int iSelRow = rngTarget.Row, iSelColumn = rngTarget.Column;
            int iBegRow = Math.Max(iSelRow, rngUsedRange.Row);
            int iBegColumn = Math.Max(iSelColumn, rngUsedRange.Column);
            int iEndRow = Math.Min(iSelRow + rngTarget.Rows.Count, rngUsedRange.Row + rngUsedRange.Rows.Count) - 1;
            int iEndColumn = Math.Min(iSelColumn + rngTarget.Columns.Count, rngUsedRange.Column + rngUsedRange.Columns.Count) - 1;
            if (iBegRow > iEndRow || iBegColumn > iEndColumn)
            {
                lErrorId = fErrNoTarget;
                return 0;
            }

            dbBegX = iBegRow - iSelRow + 1;
            dbEndX = iEndRow - iSelRow + 1;
            dbBegY = iBegColumn - iSelColumn + 1;
            dbEndY = iEndColumn - iSelColumn + 1;
            return 1;
        }

        //--------------------------------------------------------------------
        //	選択図形
        //--------------------------------------------------------------------
        /// <summary>
        /// The shape of a one-shape selection (a rectangle or a text box).
        /// </summary>
        public Excel.Shape GetShapeRange(ref Excel.Application app)
        {
            dynamic selection = app.Selection;
            return (Excel.Shape)selection.ShapeRange.Item(1);
        }

        //--------------------------------------------------------------------
        //	訳文に合わせたフォントサイズとセルの大きさ
        //--------------------------------------------------------------------
        /// <summary>
        /// The font size at which strText fits the box fLeft..fRight × fTop..fBottom (points; an
        /// empty extent is the cell's own). Starts at the cell's size and, with bShrink, goes down
        /// by half points to 6 until the wrapped lines fit.
        /// </summary>
        public double AdjustDstTargetFontSize(Excel.Range TargetCell, string strText, bool bShrink,
            float fTop, float fBottom, float fLeft, float fRight)
        {
            object objSize = TargetCell.Font.Size;
            double dbSize = objSize == null ? fDefaultFontSize : Convert.ToDouble(objSize);
            if (!bShrink || string.IsNullOrEmpty(strText)) return dbSize;

            double dbWidth = fRight > fLeft ? fRight - fLeft : (double)TargetCell.Width;
            double dbHeight = fBottom > fTop ? fBottom - fTop : (double)TargetCell.Height;
            while (dbSize > fMinFontSize && CountLines(strText, dbSize, dbWidth) * dbSize * fLineSpacing > dbHeight)
            {
                dbSize -= 0.5;
            }
            return dbSize;
        }

        /// <summary>
        /// Gives the cell the font size dstFontSize and keeps it at its former width and height.
        /// </summary>
        public void ResizeCell(ref Excel.Range TargetCell, double srcWidth, double srcHeight, double dstFontSize)
        {
            TargetCell.Font.Size = dstFontSize;

            double dbWidth = (double)TargetCell.Width;
            if (dbWidth > 0 && dbWidth != srcWidth)
            {
                TargetCell.ColumnWidth = (double)TargetCell.ColumnWidth * srcWidth / dbWidth;
            }
            TargetCell.RowHeight = srcHeight;
        }

        /// <summary>
        /// Lines the text takes at a font size in a width: full-width characters are one font
        /// size wide, others half.
        /// </summary>
        private static int CountLines(string strText, double dbSize, double dbWidth)
        {
            int iLines = 0;
            foreach (string strLine in strText.Replace("\r\n", "\n").Split('\n', '\r'))
            {
                double dbLine = 0;
                foreach (char c in strLine)
                {
                    dbLine += c > '\u00FF' ? dbSize : dbSize / 2;
                }
                iLines += Math.Max(1, (int)Math.Ceiling(dbLine / dbWidth));
            }
            return iLines;
        }
    }
}
