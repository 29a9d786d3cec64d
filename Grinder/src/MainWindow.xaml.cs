/*
 * Drives a window that translates one document at a time. The user picks a source and target
 * language, then drops or browses for a file, and the translated copy is written to an output
 * folder and opened. At startup the language lists come from the helper, the last saved pair is
 * restored from application settings, and the output folder is read from a preference object.
 * StartProcessing locks the controls, chooses a translator by file extension, runs it on a worker
 * task and unlocks the controls in its finally block. Cancellation flows from a shared
 * CancellationTokenSource into the progress objects and the text loop, and native wait events pace
 * each step of the PDF chain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Shell;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using Microsoft.Win32;
using SelraNix;
using SelraNix.Utils;
using SelraNix.Interfaces;
using System.Text;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Threading.Tasks;


namespace Grinder
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// A new source is created for each run in StartProcessing, then disposed and set to null
        /// in its finally block, so it is null between runs. TranslatePDFFile reads this field from
        /// the worker task to build its progress objects, and OnCancelTranslationClick cancels it.
        /// </summary>
        private CancellationTokenSource _cts;

        // Win32API for window handling
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// The show command ShowWindowAsync uses in IsFolderAlreadyOpen, so a minimized Explorer
        /// window is restored before it is brought to the front.
        /// </summary>
        private const int SW_RESTORE = 9;

        /// <summary>
        /// This is read from the panel's visibility rather than kept as a separate flag.
        /// StartProcessing shows ProcessingPanel before any work and hides it in finally, so
        /// MainWindow_Closing refuses to close for exactly that span.
        /// </summary>
        private bool _isProcessing => ProcessingPanel.Visibility == Visibility.Visible;

        // 言語ペア情報保持用
        private List<(string, string)> fSourceLanguages { get; set; }
        /// <summary>
        /// Each entry is a (code, display name) pair. Item1 is the code that is compared with saved
        /// settings, stored in the link Tags and passed to the engine. Item2 is the text shown on
        /// the links and in menus, and is also used in output file names.
        /// </summary>
        private List<(string, string)> fTargetLanguages { get; set; }

        // 待機ハンドル
        private IntPtr fwaitForBlockingXlateEvent = IntPtr.Zero;
        /// <summary>
        /// LoadSettings uses named controls that InitializeComponent creates, so the two calls must
        /// run in this order.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            LoadSettings();
        }
        private void LoadSettings()
        {
            // The Closing handler is attached here, and LoadSettings runs only from the
            // constructor, so the handler is attached once.
            this.Closing += MainWindow_Closing;

            // 言語一覧の取得
            fSourceLanguages = GetSourceLanguages();
            fTargetLanguages = GetTargetLanguages();

            // 以前の言語ペア使用状態での翻訳ができる場合、以前の使用状態を反映
            if (fSourceLanguages.Count >= 2 && fTargetLanguages.Count >= 2)
            {
                // The saved values are language codes written by the menu handlers and
                // ExchangeLanguages, and they are matched against Item1 of each list.
                var prevSrcLang = Properties.Settings.Default.SourceLanguage;
                var prevTrgLang = Properties.Settings.Default.TargetLanguage;
                // A saved source or target language missing from the current list means the
                // available engines have changed. The first source and second target entries are
                // used instead, which needs at least two entries in each list; the enclosing check
                // ensures that. If fewer than two exist, the link Tags stay null.
                if (!fSourceLanguages.Any(x => x.Item1 == prevSrcLang) || !fTargetLanguages.Any(x => x.Item1 == prevTrgLang))
                {
                    // 翻訳環境が変わっていた場合
                    prevSrcLang = fSourceLanguages[0].Item1;
                    prevTrgLang = fTargetLanguages[1].Item1;
                }
                // UpdateSourceLangUI and UpdateTargetLangUI look the code up with First, which
                // throws when the code is absent. The check above makes sure both codes are
                // present in their lists.
                UpdateSourceLangUI(prevSrcLang);
                UpdateTargetLangUI(prevTrgLang);
            }
            
            // 保存フォルダの更新
            UpdateSaveFolderLink(GetOutputFolder());
        }
        /// <summary>
        /// The text shown here doubles as the current folder. OnSaveFolderClick seeds its dialog
        /// from it and OnOpenSaveFolderClick opens it, while GetOutputFilePath reads the stored
        /// preference again instead.
        /// </summary>
        private void UpdateSaveFolderLink(string folderPath)
        {
            this.SaveFolderText.Text = folderPath;
        }
        /// <summary>
        /// Builds the pair string passed to SetEnginePairAndPrefs. For example, source "English"
        /// and target "Japanese" give "English to Japanese".
        /// </summary>
        private string GetLangPair(string srcLang, string trgLang)
        {
            return $"{srcLang} to {trgLang}";
        }
        // 翻訳可能な言語を取得
        private List<(string, string)> GetSourceLanguages()
        {
            var langs = new List<(string, string)>();
            // The helper returns an untyped array. Each element becomes its string form, and null
            // elements become empty strings, so the list keeps one entry per returned element.
            var prefLangs = ((object[])UIEnvironment.Helper.GetAllSourceLanguages(ALLOWCROSSENGINE.ALLOW_CROSS_TRUE)).Select(item => (item?.ToString()) ?? "").ToList();
            foreach (var prefLang in prefLangs)
            {
                // Only the language name is requested, without a shortcut form, and it becomes the
                // display text that is paired with the code.
                var langName = UIEnvironment.Helper.GetUILanguageName(prefLang, UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE);
                langs.Add((prefLang, langName));
            }
            return langs;
        }
        private List<(string, string)> GetTargetLanguages()
        {
            var langs = new List<(string, string)>();
            // This mirrors GetSourceLanguages for the target list, which GetOutputFilePath also
            // uses to put the target's display name into output file names.
            var prefLangs = ((object[])UIEnvironment.Helper.GetAllTargetLanguages(ALLOWCROSSENGINE.ALLOW_CROSS_TRUE)).Select(item => (item?.ToString()) ?? "").ToList();
            foreach (var prefLang in prefLangs)
            {
                var langName = UIEnvironment.Helper.GetUILanguageName(prefLang, UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE);
                langs.Add((prefLang, langName));
            }
            return langs;
        }
        // 原文言語UIの更新
        private void UpdateSourceLangUI(string langCode)
        {
            // The inlines are cleared first so the link shows only the new name. Tag keeps the
            // code, which CheckLanguagePairAndUpdateUI, ExchangeLanguages and both file entry
            // points read back.
            SourceLangLink.Inlines.Clear();
            SourceLangLink.Inlines.Add(fSourceLanguages.First(x => x.Item1 == langCode).Item2);
            SourceLangLink.Tag = langCode;
        }
        // 訳文言語UIの更新
        private void UpdateTargetLangUI(string langCode)
        {
            TargetLangLink.Inlines.Clear();
            TargetLangLink.Inlines.Add(fTargetLanguages.First(x => x.Item1 == langCode).Item2);
            TargetLangLink.Tag = langCode;
        }
        // 原文言語リンクのクリック時の処理
        private void OnSourceLangClick(object sender, RoutedEventArgs e)
        {
            // With exactly two source languages, a click swaps source and target through
            // ExchangeLanguages. With any other count it opens a menu of every source language.
            if (fSourceLanguages.Count == 2)
            {
                ExchangeLanguages();
                return;
            }
            ShowLanguageMenu(SourceLangLink, fSourceLanguages, code =>
            {
                UpdateSourceLangUI(code);
                // The new source is shown either way, but it is saved only when it differs from
                // the target. An equal pair also disables dropping and browsing until one side
                // changes.
                if (CheckLanguagePairAndUpdateUI())
                {
                    Properties.Settings.Default.SourceLanguage = code;
                    Properties.Settings.Default.Save();
                }
            });
        }
        // 訳文言語リンクのクリック時の処理
        private void OnTargetLangClick(object sender, RoutedEventArgs e)
        {
            // This follows the same rule as the source link: exactly two targets means a swap, and
            // any other count opens a menu of the target list.
            if (fTargetLanguages.Count == 2)
            {
                ExchangeLanguages();
                return;
            }
            ShowLanguageMenu(TargetLangLink, fTargetLanguages, code =>
            {
                UpdateTargetLangUI(code);
                if (CheckLanguagePairAndUpdateUI())
                {
                    Properties.Settings.Default.TargetLanguage = code;
                    Properties.Settings.Default.Save();
                }
            });
        }
        // 言語の場所の入れ替え
        private void ExchangeLanguages()
        {
            // The swap works only with the codes "English" and "Japanese". If the source Tag is
            // "English", the new source is "Japanese"; otherwise it is "English". The target is
            // always the other code, and both codes must be present in the lists for the UI
            // lookups.
            var srcCode = (string)SourceLangLink.Tag == "English" ? "Japanese" : "English";
            var trgCode = srcCode == "English" ? "Japanese" : "English";
            UpdateSourceLangUI(srcCode);
            UpdateTargetLangUI(trgCode);
            // The two codes always differ here, so the check passes and the pair is saved. Calling
            // it still re-enables dropping and the browse button.
            if (CheckLanguagePairAndUpdateUI())
            {
                Properties.Settings.Default.SourceLanguage = srcCode;
                Properties.Settings.Default.TargetLanguage = trgCode;
                Properties.Settings.Default.Save();
            }
        }
        // -------------------WPF の Hyperlink に ContextMenu をくっつける仕組み-------------------
        private void ShowLanguageMenu(Hyperlink link, List<(string Code, string DisplayName)> langs, Action<string> onSelected)
        {
            // Hyperlink の論理親を辿り、最初の UIElement を探す
            DependencyObject parent = LogicalTreeHelper.GetParent(link);
            // A Hyperlink is a content element, not a UIElement, so it cannot be the menu's
            // PlacementTarget. The loop climbs the logical tree to the nearest UIElement, and the
            // window is used when none is found.
            while (parent != null && !(parent is UIElement))
            {
                parent = LogicalTreeHelper.GetParent(parent);
            }
            UIElement placementTargetUIElement = parent as UIElement ?? this;

            // StaysOpen false closes the menu as soon as it loses focus. PlacementMode.Bottom
            // opens it below the element found above.
            var menu = new ContextMenu
            {
                // メニューがどこに来るかを決める
                PlacementTarget = placementTargetUIElement,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };

            foreach (var (code, langName) in langs)
            {
                var item = new MenuItem
                {
                    Header = langName,
                    Tag = code
                };
                // Each handler captures the code from its own loop iteration, so the clicked item
                // passes its own code to onSelected.
                item.Click += (_, __) => onSelected(code);
                menu.Items.Add(item);
            }

            // The menu is opened directly rather than through a right-click. A new menu is built
            // on every click, and storing it on the link replaces the previous one.
            menu.IsOpen = true;
            link.ContextMenu = menu;  // プロパティにも保持
        }
        // 現在の言語の組合せでの翻訳可否判定(同じ言語がセットされている場合はドラッグ & ドロップを不許可にする)
        private bool CheckLanguagePairAndUpdateUI()
        {
            // The Tags are compared as strings. If both Tags are null they count as equal, so
            // dropping and browsing are disabled when no language was ever set.
            var srcLang = (string)SourceLangLink.Tag;
            var trgLang = (string)TargetLangLink.Tag;
            bool bEnable = (srcLang != trgLang);
            DropBorder.AllowDrop = bEnable;
            SelectFileButton.IsEnabled = bEnable;
            return bEnable;
        }

        // 「ファイルの選択」ボタンのクリック時の処理
        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            // The filter is a list of "label|pattern" entries joined with "|". The first entry
            // starts as a bare label and gets its combined pattern only at the end, after every
            // available type has been added.
            var filterParts = new List<string>();
            string allExts = "*.txt";
            string allExtsMask = "*.txt";

            filterParts.Add("読み込み可能なファイル ");
            // PDF is offered only when Word support exists, which matches GetAllowedExtensions,
            // because the PDF path converts through a Word document.
            if (UIEnvironment.hasWord)
            {
                filterParts.Add("PDF ファイル (*.pdf)|*.pdf");
                filterParts.Add("Word 文書 (*.docx; *.doc; *.rtf)|*.docx;*.doc;*.rtf");
                allExts += "; *.pdf; *.docx; *.doc; *.rtf";
                allExtsMask += ";*.pdf;*.docx;*.doc;*.rtf";
            }
            if (UIEnvironment.hasExcel)
            {
                filterParts.Add("Excel ブック (*.xlsx; *.xls)|*.xlsx;*.xls");
                allExts += "; *.xlsx; *.xls";
                allExtsMask += ";*.xlsx;*.xls";
            }
            if (UIEnvironment.hasPowerPoint)
            {
                filterParts.Add("PowerPoint プレゼンテーション (*.pptx; *.ppt)|*.pptx;*.ppt");
                allExts += "; *.pptx; *.ppt";
                allExtsMask += ";*.pptx;*.ppt";
            }
            filterParts.Add("テキストファイル (*.txt)|*.txt");
            allExts += "; *.txt";
            allExtsMask += ";*.txt";

            filterParts.Add("全てのファイル (*.*)|*.*");
            // Worked trace with only Word available: allExtsMask starts as "*.txt", then gains
            // ";*.pdf;*.docx;*.doc;*.rtf" and finally ";*.txt", and the result is appended to the
            // first label.
            filterParts[0] += $"({allExts})|{allExtsMask}";

            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Title = "翻訳するファイルを選択",
                Filter = string.Join("|", filterParts)
            };
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // The source and target codes are read from the link Tags set by
                // UpdateSourceLangUI and UpdateTargetLangUI.
                StartProcessing(dlg.FileName, SourceLangLink.Tag.ToString(), TargetLangLink.Tag.ToString());
            }
        }
        // 「出力ファイルの保存フォルダを変更」ボタンのクリック時の処理
        private void OnSaveFolderClick(object sender, RoutedEventArgs e)
        {
            // The dialog opens at the folder currently shown, and it can create a new folder.
            var dlg = new System.Windows.Forms.FolderBrowserDialog()
            {
                Description = "保存先のフォルダーを選択します。",
                SelectedPath = SaveFolderText.Text, // パスを直接指定もOK
                ShowNewFolderButton = true         // 新規フォルダ作成ボタンを表示
            };
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string folderPath = dlg.SelectedPath;
                // 保存
                using (DordeRio pref = new DordeRio())
                {
                    // The folder is stored only when the preference object returns a section key.
                    // The label is updated either way, while GetOutputFolder reads back only what
                    // was stored.
                    if (pref.GetSectionKey() != null)
                    {
                        pref.StorePref("OutputFolder", folderPath);
                    }
                }
                UpdateSaveFolderLink(folderPath);
            }
        }
        // 保存先フォルダのクリック時の処理
        private void OnOpenSaveFolderClick(object sender, RoutedEventArgs e)
        {
            var folderPath = SaveFolderText.Text;

            // Nothing happens when the label is blank or names a folder that does not exist.
            // Failures while starting Explorer are swallowed below.
            if (string.IsNullOrWhiteSpace(folderPath) || !System.IO.Directory.Exists(folderPath))
                return;
            try
            {
                // 既に開いているかチェック
                if (!IsFolderAlreadyOpen(folderPath))
                {
                    // Explorer is started only when no Explorer window already shows the folder.
                    // Otherwise IsFolderAlreadyOpen has already brought that window to the front.
                    Process.Start("explorer.exe", folderPath);
                }
            }
            catch (Exception)
            {
                // 例外は握りつぶす
            }
        }

        /// エクスプローラ（Shell32.Shell）に「現在開いているウィンドウの一覧」を聞きに行き、そのフォルダパスと比較する
        private static bool IsFolderAlreadyOpen(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath) || !System.IO.Directory.Exists(folderPath))
                return false;

            // The Shell.Application COM object is used late-bound through dynamic. Member access
            // on each window is resolved at run time and can throw for windows that are not folder
            // views, and the catch for each window absorbs that.
            dynamic shell = Microsoft.VisualBasic.Interaction.CreateObject("Shell.Application");

            // 開いているウィンドウ一覧を取得
            foreach (var win in shell.Windows())
            {
                try
                {
                    // 開いているウィンドウのフォルダのパスを比較
                    string path = win.Document?.Folder?.Self?.Path as string;
                    if (string.IsNullOrEmpty(path))
                        continue;

                    // 正規化（.. / . / ショートパスの差を潰す）
                    string fullWin = System.IO.Path.GetFullPath(path).TrimEnd('\\');
                    string fullTarget = System.IO.Path.GetFullPath(folderPath).TrimEnd('\\');

                    if (string.Equals(fullWin, fullTarget, StringComparison.OrdinalIgnoreCase))
                    {
                        // ここまで来たら「すでにそのフォルダを開いている」
                        var hwnd = new IntPtr((int)win.HWND);
                        ShowWindowAsync(hwnd, SW_RESTORE);  // 必要なら最小化解除
                        SetForegroundWindow(hwnd);       // 前面へ
                        return true;
                    }
                }
                catch
                {
                    // 一部のウィンドウで例外が出ることがあるので、個別にスキップ
                }
            }

            return false;
        }

        // ドラッグ & ドロップ時の処理
        private void DropBorder_DragEnter(object sender, DragEventArgs e)
        {
            // Effects is set on DragEnter and again on DragOver so the cursor keeps showing
            // whether a drop is accepted. Handled stops the event from routing any further.
            e.Effects = GetDragDropEffect(e);
            e.Handled = true;
        }
        private void DropBorder_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = GetDragDropEffect(e);
            e.Handled = true;
        }
        private DragDropEffects GetDragDropEffect(DragEventArgs e)
        {
            // Only the first dropped file is checked, which matches OnFileDrop, since that handler
            // translates only the first file.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return DragDropEffects.None;

            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files.Length == 0)
                return DragDropEffects.None;

            var allowed = GetAllowedExtensions();
            string ext = System.IO.Path.GetExtension(files[0]);
            // The set ignores case, so "REPORT.DOCX" is accepted just as "report.docx" is.
            if (!allowed.Contains(ext))
                return DragDropEffects.None;

            return DragDropEffects.Copy;
        }
        private HashSet<string> GetAllowedExtensions()
        {
            // The set is rebuilt on every call from the Office support flags. .txt is always
            // allowed, and PDF is tied to Word support.
            var allowed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (UIEnvironment.hasWord)
                allowed.UnionWith(new[] { ".docx", ".doc", ".rtf", ".pdf" });
            if (UIEnvironment.hasExcel)
                allowed.UnionWith(new[] { ".xlsx", ".xls" });
            if (UIEnvironment.hasPowerPoint)
                allowed.UnionWith(new[] { ".pptx", ".ppt" });
            allowed.UnionWith(new[] { ".txt" });
            return allowed;
        }
        private void OnFileDrop(object sender, DragEventArgs e)
        {
            // A drop arrives only while AllowDrop is true, which CheckLanguagePairAndUpdateUI and
            // StartProcessing control. When several files are dropped, only the first is
            // processed.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files.Length > 0)
                {
                    StartProcessing(files[0], SourceLangLink.Tag.ToString(), TargetLangLink.Tag.ToString());
                }
            }
        }
        // 出力ファイルを格納するフォルダ
        private string GetOutputFolder()
        {
            // 記録されているフォルダの取得
            string outputFolder = null;
            // The stored folder is read only when the preference object returns a section key.
            // When it is missing or blank, a default path under the user's Documents folder is
            // used.
            using (DordeRio pref = new DordeRio())
            {
                if (pref.GetSectionKey() != null)
                {
                    pref.LookupPref("OutputFolder", out outputFolder);
                }
            }
            //フォルダが取得出来なければデフォルトを設定
            if (string.IsNullOrWhiteSpace(outputFolder))
            {
                // マイドキュメント直下を起点にする
                //マイドキュメント\DalleTia_Corp\Korya2026\OutputFolder
                outputFolder = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "DalleTia_Corp", "Korya2026", "OutputFolder");
            }
            // 無ければ作成
            Directory.CreateDirectory(outputFolder);
            // CreateDirectory does nothing when the folder already exists, so a returned path
            // names an existing folder. Creation errors propagate to the caller.
            return outputFolder;
        }
        /// <summary>
        /// The output name is the input name followed by the target's display name in parentheses,
        /// keeping the extension, with _1, _2 and so on added until the name is free. For example,
        /// report.docx translated to a target shown as Japanese gives "report(Japanese).docx", then
        /// "report(Japanese)_1.docx" if that file exists.
        /// </summary>
        private string GetOutputFilePath(string inputFilePath, string resultLangCode)
        {
            string outputFolder = GetOutputFolder();
            string fileName = Path.GetFileNameWithoutExtension(inputFilePath);
            string ext = Path.GetExtension(inputFilePath);
            // First throws when resultLangCode is not in the target list, so the code must come
            // from a link Tag that was set from that list.
            string langName = fTargetLanguages.First(x => x.Item1 == resultLangCode).Item2;
            string outputFile = fileName + "(" + langName + ")" + ext;
            string fullPath = Path.Combine(outputFolder, outputFile);
            int index = 1;
            while (File.Exists(fullPath))
            {
                outputFile = string.Format("{0}({1})_{2}{3}", fileName, langName, index, ext);
                fullPath = Path.Combine(outputFolder, outputFile);
                index++;
            }

            return fullPath;
        }
        // --- 処理開始 --------------------------
        private async void StartProcessing(string filePath, string srcLang, string trgLang, string style = "")
        {
            string langPair = GetLangPair(srcLang, trgLang);
            string outputFile =GetOutputFilePath(filePath, trgLang);
            // Its token reaches the worker task and the translators, and the cancel button cancels
            // it.
            _cts = new CancellationTokenSource();

            // The controls are locked before any work starts, so no second drop or language change
            // can begin during the run. The finally block unlocks them on success, cancel and
            // error.
            DropBorder.AllowDrop = false;
            MainCancelButton.IsEnabled = false;
            SourceLangLink.IsEnabled = false;
            TargetLangLink.IsEnabled = false;
            DropText.Visibility = Visibility.Collapsed;
            SaveLinkPanel.Visibility = Visibility.Collapsed;
            ProcessingPanel.Visibility = Visibility.Visible;
            ProcessingFileName.Text = System.IO.Path.GetFileName(filePath);
                   
            try
            {
                // The engine pair is set before any translator runs, and a failure here is caught
                // below like any other error.
                UIEnvironment.Helper.SetEnginePairAndPrefs(langPair, style);

                // 対象ファイルの判定
                var allowedExts = GetAllowedExtensions();
                var ext = Path.GetExtension(filePath).ToLowerInvariant();
                // An extension outside the allowed set is treated as plain text. One way this
                // happens is a file chosen through the "all files" filter.
                if (!allowedExts.Contains(ext))
                {
                    ext = ".txt";
                }

                // 翻訳処理
                if (ext == ".pdf")
                {
                    // PDFファイルの翻訳
                    await Task.Run(() =>
                    {
                        // The PDF path creates, swaps and closes its own wait events inside
                        // TranslatePDFFile, on the worker thread.
                        TranslatePDFFile(filePath, outputFile, langPair, style, true, false, _cts.Token);
                    }, _cts.Token);
                }
                else
                {
                    // ヘルパースレッドのブロック待ち回避用待機ハンドルの用意
                    fwaitForBlockingXlateEvent = NativeMethods.CreateEvent(IntPtr.Zero, false, false, null);
                    if (fwaitForBlockingXlateEvent == IntPtr.Zero)
                    {
                        throw new COMException("CreateEvent failed");
                    }
                    // The event is reset so it starts unsignaled before the progress object gets
                    // its handle.
                    NativeMethods.ResetEvent(fwaitForBlockingXlateEvent);

                    // 進行状況オブジェクトを用意して翻訳を非同期で実行
                    var progress = new GrinderProgress(fwaitForBlockingXlateEvent, _cts, DropProgressBar);

                    // Passing the token to Task.Run only stops a task that has not started yet.
                    // Once TranslateFile is running, a cancel is seen through the progress object
                    // and the explicit token checks.
                    await Task.Run(() =>
                    {
                        TranslateFile(ext, filePath, outputFile, langPair, style,
                            progress, false, false, _cts.Token);
                    }, _cts.Token);
                }
                // 翻訳完了処理
                MessageBox.Show("処理が完了しました。", "完了", MessageBoxButton.OK, MessageBoxImage.Information);

                // The output is opened only after the success message. OpenOutputFile skips the
                // file if it does not exist.
                OpenOutputFile(outputFile);
            }
            catch (OperationCanceledException)
            {
                // This also catches TaskCanceledException, which derives from
                // OperationCanceledException, as well as the exceptions thrown after IsCancel
                // checks.
                MessageBox.Show("処理が中止されました。", "中止", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // Any other failure, including a COMException from event creation or a failed
                // wait, is shown with its message.
                MessageBox.Show("エラーが発生しました: " + ex.Message, "エラー", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // This closes a handle still held from the non-PDF path, or from the PDF path if
                // that path's own finally left one open. Resetting the field to Zero stops it from
                // being closed twice.
                if (fwaitForBlockingXlateEvent != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(fwaitForBlockingXlateEvent);
                    fwaitForBlockingXlateEvent = IntPtr.Zero;
                }
                ProcessingPanel.Visibility = Visibility.Collapsed;
                DropText.Visibility = Visibility.Visible;
                SaveLinkPanel.Visibility = Visibility.Visible;
                MainCancelButton.IsEnabled = true;
                SourceLangLink.IsEnabled = true;
                TargetLangLink.IsEnabled = true;
                // OnCancelTranslationClick disables the cancel button, so it is re-enabled here
                // for the next run.
                CancelTranslationButton.IsEnabled = true;
                DropBorder.AllowDrop = true;
                // With _cts disposed and null, a later cancel click does nothing.
                _cts.Dispose();
                _cts = null;
            }
        }

        // --- 結果ファイルの処理 --------------------------
        private void OpenOutputFile(string fullPath)
        {
            // A missing output file is skipped without a message. UseShellExecute opens the file
            // with the application associated with its extension.
            if (!File.Exists(fullPath))
                return;
            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName = fullPath,
                    UseShellExecute = true   // 規定アプリで開く
                };
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ファイルを開けませんでした:\n" + ex.Message,
                              "エラー", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        // --- 実際の翻訳処理（拡張子で分岐） --------------------------
        private void TranslateFile(string ext, string filePath, string outputFile, string langPair,
                                   string style, [MarshalAs(UnmanagedType.IDispatch)] object objProgress, bool bOpen, bool online,
                                   CancellationToken token)
        {
            // Only the four known groups are handled. StartProcessing maps anything else to .txt,
            // and .pdf takes its own path. After the translator returns, a pending cancel is
            // raised as OperationCanceledException.
            switch (ext)
            {
                case ".docx":
                case ".doc":
                case ".rtf":
                    TranslateWordFile(filePath, outputFile, langPair, style, objProgress, bOpen, online, token);
                    break;
                case ".xlsx":
                case ".xls":
                    TranslateExcelFile(filePath, outputFile, langPair, style, objProgress, bOpen, online, token);
                    break;
                case ".pptx":
                case ".ppt":
                    TranslatePPTFile(filePath, outputFile, langPair, style, objProgress, bOpen, online, token);
                    break;
                case ".txt":
                    TranslateTextFile(filePath, outputFile, langPair, style, objProgress, bOpen, online, token);
                    break;
            }
            token.ThrowIfCancellationRequested();
        }
        private void TranslatePDFFile(string filePath, string outputFile, string langPair,
                                   string style, bool bOpen, bool online,
                                   CancellationToken token)
        {
            // There are three steps: convert the PDF to a Word document, translate that document,
            // and convert the result back to PDF at outputFile. Each step gets a fresh event and
            // progress object, waits on the event while pumping messages, and then checks for
            // cancel.
            GrinderProgress progCallback = null;
            string tmpFile = null;
            string tmpTrgFile = null;
            try
            {
                // ヘルパースレッドのブロック待ち回避用待機ハンドルの用意
                fwaitForBlockingXlateEvent = NativeMethods.CreateEvent(IntPtr.Zero, false, false, null);
                if (fwaitForBlockingXlateEvent == IntPtr.Zero)
                {
                    throw new COMException("CreateEvent failed");
                }
                NativeMethods.ResetEvent(fwaitForBlockingXlateEvent);

                // 進行状況コールバックオブジェクト
                progCallback = new GrinderProgress(fwaitForBlockingXlateEvent, _cts, DropProgressBar);

                // PDFをWordに変換
                string err = UIEnvironment.SupportPDF.ConvertToTargetFormat(filePath, outputFile, "PDF", progCallback);
                // A non-null error string from the converter means the conversion failed. In that
                // case this progress object is told it is done, and an error is thrown.
                if (err != null)
                {
                    progCallback.Done(false);
                    throw new COMException("PDFからWord文書への変換に失敗しました。\r\n" + err + "\r\n" +
                                          "Word文書に変換できないPDFは翻訳できません。");
                }
                // The progress object reports, through fHandleFile, two temporary paths joined by
                // the marker string. The part before the marker is the converted source, and the
                // part after it is where the translation is written. If the marker is missing,
                // IndexOf returns -1 and Substring throws.
                string result = progCallback.fHandleFile;
                int i = result.IndexOf("■■");
                tmpFile = result.Substring(0, i);
                tmpTrgFile = result.Substring(i + "■■".Length);
                // The wait pumps messages until the helper signals the event, and a false return
                // is treated as a failed step.
                if (!WaitHelper.AtlWaitWithMessageLoop(fwaitForBlockingXlateEvent))
                {
                    throw new COMException("Convert PDF To Target wait failed");
                }
                // The cancel state is read from the progress object, which holds _cts, and not
                // from the token.
                if (progCallback.IsCancel())
                {
                    throw new OperationCanceledException();
                }

                // ヘルパースレッドのブロック待ち回避用待機ハンドルの用意
                // The previous step's event has been signalled and is closed before the next one.
                NativeMethods.CloseHandle(fwaitForBlockingXlateEvent);
                fwaitForBlockingXlateEvent = NativeMethods.CreateEvent(IntPtr.Zero, false, false, null);
                if (fwaitForBlockingXlateEvent == IntPtr.Zero)
                {
                    throw new COMException("CreateEvent failed");
                }
                NativeMethods.ResetEvent(fwaitForBlockingXlateEvent);

                // 進行状況コールバックオブジェクト
                progCallback = new GrinderProgress(fwaitForBlockingXlateEvent, _cts, DropProgressBar);

                // WordをWord翻訳
                TranslateWordFile(tmpFile, tmpTrgFile, langPair, style, progCallback, false, online, token);
                // The Word translation writes tmpTrgFile, and the next step converts that file
                // back to PDF.
                if (!WaitHelper.AtlWaitWithMessageLoop(fwaitForBlockingXlateEvent))
                {
                    throw new COMException("Translate Target wait failed");
                }
                if (progCallback.IsCancel())
                {
                    throw new OperationCanceledException();
                }

                // ヘルパースレッドのブロック待ち回避用待機ハンドルの用意
                NativeMethods.CloseHandle(fwaitForBlockingXlateEvent);
                fwaitForBlockingXlateEvent = NativeMethods.CreateEvent(IntPtr.Zero, false, false, null);
                if (fwaitForBlockingXlateEvent == IntPtr.Zero)
                {
                    throw new COMException("CreateEvent failed");
                }
                NativeMethods.ResetEvent(fwaitForBlockingXlateEvent);

                // 進行状況コールバックオブジェクト
                progCallback = new GrinderProgress(fwaitForBlockingXlateEvent, _cts, DropProgressBar);

                // Word文書をPDFに変換
                err = UIEnvironment.SupportPDF.ConvertToTargetFormat(tmpTrgFile, outputFile, "Word", progCallback);
                // This step throws on a converter error without first calling Done(false).
                if (err != null)
                {
                    throw new COMException("翻訳結果のWord文書のPDFへの変換に失敗しました。\r\n" + err);
                }
                if (!WaitHelper.AtlWaitWithMessageLoop(fwaitForBlockingXlateEvent))
                {
                    throw new COMException("Convert To PDF wait failed");
                }
                if (progCallback.IsCancel())
                {
                    throw new OperationCanceledException();
                }
            }
            finally
            {
                // The finally block closes whichever event is current and deletes both temporary
                // files, whether the chain succeeded, failed or was cancelled.
                if (fwaitForBlockingXlateEvent != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(fwaitForBlockingXlateEvent);
                    fwaitForBlockingXlateEvent = IntPtr.Zero;
                }
                if (tmpFile != null && File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
                if (tmpTrgFile != null && File.Exists(tmpTrgFile))
                {
                    File.Delete(tmpTrgFile);
                }
            }
        }
        private void TranslateWordFile(string filePath, string outputFile, string langPair, string style,
                                   object objProgress, bool bOpen, bool online,
                                   CancellationToken token)
        {
            // Each Office translator brackets its call with Init and Term on the same support
            // object. The arguments are passed by reference because the support method's signature
            // takes them that way.
            UIEnvironment.SupportWord.Init();
            UIEnvironment.SupportWord.TranslateWordDocumet(
                UIEnvironment.Helper,
                ref filePath,
                ref outputFile,
                ref langPair,
                ref style,
                ref objProgress,
                ref bOpen,
                ref online);
            UIEnvironment.SupportWord.Term();
        }
        private void TranslateExcelFile(string filePath, string outputFile, string langPair, string style,
                                   object objProgress, bool bOpen, bool online,
                                   CancellationToken token)
        {
            // Same bracket as the Word path, but using the Excel support object and its translate
            // method.
            UIEnvironment.SupportExcel.Init();
            UIEnvironment.SupportExcel.TranslateExcelDocumet(UIEnvironment.Helper,
                ref filePath,
                ref outputFile,
                ref langPair,
                ref style,
                ref objProgress,
                ref bOpen,
                ref online);
            UIEnvironment.SupportExcel.Term();
        }
        private void TranslatePPTFile(string filePath, string outputFile, string langPair, string style,
                                   object objProgress, bool bOpen, bool online,
                                   CancellationToken token)
        {
            // Same bracket as the Word path, but using the PowerPoint support object.
            UIEnvironment.SupportPPT.Init();
            UIEnvironment.SupportPPT.TranslatePowerPointDocumet(
                UIEnvironment.Helper,
                ref filePath,
                ref outputFile,
                ref langPair,
                ref style,
                ref objProgress,
                ref bOpen,
                ref online);
            UIEnvironment.SupportPPT.Term();
        }
        private void TranslateTextFile(string filePath, string outputFile, string langPair, string style,
                                   object objProgress, bool bOpen, bool online,
                                   CancellationToken token)
        {
            // 進捗状況
            var progress = objProgress as IGrinderProgress;
            FileInfo fi = new FileInfo(filePath);
            long fileSizeBytes = fi.Length;
            // The total is the file's size in bytes, while each line adds its character count
            // without the line break. For example, an ASCII file of two 5-character lines with
            // CRLF endings is 14 bytes, and progress reaches 10.
            progress.NoteTotalSize((int)fileSizeBytes);

            bool bTranslated = false;
            try
            {
                // The input is read with the encoding chosen from its byte-order mark, and the
                // output is written as UTF-8 with a BOM, overwriting any existing file.
                using (var reader = new System.IO.StreamReader(filePath, DetectEncoding(filePath)))
                using (System.IO.TextWriter writer = new StreamWriter(outputFile, false, new UTF8Encoding(true)))
                {
                    string origText;
                    while ((origText = reader.ReadLine()) != null)
                    {
                        // Each line is translated synchronously and written right away. The token
                        // is checked only after a line is written, so a cancel takes effect
                        // between lines.
                        string translated = UIEnvironment.Helper.SyncTranslate(origText);
                        writer.WriteLine(translated);

                        //進捗状況
                        progress.NoteProcessed(origText.Length);
                        token.ThrowIfCancellationRequested();
                    }
                }
                // This becomes true only after both using blocks have closed their streams without
                // an exception.
                bTranslated = true;
            }
            catch(OperationCanceledException)
            {
                // A cancel is reported as Done(false) once, by finally.
                throw;
            }
            catch (Exception)
            {
                throw; //ここではcatchしていない
            }
            finally
            {
                //進捗状況
                progress.Done(bTranslated);
            }
        }
        /// <summary>
        /// Returns the whole file decoded by the same byte-order-mark rules as DetectEncoding. The
        /// stream is rewound so the reader starts at byte 0.
        /// </summary>
        private static string ReadAllTextWithGuessEncoding(string path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] bom = new byte[4];
                int read = fs.Read(bom, 0, 4);
                fs.Seek(0, SeekOrigin.Begin);

                if (read >= 3 && bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76)
                    return new StreamReader(fs, Encoding.UTF7, false).ReadToEnd();
                if (read >= 3 && bom[0] == 0xEF && bom[1] == 0xBB && bom[2] == 0xBF)
                    return new StreamReader(fs, Encoding.UTF8, false).ReadToEnd();
                // The four-byte UTF-32 LE test must come before the two-byte UTF-16 LE test,
                // because FF FE 00 00 also begins with FF FE.
                if (read >= 4 && bom[0] == 0xFF && bom[1] == 0xFE && bom[2] == 0x00 && bom[3] == 0x00)
                    return new StreamReader(fs, new UTF32Encoding(false, true), false).ReadToEnd();
                if (read >= 4 && bom[0] == 0x00 && bom[1] == 0x00 && bom[2] == 0xFE && bom[3] == 0xFF)
                    return new StreamReader(fs, new UTF32Encoding(true, true), false).ReadToEnd();
                if (read >= 2 && bom[0] == 0xFF && bom[1] == 0xFE)
                    return new StreamReader(fs, Encoding.Unicode, false).ReadToEnd();
                if (read >= 2 && bom[0] == 0xFE && bom[1] == 0xFF)
                    return new StreamReader(fs, Encoding.BigEndianUnicode, false).ReadToEnd();

                return new StreamReader(fs, Encoding.Default, false).ReadToEnd();
            }
        }
        /// <summary>
        /// Reads at most four bytes and picks an encoding from the byte-order mark. An empty file,
        /// a file shorter than a mark, or a file without a mark falls through to Encoding.Default.
        /// </summary>
        public static Encoding DetectEncoding(string filePath)
        {
            byte[] buffer = new byte[4];
            int bytesRead = 0;
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                bytesRead = fileStream.Read(buffer, 0, 4);
            }

            if (bytesRead >= 3 && buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
                return Encoding.UTF7; // UTF-7 BOM
            if (bytesRead >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
                return Encoding.UTF8; // UTF-8 BOM
            // This test is placed ahead of the UTF-16 LE test so a UTF-32 LE mark is not taken as
            // UTF-16 LE.
            if (bytesRead >= 4 && buffer[0] == 0xFF && buffer[1] == 0xFE && buffer[2] == 0x00 && buffer[3] == 0x00)
                return new UTF32Encoding(bigEndian: false, byteOrderMark: true);
            if (bytesRead >= 4 && buffer[0] == 0x00 && buffer[1] == 0x00 && buffer[2] == 0xFE && buffer[3] == 0xFF)
                return new UTF32Encoding(bigEndian: true, byteOrderMark: true);
            if (bytesRead >= 2 && buffer[0] == 0xFF && buffer[1] == 0xFE)
                return Encoding.Unicode; // UTF-16 LE BOM
            if (bytesRead >= 2 && buffer[0] == 0xFE && buffer[1] == 0xFF)
                return Encoding.BigEndianUnicode; // UTF-16 BE BOM

            // どれにも当てはまらない場合はShift-JIS
            return Encoding.Default;
        }
        private void OnCancelTranslationClick(object sender, RoutedEventArgs e)
        {
            // Disabling the button blocks repeated clicks. The run ends at the next point where
            // the token or progress object is checked, not immediately.
            CancelTranslationButton.IsEnabled = false; 
            _cts?.Cancel();
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_isProcessing)
            {
                // Closing is refused without a message while a run is active, so the window stays
                // open until the run finishes or is cancelled.
                e.Cancel = true; // 閉じるのをキャンセル
            }
        }
        /// <summary>
        /// Close goes through MainWindow_Closing, so this button has no effect during a run.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            // 終了
            this.Close();
        }

        /// <summary>
        /// Get Window Handle from WPF Window
        /// </summary>
        /// <returns>windowHandle</returns>
        public int GetWindowHandle()
        {
            // WindowInteropHelper gives this window's native handle, which is zero before the
            // window has been created.
            var wih = new WindowInteropHelper(this);
            return wih.Handle.ToInt32();
        }
    }
}
