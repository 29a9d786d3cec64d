using System;
using System.Collections.Generic;
using System.Linq;
using SelraNix.Interfaces;

namespace SolviDex
{
    public static class RALNONOHelperGlobals
    {
        /// <summary>
        /// Every failure yields null, including the ProgID-not-found exception thrown just below,
        /// because the bare catch swallows it. Callers must test for null.
        /// </summary>
        public static ITranslationEngineLocator3 GetDefaultTranslationEngineLocator()
        {
            try
            {
                // COM登録済みの ProgID から Type を取得
                var type = Type.GetTypeFromProgID("K28TranslationEngineLocator.Locator");
                if (type == null)
                {
                    throw new TranslationEngineLocatorCreationError(
                        "ProgID not found: K28TranslationEngineLocator.Locator");
                }

                // Activator で動的生成し、インターフェースにキャスト
                return Activator.CreateInstance(type) as ITranslationEngineLocator3;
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
