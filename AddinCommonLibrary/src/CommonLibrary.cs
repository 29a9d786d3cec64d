/*
 * Holds the translation engine state for the add-ins: the chosen language pair, source, target and
 * style, plus arrays of internal names and display names. It also wraps an XlateHelper for
 * translating text and launching companion applets. LoadEngineStatus reads the saved choice from
 * HKEY_CURRENT_USER, InitializeEngines builds the lists and settles on an available pair, and
 * InitializeStyles fills the style lists. The Set*Index methods keep pair, source and target
 * consistent as combo-box choices change. Static cancel members, shared by every instance, link
 * ShowCancelDialog, Cancel, IsCancel and HideCancelDialog, while AppStrings turns context-menu IDs
 * into ribbon XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using SolviDex;
using SelraNix;
using Microsoft.Win32;
using System.Diagnostics;

namespace AddinCommonLibrary
{
    /// <summary>
    /// Maps three context-menu IDs to ribbon button XML and display names; each button's getLabel
    /// names a label method of CommonLibrary, such as GetSelectEnginePairContextMenuLabelTO.
    /// </summary>
    public class AppStrings
    {
        // menu id
        public const string menuData_TranslationOverwriteID = "ContextMenu_0";
        public const string menuData_TranslationInsertID = "ContextMenu_1";
        public const string menuData_DictionaryViewerID = "ContextMenu_3";

        // menu name
        public const string menuData_TranslationOverwriteName = "翻訳（訳文のみ）";
        public const string menuData_TranslationInsertName = "翻訳（対訳）";
        public const string menuData_DictionaryViewerName = "辞書引き";

        /// <summary>
        /// The Sub and Outlook menu builders rewrite the id prefix and the onAction text of these
        /// fragments by plain string replacement, so those substrings must keep their exact
        /// spelling.
        /// </summary>
        public const string menuData_TranslationOverwrite =
            "<button id='K28_ContextMenuTO' getLabel='GetSelectEnginePairContextMenuLabelTO' " +
            "onAction='OnTranslationOverwriteContextMenu' image='TransOver'/>";
        public const string menuData_TranslationInsert =
            "<button id='K28_ContextMenuTI' getLabel='GetSelectEnginePairContextMenuLabelTI' " +
            "onAction='OnTranslationInsertContextMenu' image='TransInsert'/>";
        public const string menuData_DictionaryViewer =
            "<button id='K28_ContextMenuDV' getLabel='GetLookupDictionaryContextMenuLabel' " +
            "onAction='OnDictionaryViewer' image='DictionaryViewer'/>";

        /// <summary>
        /// Any ID other than the three known ones is returned unchanged rather than mapped to XML.
        /// </summary>
        public static string MenuDataIDToMenuDataXML(string MenuDataID)
        {
            if (MenuDataID == menuData_TranslationOverwriteID)
                return menuData_TranslationOverwrite;
            if (MenuDataID == menuData_TranslationInsertID)
                return menuData_TranslationInsert;
            if (MenuDataID == menuData_DictionaryViewerID)
                return menuData_DictionaryViewer;
            return MenuDataID;
        }
        /// <summary>
        /// Same fallback as the XML lookup: an unknown ID is returned as its own name.
        /// </summary>
        public static string MenuDataIDToMenuDataName(string MenuDataID)
        {
            if (MenuDataID == menuData_TranslationOverwriteID)
                return menuData_TranslationOverwriteName;
            if (MenuDataID == menuData_TranslationInsertID)
                return menuData_TranslationInsertName;
            if (MenuDataID == menuData_DictionaryViewerID)
                return menuData_DictionaryViewerName;
            return MenuDataID;
        }
    }

    /// <summary>
    /// Pairs a menu ID with its display name; ToString returns the name, so a WinForms list holding
    /// these items shows the name.
    /// </summary>
    public class MenuData
    {
        public string id = "";
        public string name = "";
        public MenuData() { }
        /// <summary>
        /// Both fields start as empty strings when the parameterless constructor is used.
        /// </summary>
        public MenuData(string menuId, string menuName)
        {
            id = menuId;
            name = menuName;
        }
        public override string ToString()
        {
            return name;
        }

    }

    /// <summary>
    /// Engine state belongs to each instance, but the cancel dialog, token source and cancel flag
    /// are static, so only one cancel session exists at a time across all instances.
    /// </summary>
    public class CommonLibrary
    {
        // 翻訳してなかったら false
        private bool g_TranslationOK;

        //! エンジンペアの名称
        private string fEnginePair;

        //! ソース言語
        private string fSourceLanguage;

        //! ターゲット言語
        private string fTargetLanguage;

        //! エンジンスタイルの名称
        private string fEngineStyle;

        //! <summary>エンジンペア：内部名</summary>
        private System.Array fEnginePairs;

        //! <summary>エンジン言語（ソース：内部名</summary>
        private System.Array fSourceLanguages;

        //! <summary>エンジン言語（ターゲット：内部名</summary>
        private System.Array fTargetLanguages;

        //! <summary>エンジンスタイル：内部名</summary>
        private System.Array fEngineStyles;

        //! <summary>エンジンペア：表示名</summary>
        private System.Array fEnginePairsUI;

        //! <summary>エンジン言語（ソース）：表示名</summary>
        private System.Array fSourceLanguagesUI;

        //! <summary>エンジン言語（ターゲット：表示名</summary>
        private System.Array fTargetLanguagesUI;

        //! <summary>エンジンスタイル：表示名</summary>
        private System.Array fEngineStylesUI;

        //! <summary>カレントエンジンペア</summary>
        private int fCurrentEnginePair;

        //! <summary>カレントエンジンソース</summary>
        private int fCurrentEngineSource;

        //! <summary>カレントエンジンターゲット</summary>
        private int fCurrentEngineTarget;

        //! <summary>カレントエンジンスタイル</summary>
        private int fCurrentEngineStyle;

        //! <summary>エンジンペアのキー</summary>
        private System.Array fEnginePairsKey;

        //! <summary>エンジン言語（ソース）のキー</summary>
        private System.Array fEngineSourcesKey;

        //! <summary>エンジン言語（ターゲット）のキー</summary>
        private System.Array fEngineTargetsKey;

        //! <summary>エンジンスタイルのキー</summary>
        private System.Array fEngineStylesKey;

        // mutexをかける技術資料＆更新できない対策
        private string currentname;
        private bool IsWIN10;


        //! <summary>Xlateヘルパー</summary>
        SolviDex.XlateHelper fXlateHelper { get; set; }

        // キャンセル対応用
        private static CancellationTokenSource _cts;
        // dynamic: Mono loads a field's type with its class, and has no WPF for CancelDialog.
        private static dynamic _cancelDialog;
        /// <summary>
        /// Set by Cancel and cleared only by HideCancelDialog; IsCancel reports it.
        /// </summary>
        private static bool bIsCancel = false;
        /// <summary>
        /// Holds the pool-thread task whose dispatcher Invoke runs the modal dialog.
        /// </summary>
        private static Task _dialogTask;
        /// <summary>
        /// Outside a dialog session this is CancellationToken.None, which never signals. Callers
        /// should read Token after ShowCancelDialog, since each call there installs a new source.
        /// </summary>
        public static CancellationToken Token => _cts?.Token ?? CancellationToken.None;

        /// <summary>
        /// Prog ID handed to the applet launch call by LaunchGrinder.
        /// </summary>
        private static string fProgID_Grinder = "K28Grinder.Application";


        string pastSTR = "";


        // キャンセル対応ここまで

        // AddinControllerにリスト化されている場合、翻訳できない対策
        private List<MenuData> mAllMenuData = new List<MenuData>();
        /// <summary>
        /// Null until LoadEngineStatus gets past its registry reads. The menu builders and
        /// IsContextMenuVisible iterate or count it.
        /// </summary>
        private List<string> ListUserContextMenuIDs;

        public string[] LVAllMenu = new string[]
        {
            "ContextMenu_0",
            "ContextMenu_1",
            "ContextMenu_2",
            "ContextMenu_3",
            "ContextMenu_5",
            "ContextMenu_6" ,
            "ContextMenu_8" ,
            "ContextMenu_9",

        };
        /// <summary>
        /// Copied into ListUserContextMenuIDs by LoadEngineStatus; the three IDs map to the
        /// overwrite, insert and dictionary buttons in AppStrings.
        /// </summary>
        public string[] LVDefaultMenu = new string[]
        {
            "ContextMenu_0" ,
            "ContextMenu_1",
            "ContextMenu_3"
        };

        //! 翻訳アシスタントライトのプログＩＤ
        private const string fProgID_TranslationAssistantLight = "K28TranslatorAssistantLight.Application";

        //! 翻訳ビューワーのプログＩＤ
        private const string fProgID_DictionaryBrowserLight = "K28DictionaryBrowserLight.Application";

        //! 翻訳政治経ファイナーのプログＩＤ
        private const string fProgID_TranslationStyleManager = "K28TranslationStyleManager.Application";

        //翻訳ポップアップのプログＩＤ
        private const string fProgID_TranslationAssistant = "K28TranslationAssistant.Application";

        //! Status 用のレジストリ保存先
        private const string fStatusRegistryKey = @"Software\DalleTia_Corp\KoryaV28\Addin2007";
        /// <summary>
        /// Registry value names under the per-application subkey. LoadEngineStatus and
        /// SaveEngineStatus must use the same names for a saved choice to come back.
        /// </summary>
        private const string fEngiePairName = "EnginePair";
        private const string fEngieSourceName = "EngineSource";
        private const string fEngieTargetName = "EngineTarget";
        private const string fEngieStyleName = "EngineStyle";

        //! Onlineリストの保存先
        private const string fOnlineStatusRegistryKey = @"SOFTWARE\DalleTia_Corp\KoryaV28\ProductInfo";
        private const string fOnlineStatusRegistryKey_64 = @"SOFTWARE\Wow6432Node\DalleTia_Corp\KoryaV28\ProductInfo";

        //! ヘルプの呼び出し用
        private const string fHelpInfoKey = @"SOFTWARE\DalleTia_Corp\KoryaV28";
        /// <summary>
        /// LaunchHtmlHelp builds the help path as this value's folder + \HelpFiles\ +
        /// fHelpFileName.
        /// </summary>
        private const string fHelpInfoName = @"InstallFolder";
        private const string fHelpFileName = @"Korya_offline_UG.pdf";

        private const string c_execTranslatorAssistantLight = @"\K28TranslatorAssistantLightApp.exe";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonLibrary()
        {
            // If XlateHelper cannot be built, the error is shown and fXlateHelper stays null.
            // Later calls that use it throw inside their own try blocks, which turn the exception
            // into false or an empty string. g_TranslationOK is set true only when construction
            // succeeds.
            try
            {
                // XlateHelper
                fXlateHelper = new SolviDex.XlateHelper();

                // 翻訳成功フラグ
                g_TranslationOK = true;
            }catch(Exception ex)
            {
                MessageBox.Show("CommonLibrary()\r\n" + ex.ToString());
            }
        }
        /// <summary>
        /// Splits a pair string of the form "Source to Target" at its first and last spaces;
        /// "English to Japanese" gives source "English" and target "Japanese". It expects at least
        /// one space: with none, IndexOf returns -1 and Substring throws.
        /// </summary>
        private void EnginePairToSourceTarget()
        {
            // 初期化
            int index_space = fEnginePair.IndexOf(' ');
            fSourceLanguage = fEnginePair.Substring(0, index_space);

            index_space = fEnginePair.LastIndexOf(' ');
            fTargetLanguage = fEnginePair.Substring(index_space + 1);
        }
        /// <summary>
        /// Rebuilds the pair from source and target. Only when that pair is listed in fEnginePairs
        /// does it move fCurrentEnginePair, rebuild the style lists and select the first style. An
        /// unlisted pair leaves the index and the styles as they were.
        /// </summary>
        private void SourceTargetToEnginePair()
        {
            // 切り換え

            // エンジンペアの切り換え
            fEnginePair = fSourceLanguage + " to " + fTargetLanguage;

            if (EngineAvailable == true)
            {
                // 初期化
                for (int i = 0; i < fEnginePairs.Length; i++)
                {
                    if ((string)fEnginePairs.GetValue(i) == fEnginePair)
                    {
                        fCurrentEnginePair = i;
                        break;
                    }
                }
                // 初期化
                InitializeStyles();
                // Reads style index 0, so it needs InitializeStyles to have produced at least one
                // style; an empty style array makes GetValue throw here.
                SetEngineStyleIndex(0);
            }
        }
        /// <summary>
        /// With isExJonly, the lists become two fixed pairs without asking the helper; otherwise
        /// the helper supplies every pair and language. Returns false if any step throws.
        /// </summary>
        public bool InitializeEngines(bool isExJonly)
        {
            try
            {
                if (isExJonly == true)
                {
                    // The fixed case fills only the internal-name arrays; their display names come
                    // from the helper in the two-pair branch below.
                    fEnginePairs = System.Array.CreateInstance(typeof(string), 2);
                    fSourceLanguages = System.Array.CreateInstance(typeof(string), 2);
                    fTargetLanguages = System.Array.CreateInstance(typeof(string), 2);
                    fEnginePairs.SetValue("English to Japanese", 0);
                    fEnginePairs.SetValue("Japanese to English", 1);
                    fSourceLanguages.SetValue("English", 0);
                    fSourceLanguages.SetValue("Japanese", 1);
                    fTargetLanguages.SetValue("English", 0);
                    fTargetLanguages.SetValue("Japanese", 1);
                }
                else
                {
                    // エンジンペアの取得（『英語 to 日本語』など）
                    List<String> lstEnginePairs = fXlateHelper.GetAllLanguagePairs(true);
                    fEnginePairs = lstEnginePairs.ToArray();
                    // エンジン言語（ソース）の取得（『英語』『ドイツ語』など）
                    fSourceLanguages = fXlateHelper.GetAllSourceLanguages(ALLOWCROSSENGINE.ALLOW_CROSS_TRUE) as System.Array;
                    // エンジン言語（ターゲット）の取得（『英語』『ドイツ語』など）
                    fTargetLanguages = fXlateHelper.GetAllTargetLanguages(ALLOWCROSSENGINE.ALLOW_CROSS_TRUE) as System.Array;
                }
                // エンジンペア: the pair LoadEngineStatus loaded keeps its place when it is listed.
                if (Array.IndexOf(fEnginePairs, fEnginePair) != -1)
                    fCurrentEnginePair = Array.IndexOf(fEnginePairs, fEnginePair);
                // If the saved pair was not found, fCurrentEnginePair keeps the 0 set by
                // LoadEngineStatus, so the first listed pair replaces the saved one. With an empty
                // list, 0 < 0 fails and the loaded pair string is kept.
                if (fCurrentEnginePair < fEnginePairs.Length)
                {
                    // 初期化
                    fEnginePair = (string)fEnginePairs.GetValue(fCurrentEnginePair);
                }

                // 初期化
                EnginePairToSourceTarget();

                // 必要なエンジンの数が３つ以上の場合
                if (fEnginePairs.Length > 2)
                {
                    // With more than two pairs, every source and target name is converted to its
                    // display name by position, so fSourceLanguagesUI[i] names
                    // fSourceLanguages[i]; the Get*Name methods depend on this alignment.
                    int i = 0;

                    // エンジンソース
                    fSourceLanguagesUI = System.Array.CreateInstance(typeof(string), fSourceLanguages.Length);
                    foreach (string strOri in fSourceLanguages)
                    {
                        fSourceLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(strOri, UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), i);
                        ++i;
                    }

                    // エンジンターゲット
                    i = 0;
                    fTargetLanguagesUI = System.Array.CreateInstance(typeof(string), fTargetLanguages.Length);
                    foreach (string strOri in fTargetLanguages)
                    {
                        fTargetLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(strOri, UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), i);
                        ++i;
                    }

                    // エンジンペア
                    i = 0;
                    fEnginePairsUI = System.Array.CreateInstance(typeof(string), fEnginePairs.Length);
                    foreach (string strOri in fEnginePairs)
                    {
                        // Pair display names are built in the same order, so a combo-box index is
                        // valid in both fEnginePairs and fEnginePairsUI.
                        fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair(strOri, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), i);
                        ++i;
                    }

                    // 対象のエンジンが無い場合
                    if (fXlateHelper.IsEngineAvailable(fEnginePair) == false)
                    {
                        // 初期化
                        bool found = false;
                        // When the chosen pair has no engine, every source/target combination is
                        // tried, source-major in list order, and the first available one is taken.
                        // fCurrentEnginePair is not updated here. If none is available,
                        // fEnginePair keeps the last combination tried.
                        foreach (string strSrc in fSourceLanguages)
                        {
                            foreach (string strTrg in fTargetLanguages)
                            {
                                fEnginePair = strSrc + " to " + strTrg;
                                if (fXlateHelper.IsEngineAvailable(fEnginePair) == true)
                                {
                                    fSourceLanguage = strSrc;
                                    fTargetLanguage = strTrg;
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }
                    }
                }
                else if (fEnginePairs.Length == 2)
                {
                    // Two pairs: the language display lists are built the same way, while the two
                    // pair names are filled at indexes 0 and 1 directly.
                    int i = 0;

                    // エンジンソース
                    fSourceLanguagesUI = System.Array.CreateInstance(typeof(string), fSourceLanguages.Length);
                    foreach (string strOri in fSourceLanguages)
                    {
                        fSourceLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(strOri, UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), i);
                        ++i;
                    }

                    // エンジンターゲット
                    i = 0;
                    fTargetLanguagesUI = System.Array.CreateInstance(typeof(string), fTargetLanguages.Length);
                    foreach (string strOri in fTargetLanguages)
                    {
                        fTargetLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(strOri, UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), i);
                        ++i;
                    }

                    // エンジンペア
                    fEnginePairsUI = System.Array.CreateInstance(typeof(string), 2);
                    fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair(fEnginePairs.GetValue(0) as string, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), 0);
                    fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair(fEnginePairs.GetValue(1) as string, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), 1);

                    // 対象のエンジンが無い場合
                    if (fXlateHelper.IsEngineAvailable(fEnginePair) == false)
                    {
                        // Falls back to the first pair in list order that has an engine and
                        // re-splits it into source and target; if none has one, the current pair
                        // stays.
                        foreach (string strEnginePair in fEnginePairs)
                        {
                            if (fXlateHelper.IsEngineAvailable(strEnginePair) == true)
                            {
                                fEnginePair = strEnginePair;
                                EnginePairToSourceTarget();
                                break;
                            }
                        }
                    }
                }
                else if (fEnginePairs.Length == 1)
                {
                    // One pair: it becomes the pair whatever was saved. No source or target
                    // display lists are built, so those arrays keep earlier contents, or null on a
                    // first call.
                    fEnginePairsUI = System.Array.CreateInstance(typeof(string), 1);
                    fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair(fEnginePairs.GetValue(0) as string, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE), 0);

                    fEnginePair = fEnginePairs.GetValue(0) as string;
                    EnginePairToSourceTarget();
                }
                else
                {
                    // No pairs: empty display list and empty pair, source and target strings.
                    fEnginePairsUI = System.Array.CreateInstance(typeof(string), 0);
                    fEnginePair = "";
                    fSourceLanguage = "";
                    fTargetLanguage = "";
                }
            }
            catch (Exception)
            {
                // Any exception ends setup with false, leaving the arrays as far as they had been
                // filled.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills internal and display style names for the current pair, or empty arrays when the
        /// helper reports no engine for it. A blank fEngineStyle becomes the first style. A saved
        /// style is kept even when it is not listed, in which case SelectedEngineStyle reports 0.
        /// </summary>
        public bool InitializeStyles()
        {
            try
            {
                if (fXlateHelper.IsEngineAvailable(fEnginePair) == false)
                {
                    // ありません
                    fEngineStyles = System.Array.CreateInstance(typeof(string), 0);
                    fEngineStylesUI = System.Array.CreateInstance(typeof(string), 0);
                    return true;
                }
                // ありました
                fEngineStyles = (fXlateHelper.GetPrefsNames(fEnginePair) as System.Array);
                // Display names are requested for the internal names just fetched, so both arrays
                // share indexes.
                fEngineStylesUI = (fXlateHelper.GetUIPrefsNames2(fEnginePair, fEngineStyles)) as System.Array;

                // エンジンスタイル
                if (fEngineStyle == "")
                {
                    // If the helper returned no styles, GetValue(0) throws and the method returns
                    // false.
                    fEngineStyle = (string)fEngineStyles.GetValue(0);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resets the choice to English to Japanese with a blank style and zero indexes, then
        /// overrides each value found under the status key's subkey. CreateSubKey opens or creates
        /// the key, so a first run keeps the defaults. Call this before InitializeEngines, which
        /// looks up the loaded pair.
        /// </summary>
        public void LoadEngineStatus(string subkey)
        {
            // 初期化
            fEnginePair = "English to Japanese";
            fSourceLanguage = "English";
            fTargetLanguage = "Japanese";
            fEngineStyle = "";
            fCurrentEnginePair = 0;
            fCurrentEngineSource = 0;
            fCurrentEngineTarget = 0;
            fCurrentEngineStyle = 0;

            try
            {
                // レジストリから各情報を取得

                // 参考：
                // https://docs.microsoft.com/ja-jp/dotnet/framework/winforms/how-to-retrieve-data-from-the-registry
                // HKEY_CURRENT_USERのキー
                RegistryKey key = Registry.CurrentUser;

                // サブキーの設定
                string strSubKey = fStatusRegistryKey + "\\" + subkey;
                RegistryKey Reg2 = key.CreateSubKey(strSubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                // 値の取得
                fEnginePair = (string)Reg2.GetValue(fEngiePairName, fEnginePair);
                // GetValue returns the given default when a value is missing. A value of another
                // registry type makes the string cast throw, and the catch then leaves the later
                // fields at their defaults and ListUserContextMenuIDs null.
                fSourceLanguage = (string)Reg2.GetValue(fEngieSourceName, fSourceLanguage);
                fTargetLanguage = (string)Reg2.GetValue(fEngieTargetName, fTargetLanguage);
                fEngineStyle = (string)Reg2.GetValue(fEngieStyleName, fEngineStyle);

                // The user menu list is set from the default IDs only; no menu setting is read
                // from the registry.
                ListUserContextMenuIDs = new List<string>(LVDefaultMenu);
                // レジストリを閉じる
                Reg2.Close();
            }
            catch
            {
                // 読み込み失敗時なのでスルー
            }


        }

        /// <summary>
        /// エンジンの状態を保存する
        /// </summary>
        /// <param name="subkey">保存先（アプリ名）</param>
        public void SaveEngineStatus(string subkey)
        {
            // A COM XlateHelper is released before saving (a managed one has nothing to release).
            // This object must not be used for translation after this call.
            try
            {
                // fXlateHelperのリリース
                if (fXlateHelper != null && Marshal.IsComObject(fXlateHelper))
                    Marshal.ReleaseComObject(fXlateHelper);

                // レジストリに各情報を保存

                // 参考：
                // https://docs.microsoft.com/ja-jp/dotnet/framework/winforms/how-to-retrieve-data-from-the-registry
                // HKEY_CURRENT_USERのキー
                RegistryKey key = Registry.CurrentUser;

                // サブキーの設定
                string strSubKey = fStatusRegistryKey + "\\" + subkey;
                // Writes the four strings under the same subkey LoadEngineStatus reads; any
                // failure, including a null field, is swallowed. The helper is released first, so
                // it is released even when the write fails.
                RegistryKey Reg2 = key.CreateSubKey(strSubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                // 値の設定
                Reg2.SetValue(fEngiePairName, fEnginePair);
                Reg2.SetValue(fEngieSourceName, fSourceLanguage);
                Reg2.SetValue(fEngieTargetName, fTargetLanguage);
                Reg2.SetValue(fEngieStyleName, fEngineStyle);
                // レジストリを閉じる
                Reg2.Close();
            }
            catch
            {
                // 書き込み失敗時なのでスルー
            }


        }

        /// <summary>
        /// 翻訳アシスタントのプログID
        /// </summary>
        public string TranslationAssistantProgID
        {
            get
            {
                return fProgID_TranslationAssistant;
            }
        }

        /// <summary>
        /// 選択中エンジンペアの使用可不可状態
        /// </summary>
        public bool EngineAvailable
        {
            get
            {
                // Checks only membership in fEnginePairs, not the helper's IsEngineAvailable. It
                // throws if InitializeEngines has not yet built the list.
                return Array.IndexOf(fEnginePairs, fEnginePair) == -1 ? false : true;
            }
        }

        /// <summary>
        /// 2バイト言語のチェック
        /// </summary>
        public bool IsDoubleBytesLanguage(string strLang)
        {
            // Compares internal language names exactly and case-sensitively, so display names or
            // other spellings return false.
            bool result = false;

            if (strLang == "Japanese"
                || strLang == "Chinese"
                || strLang == "ChineseS"
                || strLang == "ChineseT"
                || strLang == "Korean")
            {
                result = true;
            }
            
            return result;
        }

        public bool IsTranslationOK()
        {
            // The flag is true after construction. Each translate call sets it false, and it
            // becomes true again only when a translate call catches a non-cancel error or IsCancel
            // reports a cancel.
            return g_TranslationOK;
        }

        /// <summary>
        /// 共有されている描画重視フォント名のリストを取得する
        /// </summary>
        /// <param name="SrcFont">描画重視フォント名（原文側）</param>
        /// <param name="DstFont">描画重視フォント名（訳文側）</param>
        /// <returns>true: 成功</returns>
        public bool GetSharedFontName(out string SrcFont, out string DstFont)
        {
            // 初期化
            SrcFont = "";
            DstFont = "";

            // If the helper throws, both out values stay empty strings.
            try
            {
                // 取得
                fXlateHelper.GetDefaultFontName(fEnginePair, out SrcFont, out DstFont);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// エンジンペアの測定数を取得
        /// </summary>
        /// <value>エンジンペアの測定数</value>
        public int EnginePairCount { get { return fEnginePairs.Length; } }

        /// <summary>
        /// エンジンペア選択值
        /// </summary>
        public int SelectedEnginePair
        {
            get
            {
                // Looks the pair string up on each read rather than trusting fCurrentEnginePair;
                // an unlisted pair maps to 0, so a combo box falls back to its first item.
                int index = Array.IndexOf(fEnginePairs, fEnginePair);
                if (index == -1) return (0);
                return (index);
            }
        }

        /// <summary>
        /// エンジンペアの保存状態
        /// </summary>
        /// <value>保存された言語名</value>
        public string CurrentEnginePair
        {
            get { return fEnginePair; }
            set { fEnginePair = value; }
        }

        /// <summary>
        /// エンジン言語（ソース）の数を取得
        /// </summary>
        /// <value>エンジン言語（ソース）の数</value>
        public int EngineSourceCount { get { return fSourceLanguages.Length; } }

        /// <summary>
        /// エンジン言語（ソース）選択值
        /// </summary>
        public int SelectedEngineSource
        {
            get
            {
                // Same lookup for the source language, with 0 for an unlisted name.
                int index = Array.IndexOf(fSourceLanguages, fSourceLanguage);
                if (index == -1) return (0);
                return (index);
            }
        }

        /// <summary>
        /// エンジン言語（ソース）の保存状態
        /// </summary>
        /// <value>保存された言語名</value>
        public string CurrentEngineSource
        {
            get { return fSourceLanguage; }
            set { fSourceLanguage = value; }
        }

        /// <summary>
        /// エンジン言語（ターゲット）の数を取得
        /// </summary>
        /// <value>エンジン言語（ターゲット）の数</value>
        public int EngineTargetCount { get { return fTargetLanguages.Length; } }

        /// <summary>
        /// エンジン言語（ターゲット）選択值
        /// </summary>
        public int SelectedEngineTarget
        {
            get
            {
                // Same lookup for the target language, with 0 for an unlisted name.
                int index = Array.IndexOf(fTargetLanguages, fTargetLanguage);
                if (index == -1) return (0);
                return (index);
            }
        }

        /// <summary>
        /// エンジン言語（ターゲット）の保存状態
        /// </summary>
        /// <value>保存された言語名</value>
        public string CurrentEngineTarget
        {
            get { return fTargetLanguage; }
            set { fTargetLanguage = value; }
        }

        /// <summary>
        /// エンジンペアの表示名を取得
        /// </summary>
        /// <param name="index">選択值</param>
        public string GetEnginePairName(int index)
        {
            // The index is a position in fEnginePairs, which the display array matches item for
            // item.
            return (string)fEnginePairsUI.GetValue(index);
        }

        /// <summary>
        /// エンジンペアの設定
        /// </summary>
        /// <param name="selectedIndex">エンジンペアのコンボボックス選択值</param>
        public void SetEnginePairIndex(int selectedIndex)
        {
            // 設定
            fEnginePair = (string)fEnginePairs.GetValue(selectedIndex);
            // Clearing the style lets a following InitializeStyles pick the new pair's first
            // style. This method does not rebuild the style lists itself.
            fCurrentEnginePair = selectedIndex;
            fEngineStyle = "";
            fCurrentEngineStyle = 0;


            // ソーステーゲットの更新
            EnginePairToSourceTarget();
        }
        public void SetEnginePairIndexOutlook(int selectedIndex)
        {
            // 設定
            fEnginePair = (string)fEnginePairs.GetValue(selectedIndex);
            // Same steps as SetEnginePairIndex.
            fCurrentEnginePair = selectedIndex;
            fEngineStyle = "";
            fCurrentEngineStyle = 0;


            // ソーステーゲットの更新
            EnginePairToSourceTarget();
        }

        /// <summary>
        /// エンジン言語（ソース）の表示名を取得
        /// </summary>
        /// <param name="index">選択值</param>
        public string GetEngineSourceName(int index)
        {
            // Valid only after InitializeEngines built the source display list, which happens when
            // two or more pairs exist.
            return (string)fSourceLanguagesUI.GetValue(index);
        }

        /// <summary>
        /// エンジン言語（ソース）の設定
        /// </summary>
        /// <param name="selectedIndex">エンジン言語（ソース）のコンボボックス選択值</param>
        public void SetEngineSourceIndex(int selectedIndex)
        {
            // 新しー言語の決定
            fSourceLanguage = (string)fSourceLanguages.GetValue(selectedIndex);

            // エンジンペアの更新
            fEnginePair = fSourceLanguage + " to " + fTargetLanguage;

            // 新しーエンジンペアの決定
            fEngineStyle = "";
            // SourceTargetToEnginePair rebuilds the same pair and, if it is listed, reloads styles
            // and picks style 0, refilling the style cleared above. Example: target Japanese and
            // picked source English give "English to Japanese". If that pair is not listed, the
            // old styles stay, fEngineStyle stays blank, and fCurrentEnginePair falls to 0 through
            // SelectedEnginePair.
            fCurrentEngineSource = selectedIndex;
            SourceTargetToEnginePair();

            // 最後まで行っちゃったのでスタイル関係もついでに初期化
            fCurrentEngineStyle = 0;

            // エンジンペア選択値の更新
            fCurrentEnginePair = SelectedEnginePair;
        }

        /// <summary>
        /// エンジン言語（ターゲット）の表示名を取得
        /// </summary>
        /// <param name="index">選択值</param>
        public string GetEngineTargetName(int index)
        {
            return (string)fTargetLanguagesUI.GetValue(index);
        }

        /// <summary>
        /// エンジン言語（ターゲット）の設定
        /// </summary>
        /// <param name="selectedIndex">エンジン言語（ターゲット）のコンボボックス選択值</param>
        public void SetEngineTargetIndex(int selectedIndex)
        {
            // 新しー言語の決定
            fTargetLanguage = (string)fTargetLanguages.GetValue(selectedIndex);

            // エンジンペアの更新
            fEnginePair = fSourceLanguage + " to " + fTargetLanguage;

            // 新しーエンジンペアの決定
            fEngineStyle = "";
            // Mirror of SetEngineSourceIndex for the target side, with the same fallback when the
            // new pair is not listed.
            fCurrentEngineTarget = selectedIndex;
            SourceTargetToEnginePair();

            // 最後まで行っちゃったのでスタイル関係もついでに初期化
            fCurrentEngineStyle = 0;

            // エンジンペア選択値の更新
            fCurrentEnginePair = SelectedEnginePair;
        }

        //! メニュー：「エンジン」＞「エンジンペア」
        public string GetSelectEnginePairMenuLabel()
        {   // 選択中メニューを取得
            // Uses the stored index rather than a lookup, so the label follows fCurrentEnginePair
            // even when fEnginePair holds an unlisted string.
            return (string)fEnginePairsUI.GetValue(fCurrentEnginePair);
        }

        /// <summary>
        /// エンジンスタイルの数を取得
        /// </summary>
        /// <value>エンジンスタイル名の数</value>
        public int EngineStyleCount { get { return fEngineStyles.Length; } }

        /// <summary>
        /// エンジンスタイルの選択值
        /// </summary>
        /// <value>選択中のIndex</value>
        public int SelectedEngineStyle
        {
            get
            {
                // Same lookup for the style, with 0 for a style name that is not listed.
                int index = Array.IndexOf(fEngineStyles, fEngineStyle);
                if (index == -1) return (0);
                return (index);
            }
        }

        /// <summary>
        /// エンジンスタイルの保存状態
        /// </summary>
        /// <value>保存中の名称</value>
        public string CurrentEngineStyle
        {
            get { return fEngineStyle; }
            set { fEngineStyle = value; }
        }

        /// <summary>
        /// エンジンスタイルの表示名を取得
        /// </summary>
        /// <param name="index">リストのIndex</param>
        public string GetEngineStyleName(int index)
        {
            // The index is a position in fEngineStyles, which the display array shares.
            return (string)fEngineStylesUI.GetValue(index);
        }

        /// <summary>
        /// エンジンスタイルの設定処理
        /// </summary>
        /// <param name="selectedIndex">スタイルのIndex</param>
        public void SetEngineStyleIndex(int selectedIndex)
        {
            // 新しいスタイルの決定
            fEngineStyle = (string)fEngineStyles.GetValue(selectedIndex);
        }

        /// <summary>
        /// 翻訳
        /// </summary>
        /// <param name="strSrc">翻訳元の文</param>
        /// <param name="cancellationToken">キャンセル用トークン</param>
        public async Task<string> TranslateAsync(string strSrc, CancellationToken cancellationToken)
        {
            // Normalises the text, applies the current pair and style, and runs each blocking
            // helper call on a pool thread. A cancel yields the text [Canceled]; any other error
            // yields an empty string.
            try
            {
                String strTrans = "";

                // Non-breaking spaces are removed outright rather than turned into spaces, and
                // vertical tabs become carriage returns.
                strSrc = strSrc.Replace("\u00A0", "");//半角空白
                strSrc = strSrc.Replace("\u000B", "\r");
                // 翻訳判定用

                g_TranslationOK = false;

                // Empty input returns an empty string before the helper is used, with the flag
                // already set false.
                if (string.IsNullOrEmpty(strSrc)) { return strTrans; }


                // Pair and style are applied before every translation, so a choice changed since
                // the last call takes effect.
                fXlateHelper.SetEnginePairAndPrefs(fEnginePair, fEngineStyle);

                // 一部の場合は、改行入り文章が翻訳エラーになるので、改行ごとに分割して翻訳し、復元処理をかける
                if (fEnginePair.Contains("Italian") || fEnginePair.Contains("Spanish") || fEnginePair.Contains("French")
                    || fEnginePair.Contains("German") || fEnginePair.Contains("Portuguese"))
                {
                    // Only for these pairs, text containing CRLF is split, translated line by line
                    // and rejoined with CRLF, so "A\r\nB" becomes T(A) + "\r\n" + T(B). A lone
                    // carriage return does not split.
                    if (strSrc.Contains("\r\n"))
                    {
                        // "\r\n"区切りで配列に入れる
                        string[] destination = strSrc.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                        // 各行ごとに翻訳する
                        for (var i = 0; i <= destination.Length - 1; i++)
                        {
                            // キャンセル要求
                            cancellationToken.ThrowIfCancellationRequested();
                            string strLine = destination[i];
                            // The token is checked before each line, so a cancel stops before the
                            // next line. Passing it to Task.Run cancels only a task that has not
                            // started; a SyncTranslate call already running finishes.
                            string translateResult = await Task.Run(() => fXlateHelper.SyncTranslate(strLine), cancellationToken);


                            strTrans += translateResult;
                            if (i < destination.Length - 1)
                            {
                                // 改行を入れる
                                strTrans += "\r\n";
                            }
                        }
                    }
                    else
                    {
                        // キャンセル要求
                        cancellationToken.ThrowIfCancellationRequested();
                        strTrans = await Task.Run(() => fXlateHelper.SyncTranslate(strSrc), cancellationToken);
                    }
                }
                else
                {       
                    // キャンセル要求
                    cancellationToken.ThrowIfCancellationRequested();
                    // 上記以外の言語の場合の翻訳を実行
                    strTrans = await Task.Run(() => fXlateHelper.SyncTranslate(strSrc), cancellationToken);
                }


                return strTrans;
            }
            catch (OperationCanceledException )
            {
                // Catches a cancel from a token check or from a cancelled Task.Run, which awaits
                // as TaskCanceledException; any text already translated is dropped.
                return "[Canceled]";
            }
            catch
            {
                // A non-cancel failure sets the flag true and returns an empty string.
                g_TranslationOK = true;
                return "";
            }
        }

        /// <summary>
        /// Blocking counterpart of TranslateAsync, with the same normalisation and per-line split
        /// but no cancellation checks; empty input returns empty without calling the helper.
        /// </summary>
        public string SyncTranslate(string strSrc)
        {
            try
            {
                String strTrans = "";
                strSrc = strSrc.Replace("\u00A0", "");//半角空白
                strSrc = strSrc.Replace("\u000B", "\r");

                // 翻訳判定用

                g_TranslationOK = false;

            


                if (strSrc.Length > 0)
                {
                    fXlateHelper.SetEnginePairAndPrefs(fEnginePair, fEngineStyle);
                    // 一部の場合は、改行入り文章が翻訳エラーになるので、改行ごとに分割して翻訳し、復元処理をかける
                    if (fEnginePair.Contains("Italian") || fEnginePair.Contains("Spanish") || fEnginePair.Contains("French")
                        || fEnginePair.Contains("German") || fEnginePair.Contains("Portuguese"))
                    {
                        if (strSrc.Contains("\r\n"))
                        {
                            // "\r\n"区切りで配列に入れる
                            string[] destination = strSrc.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                            // 各行ごとに翻訳する
                            for (var i = 0; i <= destination.Length - 1; i++)
                            {
                                // Lines are translated and joined in order; an empty line between
                                // two CRLFs is still passed to the helper.
                                strTrans += fXlateHelper.SyncTranslate(destination[i]);
                                // 改行を入れる
                                if (i < destination.Length - 1)
                                {
                                    strTrans += "\r\n";
                                }
                            }
                        }
                        else
                        {
                            strTrans = fXlateHelper.SyncTranslate(strSrc);
                        }
                    }
                    else
                    {
                        // 上記以外の言語の場合の翻訳を実行
                        strTrans = fXlateHelper.SyncTranslate(strSrc);
                    }
                    return strTrans;
                }


                return strTrans;
            }
            catch
            {
                // As in TranslateAsync, a failure sets the flag true and returns an empty string.
                g_TranslationOK = true;
                return "";
            }
        }


        /// <summary>
        /// Creates a new token source and the cancel dialog on the given dispatcher, then shows the
        /// dialog modally through it from a pool thread, unless HideCancelDialog has cleared it by
        /// then. The Invoke blocks that pool thread until the dialog closes.
        /// </summary>
        public bool ShowCancelDialog(System.Windows.Threading.Dispatcher dispatcher, IntPtr intPtr)
        {
            try
            {
                // An unlisted pair gives index -1, and GetValue(-1) throws, so the method returns
                // false before any token source or dialog is created.
                int i = Array.IndexOf(fEnginePairs, fEnginePair);
                string target = (string)fEnginePairsUI.GetValue(i);

                // Replaces the static source, so Token and Cancel now act on this one.
                _cts = new CancellationTokenSource();

                // The dialog is built on the dispatcher's thread because a WPF window may only be
                // used from the thread that created it.
                dispatcher.Invoke(new Action(() => { _cancelDialog = new CancelDialog(intPtr); }), null);

                // 画面表示開始
                _dialogTask = System.Threading.Tasks.Task.Run(() =>
                {
                    dispatcher.Invoke(() =>
                    {
                        _cancelDialog?.ShowDialog();
                    });
                });

            }
            catch
            {
                // Returns false on any failure, for example when the dispatcher's Invoke throws.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends a session from ShowCancelDialog: it closes the dialog on its own thread if visible,
        /// clears the static reference, disposes and clears the token source, and resets the flag.
        /// Afterwards Token is CancellationToken.None and IsCancel returns false.
        /// </summary>
        public bool HideCancelDialog(System.Windows.Threading.Dispatcher dispatcher)
        {
            try
            {
                if (_cancelDialog != null)
                {
                    dispatcher.Invoke(new Action(() =>
                    {
                        // 明示的に閉じる

                        if (_cancelDialog.IsVisible)
                        {
                            // Closing ends the modal ShowDialog, which lets the pool thread's
                            // Invoke return.
                            _cancelDialog.Close();
                        }
                        _cancelDialog = null;
                    }), null);
                }
                // Runs even when no dialog exists, so a session whose dialog was never built still
                // resets.
                _cts?.Dispose();
                _cts = null;
                bIsCancel = false;




            }
            catch
            {
                return false;
            }
            return true;
        }






        /// <summary>
        /// キャンセル状態の取得
        /// </summary>
        public bool IsCancel()
        {
            // Reads the static flag set by Cancel; a true result also sets this instance's
            // g_TranslationOK.
            bool ret = false;

            try
            {
                ret = bIsCancel;
            }
            catch
            {
                ret = true;
            }

            if (ret)
                g_TranslationOK = true;

            return ret;
        }

        /// <summary>
        /// Static, so the dialog can call it without an instance. It sets the flag and signals the
        /// current token source, if any; after HideCancelDialog there is no source to signal.
        /// </summary>
        public static void Cancel()
        {
            bIsCancel = true;
            _cts?.Cancel();

        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// 翻訳ビューワー起動
        /// </summary>
        /// <param name="s">翻訳元の文</param>
        public bool LaunchTranslationAssistant(String s)
        {
            try
            {
                s = s.Replace("\u000B", "\r");

                // Vertical tabs become carriage returns as in translation, and the applet receives
                // the current pair and style.
                fXlateHelper.LaunchKoryaAppletEx(fProgID_TranslationAssistant, 0, s, fEnginePair, fEngineStyle);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 翻訳ビューワー起動
        /// </summary>
        /// <param name="s">翻訳元の文</param>
        public bool LaunchTranslationViewer(String s)
        {
            try
            {
                s = s.Replace("\u000B", "\r");

                // Same as LaunchTranslationAssistant, but with the light assistant's prog ID.
                fXlateHelper.LaunchKoryaAppletEx(fProgID_TranslationAssistantLight, 0, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }
        public bool LaunchTranslationViewer2(String s,int both)
        {
            try
            {
                s = s.Replace("\u000B", "\r");

                // Passes the caller's mode value through instead of 0.
                fXlateHelper.LaunchKoryaAppletEx(fProgID_TranslationAssistantLight, both, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //! ビューワー起動用関数
        public bool LaunchDictionaryViewer(string str)
        {
            try
            {
                // Uses an inline prog ID and passes no pair or style; the text is not normalised.
                fXlateHelper.LaunchKoryaApplet("K28EWDictionaryBrowserExe.Application", 0, str, null);
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 「訳文グラインダー」を起動
        /// 原文の翻訳文を取り出して編集を行うツールを起動
        /// </summary>
        /// <param name="s">編集する対象の原文（翻訳前の原文）</param>
        /// <returns>成功・失敗</returns>

        public bool LaunchGrinder(string s)
        {
            try
            {
                // Passes mode 3 with the current pair and style; the text is not normalised.
                fXlateHelper.LaunchKoryaAppletEx(fProgID_Grinder, 3, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// スタイルファイナースタート処理
        /// </summary>
        /// <param name="s">表示文章</param>
        public bool LaunchStyleManager(string s)
        {
            try
            {
                // The text argument is not passed on; only the pair and style reach the style
                // manager.
                fXlateHelper.ShowTranslationStyleManager(0,0,fEnginePair,fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ヘルプ起動処理
        /// </summary>
        /// <param name="file">ヘルプファイル名</param>
        /// <param name="contents">コンテンツ</param>
        public bool LaunchHtmlHelp(String file, String contents)
        {
            try
            {
                // get help file path from registory
                string help_basepath;
                // Reads the install folder from HKEY_LOCAL_MACHINE. A missing key leaves helpKey
                // null, so GetValue throws and the method returns false, as it does for a missing
                // file.
                using (RegistryKey helpKey = Registry.LocalMachine.OpenSubKey(fHelpInfoKey))
                    help_basepath = helpKey.GetValue(fHelpInfoName) as string;
                string help_fullpath = help_basepath + @"\HelpFiles\" + fHelpFileName;

                // check file existance
                if (!File.Exists(help_fullpath)) return false;

                // start working pdf reader
                ProcessStartInfo psInfo = new ProcessStartInfo();

                psInfo.FileName = help_fullpath;
                // With UseShellExecute, Windows opens the PDF with the program registered for that
                // file type.
                psInfo.UseShellExecute = true;

                Process.Start(psInfo);

            }
            catch(Exception e)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// コンテキストメニューを設定する（Word用）
        /// </summary>
        public bool LaunchContextMenuSetup()
        {
            return true;
        }


        /// <summary>
        /// メニューセット
        /// </summary>
        /// <param name="type">メニュー未作成種類</param>
        public void SetEngineTypeContextMenu(int type)
        {
        }

        /// <summary>
        ///ユーザー登録されているメニュー文字を取得
        /// </summary>
        public string GetContextMenuString()
        {

            // 翻訳メニューはいるか判定
            StringBuilder sb = new StringBuilder("<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" >");
            // Wraps each user item's XML in a customUI menu element in list order. If the ID list
            // is null, the exception is swallowed and an empty menu element is returned.
            try
            {
                foreach (string id in ListUserContextMenuIDs)
                {
                    string strMenuItem = AppStrings.MenuDataIDToMenuDataXML(id);
                    sb.Append(strMenuItem);
                }
            }
            catch (Exception e)
            {
                ;
            }

            sb.Append("</menu>");
            return sb.ToString();
        }
        /// <summary>
        /// ユーザー登録されているメニュー文字を取得（サブメニュー用）
        /// </summary>
        public string GetContextMenuStringSub()
        {
            // 翻訳メニューはいるか判定
            StringBuilder sb = new StringBuilder("<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" >");
            // Unlike GetContextMenuString, a null ID list throws to the caller here. Renaming the
            // id prefix gives these buttons ids that differ from the main menu's.
            foreach (string id in ListUserContextMenuIDs)
            {
                string strMenuItem = AppStrings.MenuDataIDToMenuDataXML(id);
                strMenuItem = strMenuItem.Replace("K28_ContextMenu", "K28_ContextMenuSub");
                sb.Append(strMenuItem);
            }
            sb.Append("</menu>");
            return sb.ToString();
        }
        /// <summary>
        /// ユーザー登録されているメニュー文字を取得（Outlook用）
        /// </summary>
        public string GetContextMenuStringOutlook()
        {
            // 翻訳メニューはいるか判定
            StringBuilder sb = new StringBuilder("<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" >");

            foreach (string id in ListUserContextMenuIDs)
            {
                string strMenuItem = AppStrings.MenuDataIDToMenuDataXML(id);
                // Renames onAction callbacks, so OnTranslationOverwriteContextMenu becomes
                // OnSubTranslationOverwriteContextMenu. The dictionary item's OnDictionaryViewer
                // matches neither pattern and is left as it is.
                strMenuItem = strMenuItem.Replace("OnTranslation", "OnSubTranslation");
                strMenuItem = strMenuItem.Replace("OnGCTranslation", "OnSubGCTranslation");
                sb.Append(strMenuItem);
            }
            sb.Append("</menu>");
            return sb.ToString();
        }


        public string GetSelectEnginePairContextMenuLabelTO()
        {   // 訳文のみ選択中メニューを取得
            // Label is the current pair's display name followed by the overwrite text. Office
            // reaches it through the getLabel attribute in the overwrite button XML.
            return GetSelectEnginePairMenuLabel() + "翻訳（訳文のみ）";
        }

        public string GetSelectEnginePairContextMenuLabelTI()
        {   // 対訳選択中メニューを取得
            // Same pattern with the insert (bilingual) label text.
            return GetSelectEnginePairMenuLabel() + "翻訳（対訳）";
        }

        public string GetSelectEnginePairContextMenuLabelTA()
        {   // Word用翻訳アシスタント呼び出しメニューを取得
            return "";
        }

        public string GetLookupDictionaryContextMenuLabel()
        {   //選択中の単語を調査する
            return "辞書引き";
        }

        public string GetGCTSelectEnginePairContextMenuLabelTO()
        {   // 訳文グラインダー訳文のみ選択中メニューを取得
            return "";
        }

        public string GetGCTSelectEnginePairContextMenuLabelTI()
        {   // 訳文グラインダー対訳選択中メニューを取得
            return "";
        }



        /// <summary>
        /// 「訳文のみ」「対訳」「辞書引き」を表示するかどうか
        /// </summary>
        public bool IsContextMenuVisible()
        {
            // Throws if ListUserContextMenuIDs was never set; with the default list it returns
            // true.
            return ListUserContextMenuIDs.Count != 0;
        }

    }
}
