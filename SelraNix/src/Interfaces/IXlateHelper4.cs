/*
 * Declares IXlateHelper4, a dual COM interface that extends IXlateHelper3 with fifteen members at
 * dispatch IDs 31 through 45. Because it is dual, script callers bind by DispId and compiled
 * callers by vtable slot. Changing the Guid, any ID or the member order therefore breaks existing
 * clients, so new members go into a derived interface, as IXlateHelper5 does.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    [Guid("23FE5797-6DCE-4EC2-890B-1A7BBF2A8799")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IXlateHelper4 : IXlateHelper3
    {
        /// <summary>
        /// The engine argument is marshalled as an IDispatch pointer, so the caller must pass an
        /// automation object, not an arbitrary .NET value.
        /// </summary>
        [DispId(31)]
        void SetCurrentEngine([MarshalAs(UnmanagedType.IDispatch)] object dispEngine);

        [DispId(32)]
        string GetCurrentEnginePair();

        [DispId(33)]
        bool IsLookupAvailable();

        [DispId(34)]
        object GetLookupMode();

        [DispId(35)]
        string LookupXML(
            string bstrIn,
            string bstrMatchText,
            string bstrMode,
            string bstrLookupPOS);

        [DispId(36)]
        object GetAltWords(
            string bstrSourceSentence,
            string bstrTrgWord,
            int lSrcWordStart,
            int lSrcWordLen,
            int lSrcPOS,
            int lTrgPOS,
            int lDictID,
            int lDictWordLen);

        /// <summary>
        /// These ten ref VARIANTs are the same parallel word arrays that
        /// IXlateHelperInfo.WriteSentence takes by value. Here they are in-out, so the
        /// implementation can replace them and the caller sees the new arrays after the call
        /// returns.
        /// </summary>
        [DispId(37)]
        string ReplaceAltWord(
            int lAltIndex,
            string bstrSourceSentence,
            string bstrTargetSentence,
            string bstrTrgWord,
            int lSrcWordStart,
            int lSrcWordLen,
            int lSrcPOS,
            int lTrgPOS,
            int lDictID,
            int lDictWordLen,
            bool bLearnThis,
            ref object sharedWordEntryArray_DictID,
            ref object sharedWordEntryArray_DictWordLen,
            ref object srcWordsArray_Start,
            ref object srcWordsArray_Length,
            ref object srcWordsArray_PartOfSpeech,
            ref object srcWordsArray_WhichSharedWordEntry,
            ref object trgWordsArray_Start,
            ref object trgWordsArray_Length,
            ref object trgWordsArray_PartOfSpeech,
            ref object trgWordsArray_WhichSharedWordEntry);

        [DispId(38)]
        string GetIEEnginePair(
            [MarshalAs(UnmanagedType.IDispatch)] object dispIEInfo,
            int lIEInfo);

        [DispId(39)]
        bool IsValidLicencedVersion(string bstrReg);

        /// <summary>
        /// nDemoDaysLeft is out, so only the callee writes it and the caller's prior value is not
        /// sent; short crosses COM as a 16-bit integer.
        /// </summary>
        [DispId(40)]
        bool IsDemoVersion2(string bstrReg, out short nDemoDaysLeft);

        [DispId(41)]
        bool MessageDemo(string bstrMessage);

        [DispId(42)]
        object GetUserDictionaries();

        /// <summary>
        /// Window handles travel as a 32-bit int here and in EditCommonPreferences2, so a caller
        /// narrows an IntPtr handle with ToInt32.
        /// </summary>
        [DispId(43)]
        bool UDEdit(
            string bstrEditText,
            string bstrDictionary,
            int hParentWnd,
            string bstrTitle);

        [DispId(44)]
        void EditCommonPreferences2(int hwndParent);

        [DispId(45)]
        void EditProductPreferences();
    }
}
