using System;
using System.Collections.Generic;
using System.Linq;
using SelraNix.Interfaces;

namespace SolviDex
{
    public static class RALNONOHelperGlobals
    {
        /// <summary>
        /// Every failure yields null, including CreateObject's exception for an unknown ProgID,
        /// because the bare catch swallows it. Callers must test for null.
        /// </summary>
        public static ITranslationEngineLocator3 GetDefaultTranslationEngineLocator()
        {
            try
            {
                // COM登録済みの ProgID から生成し、インターフェースにキャスト
                return Microsoft.VisualBasic.Interaction.CreateObject("K28TranslationEngineLocator.Locator") as ITranslationEngineLocator3;
            }
            catch
            {
                // 失敗時は null を返す
            }
            return null;
        }

        /// <summary>
        /// An array yields one string per element, a single string yields a one-item list, and
        /// anything else, including null, yields an empty list.
        /// </summary>
        public static List<string> UnpackBSTRsFromVariantArray(object variant)
        {
            return SelraNix.COMUtils.UnpackBSTRsFromVariantArray(variant);
        }
   }
}
