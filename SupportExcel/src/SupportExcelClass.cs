/*
 * Exposes a COM class that drives a hidden Excel instance to translate a workbook file and save
 * the result under a new name. Init creates the Excel Application held in one shared field,
 * IsExcel reports whether that field is set, and Term quits it; TranslateExcelDocumet uses that
 * same instance, so Init must run first. Translation counts the cells of every sheet's used range
 * through RangeRect and RowColumn, copies a protected workbook's sheets into a fresh workbook, and
 * hands the workbook to ExcelTranslator.XlateSelected. It then saves in a format picked from the
 * input extension and reports the outcome through SupportCommonModule.Done.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using K28SupportExcel2007;
using K28XlateHelper;
using Microsoft.Office.Interop.Excel;



namespace SupportOffice
{
    /// <summary>
    /// COM callers reach the methods only through the _SupportExcelClass interface, because
    /// ClassInterfaceType.None generates no class interface; the DispId values fix each method's
    /// dispatch number.
    /// </summary>
    [ComVisible(true)]
    [Guid("8219AAF3-510D-4083-A0B1-9427FCEB75AD")]
    [ProgId("K28SupportExcel2007.SupportExcelClass")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SupportExcelClass : _SupportExcelClass
    {
        #region Class Overrides

        #endregion

        #region Public Operators
        /// <summary>
        /// Excelを起動（起動済みならそのまま使う）
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610809344)]
        public void Init()
        {
            // Any failure while creating Excel is swallowed, which leaves the field null, so
            // IsExcel returns false and a later translation fails at its first use of Excel.
            try
            {
                // A second call reuses the existing instance rather than starting another Excel
                // process.
                if (g_exApplication == null)
                {
                    g_exApplication = new Microsoft.Office.Interop.Excel.Application();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Excelを終了
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610809345)]
        public void Term()
        {
            try
            {
                // If Quit throws, the field keeps its reference, so IsExcel still returns true.
                if (g_exApplication != null)
                {
                    g_exApplication.Quit();
                    g_exApplication = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Excelが起動したこと
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610809346)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
         //---------------------------------
        public bool IsExcel()
        /// <summary>
        /// 　Excelが起動しているかどうかを返す。
		/// </summary>
        {
            // Only the field is checked, so this says nothing about whether the Excel process is
            // still running.
            if (g_exApplication == null)
                return false;
            else
                return true;

        }

        /// <summary>
        /// 翻訳処理
        /// </summary>
        /// <param name="xlateHelper">Pointer to the IRalnonoXlateHelper.</param>
        /// <param name="sInputName">filename of input</param>
        /// <param name="sOutputName">filename of output</param>
        /// <param name="sEnginePair">名の表を含んだリソース名</param>
        /// <param name="sEnginePref">設定情報を含んだリソース名</param>
        /// <param name="pProgress">進行度表示窓</param>
        /// <param name="bOpen">開く場合はTrue</param>
        [System.Runtime.InteropServices.DispId(1610809347)]
		public void TranslateExcelDocumet(object xlateHelper, ref string sInputName, ref string sOutputName, ref string sEnginePair, ref string sEnginePref, ref object pProgress, ref bool bOpen, ref bool bOnline)
		{
			// Declared before the try so that a failure can close the workbooks it left open.
			Workbook oBook = null, tempBook = null;
			try
			{
				// The progress object and engine names are stored before the argument check, so
				// they are set even when the call returns early.
				SupportCommonModule.SetProgressObject(pProgress);
				SupportCommonModule.SetCurrentEnginePair(sEnginePair);
				SupportCommonModule.SetCurrentEnginePref(sEnginePref);

				// Returning here skips Done, so the caller's progress object gets no end report
				// for this call.
				if(sInputName == null || sInputName == "" ||sOutputName == null || sOutputName == "" )
				{
					return;
				}
				
				int nNMTFlag = 0;
				
				// The flag passed to XlateSelected is 1 for an online call and 0 otherwise.
				if(bOnline == true )
				{
					nNMTFlag = 1;
				}

				// Kept for the WindowActivate handler, which compares it with a workbook's full
				// name.
				m_strSourceFiles = sInputName;
                SupportCommonModule.InitializeRalnonoComponent(xlateHelper);
				// If Init was never called this is null, and the Open call below throws into the
				// catch, which reports Done(false).
				Microsoft.Office.Interop.Excel.Application objApp = g_exApplication;

				//入力ファイルの文字数を求める
				oBook = objApp.Workbooks.Open(sInputName, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
				// Every sheet of the input is counted here, before any protected workbook is
				// swapped for its copy.
				Sheets sheets = oBook.Worksheets;
				
				Worksheet srcSheet;
				Microsoft.Office.Interop.Excel.Range oneRange;

				double lCount = 0;
				double dSt_r,dSt_c,dEd_r,dEd_c;

				bool bProtect = false;


				// For a used range R2C3:R10C5, RangeRect gives rows 2 to 10 and columns 3 to 5, so
				// the sheet adds 9 × 3 = 27 cells; if RangeRect fails, all four values stay 0 and
				// the sheet still adds 1.
				foreach (object objItem in sheets )
				{
						 srcSheet = (Worksheet)objItem;
 						oneRange = srcSheet.UsedRange;
						RangeRect(oneRange, out dSt_r, out dSt_c, out dEd_r, out dEd_c) ;
						double dRow = dEd_r - dSt_r + 1;
						double dColomn = dEd_c - dSt_c + 1;
						lCount += dRow * dColomn;
						// One protected sheet is enough to send the whole workbook through the
						// copy path.
						if (srcSheet.ProtectionMode == true || srcSheet.ProtectScenarios == true)
						{
							bProtect = true;
						}
				}

				int lIndex,lSetsCount;
				lIndex = 0;

				// Workbook-level protection of structure or windows also triggers the copy.
				if (oBook.ProtectStructure == true || oBook.ProtectWindows == true)
				{
					bProtect = true;
				}

				//入力ファイルにはプロテクトがかかっている場合
				if (bProtect == true)
				{
					// The new workbook starts with a single sheet, which is reused for the first
					// source sheet.
					tempBook = objApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);

					Sheets tempSheets = tempBook.Worksheets;

					//オリジナルシートをコピーして新しいシートに貼り付ける
 					objApp.CutCopyMode = XlCutCopyMode.xlCopy;
					foreach (object objItem in sheets )
					{
						// lIndex is 1-based, so source sheet n maps to sheet n of the copy.
						lIndex = lIndex + 1 ;
						srcSheet = (Worksheet)objItem;
								
						Worksheet oSheet;
						lSetsCount = tempSheets.Count;
		
						// From the second source sheet on, the copy has fewer sheets than the
						// index, so a sheet is appended after the last one.
						if (lSetsCount < lIndex)
						{							
							oSheet =tempSheets.Add(After: tempSheets[tempSheets.Count]);
						}else
						{
							// Only the first pass takes this branch, reusing the sheet the
							// template created.
							oSheet = tempSheets[lIndex];
						}
						// Sheet names stay as in the source, so later selection by name finds the
						// matching sheet.
						oSheet.Name = srcSheet.Name;

						// Now we need to select corresponding range in the new sheet
						oBook.Windows[oBook.Name].Activate();
						// The source workbook and sheet are activated first because Select on a
						// range only works on the active sheet, and the copy goes through
						// Application.Selection.
						oBook.Sheets[srcSheet.Name].Select();
						srcSheet.UsedRange.Select();
						objApp.Selection.Copy();

						// The target workbook and sheet are activated before Paste so the content
						// lands in the new sheet, at the cell where the used range starts, so each
						// cell keeps its address.
						tempBook.Windows[tempBook.Name].Activate();
						tempBook.Sheets[oSheet.Name].Select();
						
						// Pasting at the cell where the source used range starts means a range
						// that begins at C5 lands at C5, not A1.
						oSheet.Paste(oSheet.Cells[srcSheet.UsedRange.Row, srcSheet.UsedRange.Column]);
					
					}
					//クリップボードをクリア
					Clipboard.Clear();
				
					((_Workbook)oBook).Close(false, System.Type.Missing , System.Type.Missing );
					// The copy replaces the closed original for the rest of the job; clearing
					// tempBook keeps the catch from closing the same workbook twice.
					oBook = tempBook;
					tempBook = null;

			
					sheets = oBook.Worksheets;

					// Sheets are indexed from 1 in Excel, so this is the first sheet, which is
					// then left active and selected.
					srcSheet = sheets[1];

					oBook.Windows[oBook.Name].Activate();
					oBook.Sheets[srcSheet.Name].Select();
				}

				// Convert.ToInt64 rounds the double count to the nearest whole number.
				SupportCommonModule.NoteTotalSize(Convert.ToInt64(lCount));
				//翻訳処理
				bool bRet = ExcelTranslator.XlateSelected(objApp, oBook, ExcelTranslator.conOverWrite, nNMTFlag);
				// When translation fails, nothing is saved; the workbook is closed unsaved and
				// Done gets false.
				if(bRet == true )
				{
					// The format is chosen from the input name, not from sOutputName.
					if (Convert.ToDouble(objApp.Version) >= 12)
					{
						// A name shorter than three characters makes Substring throw, which ends
						// in the catch; "a.xlsx" ends in "lsx" and goes to the default branch.
						if (String.Compare(sInputName.Substring(sInputName.Length - 3), "xls", true) == 0)
						{
							// CheckCompatibility is switched off during the save so the
							// compatibility checker doesn't run, then restored.
							bool oldval = oBook.CheckCompatibility;
							oBook.CheckCompatibility = false;
							oBook.SaveAs(sOutputName, XlFileFormat.xlWorkbookNormal, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, XlSaveAsAccessMode.xlNoChange, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
							oBook.CheckCompatibility = oldval;
						}
						else if (String.Compare(sInputName.Substring(sInputName.Length - 4), "xlsm", true) == 0)
						{
							// Saving an .xlsm in the default format would drop its macros, so the
							// macro-enabled format is named explicitly.
							oBook.SaveAs(sOutputName, XlFileFormat.xlOpenXMLWorkbookMacroEnabled, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, XlSaveAsAccessMode.xlNoChange, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
						}
						else
						{
							// Missing leaves the format to Excel's default for the output.
							oBook.SaveAs(sOutputName, System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , XlSaveAsAccessMode.xlNoChange, System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing );
						}
					}
					else
					{
						// Before version 12 the format is always left to Excel.
						oBook.SaveAs(sOutputName, System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , XlSaveAsAccessMode.xlNoChange, System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing );
					}
				}
				
				
				//ブックを閉じる
				((_Workbook)oBook).Close(false, System.Type.Missing, System.Type.Missing);

				// The output opens in a separate, visible Excel instance, leaving the hidden one
				// untouched.
				if(bOpen == true)
				{
					//Excelを起動
					Microsoft.Office.Interop.Excel.Application objAppNew = new Microsoft.Office.Interop.Excel.Application();
					// A new Application starts hidden, so it is made visible before the file is
					// opened.
					objAppNew.Visible = true;
					//ブックを開く
					objAppNew.Workbooks.Open(sOutputName, System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing , System.Type.Missing );
				}
				
				if (objApp!= null)
				{
					// Clearing the closed workbook keeps the catch from closing it again if one of
					// the two calls below throws.
					oBook = null;
				}
				// The component is released before Done reports the result.
				SupportCommonModule.TerminateRalnonoComponent();
				SupportCommonModule.Done(bRet);
			}
			catch (Exception ex)
			{
				// The workbooks still open are closed without saving, so the hidden Excel keeps no
				// file locked; a close that fails too doesn't stop the end below.
				try
				{
					// Either workbook may already be null here, depending on how far the job got
					// before the failure.
					if (oBook != null)
					{
						((_Workbook)oBook).Close(false, System.Type.Missing, System.Type.Missing);
					}
					if (tempBook != null)
					{
						((_Workbook)tempBook).Close(false, System.Type.Missing, System.Type.Missing);
					}
				}
				catch
				{
				}
				// A file that fails still ends the job for the caller's progress object.
				SupportCommonModule.TerminateRalnonoComponent();
				// The result is always false here, whatever XlateSelected returned.
				SupportCommonModule.Done(false);
			}
		}

        #endregion

        #region Private Operators

        /// <summary>
        /// When the Excel instance is visible, this shows a notice, hides Excel again, and closes
        /// the activated workbook without saving unless its full name equals the current source
        /// file.
        /// </summary>
        private void g_exApplication_WindowActivate(Microsoft.Office.Interop.Excel.Workbook Wb, Microsoft.Office.Interop.Excel.Window Wn)
        {
            String strFullName = Wb.FullName;

            // Nothing happens while Excel stays hidden.
            if (g_exApplication.Visible)
            {
                MessageBox.Show("翻訳処理のためMicrosoft Excelを起動しています。\r\n翻訳中にMicrosoft Excelを使用する場合、スタートメニューから起動して\r\n「ファイル」メニューでファイルを開いてください。", "コリャ英和！2026 ファイル翻訳 for Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);

                g_exApplication.Visible = false;

                // The != test is an ordinal, case-sensitive match, so the source file is spared
                // only when the stored name matches FullName exactly.
                if (this.m_strSourceFiles != strFullName)
                {
                    ((_Workbook)Wb).Close(false, System.Type.Missing, System.Type.Missing);
                }
            }

        }

        //--------------------------------
        public void RangeRect(Microsoft.Office.Interop.Excel.Range oneRange, out double dStRow, out double dStColumn, out double dEdRow, out double dEdColumn)
        {
            // These zeros are what the caller receives if anything below throws, since the catch
            // swallows the error.
            dStRow = 0;
            dStColumn = 0;
            dEdRow = 0;
            dEdColumn = 0;
            try
            {
                Microsoft.Office.Interop.Excel.Range oneRangeEd;
                String sCellPos;
                String cPosSt = "";
                String cPosEd = "";
                int iPos;
                int iPos2;

                // The last used cell supplies the missing end bound when the address covers whole
                // rows or columns.
                oneRangeEd = oneRange.SpecialCells(
                    XlCellType.xlCellTypeLastCell, System.Type.Missing);
                long lngResultRow = oneRangeEd.Row;
                long lngResultColumn = oneRangeEd.Column;

                String sSeparator = ":";

                // The address is asked for in R1C1 style, so each bound reads as R<row>C<column>
                // with numbers instead of letters.
                sCellPos = oneRange.get_Address(
                    System.Type.Missing,
                    System.Type.Missing,
                    XlReferenceStyle.xlR1C1);

                // A single cell has no colon; any multi-cell range has one, with start and end on
                // either side.
                iPos = sCellPos.IndexOf(sSeparator);

                if (iPos != -1)
                {
                    iPos2 = iPos + 1;
                    // For "R2C3:R10C5", iPos is 4, so the start is "R2C3" and the end is "R10C5".
                    cPosSt = sCellPos.Substring(0, iPos2 - 1);
                    cPosEd = sCellPos.Substring(iPos2);

                    switch (RowColumn(cPosSt, out dStRow, out dStColumn))
                    {
                        // A whole-row start such as "R1" has no column, so the range starts at
                        // column 1.
                        case 1:
                            dStColumn = 1;
                            break;
                        // A whole-column start such as "C3" has no row, so the range starts at row
                        // 1.
                        case 2:
                            dStRow = 1;
                            break;
                    }

                    switch (RowColumn(cPosEd, out dEdRow, out dEdColumn))
                    {
                        // For a whole-row end, the last column comes from the last used cell.
                        case 1:
                            dEdColumn = lngResultColumn;
                            break;
                        case 2:
                            dEdRow = lngResultRow;
                            break;
                    }

                }
                else
                {
                    // A lone cell like "R4C2" gives start and end 4, 2, so its count is 1.
                    switch (RowColumn(sCellPos, out dEdRow, out dEdColumn))
                    {
                        case 0:
                            dStRow = dEdRow;
                            dStColumn = dEdColumn;
                            break;

                        case 1:
                            dStRow = dEdRow;
                            dStColumn = 1;
                            break;
                        case 2:
                            dStRow = 1;
                            dStColumn = dEdColumn;
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        //----------------------------------------------------
        public int RowColumn(
            String strPos,
            out double dRow,
            out double dColumn)
        {
            // These are the values kept for a part the address doesn't name, 65536 rows and 256
            // columns.
            String strRow = "65536";
            String strColumn = "256";
            int iPos1;
            int iPos2;
            int iRet;
            int iLen1;
            int iLen2;

            // Both positions are 1-based, so 0 means the letter is absent.
            iPos1 = (strPos.IndexOf("C")) + 1;
            iPos2 = (strPos.IndexOf("R")) + 1;

            if (iPos1 > 0)
            {
                if (iPos2 > 0)
                {
                    // For "R2C3", iPos1 is 3, so the row is the 1 character after "R", "2", and
                    // the column is the text after "C", "3".
                    if ((iPos1 - 2) > 0 && (iPos1 - 2) <= (strPos.Length - 1))
                    {
                        strRow = strPos.Substring(1, iPos1 - 2);
                    }
                    iLen2 = strPos.Length - iPos1;
                    if (iLen2 > 0)
                    {
                        strColumn = strPos.Substring(iPos1, iLen2);
                    }
                    // 0 means both row and column were found.
                    iRet = 0;
                }
                else
                {

                    iLen2 = strPos.Length - iPos1;
                    if (iLen2 > 0)
                    {
                        strColumn = strPos.Substring(iPos1, iLen2);
                    }
                    // 2 means only a column was found, as in "C3", which leaves the row at 65536.
                    iRet = 2;
                }
            }
            else if (iPos2 > 0)
            {
                iLen1 = strPos.Length - iPos2;
                if (iLen1 > 0)
                {
                    strRow = strPos.Substring(iPos2, iLen1);
                }
                // 1 means only a row was found, as in "R5", which leaves the column at 256.
                iRet = 1;
            }
            else
            {
                // -1 means neither letter was found, and the outputs hold the default 65536 and
                // 256.
                iRet = -1;
            }
            // A part that doesn't parse sets its output to 0 instead of throwing.
            _ = double.TryParse(strRow, out dRow);
            _ = double.TryParse(strColumn, out dColumn);

            return iRet;
        }

        #endregion

        /// <summary>
        /// The registration tool calls this with the class key path, which starts with
        /// HKEY_CLASSES_ROOT; that prefix is removed so the key opens relative to ClassesRoot.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterClass(string key)
        {
            try
            {
                using (RegistryKey newKey = Registry.ClassesRoot.OpenSubKey(key.Replace(@"HKEY_CLASSES_ROOT\", ""), true))
                {
                    // A missing key or value is skipped, not an error.
                    newKey?.DeleteValue("VersionIndependentProgID", false);
                }

                var version = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();

                // Both the plain ProgID and the one suffixed with the assembly's major version are
                // removed, with missing keys ignored.
                string progStr = "K28SupportExcel2007.SupportExcelClass." + version;
                string progStrOld = "K28SupportExcel2007.SupportExcelClass";
                Registry.ClassesRoot.DeleteSubKeyTree(progStrOld, false);
                Registry.ClassesRoot.DeleteSubKeyTree(progStr, false);

            }
            catch
            {
            }

        }

        #region Protected Data Members
        #region Private Operators
        /// <summary>
        /// Excelアプリケーションインスタンス
        ///Excelオブジェクトへのポインタ
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application g_exApplication;
        /// <summary>
        /// Set by TranslateExcelDocumet from the input name and read by the WindowActivate handler.
        /// </summary>
        private System.String m_strSourceFiles;
        #endregion
        #endregion

    }
}
