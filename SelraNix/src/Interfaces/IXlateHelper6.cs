/*
 * Extends IXlateHelper5 with seven dual COM members at dispatch IDs 47 through 53. All but
 * GetUIPrefsNames take a pair name, a preferences name or both as strings.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    [Guid("02D29D12-FE5D-4DDC-9591-78677E8CA04F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IXlateHelper6 : IXlateHelper5
    {
        [DispId(47)]
        object GetPrefsNames(string bstrEnginePair);

        [DispId(48)]
        void SetEnginePairAndPrefs(string bstrEnginePair, string bstrPrefsName);

        [DispId(49)]
        void EditCommonPreferences3(
            int hwndParent,
            string bstrPrefsName);

        [DispId(50)]
        bool IsValidatePrefsName(
            string bstrEnginePair, 
            string bstrPrefsName);

        [DispId(51)]
        bool LookupStringWithPrefs(
            string bstrPrefsName,
            string bstrLookupString,
            int hParentWnd, 
            string bstrTitleString);

        /// <summary>
        /// Both the argument and the result are untyped VARIANTs, so this declaration does not fix
        /// the shape of the names list that a caller passes or gets back.
        /// </summary>
        [DispId(52)]
        object GetUIPrefsNames(object varPrefsNames);

        [DispId(53)]
        void ShowTranslationStyleManager(
            int hwndParent,
            int dwCommand,
            string bstrEnginePair,
            string bstrPrefsName);
    }
}
