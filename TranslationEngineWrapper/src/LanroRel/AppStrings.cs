/*
 * Holds the shared constants of the wrapper: a starter glossary, the AES key and IV that
 * FileHandleHelper uses for glossary files, and local server URLs. It also holds registry key
 * paths, dictionary file suffixes, language display names and ISO codes, and the fragments of the
 * SOAP translate request along with the tokens looked for in its response. Only
 * DisplayNameToISOLanguageName contains logic; every other member is a value read elsewhere, so
 * editing one changes each request or file that uses it.
 */
using System.Collections.Generic;

namespace LanroRel {
    class AppStrings {

        /// <summary>
        /// Returns the shared glossaryInit instance itself, not a copy, so a caller that adds or
        /// removes entries changes the template that every later call returns.
        /// </summary>
        public static Dictionary<string, string> GlossaryTemplate()
        {
            //  サンプルとして、基本予約語を登録しておきます。
            return glossaryInit;
        }

        public static Dictionary<string, string> glossaryInit = new Dictionary<string, string>
        {
            {"ロゴヴィスタ株式会社","DalleTia Corporation" },
            {"コリャ英和!","Korya Eiwa!" }
        };

        /// <summary>
        /// AES key used by SaveEncryptedDictionaryToFile and LoadEncryptedDictionaryFromFile; its
        /// 16 bytes select 128-bit AES, and a file can be read back only with the same bytes it was
        /// written with.
        /// </summary>
        public static byte[] key = new byte[] {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };
        /// <summary>
        /// Initialization vector paired with key; AES requires exactly 16 bytes, and the value must
        /// match between the save and the load of a file.
        /// </summary>
        public static byte[] iv = new byte[] {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        /// <summary>
        /// Ends with a colon, so a port number must be appended before translate_url or
        /// intialize_url is added as the path.
        /// </summary>
        public const string base_url = "http://localhost:";
        public const string translate_url = "/Translate";
        public const string intialize_url = "/GetIntializeStatus";
        public const string Niu_BaseUrl = "http://127.0.0.1:6666/NiuTransServer/";
        /// <summary>
        /// Ends with '?', so callers append the query parameters directly after it.
        /// </summary>
        public const string Niu_TranslateUrl = "http://127.0.0.1:6666/NiuTransServer/translation?";
        public const string Niu_StatusUrl = "http://127.0.0.1:6666/NiuTransServer/status";
        public const string Niu_apikey = "default";

        public const string kDefaultUserPathA = "JETranslation\\USER";

        /// <summary>
        /// Bit flags: 2 is bit 1 and 2 &lt;&lt; 5 is 64, bit 6, so the two values can be combined
        /// with | and tested separately with &amp;.
        /// </summary>
        public const long kLVDictionariesType_User = (2);
        public const long kLVDictionariesType_Tech = (2 << 5);

        /// <summary>
        /// Both casings of the user dictionary suffix, and of the file URL prefix below, are listed
        /// because GetMecabDictPath strips each one with a case-sensitive Replace; a mixed casing
        /// such as ".Lpuje" is not removed.
        /// </summary>
        public const string kSuffixUserDict = ".LPUJE";
        public const string kSuffixUserDictsub = ".lpuje";
        public const string kURLPrefix = "file:///";
        public const string kURLPrefix_sub = "FILE:///";

        //  Display Name
        public const string kEnglishDisplayName = "English";
        public const string kJapaneseDisplayName = "Japanese";
        public const string kArabicDisplayName = "Arabic";
        public const string kDutchDisplayName = "Dutch";
        public const string kFarsiDisplayName = "Persian";
        public const string kPolishDisplayName = "Polish";
        public const string kTurkishDisplayName = "Turkish";
        public const string kIndonesianDisplayName = "Indonesian";
        public const string kUkrainianDisplayName = "Ukrainian";
        public const string kTagalogDisplayName = "Tagalog";
        public const string kVietnameseDisplayName = "Vietnamese";

        //  ISO Language Codes

        public const string kISO_Arabic = "ar";		//	アラビア語
        public const string kISO_Chinese = "zh";	//	中国語
        public const string kISO_Dutch = "nl";		//	オランダ語
        public const string kISO_English = "en";	//	英語
        public const string kISO_Farsi = "fa";		//	ペルシア語
        public const string kISO_French = "fr";		//	フランス語
        public const string kISO_German = "de";		//	ドイツ語
        public const string kISO_Hebrew = "he";		//	ヘブライ語
        public const string kISO_Indonesian = "id";  //	インドネシア語
        public const string kISO_Italian = "it";	//	イタリア語
        public const string kISO_Japanese = "ja";	//	日本語
        public const string kISO_Korean = "ko";		//	朝鮮語/韓国語
        public const string kISO_Pashto = "ps";		//	パシュトー語
        public const string kISO_Polish = "pl";		//	ポーランド語
        public const string kISO_Portuguese = "pt";	//	ポルトガル語
        public const string kISO_Russian = "ru";	//	ロシア語
        public const string kISO_Spanish = "es";	//	スペイン語
        public const string kISO_Tagalog = "tl";	//	タガログ語
        public const string kISO_Turkish = "tr";	//	トルコ語
        public const string kISO_Urdu = "ur";		//	ウルドゥー語
        public const string kISO_Ukrainian = "uk";		//	ウクライナ語
        public const string kISO_Vietnamese = "vi";		//	ベトナム語

        /// <summary>
        /// Maps only English and Japanese; any other display name, such as "Arabic", comes back
        /// unchanged rather than as "ar". A null argument matches no case and is returned as null.
        /// </summary>
        public static string DisplayNameToISOLanguageName(string displayname)
        {
            string iso = displayname;

            switch (displayname)
            {
                case kEnglishDisplayName:
                    iso = kISO_English;
                    break;
                case kJapaneseDisplayName:
                    iso = kISO_Japanese;
                    break;
                default:
                    break;
            }
            return iso;
        }

        /// <summary>
        /// The first path is the 32-bit registry view under Wow6432Node on 64-bit Windows, and the
        /// second is the native path. sKeytdOptions ends in a backslash so that a subkey name can
        /// be appended, as sKeyAEOptions does.
        /// </summary>
        public const string DotNetServer = @"SOFTWARE\Wow6432Node\BradaNia\TranslateDotNet Server";
        public const string DotNetServer86 = @"SOFTWARE\BradaNia\TranslateDotNet Server";
        public const string sKeytdOptions = @"Software\BradaNia\Translation Options\Local\";
        public const string sKeyAEOptions = @"Software\BradaNia\Translation Options\Local\Arabic to English";

        //**********************************************
        //SOAPメッセージの構造
        //**********************************************
        public const string postData1 = @"<SOAP:Envelope xmlns:SOAP=""http://schemas.xmlsoap.org/soap/envelope/"" SOAP:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""><SOAP:Body xmlns:t='urn:BradaNia.com-TranslationServer'><t:Translate><t:sourceLang>";
        /// <summary>
        /// The request body is postData1, source language code, postData2, target language code,
        /// postData3, postData4_S, any extra Option elements, postData4_E, postData5, postData6,
        /// source text, postData7 and postData8 joined in that order. Each fragment closes what the
        /// previous one opened, so dropping or reordering one produces malformed XML.
        /// </summary>
        public const string postData2 = @"</t:sourceLang><t:targetLang>";
        public const string postData3 = @"</t:targetLang><t:uiLang>en</t:uiLang>";
        /// <summary>
        /// Leaves the Options element open so further Option elements can be inserted before
        /// postData4_E closes it; the UI language is fixed to en in postData3.
        /// </summary>
        public const string postData4_S = @"<t:Options><t:Option Name=""HTML"">0</t:Option><t:Option Name=""RTF"">0</t:Option><t:Option Name=""DOC"">0</t:Option><t:Option Name=""PDF"">0</t:Option><t:Option Name=""XML"">0</t:Option><t:Option Name=""CorrespondingWord"">0</t:Option><t:Option Name=""HandleInputEMailPrefixes"">1</t:Option><t:Option Name=""TransVersion"">1</t:Option><t:Option Name=""UseHybridEngines"">1</t:Option>";
        public const string postData4_E = @"</t:Options>";
        public const string postData5 = @"<t:TicketValue></t:TicketValue>";
        public const string postData6 = @"<t:sourceText>";
        public const string postData7 = @"</t:sourceText>";
        public const string postData8 = @"</t:Translate></SOAP:Body></SOAP:Envelope>";


        //**********************************************
        //SOAPレスポンスのバリューキー
        //**********************************************
        public const string kTranslateResponseToken = "<TranslateResponse";
        /// <summary>
        /// These key names and the return tokens are searched for in the SOAP response text;
        /// kTranslateResponseToken above omits its closing '&gt;' so it also matches a
        /// TranslateResponse element that carries attributes.
        /// </summary>
        public const string kSentence = "Sentence";
        public const string kTranslatedStartWhitespace = "TranStartWS";
        public const string kTranslatedEndWhitespace = "TranEndWS";
        public const string kTranslation = "Translation";
        /// <summary>
        /// Both messages begin with a CRLF pair, so any search or comparison using them also
        /// requires that line break.
        /// </summary>
        public const string kEngineFailedMessage = "\r\nFAILED TO START ENGINE";
        public const string kInvalidTicketMessage = "\r\nInvalid ticket value";
        public const string kReturnTokenStart = "<return>";
        public const string kReturnTokenEnd = "</return>";
    }
}
