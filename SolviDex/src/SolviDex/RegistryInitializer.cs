/*
 * Keeps a technical-dictionary package setting in step between the machine-wide and per-user
 * registry hives. When the two differ, it registers translation styles built from an ini file that
 * sits beside the executable. Initialize compares the two TDPack values, and WriteStylesToRegistry
 * reads the style names from the ini file. For each engine, created through COM, every style's
 * dictionaries are spliced into the engine's default preferences, which are then written under the
 * engine key with a numbered suffix and a UI name. The user TDPack is updated only after both
 * engines succeed, so a failed run is tried again on the next call to Initialize.
 */
using SelraNix.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using SelraNix;
using SelraNix.Utils;

namespace SolviDex
{
    public static class RegistryInitializer
    {
        /// <summary>
        /// TranslationStyleManager.ini のファイル名
        /// </summary>
        private const string kInitFileName = "TranslationStyleManager.ini";

        /// <summary>
        /// 英和辞書設定が記録されているセクション名
        /// </summary>
        private const string kSectionDictEJ = "_Dictionary_EJ";

        /// <summary>
        /// 和英辞書設定が記録されているセクション名
        /// </summary>
        private const string kSectionDictJE = "_Dictionary_JE";

        /// <summary>
        /// Ini ファイル内のスタイル名定義
        /// 1-originで指定されること前提
        /// </summary>
        private const string kIniEntryName = "Name{0}";

        /// <summary>
        /// Ini ファイル内のスタイルで使用する技報定義
        /// 前半の {0}はスタイルナンバー(1-origin)
        /// 後半の {1}はスタイルの中での技報の番号(1-origin)
        /// </summary>
        private const string kIniEntryDict = "Dict{0}_{1}";

        /// <summary>
        /// The Win32 ini reader returns the number of characters it copied, not counting the
        /// terminator. For a missing section or key it copies the default, which is empty here, so
        /// a return of zero means the entry is absent or empty.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            int nSize,
            string lpFileName);


        /// <summary>
        /// Returns true unconditionally, so SetTDPackage always writes the UseUD and UseTD values
        /// along with TDPack.
        /// </summary>
        public static bool IsProductKoya()
        {
            return true; // Korya
        }
        
