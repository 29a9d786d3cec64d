/*
 * Declares the LOOKUPMODETYPE enum and IXlateHelper9, a dual COM interface that inherits both
 * IXlateHelper11 and IXlateHelper8. It adds ten members at dispatch IDs 81 to 88, 91 and 96.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    // ALLOWCROSSENGINE, UILANGUAGESHORTCUT and UILANGUAGETYPE are the SelraNix ones
    // (ALLOWCROSSENGINE.cs, CommonDefinitions.cs); their values cross COM as plain integers.
    public enum LOOKUPMODETYPE
    {
        /// <summary>
        /// WORD_STEMS is 0, so a default-initialized LOOKUPMODETYPE field reads as WORD_STEMS.
        /// </summary>
        WORD_STEMS = 0, WORD_EXPLORER = 1
    }

    [Guid("55B848F6-FDA5-4187-87A7-ED2B7AE8CAD3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IXlateHelper9 : IXlateHelper11, IXlateHelper8
    {
        /// <summary>
        /// The property is get-only, so COM clients see a propget for dispatch ID 81 and no
        /// propput.
        /// </summary>
        [DispId(81)]
        string UICultureLanguage { get;  }

        [DispId(82)]
        object GetAllLanguagePairs(ALLOWCROSSENGINE bCross);

        [DispId(83)]
        object GetAllSourceLanguages(ALLOWCROSSENGINE bCross);

        [DispId(84)]
        object GetAllTargetLanguages(ALLOWCROSSENGINE bCross);

        [DispId(85)]
        string GetUILanguagePair(
            string bstrLanguagePair,
            UILANGUAGESHORTCUT bShortCut);

        [DispId(86)]
        string GetUILanguageName(
            string bstrLanguage,
            UILANGUAGETYPE langType,
            UILANGUAGESHORTCUT bShortCut);

        /// <summary>
        /// The getter and setter share dispatch ID 87 as propget and propput. A COM caller can pass
        /// any integer, not only 0 or 1, because enum values are not range-checked on entry.
        /// </summary>
        [DispId(87)]
        LOOKUPMODETYPE LookupMode { get; set; }

        [DispId(88)]
        bool LookupTouchWord(string bstrWord, string bstrWords, string bstrSentence, out string bstrQueryText);

        [DispId(91)]
        void StartTranslation(string srcText);

        /// <summary>
        /// Takes LaunchKoryaApplet's four parameters from IXlateHelper5 and appends bstrStyleName,
        /// under its own dispatch ID 96 instead of 46.
        /// </summary>
        [DispId(96)]
        void LaunchKoryaAppletEx(
            string bstrProgID,
            int lCommand,
            string bstrCommand,
            string bstrEnginePair,
            string bstrStyleName);
    }
}
