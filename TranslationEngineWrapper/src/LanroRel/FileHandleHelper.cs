/*
 * Resolves per-user folders under the roaming application data directory and install-relative
 * folders through RegHelper, and creates the per-user folders when they are missing. It probes
 * whether a file is held open elsewhere and builds MeCab dictionary paths from user dictionary
 * names or URLs. Glossaries are stored as a Dictionary<string, string> serialized with
 * BinaryFormatter and then AES-encrypted with AppStrings.key and AppStrings.iv. Loading reverses
 * the steps, and GlossaryBinder limits which types deserialization will create, so a file must be
 * saved and loaded with the same key and IV.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;

namespace LanroRel {
    class FileHandleHelper {
        public string GetRoamingFolder(string subFolder)
        {
            //  サブフォルダはあり得るんで渡すようにしました
            string strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // subFolder may itself hold several levels, e.g. kDefaultUserPathA adds
            // JETranslation\USER, and CreateDirectory below creates every missing level at once.
            strPath += "\\DalleTia_Corp\\" + RegHelper.PRODUCTNAME + "\\" + RegHelper.PRODUCTVER + "\\" + subFolder;

            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }

            return (strPath);
        }

        public string GetTDFolder()
        {
            string strPath = "";
            RegHelper oRegHelper = new RegHelper();
            // Returns an empty string rather than a path when the TechDictJE folder is absent, so
            // callers must check for that before combining paths.
            string tdsFolderPath = oRegHelper.GetInstallFolderPath();

            tdsFolderPath += "\\TechDictJE";
            if (Directory.Exists(tdsFolderPath))
            {
                strPath = tdsFolderPath;
            }
            return strPath;
        }

        public string GetMeCabFolder()
        {
            string strPath = "";
            RegHelper oRegHelper = new RegHelper();
            string mecabFolderPath = oRegHelper.GetInstallFolderPath();

            mecabFolderPath += "\\MeCab";
            if (Directory.Exists(mecabFolderPath))
            {
                strPath = mecabFolderPath;
            }
            return strPath;
        }

        public string GetUserDataFolder(string subFolder)
        {

            RegHelper oRegHelper = new RegHelper();
            // Unlike the install-relative lookups above, this folder is created when missing, so
            // the returned path always exists afterwards.
            string strPath = oRegHelper.GetProductUserPath();
            strPath = strPath + "\\" + subFolder;

            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
            return strPath;
        }

        public bool WaitForFileAccess(string filePath, int maxRetries, int delayMs)
        {
            // Sleeps after every locked check, including the last one: with maxRetries 3 and
            // delayMs 500 a file that stays locked costs three checks and 1500 ms before false. A
            // maxRetries of 0 returns false without checking, and a missing file counts as
            // unlocked and returns true.
            for (int i = 0; i < maxRetries; i++)
            {
                if (!IsFileLocked(filePath))
                {
                    return true; // ロックされていないので成功
                }

                Console.WriteLine($"ファイルがロック中... {i + 1}/{maxRetries} 回目のリトライ");
                Thread.Sleep(delayMs);
            }

            return false; // リトライ回数を超えてもアクセスできなかった場合
        }

        public static bool IsFileLocked(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return false; // ファイルが存在しない場合はロックされていない
            }

            try
            {
                // ファイルを開いてみてロックされているか確認
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return false; // ロックされていない
                }
            }
            catch (IOException)
            {
                return true; // ロックされていることを示す
            }
        }

        //  書き込みアクセスのチェック　書き込み完了まで待つ場合に。
        public static bool CanWriteToFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return true; // ファイルが存在しない場合は問題なし
            }

            try
            {
                // ファイルを書き込みモードで開こうとする
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Write, FileShare.None))
                {
                    return true; // 成功したら書き込み可能
                }
            }
            catch (IOException)
            {
                return false; // 失敗したら書き込み不可
            }
        }

        public string GetMecabDictPath(string subFolder, string dictName)
        {
            string dictpath = dictName;
            if (subFolder == null)
            {
                subFolder = GetRoamingFolder(AppStrings.kDefaultUserPathA);
            }
            dictName = Path.GetFileName(dictName.Replace(AppStrings.kURLPrefix, "").Replace(AppStrings.kURLPrefix_sub, "").Replace(AppStrings.kSuffixUserDict, "").Replace(AppStrings.kSuffixUserDictsub, ""));
            dictpath = subFolder + "\\" + dictName + ".dic";
            if (!File.Exists(dictpath))
            {
                return "";
            }

            return dictpath;
        }

        public void SaveEncryptedDictionaryToFile(string filePath, Dictionary<string, string> dict)
        {
            byte[] encryptedData = EncryptDictionary(dict, AppStrings.key, AppStrings.iv);
            // WriteAllBytes replaces any existing file completely.
            File.WriteAllBytes(filePath, encryptedData);
        }

        public Dictionary<string, string> LoadEncryptedDictionaryFromFile(string filePath)
        {
            byte[] encryptedData = File.ReadAllBytes(filePath);
            return DecryptDictionary(encryptedData, AppStrings.key, AppStrings.iv);
        }

        public static byte[] EncryptDictionary(Dictionary<string, string> dict, byte[] key, byte[] iv)
        {
            // 辞書を直接バイナリ形式に変換する
            using (MemoryStream memStream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter(); // バイナリフォーマッタ
                // The dictionary is serialized before encryption, so the loader must decrypt first
                // and then deserialize with the same type layout.
                formatter.Serialize(memStream, dict);              // 辞書をバイナリ形式でシリアライズ
                byte[] serializedData = memStream.ToArray();       // シリアライズされたバイナリデータを取得

                // 暗号化処理
                using (Aes aesAlg = Aes.Create())
                {
                    using (ICryptoTransform encryptor = aesAlg.CreateEncryptor(key, iv))
                    {
                        using (MemoryStream encryptedStream = new MemoryStream()) // 暗号化結果を格納するストリーム
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(encryptedStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(serializedData, 0, serializedData.Length); // 暗号化対象データを書き込み
                                // Writes the padded last block; without it the final block would
                                // be missing from encryptedStream. ToArray still works after the
                                // CryptoStream closes the memory stream.
                                cryptoStream.FlushFinalBlock();                              // 暗号化完了
                            }
                            return encryptedStream.ToArray(); // 暗号化されたデータを返す
                        }
                    }
                }
            }
        }

        public static Dictionary<string, string> DecryptDictionary(byte[] encryptedData, byte[] key, byte[] iv)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>(); // 初期化

            try
            {
                // 暗号化されたバイト配列を辞書に復号する処理
                using (Aes aesAlg = Aes.Create())
                {
                    using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(key, iv))
                    {
                        using (MemoryStream encryptedStream = new MemoryStream(encryptedData))
                        using (CryptoStream cryptoStream = new CryptoStream(encryptedStream, decryptor, CryptoStreamMode.Read))
                        using (MemoryStream decryptedStream = new MemoryStream()) // 復号化されたデータを格納
                        {
                            // A wrong key or IV, or a damaged file, surfaces as an exception here
                            // or during deserialization; the catch below rethrows it unchanged, so
                            // the caller receives the original exception.
                            cryptoStream.CopyTo(decryptedStream);  // 復号化されたデータを格納
                            decryptedStream.Position = 0;         // ストリームの位置を先頭にリセット

                            // デシリアライズして辞書に変換
                            BinaryFormatter formatter = new BinaryFormatter();
                            // The binder is assigned before Deserialize so that every type named
                            // in the stream is checked against GlossaryBinder's list.
                            formatter.Binder = new GlossaryBinder();
                            dict = (Dictionary<string, string>)formatter.Deserialize(decryptedStream);
                            return dict;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    //  Glossary files hold a Dictionary<string, string>: only the types it is written with are read.
    sealed class GlossaryBinder : SerializationBinder {
        /// <summary>
        /// Dictionary serializes its comparer, so the runtime type of the default string comparer
        /// is listed as well; a dictionary built with any other comparer is rejected when loaded.
        /// </summary>
        private static readonly Type[] glossaryTypes = { typeof(Dictionary<string, string>), typeof(KeyValuePair<string, string>), EqualityComparer<string>.Default.GetType() };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Matches on the type's full name only and ignores assemblyName; any name not in the
            // list throws, which stops deserialization of the whole file.
            foreach (Type type in glossaryTypes)
            {
                if (type.FullName == typeName)
                {
                    return type;
                }
            }
            throw new SerializationException("Unexpected type in a glossary file: " + typeName);
        }
    }

}