        /// <summary>
        /// ツールの起動ごとに呼び出される起動時初期化処理
        /// </summary>
        public static void Initialize()
        {
            string tdPackage = GetTDPackage(RegistryHive.LocalMachine, @"SOFTWARE\DalleTia_Corp\KoryaV28\ProductInfo");

            string userTdPackage = GetTDPackage(RegistryHive.CurrentUser, @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine");

            // The comparison is ordinal and case-sensitive. When both keys are missing, both
            // values are empty, and nothing is written.
            if (string.Equals(tdPackage, userTdPackage, StringComparison.Ordinal) == false)
            {
                // ディレクトリが異なっているときにだけ書く
                if (WriteStylesToRegistry(tdPackage))
                {
                    // 技報ディレクトリを変更できたときのみ…
                    SetTDPackage(RegistryHive.CurrentUser, @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine", tdPackage);
                }
            }
        }

        // レジストリ読取用ヘルパー
        private static string GetTDPackage(RegistryHive hive, string subKeyPath)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
            using (RegistryKey key = baseKey.OpenSubKey(subKeyPath, false))
            {
                // A missing key, or a TDPack that is not a string value, reads as empty.
                // Initialize then compares that empty value like any other package name.
                if (key == null) return string.Empty;
                return key.GetValue("TDPack") as string ?? string.Empty;
            }
        }

        // レジストリ書込用ヘルパー
        private static void SetTDPackage(RegistryHive hive, string subKeyPath, string value)
        {
            // CreateSubKey opens the key if it already exists and creates it otherwise, so this
            // write works on a first run too.
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
            using (RegistryKey key = baseKey.CreateSubKey(subKeyPath, true))   // writable
            {
                if (key == null)
                    throw new InvalidOperationException($"レジストリキーを作成／開けませんでした: {subKeyPath}");

                key.SetValue("TDPack", value, RegistryValueKind.String);
                if (IsProductKoya())
                {
                    key.SetValue("UseUD", 1, RegistryValueKind.DWord);                  // ユーザー辞書使用モード
                    // UseTD is 0 only for the exact, case-sensitive package name Normal. Every
                    // other value, including an empty one, gives 1.
                    key.SetValue("UseTD", (value == "Normal") ? 0 : 1, RegistryValueKind.DWord); // 技報使用モード
                }
            }
        }

        /// <summary>
        /// Ini ファイルに定義されているスタイル名と技報一覧を対応付けて
        /// 各エンジンのスタイルとして登録していく
        /// </summary>
        public static bool WriteStylesToRegistry(string tdPackage)
        {
            var initFile = RegistryInitializer.GetIniFileName();
            // The package name itself is used as the section that lists the style names. The
            // dictionary sections add a language-pair suffix to that same name.
            var styleNames = RegistryInitializer.GetStyleNames(initFile, tdPackage);
            bool result = RegistryInitializer.SetEngineStyles("K28EJTranslationEngine.TranslationEngine", "Korya2026 E to J Translation Engine 18.0", initFile, styleNames, tdPackage + kSectionDictEJ);
            if (result)
            {
                // The J-to-E engine is configured only if the E-to-J one succeeded. If this second
                // call fails, the E-to-J styles already written remain in the registry.
                result = RegistryInitializer.SetEngineStyles("K28JETranslationEngine.TranslationEngine", "Korya2026 J to E Translation Engine 18.0", initFile, styleNames, tdPackage + kSectionDictJE);
            }
            return result;
        }

        public static string GetIniFileName()
        {
            // 実行ファイルと同じディレクトリにある Ini ファイルのパスを作る
            var assembly = System.Reflection.Assembly.GetEntryAssembly();
            var exePath = assembly?.Location;
            // If there is no entry assembly, or it has no location, GetDirectoryName yields null
            // and the application base directory is used instead.
            var exeDir = Path.GetDirectoryName(exePath) ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(exeDir, kInitFileName);
        }

        public static string GetDictSectionName(string tdPack, string langPair)
        {
            // Any pair other than this exact string, including null, selects the J-to-E section.
            var sectionName = (langPair == "English to Japanese") ? kSectionDictEJ : kSectionDictJE;
            return tdPack + sectionName;
        }

        /// <summary>
        /// Ini ファイルの指定セクションからスタイル名(Name1, Name2, ...)の一覧を列挙する。
        /// </summary>
        public static List<string> GetStyleNames(string iniFilePath, string sectionName)
        {
            var list = new List<string>();
            var sb = new StringBuilder(256);
            int styleNumber = 1;
            while (true)
            {
                string entryName = string.Format(kIniEntryName, styleNumber);
                sb.Clear();

                // 結果が空の文字列なら読み切ったので終了
                var len = GetPrivateProfileString(sectionName, entryName, string.Empty, sb, sb.Capacity, iniFilePath);
                // Enumeration stops at the first missing or empty NameN, so a gap such as Name1
                // then Name3 yields only the first name. A value longer than the 256-character
                // buffer comes back truncated.
                if (len <= 0)
                {
                    break;
                }

                list.Add(sb.ToString());
                ++styleNumber;
            }


            return list;
        }

        public static bool SetEngineStyles(
            string engineProgID,
            string engineKey,
            string iniFile,
            List<string> styleNames,
            string sectionDict)
        {
            // Every exception becomes false, with no detail kept. This covers an unknown ProgID in
            // CreateObject, a failed cast to ITranslationEngine3, and any error while writing a
            // style.
            try
            {
                // 基本的な失敗確認
                // (1)(2) ProgID から生成
                object engineObject = Microsoft.VisualBasic.Interaction.CreateObject(engineProgID);
                if (engineObject == null) throw new InvalidOperationException("CoCreateInstance に失敗しました。");

                ITranslationEngine3 engine = (ITranslationEngine3)engineObject;

                // (3) スタイル設定
                for (int i = 0; i < styleNames.Count; i++)
                {
                    // The zero-based index i serves as the style number. GetTDsFromIniFile adds
                    // one to reach the 1-origin ini keys, and WriteStyleToRegistry formats it as
                    // the registry suffix.
                    SetEngineStyle(engine, engineKey, iniFile, i, styleNames[i], sectionDict);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void SetEngineStyle(
            ITranslationEngine3 spEngine,
            string engineKey,
            string iniFile,
            int styleNumber,
            string styleName,
            string sectionDict)
        {
            // Both early returns skip the style completely: no dictionaries are added and no
            // registry entry is written.
            if (spEngine == null)
                return;

            // デフォルトの翻訳パラメーター
            var defaultPrefs = spEngine.GetDefaultPreferences() as ITranslationPreferences3;
            if (defaultPrefs == null)
                return;

            // 技報の一覧を取得
            var mangledDictList = GetTDsFromIniFile(iniFile, sectionDict, styleNumber);
            if (mangledDictList != null && mangledDictList.Count > 0)
            {
                var helper = new TranslationPreferencesHelper(defaultPrefs);
                var currentList = helper.GetListOfMangledDictionaries();

                // idx stops at the first technical or system dictionary, or at the first entry
                // that is not a string. If none is found it ends at the list's count, so the new
                // dictionaries go in front of those entries or at the end.
                int idx = 0;
                foreach (var name in currentList)
                {
#pragma warning disable S1854
                    if (!(name is string dictName))
                        break;

                    bool isTechName = helper.IsTechnicalDictionaryName(dictName);
                    bool isSystemName = helper.IsSystemDictionaryName(dictName);
                    if (isTechName || isSystemName)
                        break;

#pragma warning restore S1854
                    ++idx;
                }

                foreach (var techName in mangledDictList)
                {
                    // Insertion keeps the ini order. For example, a current list [u1, tech1, sys1]
                    // with ini names [a, b] becomes [u1, a, b, tech1, sys1].
                    currentList.Insert(idx++, techName);
                }

                // This runs only when the ini listed dictionaries. Otherwise the default
                // preferences are written unchanged.
                helper.SetListOfMangledDictionaries(currentList);
            }

            // スタイルの登録
            WriteStyleToRegistry(styleNumber, styleName, engineKey, defaultPrefs);
        }

        /// <summary>
        /// Ini ファイルに書かれた技報ファイル名の一覧を読み取り、Mangle した辞書名の一覧を作る
        /// </summary>
        /// <param name="sectionDict">Dict1_1 などのエントリーに技報ファイル名が登録されているセクション</param>
        public static List<string> GetTDsFromIniFile(string iniFilePath, string sectionDict, int styleNumber)
        {
            var list = new List<string>();
            var sb = new StringBuilder(256);
            int dictNumber = 1;
            while (true)
            {
                // styleNumber is zero-based here. Style index 0 reads Dict1_1, Dict1_2 and so on,
                // stopping at the first missing or empty entry.
                string dictEntryName = string.Format(kIniEntryDict, styleNumber+1, dictNumber);
                sb.Clear();
                // 技報はなかったものは読み取りが失敗する
                var len = GetPrivateProfileString(sectionDict, dictEntryName, string.Empty, sb, sb.Capacity, iniFilePath);
                if (len <= 0)
                {
                    break;
                }

                string fn = sb.ToString();
                // Each file name is stored in mangled form, which matches the mangled names in the
                // preference list it is inserted into.
                string url = SelraNix.COMUtils.URLMangleFileName(fn);
                list.Add(url);
                ++dictNumber;
            }

            return list;
        }

        public static void WriteStyleToRegistry(int styleNumber, string styleName, string engineKey, object prefs)
        {
            // Index 0 gets an empty suffix, and other indices get at least two digits: 1 gives 01,
            // 12 gives 12, and 100 gives 100.
            string styleStr = (styleNumber > 0) ? styleNumber.ToString("00") : string.Empty;
            using (var localPrefs = new LVPrefsFile_TranslationEnginePrefs())
            {
                RegistryKey hKey = localPrefs.GetSectionKey();
                try
                {
                    RegistryHelper.WritePrefsToRegistry(prefs, hKey, engineKey, styleStr, false);

                    // スタイルの UI 名を Name キーに登録
                    SetStyleUIName(hKey, engineKey, styleStr, styleName);
                }
                finally
                {
                    // Runs even if a write throws, so the section key is always handed back before
                    // the prefs object is disposed.
                    localPrefs.ReleaseSectionKey(hKey);
                }
            }
        }

        private static void SetStyleUIName(RegistryKey hKey, string engineKey, string regName, string uiName)
        {
            string namesKey = $"{engineKey}\\Name";
            using (RegistryKey hNamesKey = hKey.CreateSubKey(namesKey, true))
            {
                // For style index 0 the value name is empty, which sets the default value of the
                // Name key. Writing the same index again overwrites the earlier UI name.
                hNamesKey.SetValue(regName, uiName, RegistryValueKind.String);
            }
        }
    }
}
