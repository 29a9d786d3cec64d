/*
 * Wraps two HTTP translation back ends and a MeCab-based user glossary. TransJE and the Niu
 * methods post form-encoded requests to AppStrings.Niu_TranslateUrl. When glossary names are
 * given, TransJE first runs the text through NMeCab with compiled user dictionaries, sends the
 * hits as a forced dictionary and returns their source and target spans in parallel arrays.
 * SyncTranslateSentenceV2 instead posts JSON to a local service on portnum; it and
 * CheckAndLaunchNiutransSdk start a worker process, or signal a running one over a pipe, and wait
 * on a status endpoint first. The glossary methods keep each dictionary as an encrypted
 * key-to-translation file and rebuild a MeCab dictionary from it after every edit, so InitJE must
 * run first to fill the folder fields that path building uses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using HtmlAgilityPack;

namespace LanroRel
{ 
    /// <summary>
    /// Instances keep call state in fields (languages, shared dictionary list, folders) that
    /// several methods overwrite, so concurrent calls on one instance can change each other's
    /// settings.
    /// </summary>
    public class LVMultiHttp

	{


		/// <summary>
		/// Set by SyncTranslateSentenceV2 before NormalizeTranslation runs; NormalizeTranslation
		/// reads fSourceLanguage, so that assignment must come first.
		/// </summary>
		private string fSrcText;
		private string fSourceLanguage;
		private string fTargetLanguage;

		/// <summary>
		/// Filled by InitJE. The roaming folder holds the generated CSV and compiled .dic files,
		/// and the user-data folder is the base for glossary names that are not existing paths.
		/// </summary>
		private string m_strRoamingFolder;
		private string m_strUDFolder;
		private string m_strTDFolder;
        /// <summary>
        /// Appended as text directly after AppStrings.base_url, so a base ending in "localhost:"
        /// would give "localhost:8000".
        /// </summary>
        private int portnum = 8000;
        public string fromcode = "en";
        public string tocode = "fr";
        private System.Text.Encoding enc = System.Text.Encoding.UTF8;

        /// <summary>
        /// Sent as the dictflag form field, and only when a non-empty dictionary list accompanies a
        /// request.
        /// </summary>
        private string Niu_dictflag = "1";
        /// <summary>
        /// Overwritten from the display-name arguments on every Niu request, so these defaults
        /// apply only until the first call.
        /// </summary>
        private string Niu_source = "en" ;    // デフォルトは英語に設定
        private string Niu_target = "ja" ;    // デフォルトは日本語に設定


        private string MeCabDir = "";
        /// <summary>
        /// System dictionary folder for every tagger created here; InitJE replaces it with
        /// MeCabDir\dic\ipadic, or with "" when that folder is missing.
        /// </summary>
        private string MeCabIpadicDir = "F:\\develop\\02_Translation\\01_Korya\\KoryaV28\\IpaDic";
        /// <summary>
        /// Shared user-dictionary list: DoMecabParse and MecabDictLoadEnable overwrite it.
        /// GetMecabParseNodes takes a parameter of the same name, which hides this field inside
        /// that method.
        /// </summary>
        private string[] userDicts = new string[] { @"F:\develop\02_Translation\01_Korya\KoryaV28\TechDictA.dic", @"F:\develop\02_Translation\01_Korya\KoryaV28\TechDictB.dic" };
        

        public string teststring = "";
        /// <summary>
        /// Exactly 32 characters, so every 5-bit group (0 to 31) in AlphaEncode maps to one
        /// character, and 0 maps to 'a'.
        /// </summary>
        private static readonly char[] alphatable = {'a','b','c','d','e','f','g','h','i','j','k','l','m',
                                                   'n','o','p','q','r','s','t','u','v','w','x','y','z','0','1','2','3','4','5'};   

        /// <summary>
        /// One static client shared by all instances and all requests here, both the status polling
        /// and the translation posts.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        public LVMultiHttp()

		{


        }

		public void Init()
		{
		}


        /// <summary>
        /// Resolves the MeCab and user folders. Any exception is swallowed, so after a failure the
        /// folder fields can still be null and MeCabIpadicDir keeps its previous value.
        /// </summary>
        public void InitJE()
		{
            FileHandleHelper clsHandle = new FileHandleHelper();
            RegHelper regHelper = new RegHelper();

            try
            {
                MeCabDir = clsHandle.GetMeCabFolder();
                // An empty MeCab folder leaves the default dictionary folder untouched; a
                // non-empty one points to its dic\ipadic subfolder.
                if (MeCabDir.Length > 0)
                {
                    MeCabIpadicDir = MeCabDir + @"\dic\ipadic";
                    if (!System.IO.Directory.Exists(MeCabIpadicDir))
                    {
                        MeCabIpadicDir = "";
                    }
                }
                m_strUDFolder = clsHandle.GetUserDataFolder(AppStrings.kDefaultUserPathA);
                m_strTDFolder = clsHandle.GetTDFolder();
                m_strRoamingFolder = clsHandle.GetRoamingFolder(AppStrings.kDefaultUserPathA);
            }
            catch (Exception ex)
            {
            }


        }

        /// <summary>
        /// Blocks the caller until the status endpoint reports the engine as ready, starting or
        /// signalling the worker process first if it is not.
        /// </summary>
        public void CheckAndLaunchNiutransSdk()
        {
            if (!GetEngineStatus().GetAwaiter().GetResult())
            {
                RegHelper regHelper = new RegHelper();

                // The registry value is a command line; the text before " --boot" with quotes
                // stripped is the executable, so "\"w.exe\" --boot" gives w.exe.
                string path = regHelper.KoryaTransWorkerPath().Split(new[] { " --boot" }, StringSplitOptions.None)[0].Replace("\"", "");

                // A running worker is told by pipe message to start the engine; otherwise the
                // worker is launched with --boot.
                if (IsApplicationRunning(path))
                {
                    string message = "StartNMT";
                    TransWorkerAccess(message);
                }
                else
                {
                    var psi = new ProcessStartInfo
                    {
                        FileName = path,
                        Arguments = " --boot"
                    };
                    System.Diagnostics.Process.Start(psi);
                }
                
                // Re-queries status with no delay and no time limit until it reports "2", so a
                // worker that never becomes ready keeps this thread spinning.
                while (!GetEngineStatus().GetAwaiter().GetResult())
                {
                }
            }
        }
        /// <summary>
        /// Runs a batch file and then polls the status URL every 2 seconds until the engine reports
        /// "2"; the loop has no time limit.
        /// </summary>
        public async Task StartTranslationEngine(string batchFilePath)
        {
            // バッチファイルを起動
            var fileInfo = new FileInfo(batchFilePath);
            // cmd /c receives only the file name, and the working directory is set to the file's
            // folder so that name resolves; no window is created.
            Process.Start(new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = $"/c {fileInfo.Name}",
                WorkingDirectory = fileInfo.DirectoryName,
                UseShellExecute = false,
                CreateNoWindow = true
            });

            Console.WriteLine("翻訳エンジンを起動中...");

            // ポーリングでステータスを監視
            string statusUrl = AppStrings.Niu_StatusUrl;

            while (true)
            {
                try
                {
                    string response = await httpClient.GetStringAsync(statusUrl);
                    Console.WriteLine($"ステータス: {response}");

                    if (response.Trim() == "2")
                    {
                        Console.WriteLine("翻訳エンジンの起動が完了しました！");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Request errors are logged and polling continues, so an unreachable endpoint
                    // keeps the loop running.
                    Console.WriteLine($"エラー: {ex.Message}");
                }

                await Task.Delay(2000); // 2 秒ごとにポーリング
            }
        }

        /// <summary>
        /// Same pattern as StartTranslationEngine, but it waits for status "0" instead of "2".
        /// </summary>
        public async Task StopTranslationEngine(string batchFilePath)
        {
            // バッチファイルを起動
            var fileInfo = new FileInfo(batchFilePath);
            Process.Start(new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = $"/c {fileInfo.Name}", // バッチファイルを実行
                WorkingDirectory = fileInfo.DirectoryName,
                UseShellExecute = false,
                CreateNoWindow = true
            });

            Console.WriteLine("翻訳エンジンを停止中...");

            // ポーリングでステータスを監視
            string statusUrl = AppStrings.Niu_StatusUrl;

            while (true)
            {
                try
                {
                    string response = await httpClient.GetStringAsync(statusUrl);
                    Console.WriteLine($"ステータス: {response}");

                    // Status: 0 (STOP)
                    if (response.Trim() == "0")
                    {
                        Console.WriteLine("翻訳エンジンの停止が完了しました！");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"エラー: {ex.Message}");
                }

                await Task.Delay(2000); // 2 秒ごとにポーリング
            }
        }

        /// <summary>
        /// Returns true only when the status body, trimmed, is exactly "2"; any other body or any
        /// exception gives false.
        /// </summary>
        public async Task<bool> GetEngineStatus()
        {
            bool status = false;
            try
            {
                string statusUrl = AppStrings.Niu_StatusUrl;

                string response = await httpClient.GetStringAsync(statusUrl);
                if (response.Trim() == "2")
                {
                    status = true;
                }
                Console.WriteLine($"ステータス: {response}");

            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                // Uses the deepest message, up to two inner levels, because HttpClient wraps the
                // socket error that says why the connection failed.
                if( ex.InnerException != null )
                {
                    if( ex.InnerException.Message != null )
                    {
                        msg = ex.InnerException.Message;
                        if( ex.InnerException.InnerException != null )
                        {
                            if( ex.InnerException.InnerException.Message != null )
                            {
                                msg = ex.InnerException.InnerException.Message;
                            }
                        }
                    }
                }
                
                Console.WriteLine($"エラー: {msg}");

            }
            return status;
        }

        /// <summary>
        /// The five ref outputs are reset to null and stay null unless a glossary hit is found. In
        /// that case they receive boxed int arrays built by MakeSrcTrgArrays.
        /// </summary>
        public string TransJE(string source, string target, string text, ref object sharedWordEntryArray_DictID, ref object srcWordsArray_Start, 
              ref object srcWordsArray_Length, ref object trgWordsArray_Start, ref object trgWordsArray_Length, List<string> dictionary = null) 
        {
            string trans = text;
            sharedWordEntryArray_DictID = null;
            srcWordsArray_Start = null;
            srcWordsArray_Length = null;
            trgWordsArray_Start = null;
            trgWordsArray_Length = null;
            List<string> entries = null;
            
            List<string> trgs = null;
            List<int> dicIDs = null;
            List<int> srcStarts = null;
            List<int> srcLengthes = null;
            List<int> trgLengthes = null;

            if (dictionary != null)
            {

                FileHandleHelper clsHandle = new FileHandleHelper();
                // Each glossary name is mapped to its compiled MeCab dictionary in the roaming
                // folder, and names with no compiled file are dropped.
                string[] dictPathes = dictionary.Select(fileName => clsHandle.GetMecabDictPath(m_strRoamingFolder, fileName)).Where(path => !string.IsNullOrEmpty(path)).ToArray();
                // Parsing uses the text before the full-width conversion below, so the recorded
                // source starts and lengths refer to the caller's text.
                GetMecabParseNodes(text, dictPathes, ref entries, ref trgs, ref dicIDs, ref srcStarts, ref srcLengthes, ref trgLengthes);
            }
            // Half-width ASCII is widened before sending, which matches the full-width keys that
            // GetMecabParseNodes stores in entries.
            if( ContainsHalfWidth(text) )
            {
                text = ToFullWidth(text);
            }

            // entries is non-null only when the parser found at least one user-dictionary node, so
            // a glossary with no hits takes the plain path.
            if (entries != null)
                {
                    trans = NiuTranslateSentenceWithDict(source, target, text, ref entries);
                    MakeSrcTrgArrays(out sharedWordEntryArray_DictID, out srcWordsArray_Start, out srcWordsArray_Length, out trgWordsArray_Start, out trgWordsArray_Length, trans, trgs, dicIDs, srcStarts, srcLengthes, trgLengthes);
                }
                else
                {
                    // Without hits the text goes out without a dictionary, and all span outputs
                    // remain null.
                    trans = NiuTranslateSentence(source, target, text);
                }

            return trans;
 

        }
        /// <summary>
        /// Locates each target term in the translation and keeps the five parallel lists aligned,
        /// so every index describes one glossary hit.
        /// </summary>
        public static void MakeSrcTrgArrays( out object sharedWordEntryArray_DictID, out object srcWordsArray_Start,
                        out object srcWordsArray_Length, out object trgWordsArray_Start, out object trgWordsArray_Length,
                        string trans, List<string> trgs, List<int> dicIDs, List<int> srcStarts, List<int> srcLengthes, List<int> trgLengthes)
        {
            List<int> trgStarts = new List<int>();
            int i = 0;
            foreach (string trg in trgs)
            {
                // Uses the first occurrence only, so a term that appears twice gets the same start
                // both times.
                int hit = trans.IndexOf(trg);
                if( 0 <=  hit )
                {
                    trgStarts.Add( hit );
                }
                else
                {
                    // A term missing from the translation is removed from the parallel lists, and
                    // i is stepped back so the next term uses the same slot. With trgs A,B,C and B
                    // missing, C ends up at index 1 in all lists. The caller's lists are modified.
                    dicIDs.RemoveAt(i);
                    srcStarts.RemoveAt(i);
                    srcLengthes.RemoveAt(i);
                    trgLengthes.RemoveAt(i);
                    i--;
                }
                i++;
            }

            // trgs itself is not shortened, but trgStarts only gets values for found terms, so all
            // five arrays end up the same length.
            trgWordsArray_Start = trgStarts.ToArray();
            sharedWordEntryArray_DictID = dicIDs.ToArray();
            srcWordsArray_Start = srcStarts.ToArray();
            srcWordsArray_Length = srcLengthes.ToArray();
            trgWordsArray_Length = trgLengthes.ToArray();


        }
        /// <summary>
        /// Collects the user-dictionary hits in text. entries gets "surface;translation" strings
        /// and trgs the translations. The four int lists get ID, source start, source length and
        /// target length per hit.
        /// </summary>
        public void GetMecabParseNodes(string text, string[]  userDicts, ref List<string> entries, 
                            ref List<string> trgs, ref List<int> dicIDs, ref List<int> srcStarts, ref List<int> srcLengthes, ref List<int> trgLengthes)
        {
            entries = null;
            trgs = null;
            List<int> ids = new List<int>();
            List<int> starts = new List<int>();
            List<int> srcLengths = new List<int>();
            List<int> trgLengths = new List<int>();


            try
            {
                // A new tagger is created on every call with the given compiled dictionaries on
                // top of the system dictionary.
                using (var tagger = NMeCab.Specialized.MeCabIpaDicTagger.Create(MeCabIpadicDir, userDicts))
                {
                    foreach (var node in tagger.Parse(text))
                    {
                        string strFeaturesD = node.Feature;
                        string[] words = strFeaturesD.Split(',');
                        // Rows written by UpdateMecabUserDictionary have ten feature fields, one
                        // more than the usual system rows. This count selects glossary nodes, and
                        // OriginalForm is the seventh field, which holds the translation in those
                        // rows.
                        if (10 == words.Length)
                        {
                            string entry = node.Surface;

                            if (entries == null )
                            {
                                entries = new List<string>();
                            }
                            // Widened so the key matches the full-width text that TransJE actually
                            // sends.
                            if( ContainsHalfWidth(entry) )
                            {
                                entry = ToFullWidth(entry);
                            }
                            // The "surface;translation" form is what NiuTranslateSentenceWithDict
                            // splits on ';'.
                            entries.Add( entry + ";" + node.OriginalForm );


                            if (trgs == null)
                            {
                                trgs = new List<string>();
                            }
                            string trg = node.OriginalForm;
                            trgs.Add(trg);
                            string dicName = words[9];

                            // Every hit gets dictionary ID 0.
                            ids.Add(0);
                            starts.Add( node.BPos);
                            srcLengths.Add( node.Length);
                            trgLengths.Add( trg.Length);

                        }
                    }
                }
                // The int lists reach the caller only when there was at least one hit; otherwise
                // the caller's values, null from TransJE, are kept.
                if (entries != null)
                {
                    dicIDs = ids;
                    srcStarts = starts;
                    srcLengthes = srcLengths;
                    trgLengthes = trgLengths;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Returns every MeCab node as "surface | feature" for inspection. Dicts must be an array,
        /// and it is cast to string[]. An empty array means no user dictionaries.
        /// </summary>
        public bool DoMecabParse(string text, ref object DicNodes, ref object Dicts)
        {

            bool retFlag = false;
            DicNodes = null;
            var arr = (Array)Dicts;
            if (arr.Length > 0)
            {
                // Stores the list in the shared userDicts field, which replaces whatever
                // MecabDictLoadEnable or an earlier call left there.
                userDicts = (string[])Dicts;
            }
            else
            {
                userDicts = null;
            }

            List<string> DicNodesList = new List<string>();

            try
            {
                using (var tagger = NMeCab.Specialized.MeCabIpaDicTagger.Create(MeCabIpadicDir, userDicts))
                {
                    foreach (var node in tagger.Parse(text))
                    {
                        DicNodesList.Add(node.Surface + " | " + node.Feature);
                    }

                    retFlag = true;
                   
                }
                
                DicNodes = DicNodesList.ToArray();
            }
            catch (Exception ex)
            {
                // On failure the exception text becomes the last element of DicNodes after any
                // nodes already read, and the method returns false.
                DicNodesList.Add(ex.ToString());
                DicNodes = DicNodesList.ToArray();
                return retFlag;
            }
           
            return retFlag;
        }

        /// <summary>
        /// Sends one sentence without a dictionary. Text with no letters or digits is returned
        /// unchanged without a request.
        /// </summary>
        public string NiuTranslateSentence(string source, string target, string text)
        {
            //記号、特殊文字のみのときは原文返し
            if(IsSymbolsOnly(text)) { return text; }

            string srcText = text;




            // The service takes ISO codes, so the display names are converted here and stored in
            // the shared Niu fields.
            Niu_source = AppStrings.DisplayNameToISOLanguageName(source) ;
            Niu_target = AppStrings.DisplayNameToISOLanguageName(target) ;


            StringBuilder formBuilder = new StringBuilder(); ;

            formBuilder.AppendFormat("from={0}", System.Web.HttpUtility.UrlEncode(Niu_source));
            formBuilder.AppendFormat("&to={0}", System.Web.HttpUtility.UrlEncode(Niu_target));
            formBuilder.AppendFormat("&src_text={0}", System.Web.HttpUtility.UrlEncode(text));
            formBuilder.AppendFormat("&apikey={0}", System.Web.HttpUtility.UrlEncode(AppStrings.Niu_apikey));

            // ASCII is enough because every value was URL-encoded, which leaves only ASCII
            // characters in the body.
            StringContent niuContent = new StringContent(formBuilder.ToString(), Encoding.ASCII, "application/x-www-form-urlencoded");
            // The body is POSTed with a header asking the service to treat it as GET, so long
            // texts do not have to go in a query string.
            niuContent.Headers.Add("X-HTTP-Method-Override", "GET");




            try
            {
                HttpResponseMessage httpResponseMessage = httpClient.PostAsync(AppStrings.Niu_TranslateUrl, niuContent).GetAwaiter().GetResult();
                httpResponseMessage.EnsureSuccessStatusCode();

                string responseText = httpResponseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();


                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // The translated text comes from tgt_text and is HTML-decoded, so entities such as
                // &amp; in the reply become plain characters.
                srcText = serializer.Deserialize<NiuTranslatedJsonData>(responseText).tgt_text;
                srcText = HttpUtility.HtmlDecode(srcText);
            }


            catch (HttpRequestException ex)
            {
                // On failure the original text is returned with CRLF and the error message
                // appended, so callers receive a string in every case.
                string msgEx = ex.Message;
                string ret = srcText + "\r\n" + msgEx;
                return ret;
            }
            catch (Exception ex)
            {
                string ret = srcText + "\r\n" + ex.ToString();
                return ret;
            }
            return srcText;

        }
        /// <summary>
        /// Like NiuTranslateSentence, but it also sends entries of the form "source;translation" as
        /// a JSON object, together with dictflag.
        /// </summary>
        public string NiuTranslateSentenceWithDict(string source, string target, string text, ref System.Collections.Generic.List<string> dictionary)
        {
            //記号、特殊文字のみのときは原文返し
            if (IsSymbolsOnly(text)) { return text; }

            string srcText = text;

            Niu_source = AppStrings.DisplayNameToISOLanguageName(source);
            Niu_target = AppStrings.DisplayNameToISOLanguageName(target);

            StringBuilder jDicBuilder = new StringBuilder(); ;
            if (dictionary != null)
            {
                if(dictionary.Count > 0 )
                {
                    // ["犬;dog","猫;cat"] becomes {"犬":"dog","猫":"cat"}. An entry containing a
                    // second ';' splits into three parts and is left out.
                    jDicBuilder.Append("{");
                    string Ekey = "";
                    string Vtrans = "";
                    foreach (var d in dictionary)
                    {
                        string[] pair = d.Split(';');

                        if (2 == pair.Length)
                        {
                            Ekey = pair[0];
                            Vtrans = pair[1];
                            // Keys and values are JSON-escaped, so a quote or backslash in an entry
                            // keeps the dictionary JSON valid.
                            jDicBuilder.AppendFormat("\"{0}\":\"{1}\",", HttpUtility.JavaScriptStringEncode(Ekey), HttpUtility.JavaScriptStringEncode(Vtrans));

                        }
                    }
                    // Removes the trailing comma after the last pair. If no entry was valid the
                    // builder holds only "{", nothing is removed, and "{}" is sent.
                    if (1 < jDicBuilder.Length)
                    {
                        jDicBuilder.Remove(jDicBuilder.Length - 1, 1);
                    }
                    jDicBuilder.Append("}");

                }

            }
            string jDict = jDicBuilder.ToString();

            StringBuilder formBuilder = new StringBuilder(); ;

            formBuilder.AppendFormat("from={0}", System.Web.HttpUtility.UrlEncode(Niu_source));
            formBuilder.AppendFormat("&to={0}", System.Web.HttpUtility.UrlEncode(Niu_target));
            formBuilder.AppendFormat("&src_text={0}", System.Web.HttpUtility.UrlEncode(text));
            formBuilder.AppendFormat("&apikey={0}", System.Web.HttpUtility.UrlEncode(AppStrings.Niu_apikey));
            // dictflag and dict are added only for a non-empty list; a null or empty list gives
            // the same request as NiuTranslateSentence.
            if (dictionary != null)
            {
                if (dictionary.Count > 0)
                {
                    formBuilder.AppendFormat("&dictflag={0}", System.Web.HttpUtility.UrlEncode(Niu_dictflag));
                    formBuilder.AppendFormat("&dict={0}", System.Web.HttpUtility.UrlEncode(jDict));
                }
            }

            StringContent niuContent = new StringContent(formBuilder.ToString(), Encoding.ASCII, "application/x-www-form-urlencoded");
            niuContent.Headers.Add("X-HTTP-Method-Override", "GET");




            try
            {
                HttpResponseMessage httpResponseMessage = httpClient.PostAsync(AppStrings.Niu_TranslateUrl, niuContent).GetAwaiter().GetResult();
                httpResponseMessage.EnsureSuccessStatusCode();

                string responseText = httpResponseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();


                JavaScriptSerializer serializer = new JavaScriptSerializer();
                srcText = serializer.Deserialize<NiuTranslatedJsonData>(responseText).tgt_text;
                srcText = HttpUtility.HtmlDecode(srcText);
            }


            catch (HttpRequestException ex)
            {
                string msgEx = ex.Message;
                string ret = srcText + "\r\n" + msgEx;
                return ret;
            }
            catch (Exception ex)
            {
                string ret = srcText + "\r\n" + ex.ToString();
                return ret;
            }
            return srcText;

        }

        #region UDIC関係
        /// <summary>
        /// Turns a dictionary name into a file path. The URL prefix is stripped first, and a result
        /// that is not an existing file is put under the user-data folder set by InitJE.
        /// </summary>
        public string GetUDPath(string DictName)
        {
                string path = DictName.StartsWith(AppStrings.kURLPrefix) ? DictName.Substring(AppStrings.kURLPrefix.Length) : DictName;

                if (!System.IO.File.Exists(path))
                {
                    path = m_strUDFolder + @"\" + path;
                }

            return path;



        }
        /// <summary>
        /// Returns false when the file already exists. Otherwise it writes the initial glossary
        /// content encrypted and reports success only if the file is there afterwards.
        /// </summary>
        public bool CreateUserDictionary(string newDictName)
        {
           bool bRet = false;

           string UDicFullPath = GetUDPath(newDictName);
            if (System.IO.File.Exists(UDicFullPath)) { return false; }


            FileHandleHelper fileHelper = new FileHandleHelper();

          fileHelper.SaveEncryptedDictionaryToFile(UDicFullPath, AppStrings.glossaryInit);

            if (System.IO.File.Exists(UDicFullPath))
            { bRet = true; }

            return bRet;
        }

        /// <summary>
        /// Deletes the encrypted glossary once the file can be opened, waiting up to five
        /// one-second retries. Missing files are ignored.
        /// </summary>
        public void RemoveUserDictionary(string DictName)
        {
            string path = GetUDPath(DictName);
            if (!System.IO.File.Exists(path))
            {
                return;
            }

            FileHandleHelper fileHelper = new FileHandleHelper();

            int maxRetryCount = 5; // 最大リトライ回数
            int retryDelayMs = 1000; // リトライ間隔（ミリ秒）

            // ファイルアクセスの待機
            bool isFileAccessible = fileHelper.WaitForFileAccess(path, maxRetryCount, retryDelayMs);

            // ファイルが開ける場合に削除処理を実行
            if (isFileAccessible)
            {
                System.IO.File.Delete(path); 
            }

            // The compiled analyzer dictionary is deleted even when the glossary file could not be
            // released. There is none before the first entry is added.
            string mecabDictPath = fileHelper.GetMecabDictPath( m_strRoamingFolder, path);
            if (mecabDictPath.Length > 0)
            {
                System.IO.File.Delete(mecabDictPath);
            }

            return;

        }
        /// <summary>
        /// DictName is a full path here (callers pass GetUDPath results). The new content is
        /// written encrypted to a .tmp file and then swapped in.
        /// </summary>
        public void UpdateUserDictionary(string DictName, Dictionary<string, string> loadedGlossary)
        {
            FileHandleHelper fileHelper = new FileHandleHelper();

            // 暗号化して辞書を保存
            var tmppath = DictName + ".tmp";
            fileHelper.SaveEncryptedDictionaryToFile(tmppath, loadedGlossary);

            int maxRetryCount = 5; // 最大リトライ回数
            int retryDelayMs = 1000; // リトライ間隔（ミリ秒）

            // ファイルアクセスの待機
            bool isFileAccessible = fileHelper.WaitForFileAccess(DictName, maxRetryCount, retryDelayMs);

            // ファイルが開ける場合に置き換えを実行
            if (isFileAccessible)
            {
                System.IO.File.Delete(DictName);
                System.IO.File.Move(tmppath, DictName);
            }

            return;
        }
        /// <summary>
        /// Rebuilds the compiled MeCab user dictionary from the glossary. Nothing happens when
        /// mecab-dict-index.exe is missing under MeCabDir\bin.
        /// </summary>
        public void UpdateMecabUserDictionary(string DictName, Dictionary<string, string> dict)
        {
            FileHandleHelper fileHelper = new FileHandleHelper();

            // mecab-dict-index.exeのフルパスを構築
            string mecabDictPath = MeCabDir + @"\bin\mecab-dict-index.exe";

            // 実行可能ファイルの存在確認
            if (!File.Exists(mecabDictPath))
            {
                return;
            }

         // The dictionary title is the glossary file name with the user-dictionary suffixes, URL
         // prefixes and '+' removed. It names the CSV, the .dic file and the last feature column.
         string sDicTitle = new FileInfo(DictName).Name.Replace(AppStrings.kSuffixUserDict,"").Replace(AppStrings.kSuffixUserDictsub,"").Replace(AppStrings.kURLPrefix, "").Replace(AppStrings.kURLPrefix_sub, "").Replace("+", "");

            string csvPath = m_strRoamingFolder + @"\" + sDicTitle + ".csv";
            // The CSV is written as UTF-8 without a BOM and is overwritten on each rebuild. This
            // matches the -f utf-8 argument passed to the indexer.
            using (StreamWriter sw = new StreamWriter(csvPath, false, new UTF8Encoding(false)))
            {
                string sLine = "";
                foreach (KeyValuePair<string, string> kvp in dict.OrderBy(x => x.Key))
                {
                    // Empty context IDs, cost 10 and noun features, with the translation in the
                    // seventh feature field. This gives the ten fields that GetMecabParseNodes
                    // tests for.
                    sLine = kvp.Key + ",,,10,名詞,一般,*,*,*,*," + kvp.Value + ",読み,発音," + sDicTitle;

                    sw.WriteLine(sLine);

                    Console.WriteLine($"{kvp.Key}: {kvp.Value}");

                }
            }

            // プロセス実行の準備
            string resultPath = m_strRoamingFolder + @"\" + sDicTitle + ".dic";
            string tmpdicPath = m_strRoamingFolder + @"\" + sDicTitle + "_tmp.dic";

            string userDictDirectory = MeCabDir + @"\dic\ipadic";
            // Builds against the system dictionary folder and writes to the _tmp.dic path, so an
            // existing .dic file stays usable until the swap below.
            string arguments = $"-f utf-8 -t utf-8 -d \"{userDictDirectory}\" -u \"{tmpdicPath}\" \"{csvPath}\"";

            try
            {
                // プロセス実行
                Process process = new Process
                {
                    StartInfo =
                    {
                        FileName = mecabDictPath,
                        Arguments = arguments,
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true
                    }
                };
                process.Start();

                // 実行結果の取得
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                process.Dispose();

                // 結果の表示
                Console.WriteLine("標準出力:");
                Console.WriteLine(output);
                if (!string.IsNullOrEmpty(error))
                {
                    Console.WriteLine("エラー出力:");
                    Console.WriteLine(error);
                }

                // An existing dictionary is replaced only once it can be opened, waiting up to
                // five one-second retries; while it stays locked the new build remains in
                // _tmp.dic.
                if (File.Exists(resultPath))
                {
                    int maxRetryCount = 5; // 最大リトライ回数
                    int retryDelayMs = 1000; // リトライ間隔（ミリ秒）

                    // ファイルアクセスの待機
                    bool isFileAccessible = fileHelper.WaitForFileAccess(resultPath, maxRetryCount, retryDelayMs);

                    // ファイルが開ける場合に削除処理を実行
                    if (isFileAccessible)
                    {
                        File.Delete(resultPath);
                        File.Move(tmpdicPath, resultPath);
                        // Test-loads the new file. This also sets the shared userDicts field to
                        // just this dictionary.
                        if ( MecabDictLoadEnable( resultPath ) )
                        {
                            Console.WriteLine("ユーザ辞書が作成されました: " + resultPath);
                        }
                    }
                }
                else
                {
                    // First build: the temp file is moved straight into place. If the indexer
                    // wrote nothing, the move throws and the catch below logs it.
                    File.Move(tmpdicPath, resultPath);
                    if (MecabDictLoadEnable(resultPath))
                    {
                        Console.WriteLine("ユーザ辞書が作成されました: " + resultPath);
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラーが発生しました: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns true when a tagger can be created with the given file as the only user
        /// dictionary, and false when creation throws.
        /// </summary>
        public bool MecabDictLoadEnable(string userDictPath)
        {
            bool RetFlag = false;
            // Overwrites the shared userDicts field as a side effect, so later DoMecabParse-style
            // use of the field sees only this dictionary.
            userDicts = new string[]{ userDictPath };

            try
            {
                using (var tagger = NMeCab.Specialized.MeCabIpaDicTagger.Create(MeCabIpadicDir, userDicts))
                {
                    RetFlag = true;
                }
            }
            catch (Exception ex)
            {
                    return false;

            }
            return RetFlag;
        }

        /// <summary>
        /// Loads the decrypted glossary into entries and returns true; a missing file returns false
        /// and leaves entries unchanged.
        /// </summary>
        public bool OpenLookupAll(string dictName, ref Dictionary<string, string> entries)
        {
            bool bRet = false;

            string UDicFullPath = GetUDPath(dictName);
            if (!System.IO.File.Exists(UDicFullPath))
            { 
                return false; 
            }


            FileHandleHelper fileHelper = new FileHandleHelper();
            Dictionary<string, string> dict  = fileHelper.LoadEncryptedDictionaryFromFile(UDicFullPath);
            entries = dict;
            bRet = true;
            return bRet;


        }
        /// <summary>
        /// ユーザエントリーログの追加
        /// </summary>
        /// <param name="fSource"></param>
        /// <param name="fTranslation"></param>
        /// <param name="DictName"></param>
        public void AddUDEntry(string fSource, string fTranslation, string DictName)
        {

            // Loads the glossary, sets one entry and saves it. A missing glossary file makes this
            // a no-op.
            string UDicFullPath = GetUDPath(DictName);
            if (!System.IO.File.Exists(UDicFullPath)) { return; }

            FileHandleHelper fileHelper = new FileHandleHelper();
            var entries = fileHelper.LoadEncryptedDictionaryFromFile(UDicFullPath);

            //既にエントリーが登録されていた場合は削除

            if (entries.ContainsKey(fSource))
            {
                //존재하는 키인 경우 (이전값이 변경되지 않았으므로 삭제)
                entries.Remove(fSource);
            }
            // The existing key is removed first so Add cannot throw on a duplicate; the net effect
            // is overwrite.
            entries.Add(fSource, fTranslation);



            // The encrypted glossary is saved first, then the MeCab dictionary is rebuilt from the
            // same entries so both hold the same set.
            UpdateUserDictionary(UDicFullPath, entries);


            UpdateMecabUserDictionary(UDicFullPath, entries);

        }
        /// <summary>
        /// ユーザエントリーログの更新
        /// </summary>
        /// <param name="fOldSource"></param>
        /// <param name="fOldTranslation"></param>
        /// <param name="fSource"></param>
        /// <param name="fTranslation"></param>
        /// <param name="DictName"></param>
        public void UpdateEntry(string fOldSource, string fOldTranslation, string fSource, string fTranslation, string DictName)
        {
            // Removes both the old and the new key before adding. Renaming a term therefore cannot
            // leave the old key behind, and Add cannot meet a duplicate.
            string UDicFullPath = GetUDPath(DictName);
            if (!System.IO.File.Exists(UDicFullPath)) { return; }

            FileHandleHelper fileHelper = new FileHandleHelper();
            var entries = fileHelper.LoadEncryptedDictionaryFromFile(UDicFullPath);

            //기존 키의 엔트리일때 해당 엔트리 삭제
            if (entries.ContainsKey(fOldSource))
            {
                //存在するキーの場合 （以前の値が変更されていないので削除）
                entries.Remove(fOldSource);
            }

            if (entries.ContainsKey(fSource))
            {
                entries.Remove(fSource);
            }

            //辞書に追加する
            entries.Add(fSource, fTranslation);




            UpdateUserDictionary(UDicFullPath, entries);


            UpdateMecabUserDictionary(UDicFullPath, entries);

            return;

        }
        /// <summary>
        /// ユーザエントリーログの削除
        /// </summary>
        /// <param name="fSource"></param>
        /// <param name="fTranslation"></param>
        /// <param name="DictName"></param>
        public void DeleteUDEntry(string fSource, string fTranslation, string DictName)
        {
            string UDicFullPath = GetUDPath(DictName);
            if (!System.IO.File.Exists(UDicFullPath)) { return; }

            FileHandleHelper fileHelper = new FileHandleHelper();
            var entries = fileHelper.LoadEncryptedDictionaryFromFile(UDicFullPath);

            // Multi-line input deletes line pairs. Each line is removed only when its key maps to
            // that exact translation. A source line with no translation line is kept.
            if (fSource.Contains("\r\n"))
            {
                string spStr = "\r\n";

                var fSourceArray = fSource.Split(new string[] { spStr }, StringSplitOptions.None);
                var fTranslationArray = fTranslation.Split(new string[] { spStr }, StringSplitOptions.None);
                for (int i = 0; i < fSourceArray.Length; i++)
                {
                    var sourceLine = fSourceArray[i];
                    if (!string.IsNullOrWhiteSpace(sourceLine))
                    {
                        var translationLine = i < fTranslationArray.Length ? fTranslationArray[i] : null;
                        if (entries.ContainsKey(sourceLine) && entries[sourceLine] == translationLine)
                        {
                            entries.Remove(sourceLine);
                        }
                    }
                }
            }
            else
            {
                // A single-line delete also requires the stored translation to match exactly;
                // otherwise nothing is removed, but both files are still rewritten.
                if (entries.ContainsKey(fSource) && entries[fSource] == fTranslation)
                {
                    entries.Remove(fSource);
                }
            }

            UpdateUserDictionary(UDicFullPath, entries);


            UpdateMecabUserDictionary(UDicFullPath, entries);

            return;
        }
        /// <summary>
        /// ユーザ辞書へのエントリーログの一括登録
        /// </summary>
        /// <param name="DictName"></param>
        /// <param name="importText"></param>
        public void ImportEntries(string DictName, string importText)
        {
            // Imports one entry per CRLF line. Keys that already exist are overwritten, and a
            // later line wins over an earlier one with the same key.
            string UDicFullPath = GetUDPath(DictName);
            if (!System.IO.File.Exists(UDicFullPath)) { return; }
            
            try
            {

                FileHandleHelper fileHelper = new FileHandleHelper();
                var entries = fileHelper.LoadEncryptedDictionaryFromFile(UDicFullPath);

                string spStr = "\r\n";

                var importTexts = importText.Split(new string[] { spStr }, StringSplitOptions.None);

                spStr = "\t";
                // The separator is decided once from the first line: tab if it contains one,
                // otherwise comma. So "犬\tdog\r\n猫\tcat" imports two entries.
                if (!importTexts[0].Contains(spStr) ){ spStr = ","; }
                foreach (var imp in importTexts)
                {
                    if (!string.IsNullOrWhiteSpace(imp))
                    {
                        var imparray = imp.Split(new string[] { spStr }, StringSplitOptions.None);
                        // Columns after the second are ignored, and lines with fewer than two
                        // columns are skipped.
                        if (imparray.Length >= 2)
                        {
                            var key = imparray[0];
                            var trans = imparray[1];

                            if (entries.ContainsKey(key))
                            {
                                //エントリーが存在した場合、一度削除
                                entries.Remove(key);
                            }

                            //ユーザエントリーログに登録
                            entries.Add(key, trans);
                        }

                    }
                }

                UpdateUserDictionary(UDicFullPath, entries);

                UpdateMecabUserDictionary(UDicFullPath, entries);

                return;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// ユーザエントリーログのエクスポート
        /// </summary>
        /// <returns></returns>
        public string DoExport(string DictName)
        {
            // Returns the glossary as "key<TAB>translation" lines sorted with Japanese culture
            // ordering, which is the format ImportEntries reads back. A missing file gives "".
            string rStr = "";
            string UDicFullPath = GetUDPath(DictName);
            if (!System.IO.File.Exists(UDicFullPath)) { return rStr; }

            FileHandleHelper fileHelper = new FileHandleHelper();

            var entries = fileHelper.LoadEncryptedDictionaryFromFile(UDicFullPath);

            //辞書からデータを取得
            var strBuilder = new StringBuilder();
            foreach (var entry in entries.OrderBy(x => x.Key, StringComparer.Create(new CultureInfo("ja-JP"), false)))
            {
                strBuilder.AppendLine(entry.Key + "\t" + entry.Value);  // エントリーを追加;
            }

            rStr = strBuilder.ToString();


            return rStr;

        }

        #endregion

        #region クライアント通信



        /// <summary>
        /// Returns 1 when the root URL answers with text containing "Hello World", 0 for any other
        /// answer and 2 when the request fails. Other exceptions reach the caller.
        /// </summary>
        private int GetHelloWorld()
        {

			int sts = 0;
           try

			{
                string url = AppStrings.base_url + portnum.ToString();
                Task<string> task = httpClient.GetStringAsync(url);
                string ret = task.GetAwaiter().GetResult();

                if (ret.Contains("Hello World"))
                    sts = 1;             
			}
			catch( HttpRequestException ){
				//英訳エンジンを立ち上げるべき
                sts = 2;
                return sts;

            }

			return sts;

		}

        /// <summary>
        /// True only when the trimmed response parses as a boolean true; bool.TryParse ignores
        /// case, so "True" and "true" both count. Any exception gives false.
        /// </summary>
        private bool GetIntializeStatus()
        {
            bool sts = false;

            try
            {
                string url = AppStrings.base_url + portnum.ToString() + AppStrings.intialize_url;
                string response = httpClient.GetStringAsync(url).GetAwaiter().GetResult().Trim();
                sts = bool.TryParse(response, out bool isInitialized) && isInitialized;
            }
            catch (Exception ex)
            {
                // 例外時はfalseを返す
                return false;
            }

            return sts;
        }



        /// <summary>
        /// Translates through the local JSON service. HTML tag input and two fixed "english" cases
        /// are answered directly; otherwise the worker is started if needed and the method blocks
        /// until the service answers.
        /// </summary>
        public string SyncTranslateSentenceV2(string from_code, string to_code, string srcText, string tdOptions = "" )
        {

            fSourceLanguage = from_code;
            fTargetLanguage = to_code;


            //HTML開始+終了タグ時はタグを返す
            if (IsHtmlTag(srcText)) { return srcText; }


            // The switch key is the two codes joined, so "en" and "tl" give "entl".
            switch (fSourceLanguage + fTargetLanguage)
            {
                case "entl":
                    if (srcText.ToLower() == "english" || srcText.ToLower() == "english.")
                    {
                        return "Ingles.";
                    }
                    break;
                case "enru":
                    if (srcText.ToLower() == "english" || srcText.ToLower() == "english.")
                    {
                        return "англійська.";
                    }
                    break;

            }



            // Cleans the source text; this uses fSourceLanguage, which was assigned just above.
            fSrcText = NormalizeTranslation(srcText);

            // 英訳エンジンを実行して準備を行う

            if (GetHelloWorld() != 1)
            {
                // When the service is not answering, a running worker is sent "StartArgos" over
                // the pipe, and otherwise the worker is launched with --boot.
                RegHelper regHelper = new RegHelper();

                string path = regHelper.KoryaTransWorkerPath().Split(new[] { " --boot" }, StringSplitOptions.None)[0].Replace("\"", "");

                if (IsApplicationRunning(path))
                {
                    string message = "StartArgos";
                    TransWorkerAccess(message);
                }
                else
                {
                    var psi = new ProcessStartInfo
                    {
                        FileName = path,
                        Arguments = " --boot"
                    };
                    System.Diagnostics.Process.Start(psi);
                }


                // Spins with no delay or time limit until the hello check returns 1.
                do
                {
                } while( GetHelloWorld() != 1 );
            }
            return TranslateSentenceV2(fSourceLanguage, fTargetLanguage, fSrcText);




        }




        /// <summary>
        /// Posts {from_code, to_code, text} as JSON to the translate endpoint and returns the text
        /// field, with LF turned into CRLF and entities decoded.
        /// </summary>
        public string TranslateSentenceV2(string from_code, string to_code, string text)
        {
					

            string srcText= text;

				string url = AppStrings.base_url + portnum.ToString() + AppStrings.translate_url;

            // リクエストデータを作成
        var jsonData = new translateTextRequest
            {
                from_code = from_code,
                to_code = to_code,
                text = text
            };

            // JavaScriptSerializerのインスタンスを作成
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();

            // リクエストボディの作成
            StringContent httpContent = new StringContent(js.Serialize(jsonData), System.Text.Encoding.UTF8, "application/json");

            try
            {
                HttpResponseMessage httpResponseMessage = httpClient.PostAsync(url, httpContent).GetAwaiter().GetResult();

                httpResponseMessage.EnsureSuccessStatusCode();

                string responseText = httpResponseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                srcText = serializer.Deserialize<translateTextResponse>(responseText)?.text.Replace("\n", "\r\n");
                }
            catch (HttpRequestException ex)
                {
                    // Only HttpRequestException is caught here, and its full text is returned as
                    // if it were the translation; other exceptions reach the caller.
                    return ex.ToString();
                }

            return ReplaceEscapeChar(srcText); 

		}

        #endregion

        #region  プロセス関連
        /// <summary>
        /// Hands the message to a new PipeClientHelper; the object is not kept after construction.
        /// </summary>
        private void TransWorkerAccess(string message)
        {
            var client = new PipeClientHelper(message);
        }
        /// <summary>
        /// Matches by process name only (file name without extension), so any process with that
        /// name counts, whatever folder it runs from.
        /// </summary>
        public static bool IsApplicationRunning(string applicationPath)
        {

            // 現在のプロセス一覧を取得
            var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(applicationPath));

            // プロセスリストが空でない場合は常駐中と判断
            return processes.Any();
        }

        #endregion

        #region 全角半角使用禁止文字

        /// <summary>
        /// True when text has no letter or digit in any script, e.g. "!!" or "…"; "123" gives
        /// false. Empty or whitespace-only input gives false, so it still goes to the service.
        /// </summary>
        private bool IsSymbolsOnly(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false; // 空文字列や空白のみの場合はfalseを返す
            }

            string unicodeCategoryA = @"[\p{L}\p{N}]";

            // 英字と数字を含む場合はfalseを返す
            return !Regex.IsMatch(text, unicodeCategoryA);
        }

        private bool ContainsHalfWidth(string text)
        {
            // Matches printable ASCII including space and the half-width katakana block; one such
            // character is enough.
            string unicodeCategoryH1 = @"[\u0020-\u007E\uFF61-\uFF9F]";// support half-width ASCII and katakana
            return Regex.IsMatch(text, unicodeCategoryH1);
        }
        /// <summary>
        /// Space becomes U+3000, and '!'..'~' are shifted by 0xFEE0, so '!' (0x21) becomes U+FF01
        /// and 'A' (0x41) becomes U+FF21. Half-width katakana and all other characters pass through
        /// unchanged.
        /// </summary>
        private string ToFullWidth(string input)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char ch in input)
            {
                if (ch == ' ')
                {
                    sb.Append('　'); // 半角スペースを全角に
                }
                else if (ch >= '!' && ch <= '~') // 半角記号を全角に
                {
                    sb.Append((char)(ch + 0xFEE0)); // 半角ASCII文字を全角に変換
                }
                else
                {
                    sb.Append(ch); // 半角文字以外はそのまま追加
                }
            }

            return sb.ToString();
        }
 
        #endregion

        #region タグ関連不正
        /// <summary>
        /// Returns the text between the first "&lt;tag&gt;" and its following "&lt;/tag&gt;", or ""
        /// when either is missing.
        /// </summary>
        private string GetTaggedResults( string s, string tag)
        {

            int index = 0;
            return GetTaggedResults(s, tag, ref index);

        }
        private string GetTaggedResults( string s, string tag, ref int index)
		{



            // "<tag></tag>" needs 2×tag length + 5 characters, so for tag "b" a string shorter
            // than 7 cannot contain a pair and -1 is returned at once.
            if( s.Length  < tag.Length*2 + 5  )
            {
                index = -1;
                return "";
            }


			string resText = "";
            string openingTag = "<" + tag + ">";

			int openingTagStart = s.IndexOf(openingTag, index);
			if (openingTagStart == -1)
			{
                index = -1;
            return "";
			}
			// index moves past the opening tag, so a later call with the same index starts the
			// search after this element.
			index = openingTagStart + openingTag.Length;	
			string closingTag = "</" + tag + ">";
			int closingTagStart = s.IndexOf(closingTag, index);
			// A missing closing tag returns "" but leaves index after the opening tag, not at -1.
			if (closingTagStart == -1)
			{
                return "";
			}
			resText = s.Substring(index, closingTagStart - index);

			return resText;
		}
        #endregion

        #region 訳文整形
        /// <summary>
        /// A trailing ".." is cut by one character, so "Hi.." becomes "Hi." and "..." becomes "..".
        /// For Vietnamese source, whitespace around ASCII punctuation is also removed.
        /// </summary>
        private string NormalizeTranslation( string rawTranslation)
        {


            string s = rawTranslation;

            if (rawTranslation.EndsWith(".."))
            {   
                s = s.Substring(0, s.Length - 1);
            }

            if (fSourceLanguage == "vi")
            {//ベトナム語については、記号前後のスペースを除外
                s = RemoveSpacesAroundSymbols(s);
            }
            return s;
        }
        #endregion
        #region HTMLチェック
        /// <summary>
        /// Turning "&lt;/" into "&lt;" makes closing tags parse as elements too. The result is true
        /// when the first parsed node is not text: "&lt;b&gt;x&lt;/b&gt;" and "&lt;/b&gt;" give
        /// true, "Hi &lt;b&gt;" gives false.
        /// </summary>
        public static bool IsHtmlTag(string input)
        {
            input = input.Replace("</", "<");
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(input);
            return (htmlDoc.DocumentNode.FirstChild != null) && (htmlDoc.DocumentNode.FirstChild.Name != "#text");
        }
        public static string RemoveSpacesAroundSymbols(string input)
        {
            // Any whitespace, including line breaks, next to an ASCII punctuation character is
            // removed, so "a , b" becomes "a,b".
            string pattern = @"\s*([!\""#$%&'()*+,\-./:;<=>?@[\\\]^_`{|}~])\s*";
            return Regex.Replace(input, pattern, "$1");
        }
        /// <summary>
        /// Decodes the five basic XML entities in the service output and joins the split possessive
        /// " ' s" into "'s".
        /// </summary>
        public static string ReplaceEscapeChar(string input)
        {
            input = input.Replace("&quot;", "\"");
            input = input.Replace("&apos;", "'");
            input = input.Replace(" ' s", "'s");
            input = input.Replace("&lt;", "<");
            input = input.Replace("&gt;", ">");
            // &amp; is decoded last so that "&amp;lt;" becomes "&lt;" rather than "<".
            input = input.Replace("&amp;", "&");
            return input;
        }
        #endregion

        #region a制御文字コード
        /// <summary>
        /// 制御用文字コードエンコーダ
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        internal static string AlphaEncode( string str)
        {
            // Packs the string's Encoding.Default bytes 5 bits at a time into alphatable
            // characters. Decoding uses the same encoding, so both ends need the same system
            // default for a round trip.
            byte[] inbytes = Encoding.Default.GetBytes(str);
            int inbits = inbytes.Length * 8;
            // One character per 5 bits plus one extra. For 1 byte (8 bits) that gives 2
            // characters; for 5 bytes (40 bits) it gives 9, the last always 'a'.
            byte[] outbytes = new byte[inbits / 5 + 1];
            for (int i = 0; i < inbits; i++)
            {
                // Bit i of the input, counted from each byte's high bit, is set at position 4 -
                // i%5 of output group i/5, so groups are filled from the most significant bit
                // down.
                outbytes[i / 5] |= (byte)((inbytes[i / 8] >> (7 - i % 8) & 1) << (4 - i % 5));
            }
            char[] outstr = new char[outbytes.Length];
            for (int i = 0; i < outbytes.Length; i++)
            {
                outstr[i] = alphatable[outbytes[i]];
            }
            return new string(outstr);
        }
        /// <summary>
        /// 制御用文字コードデコーダ
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        internal static string AlphaDecode( string str)
        {
            // Turns each character back into its 5-bit table index before the bits are regrouped
            // into bytes.
            byte[] inbytes = new byte[str.Length];
            for (int i = 0; i < inbytes.Length; i++)
            {
                inbytes[i] = (byte)Array.IndexOf(alphatable, str[i]);
            }
            int inbits = inbytes.Length * 5;
            // Whole bytes only: 9 characters hold 45 bits, which gives 5 bytes, and the leftover
            // padding bits are dropped by the break below.
            byte[] outbytes = new byte[inbits / 8];
            for (int i = 0; i < inbits; i++)
            {
                if (i / 8 >= outbytes.Length) break;
                outbytes[i / 8] |= (byte)((inbytes[i / 5] >> (4 - i % 5) & 1) << (7 - i % 8));
            }
            return Encoding.Default.GetString(outbytes);
        }
        #endregion

        private int RemovedLength(string text)
        {
            return text.Trim().Replace(" ", "").Replace("　", "").Replace("\t", "").Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\b", "").Replace("\0", "").Length;
        }


    }
 
}
