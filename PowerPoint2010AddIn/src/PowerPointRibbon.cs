/*
 * Connects the PowerPoint add-in to the Office ribbon, and every answer comes from the ThisAddIn
 * passed to the constructor. GetCustomUI builds the ribbon XML from embedded resources. The
 * dropdown callbacks report counts, item IDs, labels and the selected index for the engine pair,
 * source, target and style lists. Button and context-menu callbacks pass clicks on to the add-in.
 * After a selection changes, ChangeEnginePair compares engine availability with the cached
 * IsEngineEnable and invalidates controls so Office calls the getters again. The constructor must
 * load settings, engines and styles before Office asks for the XML, and Ribbon_Load must store the
 * ribbon before any method that invalidates controls runs.
 */
using Microsoft.Office.Core;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PowerPoint2010AddIn
{
	/// <summary>
	/// K-ベストアドインメニュー
	/// </summary>
	[ComVisible(true)]
	public partial class PowerPointRibbon : IRibbonExtensibility
	{
		/// <summary>
		/// RibbonUI書き換え文字列
		/// </summary>
		private const string fXmlReplaseString = "###SELECT_ENGINE_PAIR###";
		/// <summary>
		/// ベースRibbonUI、メニューボタンタイプ、プルダウンリストタイプのリソースファイル名
		/// </summary>
		private const string fPowerPointXMLBaseFile = "PowerPoint2010AddIn.PowerPointRibbon.xml";
		/// <summary>
		/// GetResourceText matches these names ignoring case; GetCustomUI puts one of the two in
		/// place of fXmlReplaseString.
		/// </summary>
		private const string fPowerPointXMLBIFile = "PowerPoint2010AddIn.Resources.PowerPointEngine_BI.xml";
		private const string fPowerPointXMLMLFile = "PowerPoint2010AddIn.Resources.PowerPointEngine_ML.xml";

		/// <summary>
		/// プルダウンリストのアイテムIDの接尾辞（レングス2）
		/// </summary>
		private const string fEngiePairItemID = "K28_Engie";
		/// <summary>
		/// Each list item ID is its prefix plus a two-digit index, so source item 3 gets the ID
		/// "K28_Source03".
		/// </summary>
		private const string fEngieSourceItemID = "K28_Source";
		private const string fEngieTargetItemID = "K28_Target";
		private const string fEngieStyleItemID = "K28_Style";
		/// <summary>
		/// ChangeEnginePair invalidates this ID so Office asks GetEngineStyleEnabled again after
		/// the pair changes.
		/// </summary>
		private const string fSelectStyleItemID = "K28_SelectStyle";

		/// <summary>
		/// InvalidateControlするボタンのID
		/// </summary>
		private const string fTranslation1OverwriteItemID = "K28_Translation1Overwrite";
		/// <summary>
		/// These buttons are invalidated only when engine availability flips, so their enabled
		/// state is read again from GetButtonEnabled.
		/// </summary>
		private const string fTranslationInsertItemID = "K28_TranslationInsert";
		private const string fSendToTAItemID = "K28_SendToTA";
		private const string fDictionaryViewerItemID = "K28_DictionaryViewer";
		private const string fStyleManagerItemID = "K28_StyleManager";

		/// <summary>
		/// アドイン
		/// </summary>
		private ThisAddIn fThisAddin;

		/// <summary>
		/// リボンUI
		/// </summary>
		private IRibbonUI ribbon;

		/// <summary>
		/// エンジンペアコンボボックスの使用可能/無効値
		/// </summary>
		private bool IsEngineEnable;

		/// <summary>
		/// 拡張メニューグループの表示状態
		/// </summary>
		private bool _LVGroupVisible = true;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="addin">アドイン</param>
		public PowerPointRibbon(ThisAddIn addin)
		{
			// The add-in must be stored first, because every callback below reaches the engines
			// and styles through it.
			this.fThisAddin = addin;

			// Settings load before engines and styles are initialized, and all three happen before
			// Office calls GetCustomUI, which needs the engine pair count.
			this.fThisAddin.LoadSettings();
			this.fThisAddin.InitializeEngines();
			this.fThisAddin.InitializeStyles();
			// This is the baseline that ChangeEnginePair compares against to decide whether the
			// buttons need refreshing.
			this.IsEngineEnable = this.fThisAddin.IsEngineAvailable();
		}

		/// <summary>
		/// カスタムメニューをデザインする文字列を返す。
		/// </summary>
		/// <param name="ribbonID"></param>
		/// <returns></returns>
		public string GetCustomUI(string ribbonID)
		{
			string strXml = GetResourceText(fPowerPointXMLBaseFile);		// 共通部分
			string strXmlBi = GetResourceText(fPowerPointXMLBIFile);		// BI限定
			string strXmlMl = GetResourceText(fPowerPointXMLMLFile);		// ML＋GCT可能なデータセット

			// With more than two engine pairs the ML block replaces the placeholder; with two or
			// fewer, for example exactly 2, the BI block does.
			if (this.fThisAddin.GetEnginePairCount() > 2)
			{
				return strXml.Replace(fXmlReplaseString, strXmlMl);
			}
			// If the BI resource is not found, GetResourceText gives null and Replace then only
			// removes the placeholder; a missing base file makes strXml null and this call throws.
			return strXml.Replace(fXmlReplaseString, strXmlBi);
		}

		/// <summary>
		/// Ribbonの定義。
		/// </summary>
		/// <param name="ribbonUI"></param>
		public void Ribbon_Load(IRibbonUI ribbonUI)
		{
			// The LVGroupVisible setter, OnContextMenuSetup and ChangeEnginePair all call
			// InvalidateControl on this field, so they depend on this callback having run first.
			this.ribbon = ribbonUI;
		}

		/// <summary>
		/// カスタムメニューの画像アイコンを取得
		/// </summary>
		/// <param name="resourceName">リソース名</param>
		/// <returns>リソースのアイコン</returns>
		public stdole.IPictureDisp getImages(string resourceName)
		{
			// Each name matches an image name used in the ribbon XML; any other name returns null,
			// and Office then shows its default icon.
			switch (resourceName)
			{
				case "TransInsert":
					return ConvertImage.Convert(Properties.Resources.TransInsert);
				case "TransOver":
					return ConvertImage.Convert(Properties.Resources.TransOver);
				case "SendToTA":
					return ConvertImage.Convert(Properties.Resources.SendToTA);
				case "DictionaryViewer":
					return ConvertImage.Convert(Properties.Resources.DictionaryViewer);
				case "StyleManager":
					return ConvertImage.Convert(Properties.Resources.StyleManager);
				case "AddinHelp":
					return ConvertImage.Convert(Properties.Resources.AddinHelp);
				case "Korya":
					return ConvertImage.Convert(Properties.Resources.korya);
				default:
					return null;	// デフォルトアイコン
			}
		}

		#region エンジンペア・ソース・ターゲット・文体
		public int GetSelectEngineCount(IRibbonControl control)
		{
			return this.fThisAddin.GetEnginePairCount();
		}

		public int GetSelectedEnginePair(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEnginePair();
		}

		public string GetSelectEngineItemID(IRibbonControl control, int index)
		{
			// "d2" pads the index to at least two digits: index 5 gives "K28_Engie05", and index
			// 100 would give three digits.
			return fEngiePairItemID + index.ToString("d2");
		}

		public string GetSelectEngineItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEnginePairName(index);
		}

		public int GetSelectSourceCount(IRibbonControl control)
		{
			return this.fThisAddin.GetEngineSourceCount();
		}

		public int GetSelectedEngineSource(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEngineSource();
		}

		public string GetSelectSourceItemID(IRibbonControl control, int index)
		{
			return fEngieSourceItemID + index.ToString("d2");
		}

		public string GetSelectSourceItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEngineSourceName(index);
		}

		public int GetSelectTargetCount(IRibbonControl control)
		{
			return this.fThisAddin.GetEngineTargetCount();
		}

		public int GetSelectedEngineTarget(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEngineTarget();
		}

		public string GetSelectTargetItemID(IRibbonControl control, int index)
		{
			return fEngieTargetItemID + index.ToString("d2");
		}

		public string GetSelectTargetItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEngineTargetName(index);
		}

		public int GetEngineStyleCount(IRibbonControl control)
		{
			this.fThisAddin.InitializeStyles();		// 警告 button にカーソルを持っていくと、Ribbon_Load が呼ばれる事により、初期化されrecod数が０になる
			return this.fThisAddin.GetEngineStyleCount();
		}

		public int GetSelectedEngineStyle(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectedEngineStyle();
		}

		public string GetEngineStyleItemID(IRibbonControl control, int index)
		{
			return fEngieStyleItemID + index.ToString("d2");
		}

		public string GetEngineStyleItemLabel(IRibbonControl control, int index)
		{
			return this.fThisAddin.GetEngineStyleName(index);
		}

		public bool GetEngineStyleEnabled(IRibbonControl control)
		{
			// The style combo box is enabled only while the add-in reports at least one style.
			return this.fThisAddin.GetEngineStyleCount() != 0;
		}

		public bool GetButtonEnabled(IRibbonControl control)
		{
			return this.fThisAddin.IsEngineAvailable();
		}

		public void OnSelectEngine(IRibbonControl control, string selectedId, int selectedIndex)
		{
			// The index is stored before ChangeEnginePair runs, so the availability check already
			// sees the new pair.
			this.fThisAddin.SetEnginePairIndex(selectedIndex);
			ChangeEnginePair();
		}

		public void OnSelectSource(IRibbonControl control, string selectedId, int selectedIndex)
		{
			this.fThisAddin.SetEngineSourceIndex(selectedIndex);
			ChangeEnginePair();
		}

		public void OnSelectTarget(IRibbonControl control, string selectedId, int selectedIndex)
		{
			this.fThisAddin.SetEngineTargetIndex(selectedIndex);
			ChangeEnginePair();
		}

		public void OnSelectStyle(IRibbonControl control, string selectedId, int selectedIndex)
		{
			// Changing the style only stores the index; engine availability does not depend on it,
			// so nothing is invalidated.
			this.fThisAddin.SetEngineStyleIndex(selectedIndex);
		}
		#endregion

		#region 拡張メニューグループ
		public bool LVGroup_GetVisible(IRibbonControl control)
		{
			return LVGroupVisible;
		}

		public bool LVGroupVisible
		{
			get
			{
				return _LVGroupVisible;
			}
			set
			{
				// The value is stored before the groups are invalidated, because Office calls
				// LVGroup_GetVisible again for each group and must read the new value.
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
		#endregion

		#region コンテキストメニュー
		public string GetSelectEnginePairContextMenuLabelTO(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectEnginePairContextMenuLabelTO();
		}

		public string GetSelectEnginePairContextMenuLabelTI(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectEnginePairContextMenuLabelTI();
		}

		public string GetSelectEnginePairContextMenuLabelTA(IRibbonControl control)
		{
			return this.fThisAddin.GetSelectEnginePairContextMenuLabelTA();
		}

		public string GetLookupDictionaryContextMenuLabel(IRibbonControl control)
		{
			return this.fThisAddin.GetLookupDictionaryContextMenuLabel();
		}

		public string GetGCTSelectEnginePairContextMenuLabelTO(IRibbonControl control)
		{
			return this.fThisAddin.GetGCTSelectEnginePairContextMenuLabelTO();
		}

		public string GetGCTSelectEnginePairContextMenuLabelTI(IRibbonControl control)
		{
			return this.fThisAddin.GetGCTSelectEnginePairContextMenuLabelTI();
		}

		/// <summary>
		/// ContextMenu－図形（シェイプ）メニューの内容
		/// </summary>
		public string GetContextMenuTextContent(IRibbonControl control)
		{
			return this.fThisAddin.GetContextMenuTextContent();
		}

		/// <summary>
		/// ContextMenu－テキスト編集メニューの内容
		/// </summary>
		public string GetContextMenuTextEditContent(IRibbonControl control)
		{
			return this.fThisAddin.GetContextMenuTextContentSub();
		}

		public void OnTranslationOverwriteContextMenu(IRibbonControl control)
		{
			// The engine type is set before the translation starts so the translation uses it; the
			// ribbon buttons below call the same methods without setting it, so they use whichever
			// type was set last.
			this.fThisAddin.SetEngineTypeContextMenu(0);		// 本体翻訳
			this.fThisAddin.TranslationOverwrite();
		}

		public void OnGCTranslationOverwriteContextMenu(IRibbonControl control)
		{
			this.fThisAddin.SetEngineTypeContextMenu(1);		// GCT翻訳
			this.fThisAddin.TranslationOverwrite();
		}

		public void OnTranslationInsertContextMenu(IRibbonControl control)
		{
			this.fThisAddin.SetEngineTypeContextMenu(0);		// 本体翻訳
			this.fThisAddin.TranslationInsert();
		}

		public void OnGCTranslationInsertContextMenu(IRibbonControl control)
		{
			this.fThisAddin.SetEngineTypeContextMenu(1);		// GCT翻訳
			this.fThisAddin.TranslationInsert();
		}

		public void OnContextMenuSetup(IRibbonControl control)
		{
			// Both context menus are invalidated after the setup dialog so Office rereads their
			// content and visibility through the getters.
			this.fThisAddin.LaunchContextMenuSetup();
			this.ribbon.InvalidateControl("K28_ContextMenu");
			this.ribbon.InvalidateControl("K28_ContextMenuTextEdit");
		}

		public bool GetContextMenuVisible(IRibbonControl control)
		{
			return this.fThisAddin.IsContextMenuVisible();
		}
		#endregion

		#region ボタン
		public void OnTranslationOverwrite(IRibbonControl control)
		{
			this.fThisAddin.TranslationOverwrite();
		}

		public void OnTranslationInsert(IRibbonControl control)
		{
			this.fThisAddin.TranslationInsert();
		}

		public void OnSendToTA(IRibbonControl control)
		{
			this.fThisAddin.SendToTA();
		}

		public void OnTranslationViewer(IRibbonControl control)
		{
			this.fThisAddin.LaunchTranslationViewer();
		}

		public void OnDictionaryViewer(IRibbonControl control)
		{
			this.fThisAddin.LaunchDictionaryViewer();
		}

		public void OnStyleManager(IRibbonControl control)
		{
			this.fThisAddin.LaunchStyleManager();
		}

		public void OnAddinHelp(IRibbonControl control)
		{
			this.fThisAddin.LaunchHtmlHelp();
		}

		public void OnAddinHelpOnline(IRibbonControl control)
		{
			this.fThisAddin.LaunchHtmlHelpOnline();
		}
		#endregion

		/// <summary>
		/// エンジン関係の無効化
		/// </summary>
		private void ChangeEnginePair()
		{
			// 文体コンボボックスはエンジンペアまたは文体辞書の個数が０なら無効
			ribbon.InvalidateControl(fSelectStyleItemID);

			// 翻訳機能の無効化判定
			bool IsEngineAvailable = this.fThisAddin.IsEngineAvailable();
			// Controls are invalidated only on a change: selecting a pair that has no engine turns
			// true into false, refreshes the five buttons and stores the new state.
			if (this.IsEngineEnable != IsEngineAvailable)
			{
				ribbon.InvalidateControl(fTranslation1OverwriteItemID);
				ribbon.InvalidateControl(fTranslationInsertItemID);
				ribbon.InvalidateControl(fSendToTAItemID);
				ribbon.InvalidateControl(fDictionaryViewerItemID);
				ribbon.InvalidateControl(fStyleManagerItemID);
				this.IsEngineEnable = IsEngineAvailable;
			}
		}

		/// <summary>
		/// PowerPoint2010AddInにあるリソースの内容を文字列で返す。
		/// </summary>
		private static string GetResourceText(string resourceName)
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			foreach (string name in asm.GetManifestResourceNames())
			{
				// Names are compared ignoring case, and the first resource that matches is read;
				// when none matches the loop ends and null is returned.
				if (string.Compare(resourceName, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					// Disposing the reader also closes the resource stream.
					using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(name)))
					{
						return resourceReader.ReadToEnd();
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
			/// The constructor is private, so the class is never created; it derives from AxHost
			/// only to reach AxHost's protected static picture conversion.
			/// </summary>
			private ConvertImage() : base(null)
			{
			}

			public static stdole.IPictureDisp Convert(System.Drawing.Image image)
			{
				return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
			}

			public static stdole.IPictureDisp Convert(System.Drawing.Icon icon)
			{
				// An icon is first turned into a bitmap, because the conversion is given an image.
				return (stdole.IPictureDisp)GetIPictureDispFromPicture(icon.ToBitmap());
			}
		}
	}

	#region Definitions
	/// <summary>
	/// 中継用翻訳処理結果情報
	/// </summary>
	public class TranslateResult
	{
		/// <summary>翻訳成否</summary>
		public bool bResult { get; set; }
		/// <summary>翻訳結果文字列</summary>
		public string Translated { get; set; }
	}
	#endregion
}
