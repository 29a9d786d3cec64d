using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using AddinCommonLibrary;
using OfficeHelperLibrary;
using System.Security.Policy;
using Core = Microsoft.Office.Core;

namespace PowerPoint2010AddIn
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            if (ribbon == null)
            {
                AddinLib = new CommonLibrary();
                ribbon = new PowerPointRibbon(this);
            }
            return ribbon;
        }

        #region アドイン変数
        // 共通ライブラリとリボン
        private CommonLibrary AddinLib;
        private PowerPointRibbon ribbon;
        private System.Windows.Threading.Dispatcher _dispatcher;
        private bool IsWIN10;

        // 設定の保存先（HKCU ...\KoryaV28\Addin2007\PowerPoint）とヘルプ
        private readonly string fRegistrySubkey = "PowerPoint";
        private const string fHtmlHelpFile = "Korya_offline_UG.pdf";
        private const string fHelpContents = "";
        private const string fHelpContentsOnline = "";

        // メッセージの表題
        private const string ralnonoAddinName = "コリャ英和！2026 for PowerPoint";

        // 改行（Shift+Enter）の文字コード
        private const int ralnonoCodeCR = 11;

        // エラー番号（GlobalParameters.ErrorValues）
        private int fGlobalErrorId;

        private OfficeHelperLibrary.OfficeHelperLib fOfficeHelper;

        // 描画重視フォント名（原文側・訳文側）
        private string m_strSrcFont = "";
        private string m_strDstFont = "";
        #endregion

        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get
            {
                return _dispatcher;
            }
            set
            {
                _dispatcher = value;
            }
        }	// end_of_Dispatcher

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            try
            {
                _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                if (Environment.OSVersion.Version.Major >= 10)
                {
                    IsWIN10 = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("PowerPoint_Startup:\r\n" + ex.ToString());
            }
        }	// end_of_ThisAddIn_Startup

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
			// 永続化する値の確実な保存
            AddinLib.SaveEngineStatus(fRegistrySubkey);
        }	// end_of_ThisAddIn_Shutdown

        #region user_defined
        private string GetSelectedText()
        {
			// 選択テキストを返す
			// 返す値で、「なし」と「0バイト文字列」を区別する必要はない。
            try
            {

				// スライド ビュー
				// スライド一覧表示ではなく、スライドの内容がビュー ウィンドウに表示されているときにオブジェクトが 
				// 選択されると、ビューの種類に ppViewSlide が設定されます。スライドの一部が選択されていない場合、
				// Selection プロパティは既定のプレースホルダ テキストを戻します。
				// スライド一覧表示ではなく、スライドの内容がビュー ウィンドウに表示されているときにオブジェクトが 
				// 複数選択されると、オブジェクトを選択するための負の値を持つドキュメント セレクタが表示されます。

				// スライド一覧表示 ビュー
				// スライド一覧表示のドキュメント ウィンドウでスライドが選択されると ppViewSlideSorter ビューが設定されます。
				// アウトライン表示やスライド表示を含むほかのすべてのビューは、スライド一覧表示であっても ppViewDocument に設定されます。
				// このため、ドキュメント windows (ppWindowNormal、 ppWindowPrintPreview など) のビューの種類をチェックするときは、
				// ppViewSlideSorter のマスタ ビューは常に ppViewDocument になります または、 ppWindowSlideSorter のマスタ ウィンドウで、
				// ViewSharing プロパティと、ウィンドウのマスタ ビューの種類をチェックし、ApplicationWindow オブジェクトに対して 
				// ppViewSlideSorter を返すカスタム プロパティを作成できます。
                if (Application.ActiveWindow.ViewType == PowerPoint.PpViewType.ppViewSlideSorter)
                {
                    return ("");
                }

				// APIヘルプ、Selectionオブジェクトより
                switch (Application.ActiveWindow.Selection.Type)
                {
                    case PowerPoint.PpSelectionType.ppSelectionNone:
                        return ("");
                    case PowerPoint.PpSelectionType.ppSelectionText:
                        PowerPoint.TextRange WkTextRange = Application.ActiveWindow.Selection.TextRange;
						if (WkTextRange.Text.Length == 0)
						{
							return ("");
						}
						else
						{
							return (WkTextRange.Text);
						}
					default:
						return ("");
				}
            }
            catch
            {
                return ("");
            }
        }	// end_of_GetSelectedText

        private bool IsDocumentOpen()
        {
            if (this.Application.Windows.Count > 0)
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }	// end_of_IsDocumentOpen


		/* 
		** コマンド系
		*/

		// --------------------------------
		// その他
		// --------------------------------
        public bool LoadSettings()
        {
			// 永続化されているステータスの取得
            AddinLib.LoadEngineStatus(fRegistrySubkey);
            return (true);
        }	// end_of_LoadSettings

        public bool InitializeEngines()
        {
            // エンジンペアの確実な準備
            return (AddinLib.InitializeEngines(false));
        }	// end_of_InitializeEngines

        public bool InitializeStyles()
        {
            // 翻訳スタイルの確実な準備
            return (AddinLib.InitializeStyles());
        }	// end_of_InitializeStyles

		// --------------------------------
		// エンジンペアチェックボックス群
		// --------------------------------
        public bool IsEngineAvailable()
        {
            return (this.AddinLib.EngineAvailable);
        }	// end_of_IsEngineAvailable

        public int GetEnginePairCount()
        {
            return (this.AddinLib.EnginePairCount);
        }	// end_of_GetEnginePairCount

        public string GetEnginePairName(int index)
        {
            return (this.AddinLib.GetEnginePairName(index));
        }	// end_of_GetEnginePairName

        public int GetSelectedEnginePair()
        {
            return (this.AddinLib.SelectedEnginePair);
        }	// end_of_GetSelectedEnginePair

        public void SetEnginePairIndex(int selectedIndex)
        {
            this.AddinLib.SetEnginePairIndex(selectedIndex);
        }	// end_of_SetEnginePairIndex

		// --------------------------------
		// エンジンソースチェックボックス群
		// --------------------------------
        public int GetEngineSourceCount()
        {
            return (this.AddinLib.EngineSourceCount);
        }	// end_of_GetEngineSourceCount

        public string GetEngineSourceName(int index)
        {
            return (this.AddinLib.GetEngineSourceName(index));
        }	// end_of_GetEngineSourceName

        public int GetSelectedEngineSource()
        {
            return (this.AddinLib.SelectedEngineSource);
        }	// end_of_GetSelectedEngineSource

        public void SetEngineSourceIndex(int selectedIndex)
        {
            this.AddinLib.SetEngineSourceIndex(selectedIndex);
        }	// end_of_SetEngineSourceIndex

		// --------------------------------
		// エンジンターゲットチェックボックス群
		// --------------------------------
        public int GetEngineTargetCount()
        {
            return (this.AddinLib.EngineTargetCount);
        }	// end_of_GetEngineTargetCount

        public string GetEngineTargetName(int index)
        {
            return (this.AddinLib.GetEngineTargetName(index));
        }	// end_of_GetEngineTargetName

        public int GetSelectedEngineTarget()
        {
            return (this.AddinLib.SelectedEngineTarget);
        }	// end_of_GetSelectedEngineTarget

        public void SetEngineTargetIndex(int selectedIndex)
        {
            this.AddinLib.SetEngineTargetIndex(selectedIndex);
        }	// end_of_SetEngineTargetIndex

		// --------------------------------
		// 翻訳スタイルチェックボックス群
		// --------------------------------
        public int GetEngineStyleCount()
        {
            return (this.AddinLib.EngineStyleCount);
        }	// end_of_GetEngineStyleCount

        public string GetEngineStyleName(int index)
        {
            return (this.AddinLib.GetEngineStyleName(index));
        }	// end_of_GetEngineStyleName

        public int GetSelectedEngineStyle()
        {
            return (this.AddinLib.SelectedEngineStyle);
        }	// end_of_GetSelectedEngineStyle

        public void SetEngineStyleIndex(int selectedIndex)
        {
            this.AddinLib.SetEngineStyleIndex(selectedIndex);
        }	// end_of_SetEngineStyleIndex

		// --------------------------------
		// エラーメッセージ
		// --------------------------------
        private void ErrorMsgDisplay()
        {
            string ErrMsg = "";

            switch (this.fGlobalErrorId)
            {
                case (int)GlobalParameters.ErrorValues.DocumentNotOpen:
                    ErrMsg = "開かれているプレゼンテーションがありません。";
                    break;
                case (int)GlobalParameters.ErrorValues.NothingSelected:
                    ErrMsg = "翻訳したい文章を選択してください。";
                    break;
                case (int)GlobalParameters.ErrorValues.CaretOnly:
                    ErrMsg = "キャレット置いているだけで、０バイトが選択されています。";
                    break;
                case (int)GlobalParameters.ErrorValues.NeedToSelectText:
                    ErrMsg = "選択されたものは翻訳することができません。";
                    break;
                case (int)GlobalParameters.ErrorValues.Untranslatable:
                    ErrMsg = "選択されたものは翻訳することができません。";
                    break;
                case (int)GlobalParameters.ErrorValues.TranslatorLoadupFailed:
                    ErrMsg = "翻訳モジュールの起動に失敗しました。\r\nコリャ英和！が正しくインストールされていることを確認してください｡ ";
                    break;
                case (int)GlobalParameters.ErrorValues.ProcessError:
                    ErrMsg = "翻訳処理中にエラーが発生しました。処理を中断します。";
                    break;
                case (int)GlobalParameters.ErrorValues.UserCanceled:
                    ErrMsg = "ユーザにより中断されました。";
                    break;
                case (int)GlobalParameters.ErrorValues.ShapesMustBeSelected:
                    ErrMsg = "文章だけを選択してください。";
                    break;
                case (int)GlobalParameters.ErrorValues.PopupModeNotAvailable:
                    ErrMsg = "スライド一覧表示モードでは、ポップアップ翻訳は実行できません。\r\nポップアップ翻訳は以下の表示モードで実行できます。\r\n標準表示、アウトライン表示、スライド表示、ノート表示";
                    break;
                default:
                    ErrMsg = "翻訳処理中にエラーが発生しました。処理を中断します。";
                    break;
            }
            System.Windows.Forms.MessageBox.Show(ErrMsg, ralnonoAddinName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }	// end_of_ErrorMsgDisplay

		/* 
		** 翻訳系
		*/

        private bool HasTextShapeInShape(PowerPoint.Shape theShape)
        {
            // テキストを含む図形の有無
            if (theShape.HasTextFrame == Core.MsoTriState.msoTrue && theShape.TextFrame.TextRange.Text.Length > 0)
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }	// end_of_HasTextShapeInShape

		// 翻訳ルーチン
        async private Task<TranslateResult> Xlation(string srcStr)
        {
			// 翻訳ルーチン
			// 引数：英語文字列
			// 戻り値：日本語文字列
			// 日本語文字列は変換に失敗したら空文字列 成功したら 日本語変換
			// 文章中に英数字のみの単語・略語があったときは翻訳不要のため
			// 引数文字列と戻り値文字列は一致する

            try
            {
                if (this.AddinLib.IsCancel())
                {
                    fGlobalErrorId = (int)GlobalParameters.ErrorValues.UserCanceled;	// Ctrl-Break
                    return (new TranslateResult() { bResult = false, Translated = "" });
                }

				var cts = new CancellationTokenSource();
				string dstStr = await this.AddinLib.TranslateAsync(srcStr, cts.Token);
				return (new TranslateResult() { bResult = true, Translated = dstStr });
			}
			catch (OperationCanceledException)
			{
				return (new TranslateResult() { bResult = false, Translated = "" });
			}
        }	// end_of_Xlation

        async private Task<bool> XlateTextRange(PowerPoint.TextRange thisTextRange, bool bInsert)
        {
			// 指定されたTextフレームの翻訳
			// 引数：Textframe

			// .TextRange.Textは０なら空文字列ではなく、 Nullオブジェクトが返ってくる
			// スライドの構成は
			// SlideRangeコレクションのSlidesメンバー （１スライド）
			// ShapeRangeコレクションのShapesメンバー（１シェイプ）
			// 図や表のない行もシェイプで箇条書きの行数のシェイプ単位でテキストフレームをもつ
			// シェイプが複数あると（箇条書きもスライド内でレイアウトされた１つの図）になる
			// テキストフレームは
			// TextRangeオブジェクト
			// LineRangeオブジェクト（行番号が取得できない）
			// Wordオブジェクト（形態素単位に分解したもの）

			// 文字装飾をとる場合はTextRangeを使わねばならない。（文字ごとの属性
			bool EOSFlag = false;
			bool InSentenceFlag = false;
			int TextLength = thisTextRange.Length;
			int StartPos = 0;
			int I;	// string.Substringの索引は０起点です。
			int LineFeedCount = 0;

			// テキスト末まで移動しながら
			for (I = StartPos; I < TextLength; I++)
			{
				// １文字切出し
				string WkStr = thisTextRange.Text.Substring(I, 1);

				// 終了確認（行末）
				if (WkStr == "\r" || WkStr == "\n" || WkStr[0] == ralnonoCodeCR)
				{
					if (!EOSFlag) // 行末で文章ではなかった
					{
						EOSFlag = true;
						if (InSentenceFlag)       // 文章を処理していたとき
						{
							// 行末で文章を処理していたなら 連続した文字が以下の文字列であるとして ストリングにいれる
							// 文字列を翻訳ルーチンに受け渡し翻訳処理、日本語が戻ってくる
							string SrcStr = thisTextRange.Text.Substring(StartPos, I - StartPos);
							string DstStr = "";
							string EnsInsStr;

							var retStr = await Xlation(SrcStr);
							if (retStr.bResult)
							{
								DstStr = retStr.Translated;
								if (!bInsert)
								{
									EnsInsStr = DstStr;
								}
								else
								{
									EnsInsStr = SrcStr + "\n" + DstStr;
								}
							}
							else
							{
								return (false);
							}

							thisTextRange.Replace(SrcStr, EnsInsStr, StartPos - LineFeedCount, Core.MsoTriState.msoFalse, Core.MsoTriState.msoFalse);
							if (!bInsert)
							{
								thisTextRange.Characters(StartPos - LineFeedCount + 1, EnsInsStr.Length).Font.Name = m_strDstFont;
							}
							else
							{
								thisTextRange.Characters(StartPos - LineFeedCount + SrcStr.Length + 2, DstStr.Length).Font.Name = m_strDstFont;
							}

							int delta = EnsInsStr.Length - SrcStr.Length;
							TextLength += delta;
							I += delta;
							InSentenceFlag = false;
						}
					}
					else
					{
						// 改行判定
						if (WkStr == "\n")
						{
							TextLength++;
							LineFeedCount++;
						}
					}
				}
				else
				{
					// 文章である判定
					InSentenceFlag = true;
					if (EOSFlag)
					{
						StartPos = I;
						EOSFlag = false;
					}
				}
			}

            // ループを抜けた時にまだ本文継続中だったら最後の単語を文章として処理する
			if (!EOSFlag)
			{
				string SrcStr = thisTextRange.Text.Substring(StartPos, I - StartPos);
				string DstStr = "";
				string EnsInsStr;

				var retStr = await Xlation(SrcStr);
				if (retStr.bResult)
				{
					DstStr = retStr.Translated;
					if (!bInsert)
					{
						EnsInsStr = DstStr;
					}
					else
					{
						EnsInsStr = SrcStr + "\n" + DstStr;
					}
				}
				else
				{
					return (false);
				}

				thisTextRange.Replace(SrcStr, EnsInsStr, StartPos - LineFeedCount, Core.MsoTriState.msoFalse, Core.MsoTriState.msoFalse);
				if( !bInsert )
				{
					thisTextRange.Characters(StartPos - LineFeedCount + 1, EnsInsStr.Length).Font.Name = m_strDstFont;
				}
				else
				{
					thisTextRange.Characters(StartPos - LineFeedCount + SrcStr.Length + 2, DstStr.Length).Font.Name = m_strDstFont;
				}
			}
			return (true);
		}	// end_of_XlateTextRange

		async private Task<bool> XlateShape(PowerPoint.Shape theShape, bool bInsert)
        {
			// 指定されたシェイプの翻訳
			// 引数：Shape
			switch (theShape.Type)
            {
                case (Core.MsoShapeType.msoTable):
                    {
                        int i;
                        int j;
                        for (i = 1; i <= theShape.Table.Rows.Count; i++)
                        {
                            for (j = 1; j <= theShape.Table.Columns.Count; j++)
                            {
                                if (HasTextShapeInShape(theShape.Table.Cell(i, j).Shape))
                                {
                                    if (!await XlateTextRange(theShape.Table.Cell(i, j).Shape.TextFrame.TextRange, bInsert))
                                    {
                                        return (false);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case (Core.MsoShapeType.msoTextBox):
                    {
                        if (HasTextShapeInShape(theShape))
                        {
                            if (!await XlateTextRange(theShape.TextFrame.TextRange, bInsert))
                            {
                                return (false);
                            }
                        }
                    }	// テキストボックスの翻訳
                    break;
                case (Core.MsoShapeType.msoComment):
                    {
                        if (HasTextShapeInShape(theShape))
                        {
                            if (!await XlateTextRange(theShape.TextFrame.TextRange, bInsert))
                            {
                                return (false);
                            }
                        }
                    }	// セルコメントの翻訳
                    break;
                case (Core.MsoShapeType.msoAutoShape):
                    {
                        if (HasTextShapeInShape(theShape))
                        {
                            if (!await XlateTextRange(theShape.TextFrame.TextRange, bInsert))
                            {
                                return (false);
                            }
                        }
                    }	// テキストを含むオブジェクトの翻訳
                    break;
                case (Core.MsoShapeType.msoPlaceholder):
					{
						if (this.Application.ActiveWindow.ViewType != PowerPoint.PpViewType.ppViewNotesPage)
						{
							if (HasTextShapeInShape(theShape))
							{
								if (!await XlateTextRange(theShape.TextFrame.TextRange, bInsert))
								{
									return (false);
								}
							}
							else if (theShape.HasTable == Core.MsoTriState.msoTrue)
							{
								int r;
								int c;
								for (r = 1; r <= theShape.Table.Rows.Count; r++)
								{
									for (c = 1; c <= theShape.Table.Columns.Count; c++)
									{
										if (HasTextShapeInShape(theShape.Table.Cell(r, c).Shape))
										{
											if (!await XlateTextRange(theShape.Table.Cell(r, c).Shape.TextFrame.TextRange, bInsert))
											{
												return (false);
											}
										}
									}
								}
							}
						}
                    }
                    break;
                case (Core.MsoShapeType.msoGroup):
                    {
                        foreach (PowerPoint.Shape theSubShape in theShape.GroupItems)
                        {
                            if (!await XlateShape(theSubShape, bInsert))
                            {
                                return (false);
                            }
                        }
                    }
                    break;
            }
            return (true);
        }	// end_of_XlateShape

		async private Task<bool> XlateShapeRange(PowerPoint.ShapeRange theShapeRange, bool bInsert)
        {
			// 指定されたシェイプレンジの翻訳
			// 引数：ShapeRangeコレクション
			foreach (PowerPoint.Shape theShape in theShapeRange)
			{
				if (!await XlateShape(theShape, bInsert))
				{
					return (false);
				}
			}
			return (true);
        }	// end_of_XlateShapeRange

		async private Task<bool> XlateSlideRange(PowerPoint.SlideRange theSlideRange, bool bInsert)
        {
			// 全部を選択して置いてスライド全部の翻訳
			// 引数：SlideRangeコレクション
			foreach (PowerPoint.Slide theSlide in theSlideRange)
			{
				try
				{
					foreach (PowerPoint.Shape theShape in theSlide.Shapes)
					{
						if (!await XlateShape(theShape, bInsert))
						{
							return (false);
						}
					}
				}
				catch
				{
					// シェイプの翻訳で例外が起きたときは失敗を返す
					return (false);
				}
			}
			return (true);
		}	// end_of_XlateSlideRange

        async private Task<bool> XlateSelected(bool bInsert)
        {
            if (!IsDocumentOpen() )	// 開いているものがない
            {
                fGlobalErrorId = (int)GlobalParameters.ErrorValues.DocumentNotOpen;
                ErrorMsgDisplay();
                return (false);
            }

			this.AddinLib.GetSharedFontName(out m_strSrcFont, out m_strDstFont);


			var dispatcher = this.Dispatcher;
			IntPtr hWindow = new System.IntPtr(Globals.ThisAddIn.Application.HWND);

			// 選択情報を取り出す
			switch (this.Application.ActiveWindow.Selection.Type)
            {
                case PowerPoint.PpSelectionType.ppSelectionNone:				// 未選択
                    fGlobalErrorId = (int)GlobalParameters.ErrorValues.NothingSelected;
                    ErrorMsgDisplay();
                    return (false);

                case PowerPoint.PpSelectionType.ppSelectionText:                // テキスト選択
                    {
                        PowerPoint.TextRange WkTextRange = this.Application.ActiveWindow.Selection.TextRange;
                        // 本来キャレットだけのとき（Selection.Text = "" 選択文字列空白"" とき）は 文字列全体の翻訳
                        if (WkTextRange.Text.Length == 0)
                        {
                            WkTextRange = ((PowerPoint.TextFrame)WkTextRange.Parent).TextRange;
                        }
                        if (WkTextRange.Text.Length <= 0)
                        {
                            return (false);
                        }

                        AddinLib.ShowCancelDialog(dispatcher, hWindow);
                        bool bResult;
                        try
                        {
                            bResult = await XlateTextRange( WkTextRange, bInsert );
                        }
                        finally
                        {
                            AddinLib.HideCancelDialog(dispatcher);
                        }
                        if (!bResult)
                        {
                            return (false);
                        }
                    }
                    break;
                case PowerPoint.PpSelectionType.ppSelectionShapes:				// シェイプ（オブジェクト）選択
                    {
                        PowerPoint.ShapeRange theShapeRange = this.Application.ActiveWindow.Selection.ShapeRange;
                        AddinLib.ShowCancelDialog(dispatcher, hWindow);
                        bool bResult;
                        try
                        {
                            bResult = await XlateShapeRange(theShapeRange, bInsert);
                        }
                        finally
                        {
                            AddinLib.HideCancelDialog(dispatcher);
                        }
                        if (!bResult)
                        {
                            return (false);
                        }
                    }
                    break;
                case PowerPoint.PpSelectionType.ppSelectionSlides:				// スライド選択
                    {
                        PowerPoint.SlideRange theSlideRange = this.Application.ActiveWindow.Selection.SlideRange;
                        AddinLib.ShowCancelDialog(dispatcher, hWindow);
						bool bResult;
						try
						{
							bResult = await XlateSlideRange(theSlideRange, bInsert);
						}
						finally
						{
							AddinLib.HideCancelDialog(dispatcher);
						}
						if (!bResult)
						{
							return (false);
						}
					}
                    break;
                default:
                    fGlobalErrorId = (int)GlobalParameters.ErrorValues.Untranslatable;
                    ErrorMsgDisplay();
                    return (false);
			}
			return (true);
		}	// end_of_XlateSelected

        async public Task<bool> TranslationOverwrite()
        {
            fOfficeHelper = new OfficeHelperLibrary.OfficeHelperLib();
            return (await XlateSelected(false));
        }	// end_of_TranslationOverwrite

        async public Task<bool> TranslationInsert()
        {
            fOfficeHelper = new OfficeHelperLibrary.OfficeHelperLib();
            return (await XlateSelected(true));
        }	// end_of_TranslationInsert

        private string AdjustTextString(string src)
        {
			// 文字列の救出処理
			string strDst = "";
			int i;

			for (i = 0; i < src.Length; i++)
			{
				char ChrCd = src[i];
				string StrWk = "";

				if (ChrCd >= 0x20)
				{
					StrWk = new string(ChrCd, 1);
				} else if (ChrCd == 0x0d)
				{
					StrWk = "\n";
				} else if (ChrCd == 0x09)
				{
					StrWk = " ";
				}
				else if (ChrCd == ralnonoCodeCR)
				{
					StrWk = "\n";
				}
				else if (ChrCd == 0x01)
				{
					StrWk = "";
				}
				else if (ChrCd == 0x02)
				{
					StrWk = "";
				}
				else if (ChrCd == 0x05)
				{
					StrWk = "";
				}
				else
				{
					StrWk = "";
				}

				strDst += StrWk;
			}
            return (strDst);
        }	// end_of_AdjustTextString

        public bool SendToTA()
        {
			// 翻訳アシスタントへのコピペ（翻訳アシスタント起動）
			try
			{
				if (!IsDocumentOpen())	return (true);

				string strSelected = GetSelectedText();
				strSelected = AdjustTextString(strSelected);
				AddinLib.LaunchTranslationAssistant(strSelected);
			}
			catch
			{
				return (false);
			}
			return (true);
		}	// end_of_SendToTA

        public bool LaunchTranslationViewer()
        {
            string strCurrTA = GetSelectedText();
            return (AddinLib.LaunchTranslationViewer(strCurrTA));
        }	// end_of_LaunchTranslationViewer

        public bool LaunchDictionaryViewer()
        {
            string strCurrTA = GetSelectedText();
            return (AddinLib.LaunchDictionaryViewer(strCurrTA));
        }	// end_of_LaunchDictionaryViewer

        public bool LaunchStyleManager()
        {
			return (AddinLib.LaunchStyleManager(""));
		}	// end_of_LaunchStyleManager

		// ヘルプの表示
		public bool LaunchHtmlHelp()
        {
            return (AddinLib.LaunchHtmlHelp(fHtmlHelpFile, fHelpContents));
        }	// end_of_LaunchHtmlHelp

        public bool LaunchHtmlHelpOnline()
        {
            return (AddinLib.LaunchHtmlHelp(fHtmlHelpFile, fHelpContentsOnline));
        }	// end_of_LaunchHtmlHelpOnline

		/* 
		** ポップアップ翻訳（右クリックメニュー）機能
		*/
		public bool LaunchContextMenuSetup()
        {
            return (AddinLib.LaunchContextMenuSetup());
        }	
		public string GetSelectEnginePairContextMenuLabelTO()
		{
			return ( AddinLib.GetSelectEnginePairContextMenuLabelTO());
		}

		public string GetSelectEnginePairContextMenuLabelTI()
		{
			return ( AddinLib.GetSelectEnginePairContextMenuLabelTI());
		}
	
		public string GetSelectEnginePairContextMenuLabelTA()
		{
			return ( AddinLib.GetSelectEnginePairContextMenuLabelTA());
		}

		public string GetLookupDictionaryContextMenuLabel()
		{
			return ( AddinLib.GetLookupDictionaryContextMenuLabel());
		}

		public string GetGCTSelectEnginePairContextMenuLabelTO()
		{
			return ( AddinLib.GetGCTSelectEnginePairContextMenuLabelTO());
		}

		public string GetGCTSelectEnginePairContextMenuLabelTI()
		{
			return ( AddinLib.GetGCTSelectEnginePairContextMenuLabelTI());
		}

		public string GetContextMenuTextContent()
		{
			return ( AddinLib.GetContextMenuString());	
		}

		public string GetContextMenuTextContentSub()
		{
			return ( AddinLib.GetContextMenuStringSub());	
		}

		public bool IsContextMenuVisible()
		{
			return ( AddinLib.IsContextMenuVisible());	
		}

		public void SetEngineTypeContextMenu(int type)
		{
			AddinLib.SetEngineTypeContextMenu(type);	
		}


		#endregion user_defined

        #region VSTO generated code

        internal PowerPoint.Application Application;

        private object missing;

        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.Office.Tools.Factory factory, IServiceProvider serviceProvider) :
                base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            this.missing = System.Type.Missing;
            Globals.Factory = factory;
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<PowerPoint.Application>(typeof(PowerPoint.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        #endregion
	}

}   // PowerPoint2010AddIn
