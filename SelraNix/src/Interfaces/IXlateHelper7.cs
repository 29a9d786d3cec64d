/*
 * Extends IXlateHelper6 with three members at dispatch IDs 60 through 62, leaving 54 to 59 unused
 * in this chain. IDs only have to be unique across the combined interface, not consecutive.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    [Guid("A3ADFEA8-9505-4C51-8022-6B95A7D74C45")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IXlateHelper7 : IXlateHelper6 {

        /// <summary>
        /// The out VARIANTs and out strings here and in GetDetail are filled by the callee. Under
        /// COM interop the caller's prior values are not sent in.
        /// </summary>
        [DispId(60)]
        int LookupWords(
            string bstrIn,
            string bstrMatchText,
            string bstrMode,
            string bstrLookupPOS,
            out object varSources,
            out object varTranslations,
            out object varPOSes);

        [DispId(61)]
        void GetDetail(
            int index,
            out string bstrSource,
            out string bstrPOS,
            out string bstrSubPOS,
            out string bstrTarget,
            out object varSoruceInflection,
            out object vatTargetInflection,
            out string bstrDictionaryName);

        [DispId(62)]
        object GetUIPrefsNames2(string bstrPair, object varPrefsNames);
    }
}
