/*
 * Extends IXlateHelper7 with eight dual COM members at dispatch IDs 71 through 78, skipping 63 to
 * 70.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    [Guid("54EBAE49-CC15-40D0-B5A2-66A3F54530FF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IXlateHelper8 : IXlateHelper7 {

        [DispId(71)]
        bool LookupStringWithEngineAndPrefs(
            string bstrPair,
            string bstrPrefsName,
            string bstrLookupString,
            int hParentWnd,
            string bstrTitleString,
            string bstrRegString);

        [DispId(72)]
        bool QueryComponent(string ProgID);

        [DispId(73)]
        bool IsPreferenceAvailable();

        [DispId(74)]
        string SyncTranslateWithPOS(string bstrProduct, string bstrSrc, string bstrPosSpec);

        /// <summary>
        /// The method returns nothing, so any result can reach the caller only through the
        /// IDispatch object passed in or through later calls.
        /// </summary>
        [DispId(75)]
        void TranslateAssistantWithPOS(
            [MarshalAs(UnmanagedType.IDispatch)] object pDispTA,
            string bstrPair,
            string bstrPrefsName,
            string bstrProduct,
            string bstrSrc,
            string bstrPosSpec);

        /// <summary>
        /// SaveClipBoard and RestoreClipBoard take no arguments, so whatever is saved must be held
        /// by the implementing object between the two calls.
        /// </summary>
        [DispId(76)]
        void SaveClipBoard();

        [DispId(77)]
        void RestoreClipBoard();

        [DispId(78)]
        bool IsGroup(string bstrProduct);
    }
}
