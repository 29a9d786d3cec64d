namespace Word2010AddIn {
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Microsoft.Office.Core;
	using Word = Microsoft.Office.Interop.Word;

	[System.Runtime.InteropServices.ComVisible(true)]
	public partial class WordRibbon : Microsoft.Office.Core.IRibbonExtensibility {
		/// <summary>
		/// Set only by Ribbon_Load and null until Office calls it. Every InvalidateControl call in
		/// this class therefore needs Ribbon_Load to have run first.
		/// </summary>
		private Microsoft.Office.Core.IRibbonUI ribbon;
		/// <summary>The add-in whose work the callbacks hand on.</summary>
		private ThisAddIn fThisAddin;
		/// <summary>
		/// Engine availability as last seen. ChangeEnginePair compares against it so the buttons
		/// are invalidated only when availability actually flips.
		/// </summary>
		private bool IsEngineEnable;
		private int TSelectedindex;

		#region アドイン初期読み込み
		/// <summary>
		/// アドイン主処理とアドイン設定情報の読み込み
		/// </summary>
		/// <param name="addin"></param>
		public WordRibbon(ThisAddIn addin) {
			// Assigned to the field, not the LVGroupVisible property, because the setter calls
			// ribbon.InvalidateControl and ribbon is still null here. The groups start out
			// visible.
			_LVGroupVisible = true;
			fThisAddin = addin;
			// Settings load first, then engines and styles are initialized. Availability is read
			// last, so the cached flag reflects the state after initialization.
			fThisAddin.LoadSettings();
			fThisAddin.InitializeEngines();
			fThisAddin.InitializeStyles();
			IsEngineEnable = fThisAddin.IsEngineAvailable();
		}
		#endregion

		#region RibbonUIの初期読み込み

		#region ファイル読み込み定義
		/// <summary>
		/// RibbonUI書き換え文字列
		/// </summary>
		private const string fXmlReplaseString = "###SELECT_ENGINE_PAIR###";
		/// <summary>
		/// ベースRibbonUIメタのリソースファイル名
		/// </summary>
		private const string fWordXMLBaseFile = "Word2010AddIn.WordRibbon.xml";
		/// <summary>
		/// メニューボタンタイプ数値指定用リソースファイル名
		/// </summary>
		private const string fWordXMLBIFile = "Word2010AddIn.Resources.WordEngine_BI.xml";
		/// <summary>
		/// プルダウンリストタイプ数値指定用リソースファイル名
		/// </summary>
		private const string fWordXMLMLFile = "Word2010AddIn.Resources.WordEngine_ML.xml";
		#endregion

		#region リボンコントロール関連
		/// <summary>
		/// //プルダウンリストのIdの接尾辞（ID グループID レングス2）
		/// </summary>
		private const string fEngiePairItemID = "K28_Engie";
		/// <summary>
		/// 翻訳元言語プルダウンリストのIDの接尾辞（ID リストID レングス2）
		/// </summary>
		private const string fEngieSourceItemID = "K28_Source";
		/// <summary>
		/// 翻訳先言語プルダウンリストのIDの接尾辞（ID リストID レングス2）
		/// </summary>
		private const string fEngieTargetItemID = "K28_Target";
		/// <summary>
		/// 翻訳スタイルプルダウンリストのIDの接尾辞（ID リストID レングス2）
		/// </summary>
		private const string fEngieStyleItemID = "K28_Style";
		/// <summary>
		/// 翻訳スタイルプルダウンリストのボタンID
		/// </summary>
		private const string fSelectStyleItemID = "K28_SelectStyle";
		/// <summary>
		/// 上書き翻訳ボタンのID
		/// </summary>
		private const string fTranslation1OverwriteItemID = "K28_Translation1Overwrite";
		/// <summary>
		/// 挿入翻訳ボタンのID
		/// </summary>
		private const string fTranslationInsertItemID = "K28_TranslationInsert";
		/// <summary>
		/// ファイル翻訳ボタンのID
		/// </summary>
		private const string fFileTranslationItemID = "K28_FileTranslation";
		/// <summary>
		/// 翻訳クラウドへ送信ボタンのID
		/// </summary>
		private const string fSendToTAItemID = "K28_SendToTA";
		/// <summary>
		/// 翻訳クラウドから取得ボタンのID
		/// </summary>
		private const string fGetFromTAItemID = "K28_GetFromTA";
		/// <summary>
		/// 翻訳クラウド用語ビューワボタンのID
		/// </summary>
		private const string fDictionaryViewerItemID = "K28_DictionaryViewer";
		/// <summary>
		/// スタイルマネージャボタンのID
		/// </summary>
		private const string fStyleManagerItemID = "K28_StyleManager";
		#endregion

		#region コンテキストメニュー関連
		/// <summary>
		/// 右クリックメニュー用翻訳エンジン設定メニュー用
		/// </summary>
		private const string fSelectEngineTypeMenuID = "K28_SelectEngineType";
		#endregion

		/// <summary>
		/// 読み込んだ RibbonUI 設定
		/// </summary>
		/// <param name="ribbonID"></param>
		/// <returns></returns>
		public string GetCustomUI(string ribbonID) {
			// A missing base resource leaves xml null, and the Replace call below then throws. A
			// missing fragment makes Replace delete the placeholder, so no engine fragment is
			// inserted.
			string xml = GetResourceText(fWordXMLBaseFile);
			string xmlBI = GetResourceText(fWordXMLBIFile);
			string xmlML = GetResourceText(fWordXMLMLFile);
			string selengine ;
			// More than two engine pairs selects the ML fragment, otherwise the BI fragment. For
			// example, 3 pairs gives ML, and 2 or fewer gives BI. Office asks for the custom UI
			// once per ribbon ID at load, so a later change in the pair count does not switch the
			// layout until the add-in is loaded again.
			if (fThisAddin.GetEnginePairCount() > 2) {
				selengine = xml.Replace(fXmlReplaseString, xmlML);
			} else {
				selengine = xml.Replace(fXmlReplaseString, xmlBI);
			}
			// ribbonID is not consulted, so every ribbon ID gets the same markup.
			return selengine;
		}

		/// <summary>
		/// ルートID のリボンコントロール読み込み
		/// </summary>
		/// <param name="ribbonUI"></param>
		public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUI) {
			// Office hands over the ribbon once, through the onLoad callback. It is kept for
			// InvalidateControl, which makes Office call the get callbacks of a control again.
			this.ribbon = ribbonUI;
		}
		#endregion

		#region リボンUI公開関数

		#region RibbonUI画像処理
		/// <summary>
		/// 画像ファイルの読み込み
		/// </summary>
		/// <param name="resourceName"></param>
		/// <returns></returns>
		public stdole.IPictureDisp getImages(string resourceName) {
			// Names compare case-sensitively and must equal the image names used in the ribbon
			// XML. Any other name returns null, which means no image.
			if (resourceName == "TransInsert") {
				return ConvertImage.Convert(Properties.Resources.TransInsert);
			} else if (resourceName == "TransOver") {
				return ConvertImage.Convert(Properties.Resources.TransOver);
			} else if (resourceName == "SendToTA") {
				return ConvertImage.Convert(Properties.Resources.SendToTA);
			} else if (resourceName == "DictionaryViewer") {
				return ConvertImage.Convert(Properties.Resources.DictionaryViewer);
			} else if (resourceName == "StyleManager") {
				return ConvertImage.Convert(Properties.Resources.StyleManager);
			} else if (resourceName == "AddinHelp") {
				return ConvertImage.Convert(Properties.Resources.AddinHelp);
			} else if (resourceName == "Korya") {
				// Korya and MenuSetting are Icon resources, so they go through the Icon overload
				// of Convert.
				return ConvertImage.Convert(Properties.Resources.korya);
			} else if (resourceName == "MenuSetting") {
				return ConvertImage.Convert(Properties.Resources.MenuSetting);
			}
			return null;
		}
		#endregion

		#region RibbonUI プルダウンリストコントロール公開処理
		/// <summary>
		/// 翻訳エンジン情報（プルダウンリスト）の数を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetSelectEngineCount(Microsoft.Office.Core.IRibbonControl control) {
			// Office calls the item ID and label callbacks once for each index from 0 to this
			// count minus 1.
			return fThisAddin.GetEnginePairCount();
		}
		/// <summary>
		/// 翻訳エンジン情報（プルダウンリスト）の表示番号を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetSelectedEnginePair(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetSelectedEnginePair();
		}
		/// <summary>
		/// 翻訳エンジン情報（プルダウンリスト）のIdを得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetSelectEngineItemID(Microsoft.Office.Core.IRibbonControl control, int index) {
			// The index is zero-padded to two digits: index 3 gives "K28_Engie03", and index 100
			// gives "K28_Engie100", which is still unique. The source, target and style IDs below
			// follow the same scheme.
			return fEngiePairItemID + index.ToString("d2");
		}
		/// <summary>
		/// 翻訳エンジン情報（プルダウンリスト）の表示文字列を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetSelectEngineItemLabel(Microsoft.Office.Core.IRibbonControl control, int index) {
			return fThisAddin.GetEnginePairName(index);
		}

		/// <summary>
		/// 翻訳元言語（プルダウンリスト）の数を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetSelectSourceCount(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetEngineSourceCount();
		}
		/// <summary>
		/// 翻訳元言語（プルダウンリスト）の表示番号を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetSelectedEngineSource(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetSelectedEngineSource();
		}
		/// <summary>
		/// 翻訳元言語（プルダウンリスト）のIdを得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetSelectSourceItemID(Microsoft.Office.Core.IRibbonControl control, int index) {
			return fEngieSourceItemID + index.ToString("d2");
		}
		/// <summary>
		/// 翻訳元言語（プルダウンリスト）の表示文字列を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetSelectSourceItemLabel(Microsoft.Office.Core.IRibbonControl control, int index) {
			return fThisAddin.GetEngineSourceName(index);
		}

		/// <summary>
		/// 翻訳先言語（プルダウンリスト）の数を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetSelectTargetCount(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetEngineTargetCount();
		}
		/// <summary>
		/// 翻訳先言語（プルダウンリスト）の表示番号を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetSelectedEngineTarget(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetSelectedEngineTarget();
		}
		/// <summary>
		/// 翻訳先言語（プルダウンリスト）のIdを得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetSelectTargetItemID(Microsoft.Office.Core.IRibbonControl control, int index) {
			return fEngieTargetItemID + index.ToString("d2");
		}
		/// <summary>
		/// 翻訳先言語（プルダウンリスト）の表示文字列を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetSelectTargetItemLabel(Microsoft.Office.Core.IRibbonControl control, int index) {
			return fThisAddin.GetEngineTargetName(index);
		}

		/// <summary>
		/// 翻訳スタイル（プルダウンリスト）の数を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetEngineStyleCount(Microsoft.Office.Core.IRibbonControl control) {
			// Styles are rebuilt on every count request, so each time Office re-reads the list it
			// gets the current set rather than the one built in the constructor.
			fThisAddin.InitializeStyles();
			return fThisAddin.GetEngineStyleCount();
		}
		/// <summary>
		/// 翻訳スタイル（プルダウンリスト）の表示番号を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public int GetSelectedEngineStyle(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetSelectedEngineStyle();
		}
		/// <summary>
		/// 翻訳スタイル（プルダウンリスト）のIdを得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetEngineStyleItemID(Microsoft.Office.Core.IRibbonControl control, int index) {
			return fEngieStyleItemID + index.ToString("d2");
		}
		/// <summary>
		/// 翻訳スタイル（プルダウンリスト）の表示文字列を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="index">番号</param>
		/// <returns></returns>
		public string GetEngineStyleItemLabel(Microsoft.Office.Core.IRibbonControl control, int index) {
			return fThisAddin.GetEngineStyleName(index);
		}
		/// <summary>
		/// 翻訳スタイル（プルダウンリスト）の使用可否を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public bool GetEngineStyleEnabled(Microsoft.Office.Core.IRibbonControl control) {
			// With zero styles the dropdown is disabled, so an empty list is never offered.
			if (fThisAddin.GetEngineStyleCount() == 0) {
				return false;
			} else {
				return true;
			}
		}
		/// <summary>
		/// リボンボタンの使用可否を得る
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public bool GetButtonEnabled(Microsoft.Office.Core.IRibbonControl control) {
			// Availability is read live on each call. Office only calls this when a button is
			// first shown or invalidated, which is why ChangeEnginePair invalidates the buttons
			// when the cached flag changes.
			return fThisAddin.IsEngineAvailable();
		}
		#endregion

		#region RibbonUI プロパティ文書タブ表示／非表示公開処理
		private bool _LVGroupVisible;
		/// <summary>
		/// プロパティグループ表示のセッタとゲッタ
		/// </summary>
		public bool LVGroupVisible {
			get {
				return _LVGroupVisible;
			}
			set {
				// Ribbon_Load must have run, because the invalidations below dereference ribbon.
				_LVGroupVisible = value;
				//グループ毎に更新しないと正常に反映されない
				ribbon.InvalidateControl("K28_EngieGroup");
				ribbon.InvalidateControl("K28_TranslationGroup");
				ribbon.InvalidateControl("K28_propertiesGroup");
				ribbon.InvalidateControl("K28_ToolsGroup");
				ribbon.InvalidateControl("K28_HelpGroup");
			}
		}
		/// <summary>
		/// プルダウンリスト等の表示・非表示を判定
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <returns></returns>
		public bool LVGroup_GetVisible(Microsoft.Office.Core.IRibbonControl control) {
			return LVGroupVisible;
		}
		#endregion

		#region リボンボタン毎の処理
		/// <summary>
		/// 右クリック翻訳上書きメニューのラベル取得
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public string GetSelectEnginePairContextMenuLabelTO(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetSelectEnginePairContextMenuLabelTO();
		}
		/// <summary>
		/// 右クリック翻訳挿入メニューのラベル取得
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public string GetSelectEnginePairContextMenuLabelTI(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetSelectEnginePairContextMenuLabelTI();
		}
		/// <summary>
		/// 右クリック翻訳クラウドへ送信メニューのラベル取得
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public string GetSelectEnginePairContextMenuLabelTA(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetSelectEnginePairContextMenuLabelTA();
		}
		/// <summary>
		/// 右クリック用語ビューワメニューのラベル取得
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public string GetLookupDictionaryContextMenuLabel(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetLookupDictionaryContextMenuLabel();
		}
		/// <summary>
		/// 右クリック翻訳エンジン・翻訳先言語プルダウンメニューのラベル取得
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public string GetContextMenuTextContent(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetContextMenuTextContent();
		}
		/// <summary>
		/// 文章で右クリックしても表で反応しない
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public string GetContextMenuTextTableContent(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.GetContextMenuTextContentSub();
		}
		/// <summary>
		/// 右クリック上書きメニュー起動時はDLL内で翻訳エンジン情報を切り替える
		/// </summary>
		/// <param name="control"></param>
		public void OnTranslationOverwriteContextMenu(Microsoft.Office.Core.IRibbonControl control) {
			//リボンUIで選択されたエンジンIDを右クリックメニューで使用するエンジンIDにセットする
			fThisAddin.SetEngineTypeContextMenu(0);
			// The engine type has to be set before translating, otherwise this call runs with
			// whatever engine type was set before.
			fThisAddin.TranslationOverwrite();
		}
		/// <summary>
		/// 右クリック挿入メニュー起動時はDLL内で翻訳エンジン情報を切り替える
		/// </summary>
		/// <param name="control"></param>
		public void OnTranslationInsertContextMenu(Microsoft.Office.Core.IRibbonControl control) {
			//リボンUIで選択されたエンジンIDを右クリックメニューで使用するエンジンIDにセットする
			fThisAddin.SetEngineTypeContextMenu(0);
			// Same ordering rule as the overwrite menu: set the engine type first, then translate.
			fThisAddin.TranslationInsert();
		}
		/// <summary>
		/// 設定画面起動時はリボンUIで選択されているエンジンを切り替える
		/// </summary>
		/// <param name="control"></param>
		public void OnContextMenuSetup(Microsoft.Office.Core.IRibbonControl control) {
			//画面を開く
			fThisAddin.LaunchContextMenuSetup();
			//右クリックメニューの表示状態を更新
			ribbon.InvalidateControl("K28_ContextMenu");
			// The table context menu has its own label callback, so it is invalidated separately
			// from the text menu.
			ribbon.InvalidateControl("K28_ContextMenuTable");
		}
		/// <summary>
		/// 右クリック翻訳可否の判断
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public bool GetContextMenuVisible(Microsoft.Office.Core.IRibbonControl control) {
			return fThisAddin.IsContextMenuVisible();
		}
		/// <summary>
		/// 翻訳エンジン情報（プルダウンリスト）リスト應答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="selectedId">選択されたindexに対応したID</param>
		/// <param name="selectedIndex">選択された順番</param>
		public void OnSelectEngine(Microsoft.Office.Core.IRibbonControl control, string selectedId, int selectedIndex) {
			//表示している条件番号を記憶させる
			fThisAddin.SetEnginePairIndex(selectedIndex);
			//リボンUIの翻訳エンジンに依存なくなるように変更
			ChangeEnginePair();
		}
		/// <summary>
		/// 翻訳元言語（プルダウンリスト）リスト応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="selectedId">選択されたindexに対応したID</param>
		/// <param name="selectedIndex">選択された順番</param>
		public void OnSelectSource(Microsoft.Office.Core.IRibbonControl control, string selectedId, int selectedIndex) {
			//表示している翻訳元を記憶させる
			fThisAddin.SetEngineSourceIndex(selectedIndex);
			//リボンUIの翻訳エンジンに依存なくなるように変更
			ChangeEnginePair();
		}
		/// <summary>
		/// 翻訳先言語（プルダウンリスト）リスト応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="selectedId">選択されたindexに対応したID</param>
		/// <param name="selectedIndex">選択された順番</param>
		public void OnSelectTarget(Microsoft.Office.Core.IRibbonControl control, string selectedId, int selectedIndex) {
			//表示している翻訳先を記憶させる
			fThisAddin.SetEngineTargetIndex(selectedIndex);
			//リボンUIの翻訳エンジンに依存なくなるように変更
			ChangeEnginePair();
		}
		/// <summary>
		/// スタイルプルダウンリスト表示内容を翻訳対応エンジンに変る
		/// </summary>
		private void ChangeEnginePair() {
			//プルダウンの読みなおし
			ribbon.InvalidateControl(fSelectStyleItemID);
			//エンジン状態により、リボンUI翻訳ボタンの挙動切り替え
			bool newengine = fThisAddin.IsEngineAvailable();
			// The style dropdown is reloaded on every selection change. The seven buttons are
			// reloaded only when availability changes, for example from available to unavailable.
			if (IsEngineEnable != newengine) {
				ribbon.InvalidateControl(fTranslation1OverwriteItemID);
				ribbon.InvalidateControl(fTranslationInsertItemID);
				ribbon.InvalidateControl(fFileTranslationItemID);
				ribbon.InvalidateControl(fSendToTAItemID);
				ribbon.InvalidateControl(fGetFromTAItemID);
				ribbon.InvalidateControl(fDictionaryViewerItemID);
				ribbon.InvalidateControl(fStyleManagerItemID);
				// The cache is updated after invalidating. Without this, every later selection
				// would invalidate the buttons again.
				IsEngineEnable = newengine;
			}
		}
		/// <summary>
		/// 翻訳エンジン情報プルダウンリスト（スタイル）応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		/// <param name="selectedId">選択されたindexに対応したID</param>
		/// <param name="selectedIndex">選択された順番</param>
		public void OnSelectStyle(Microsoft.Office.Core.IRibbonControl control, string selectedId, int selectedIndex) {
			//表示している条件番号を記憶させる
			fThisAddin.SetEngineStyleIndex(selectedIndex);
		}
		/// <summary>
		/// 翻訳上書きボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnTranslationOverwrite(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.TranslationOverwrite();
		}
		/// <summary>
		/// 翻訳挿入ボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnTranslationInsert(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.TranslationInsert();
		}
		/// <summary>
		/// ファイル翻訳ボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnFileTranslation(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.FileTranslation();
		}
		/// <summary>
		/// 翻訳クラウドへ送信ボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnSendToTA(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.SendToTA();
		}
		/// <summary>
		/// 翻訳クラウドから取得ボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnGetFromTA(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.GetFromTA();
		}
		/// <summary>
		/// 翻訳用語ビューワボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnDictionaryViewer(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.LaunchDictionaryViewer();
		}
		/// <summary>
		/// スタイルマネージャボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnStyleManager(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.LaunchStyleManager();
		}
		/// <summary>
		/// アドインヘルプボタン応答処理
		/// </summary>
		/// <param name="control">呼び出し元のコントロール情報</param>
		public void OnAddinHelp(Microsoft.Office.Core.IRibbonControl control) {
			fThisAddin.LaunchHtmlHelp();
		}

		#endregion
		#endregion

		#region リソースからデータ取り出しのヘルパー
		/// <summary>
		/// ファイルストリームの読み込み
		/// </summary>
		/// <param name="resourceName"></param>
		/// <returns></returns>
		private static string GetResourceText(string resourceName) {
			// Finds the name among the manifest resource names, ignoring case, and returns the
			// first match as text. Returns null when nothing matches.
			var asm = Assembly.GetExecutingAssembly();
			string[] resourceNames = asm.GetManifestResourceNames();
			//内部ファイルリストから、リソースファイル名を検索し、ストリームを開く
			for ( int i=0; i<resourceNames.Length; i++ ) {
				// For example, "word2010addin.wordribbon.xml" matches
				// "Word2010AddIn.WordRibbon.xml".
				if ( String.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0 ) {
					// The name comes from GetManifestResourceNames, so the stream exists.
					// Disposing the reader also closes the stream.
					using ( var resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])) ) {
						if ( resourceReader != null ) {
							return resourceReader.ReadToEnd();
						}
					}
				}
			}
			return null;
		}
		#endregion

		#region 画像変換クラス
		/// <summary>
		/// 画像変換クラス
		/// </summary>
		internal sealed class ConvertImage : System.Windows.Forms.AxHost {
			/// <summary>
			/// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture.
			/// The private constructor means it is never instantiated.
			/// </summary>
			private ConvertImage() : base(null) { }
			public static stdole.IPictureDisp Convert(System.Drawing.Image image) {
				return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
			}
			public static stdole.IPictureDisp Convert(System.Drawing.Icon icon) {
				// GetIPictureDispFromPicture takes an Image, so the icon is converted to a bitmap
				// first.
				return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(icon.ToBitmap());
			}
		}
		#endregion
	}

	#region Definitions
	/// <summary>
	/// 中継用翻訳処理結果情報
	/// </summary>
	public class TranslateResult {
		/// <summary>翻訳結果コード</summary>
		public long lResult { get; set; }
		/// <summary>翻訳結果文字列</summary>
		public string Translated { get; set; }
	}
	#endregion
}
