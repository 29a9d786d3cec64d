using Microsoft.Office.Core;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Excel2010AddIn
{
	/// <summary>
	/// K-ベストアドインメニュー
	/// </summary>
	[ComVisible(true)]
	public partial class ExcelRibbon : IRibbonExtensibility
	{
		/// <summary>
		/// Placeholder in the base ribbon XML. GetCustomUI replaces every occurrence with the BI or
		/// ML engine-group fragment, so the token must appear verbatim in ExcelRibbon.xml.
		/// </summary>
		private const string fXmlReplaseString = "###SELECT_ENGINE_PAIR###";
		/// <summary>
		/// Manifest resource names, matched case-insensitively by GetResourceText. A missing one
		/// yields null: a null base XML makes GetCustomUI throw, and a null fragment makes Replace
		/// drop the placeholder.
		/// </summary>
		private const string fExcelXMLBaseFile = "Excel2010AddIn.ExcelRibbon.xml";
		private const string fExcelXMLBIFile = "Excel2010AddIn.Resources.ExcelEngine_BI.xml";
		private const string fExcelXMLMLFile = "Excel2010AddIn.Resources.ExcelEngine_ML.xml";

		/// <summary>
		/// Item ID prefixes. The getItemID callbacks append the index with at least two digits,
		/// e.g. index 3 gives "K28_Engie03" and index 120 gives "K28_Engie120".
		/// </summary>
		private const string fEngiePairItemID = "K28_Engie";
		private const string fEngieSourceItemID = "K28_Source";
		private const string fEngieTargetItemID = "K28_Target";
		private const string fEngieStyleItemID = "K28_Style";
		private const string fSelectStyleItemID = "K28_SelectStyle";

		/// <summary>
		/// Control IDs passed to InvalidateControl. They must match the id attributes in the ribbon
		/// XML or those controls are not refreshed.
		/// </summary>
		private const string fTranslation1OverwriteItemID = "K28_Translation1Overwrite";

		private const string fTranslationInsertItemID = "K28_TranslationInsert";
		private const string fSendToTAItemID = "K28_SendToTA";

		private const string fDictionaryViewerItemID = "K28_DictionaryViewer";
		private const string fStyleManagerItemID = "K28_StyleManager";

		/// <summary>
		/// リボンUI
		/// </summary>
		private IRibbonUI ribbon;

		/// <summary>
		/// The add-in whose work the callbacks hand on.
		/// </summary>
		private ThisAddIn fThisAddin;

		/// <summary>
		/// エンジンペアコンボボックスの使用可能/無効値
		/// </summary>
		private bool IsEngineEnable;

		/// <summary>
		/// エンジンコンボボックスの選択位置
		/// </summary>
		private int TSelectedindex = 0;

		/// <summary>
		/// 拡張メニューグループの表示状態
		/// </summary>
		private bool _LVGroupVisible = true;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="addin">アドイン</param>
		public ExcelRibbon(ThisAddIn addin)
		{

			// The availability snapshot is taken last, after engines and styles are initialised.
			// ChangeEnginePair compares later availability against it to decide whether the
			// buttons need refreshing.
			this.fThisAddin = addin;

			this.fThisAddin.LoadSettings();
			this.fThisAddin.InitializeEngines();
			this.fThisAddin.InitializeStyles();
			this.IsEngineEnable = this.fThisAddin.IsEngineAvailable();
		}

		/// <summary>
		/// カスタムメニューをデザインする文字列を返す。
		/// </summary>
		/// <param name="ribbonID"></param>
		/// <returns></returns>
		public string GetCustomUI(string ribbonID)
		{
			string retValue;
			string strXml = GetResourceText(fExcelXMLBaseFile);		// 共通部分
			string strXmlBi = GetResourceText(fExcelXMLBIFile);		// BI限定
			string strXmlMl = GetResourceText(fExcelXMLMLFile);		// ML＋GCT可能なデータセット


			// Three or more engine pairs use the ML fragment; zero, one or two use BI. The count
			// is read only when Office asks for the XML, so a later change in pair count does not
			// swap the fragment.
			if (this.fThisAddin.GetEnginePairCount() > 2)
			{
				retValue = strXml.Replace(fXmlReplaseString, strXmlMl);
			}
			else
			{
				retValue = strXml.Replace(fXmlReplaseString, strXmlBi);
			}

			return retValue;
		}

		/// <summary>
		/// Ribbonの定義。
		/// </summary>
		/// <param name="ribbonUI"></param>
		public void Ribbon_Load(IRibbonUI ribbonUI)
		{
			// Kept for InvalidateControl. The LVGroupVisible setter, OnContextMenuSetup and
			// ChangeEnginePair dereference it, so they throw NullReferenceException if run before
			// Office calls this.
			this.ribbon = ribbonUI;
		}

		/// <summary>
		/// カスタムメニューの画像アイコンを取得 (resourcesファイルから GetObject(リソース名v) で取得しているが、各リソース用のgetterを定義してもOK)
		/// </summary>
		/// <param name="resourceName">リソース名</param>
		/// <returns>リソースのアイコン</returns>
		public stdole.IPictureDisp getImages(string resourceName)
		{
			// Names are compared case-sensitively against the image attribute in the ribbon XML.
			// An unknown name returns null.
			if (resourceName == "TransInsert")
			{
				return ConvertImage.Convert(Excel2010AddIn.Properties.Resources.TransInsert);
			}
			else if (resourceName == "TransOver")
			{
				return ConvertImage.Convert(Excel2010AddIn.Properties.Resources.TransOver);
			}
			else if (resourceName == "SendToTA")
			{
				return ConvertImage.Convert(Excel2010AddIn.Properties.Resources.SendToTA);
			}
			else if (resourceName == "DictionaryViewer")
			{
				return ConvertImage.Convert(Excel2010AddIn.Properties.Resources.DictionaryViewer);
			}
			else if (resourceName == "StyleManager")
			{
				return ConvertImage.Convert(Excel2010AddIn.Properties.Resources.StyleManager);
			}
			else if (resourceName == "AddinHelp")
			{
				return ConvertImage.Convert(Excel2010AddIn.Properties.Resources.AddinHelp);
			}
			else if (resourceName == "Korya")
			{
				// korya is an Icon, so this goes through the Icon overload, which converts it to a
				// Bitmap first.
				return ConvertImage.Convert(Properties.Resources.korya);
			}
			else
			{
				return null;	// デフォルトアイコン
			}
		}

		/// <summary>
		/// エンジンペアコンボボックス: エンジンペア数取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>選択可能なエンジンペアの数</returns>
		public int GetSelectEngineCount(IRibbonControl control)
		{
			return this.fThisAddin.GetEnginePairCount();

		}

		/// <summary>
		///  エンジンペアコンボボックス:選択エンジンペアの初期値の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>選択エンジンペアの初期値</returns>
		public int GetSelectedEnginePair(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEnginePair();
		}

		/// <summary>
		/// エンジンペアコンボボックス:エンジンペアのアイテム IDの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>エンジンペアのアイテム ID</returns>
		public string GetSelectEngineItemID(IRibbonControl control, int index)
		{
			return fEngiePairItemID + index.ToString("d2");
		}

		/// <summary>
		/// エンジンペアコンボボックス:エンジンペアのアイテム名の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>エンジンペアのアイテム名</returns>
		public string GetSelectEngineItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEnginePairName(index);
		}

		/// <summary>
		/// ソースエンジンコンボボックス: エンジン数取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>有効なエンジンの数</returns>
		public int GetSelectSourceCount(IRibbonControl control)
		{
			return this.fThisAddin.GetEngineSourceCount();
		}

		/// <summary>
		/// ソースエンジンコンボボックス:選択なエンジンの初期値の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>選択なエンジンの初期値</returns>
		public int GetSelectedEngineSource(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEngineSource();
		}

		/// <summary>
		/// ソースエンジンコンボボックス:エンジンのアイテム IDの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>エンジンのアイテム ID</returns>
		public string GetSelectSourceItemID(IRibbonControl control, int index)
		{
			return fEngieSourceItemID + index.ToString("d2");
		}

		/// <summary>
		/// ソースエンジンコンボボックス:エンジンのアイテム名の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>エンジンのアイテム名</returns>
		public string GetSelectSourceItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEngineSourceName(index);
		}

		/// <summary>
		/// ターゲットエンジンコンボボックス: エンジン数取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>有効なエンジンの数</returns>
		public int GetSelectTargetCount(IRibbonControl control)
		{
			return this.fThisAddin.GetEngineTargetCount();
		}

		/// <summary>
		/// ターゲットエンジンコンボボックス:選択なエンジンの初期値の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>選択なエンジンの初期値</returns>
		public int GetSelectedEngineTarget(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEngineTarget();
		}

		/// <summary>
		/// ターゲットエンジンコンボボックス:エンジンのアイテム IDの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>エンジンのアイテム ID</returns>
		public string GetSelectTargetItemID(IRibbonControl control, int index)
		{
			return fEngieTargetItemID + index.ToString("d2");
		}

		/// <summary>
		/// ターゲットエンジンコンボボックス:エンジンのアイテム名の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>エンジンのアイテム名</returns>
		public string GetSelectTargetItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEngineTargetName(index);
		}

		/// <summary>
		/// 文書体コンボボックス:文体数取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>選択可能な文体の数</returns>
		public int GetEngineStyleCount(IRibbonControl control)
		{
			// Because styles are re-initialised on every count request, the count and the labels
			// Office fetches after it come from freshly loaded styles.
			this.fThisAddin.InitializeStyles();		// 警告 button にカーソルを持っていくと、Ribbon_Load が呼ばれる事により、初期化されrecod数が０になる
			return this.fThisAddin.GetEngineStyleCount();
		}

		/// <summary>
		///  文体コンボボックス:選択文体の初期値の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>選択文体の初期値</returns>
		public int GetSelectedEngineStyle(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEngineStyle();

		}

		/// <summary>
		/// 文体コンボボックス:文体のアイテム IDの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>文体のアイテム ID</returns>
		public string GetEngineStyleItemID(IRibbonControl control, int index)
		{
			return fEngieStyleItemID + index.ToString("d2");
		}

		/// <summary>
		/// 文体コンボボックス:文体のアイテム名の取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="index">選択肢の位置（０始まり）</param>
		/// <returns>文体のアイテム名</returns>
		public string GetEngineStyleItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEngineStyleName(index);
		}

		/// <summary>
		/// 文体コンボボックスの使用可能判定
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>文体コンボボックスの使用可能状態</returns>
		public bool GetEngineStyleEnabled(IRibbonControl control)
		{
			// Disabled when there are no styles. Unlike GetEngineStyleCount above, this does not
			// re-initialise styles first.
			if (this.fThisAddin.GetEngineStyleCount() == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// ボタンの使用可能判定
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ボタンの使用可能状態</returns>
		public bool GetButtonEnabled(IRibbonControl control)
		{
			// Queried live from the add-in on each call, not taken from the cached IsEngineEnable
			// flag.
			return this.fThisAddin.IsEngineAvailable();
		}

		/// <summary>
		/// 拡張メニューグループの表示可否を返す
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public bool LVGroup_GetVisible(IRibbonControl control)
		{
			return LVGroupVisible;
		}
		/// <summary>
		/// Setting this invalidates every extended-menu group so Office calls LVGroup_GetVisible
		/// again; even an unchanged value triggers the refresh. Needs Ribbon_Load to have run.
		/// </summary>
		public bool LVGroupVisible
		{
			get
			{
				return _LVGroupVisible;
			}
			set
			{
				_LVGroupVisible = value;
				//--- メニュー群のverisible属性を更新
				this.ribbon.InvalidateControl("K28_EngieGroup");
				this.ribbon.InvalidateControl("K28_TranslationGroup");
				this.ribbon.InvalidateControl("K28_TranslationAssistant");
				this.ribbon.InvalidateControl("K28_propertiesGroup");
				this.ribbon.InvalidateControl("K28_ToolsGroup");
				this.ribbon.InvalidateControl("K28_HelpGroup");
			}
		}

		/// <summary>
		/// ContextMenu－１段落モードラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－１段落モードのラベル</returns>
		public string GetSelectEnginePairContextMenuLabelTO(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectEnginePairContextMenuLabelTO();
		}

		/// <summary>
		/// ContextMenu－段落挿入モードラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－段落挿入モードのラベル</returns>
		public string GetSelectEnginePairContextMenuLabelTI(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectEnginePairContextMenuLabelTI();
		}

		/// <summary>
		/// ContextMenu－翻訳補助モード ラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－翻訳補助モード ラベルの取得</returns>
		public string GetSelectEnginePairContextMenuLabelTA(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectEnginePairContextMenuLabelTA();
		}

		/// <summary>
		/// ContextMenu－辞書参照ラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－辞書参照ラベルの取得</returns>
		public string GetLookupDictionaryContextMenuLabel(IRibbonControl control)
		{
			return this.fThisAddin.GetLookupDictionaryContextMenuLabel();
		}
		/// <summary>
		/// ContextMenu－１段落モードラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－１段落モードのラベル</returns>
		public string GetGCTSelectEnginePairContextMenuLabelTO(IRibbonControl control)
		{
			return this.fThisAddin.GetGCTSelectEnginePairContextMenuLabelTO();
		}

		/// <summary>
		/// ContextMenu－段落挿入モードラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－段落挿入モードのラベル</returns>
		public string GetGCTSelectEnginePairContextMenuLabelTI(IRibbonControl control)
		{
			return this.fThisAddin.GetGCTSelectEnginePairContextMenuLabelTI();
		}

		/// <summary>
		/// ContextMenu－CellContentラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－CellContentラベルの取得</returns>
		public string GetContextMenuCellContent(IRibbonControl control)
		{
			return this.fThisAddin.GetContextMenuTextContent();
		}

		/// <summary>
		/// ContextMenu－FormulaBar編集モードラベルの取得
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>ContextMenu－FormulaBar編集モードラベルの取得</returns>
		public string GetContextMenuTextEditContent(IRibbonControl control)
		{
			return this.fThisAddin.GetContextMenuTextContentSub();
		}

		/// <summary>
		/// 訳文上書きコンテクストメニューの選択された場合
		/// </summary>
		/// <param name="control"></param>
		public void OnTranslationOverwriteContextMenu(IRibbonControl control)
		{
			// Context-menu handlers set the engine type, 0 or 1, before the shared translation
			// call. The ribbon button handlers set none, so they run with whatever type the last
			// context-menu action left.
			this.fThisAddin.SetEngineTypeContextMenu(0);		// 本体翻訳
			this.fThisAddin.TranslationOverwrite();
		}
		/// <summary>
		/// 訳文上書きコンテクストメニューの選択された場合
		/// </summary>
		/// <param name="control"></param>
		public void OnGCTranslationOverwriteContextMenu(IRibbonControl control)
		{
			this.fThisAddin.SetEngineTypeContextMenu(1);		// GCT翻訳
			this.fThisAddin.TranslationOverwrite();
		}

		/// <summary>
		/// 訳文挿入コンテクストメニューの選択された場合
		/// </summary>
		/// <param name="control"></param>
		public void OnTranslationInsertContextMenu(IRibbonControl control)
		{
			this.fThisAddin.SetEngineTypeContextMenu(0);		// 本体翻訳
			this.fThisAddin.TranslationInsert();
		}

		/// <summary>
		/// 訳文挿入コンテクストメニューの選択された場合
		/// </summary>
		/// <param name="control"></param>
		public void OnGCTranslationInsertContextMenu(IRibbonControl control)
		{
			this.fThisAddin.SetEngineTypeContextMenu(1);        // GCT翻訳
			this.fThisAddin.TranslationInsert();
		}

		/// <summary>
		/// Context Menu制御コンテクストメニューの選択された場合
		/// </summary>
		/// <param name="control"></param>
		public void OnContextMenuSetup(IRibbonControl control)
		{
			this.fThisAddin.LaunchContextMenuSetup();
			// After the setup dialog, both context menus are invalidated so Office re-queries
			// GetContextMenuVisible and their labels.
			this.ribbon.InvalidateControl("K28_ContextMenu");
			this.ribbon.InvalidateControl("K28_ContextMenuTextEdit");
		}

		/// <summary>
		/// Context Menuの表示可能判定
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <returns>Context Menuボタンの使用可能状態</returns>
		public bool GetContextMenuVisible(IRibbonControl control)
		{
			return this.fThisAddin.IsContextMenuVisible();
		}

		/// <summary>
		/// アドインヘルプ（オンラインヘルプ）
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		public void OnAddinHelpOnline(IRibbonControl control)
		{
			this.fThisAddin.LaunchHtmlHelpOnline();
		}

		/// <summary>
		/// エンジンペアのISelectedindexChangedイベントハンドラ
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="selectedId">選択されたアイテムID</param>
		/// <param name="selectedIndex">選択された位置(0始まり)</param>
		public void OnSelectEngine(IRibbonControl control, string selectedId, int selectedIndex)
		{
			// The new index is stored before ChangeEnginePair so that the availability check sees
			// the new selection.
			this.fThisAddin.SetEnginePairIndex(selectedIndex);
			ChangeEnginePair();
		}

		/// <summary>
		/// ソースエンジンのISelectedindexChangedイベントハンドラ
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="selectedId">選択されたアイテムID</param>
		/// <param name="selectedIndex">選択された位置(0始まり)</param>
		public void OnSelectSource(IRibbonControl control, string selectedId, int selectedIndex)
		{
			this.fThisAddin.SetEngineSourceIndex(selectedIndex);
			ChangeEnginePair();
		}

		/// <summary>
		/// ターゲットエンジンのISelectedindexChangedイベントハンドラ
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		/// <param name="selectedId">選択されたアイテムID</param>
		/// <param name="selectedIndex">選択された位置(0始まり)</param>
		public void OnSelectTarget(IRibbonControl control, string selectedId, int selectedIndex)
		{
			this.fThisAddin.SetEngineTargetIndex(selectedIndex);
			ChangeEnginePair();
		}

        /// <summary>
        /// 文体のISelectedindexChangedイベントハンドラ
        /// </summary>
        /// <param name="control">コントロールの情報</param>
        /// <param name="selectedId">選択されたアイテムID</param>
        /// <param name="selectedIndex">選択された位置(0始まり)</param>
        public void OnSelectStyle(IRibbonControl control, string selectedId, int selectedIndex)
		{
			// Unlike the engine handlers, a style change does not call ChangeEnginePair, so no
			// controls are invalidated.
			this.fThisAddin.SetEngineStyleIndex(selectedIndex);
		}

		/// <summary>
		/// 訳文上書きボタンのクリックハンドラ
		/// </summary>
		/// <param name="control"></param>
		public void OnTranslationOverwrite(IRibbonControl control)
		{
			// Uses the engine type last set by a context-menu handler.
			this.fThisAddin.TranslationOverwrite();
		}

		/// <summary>
		/// 訳文挿入ボタンのクリックハンドラ
		/// </summary>
		/// <param name="control"></param>
		public void OnTranslationInsert(IRibbonControl control)
		{
			this.fThisAddin.TranslationInsert();
		}

		/// <summary>
		/// SendToTAクリックハンドラ
		/// </summary>
		/// <param name="control"></param>
		public void OnSendToTA(IRibbonControl control)
		{
			this.fThisAddin.SendToTA();
		}

		/// <summary>
		/// 翻訳履歴ビューア前よりクリック
		/// </summary>
		/// <param name="control"></param>
		public void OnTranslationViewer(IRibbonControl control)
		{
			this.fThisAddin.LaunchTranslationViewer();
		}

		/// <summary>
		/// 辞書ビューアクリックハンドラ
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		public void OnDictionaryViewer(IRibbonControl control)
		{
			this.fThisAddin.LaunchDictionaryViewer();
		}

		/// <summary>
		/// 文体管理クリックハンドラ
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		public void OnStyleManager(IRibbonControl control)
		{
			this.fThisAddin.LaunchStyleManager();
		}

		/// <summary>
		/// アドインヘルプ（ファイル）
		/// </summary>
		/// <param name="control">コントロールの情報</param>
		public void OnAddinHelp(IRibbonControl control)
		{
			this.fThisAddin.LaunchHtmlHelp();
		}

		/// <summary>
		/// エンジン関係の無効化
		/// </summary>
		private void ChangeEnginePair()
		{
			// すべてのエンジンはエンジンペアに依存

			// 文体コンボボックスはエンジンペアまたは文体辞書の個数が０なら無効
			ribbon.InvalidateControl(fSelectStyleItemID);

			// 翻訳機能の無効化判定
			bool IsEngineAvailable = this.fThisAddin.IsEngineAvailable();
			// Buttons are refreshed only when availability flips, while the style combo box above
			// is refreshed on every change. The cached flag is updated after the invalidations, so
			// the next call compares against the new state.
			if (this.IsEngineEnable != IsEngineAvailable)
			{
				// 翻訳関係ボタン
				ribbon.InvalidateControl(fTranslation1OverwriteItemID);
				ribbon.InvalidateControl(fTranslationInsertItemID);
				ribbon.InvalidateControl(fSendToTAItemID);

				ribbon.InvalidateControl(fDictionaryViewerItemID);
				ribbon.InvalidateControl(fStyleManagerItemID);

				this.IsEngineEnable = IsEngineAvailable;
			}
		}

		/// <summary>
		/// Excel2010AddInにあるリソースの内容を文字列で返す。
		/// </summary>
		/// <param name="resourceName"></param>
		/// <returns></returns>
		private static string GetResourceText(string resourceName)
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			string[] resourceNames = asm.GetManifestResourceNames();
			// The first case-insensitive match wins. A name that matches nothing returns null.
			for (int i = 0; i < resourceNames.Length; ++i)
			{
				if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
				{
					// The stream name comes from the assembly's own resource list, so the lookup
					// targets an existing resource.
					using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
					{
						if (resourceReader != null)
						{
							return resourceReader.ReadToEnd();
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 画像変換用ヘルパー
		/// </summary>
		internal sealed class ConvertImage : System.Windows.Forms.AxHost
		{
			/// <summary>
			/// コンストラクタ
			/// </summary>
			private ConvertImage() : base(null)
			{
			}

			/// <summary>
			/// リソースの Image から IPictureDispをを得る
			/// </summary>
			/// <param name="image">リソースの Image</param>
			/// <returns>IPictureDisp</returns>
			public static stdole.IPictureDisp Convert(System.Drawing.Image image)
			{
				// Derives from AxHost only to reach its protected static
				// GetIPictureDispFromPicture, which turns a .NET image into the OLE picture that
				// the ribbon's getImage callback returns. The private constructor keeps the class
				// from being created elsewhere.
				return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
			}

			/// <summary>
			/// リソースの Icon から IPictureDispを得る
			/// </summary>
			/// <param name="icon">リソースの Icon</param>
			/// <returns>IPictureDisp</returns>
			public static stdole.IPictureDisp Convert(System.Drawing.Icon icon)
			{
				// The Icon is turned into a Bitmap first, since the conversion works from an
				// Image.
				return (stdole.IPictureDisp)GetIPictureDispFromPicture(icon.ToBitmap());
			}
		}
	}
}
