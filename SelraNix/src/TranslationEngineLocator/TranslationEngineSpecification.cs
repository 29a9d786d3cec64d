/*
 * Exposes one engine entry to COM callers through ITranslationEngineSpecification, answering name,
 * language and ProgID questions from a stored TranslationEngineSpecInfo value. Only
 * DetailedVersionInfo reaches outside that value: it goes through GetRemoteTranslationEngine,
 * which creates the engine from its ProgID by late-bound COM activation, then asks the live engine
 * for its own specification. Nothing is changed after construction, so properties can be read in
 * any order.
 */
using System;
using System.Runtime.InteropServices;
using SelraNix.Interfaces;

namespace TranslationEngineLocator
{
    /// <summary>
    /// A COM wrapper over one registry entry. Every property except DetailedVersionInfo is read
    /// from the struct captured at construction.
    /// </summary>
    [ComVisible(true)]
    [Guid("3328B895-18F1-47EF-8AAA-5EE67F8B693C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ITranslationEngineSpecification))]
    public class TranslationEngineSpecification : ITranslationEngineSpecification
    {
        /// <summary>
        /// A copy of the caller's struct, since it is a value type, so later changes to the
        /// caller's instance do not reach this object.
        /// </summary>
        TranslationEngineSpecInfo fInfo;
        #region ITranslationEngineSpecification Specific Members
        public TranslationEngineSpecification(TranslationEngineSpecInfo info)
        {
            this.fInfo = info;
        }

        public string FullName
        {
            get
            {
                return fInfo.fTopLevelName;
            }
        }

        public string VersionIndependentFullName
        {
            get
            {
                return fInfo.GetVersionIndependentName();
            }
        }

        public string FamilyName
        {
            get
            {
                // Every instance reports the same family name, because GetFamilyName ignores the
                // stored fields.
                return fInfo.GetFamilyName();
            }
        }

        public string MajorVersionName
        {
            get
            {
                return fInfo.GetMajorVersionName();
            }
        }

        /// <summary>
        /// Creates the engine's COM object on every read and asks it for its own specification.
        /// Throws COMException if either step fails.
        /// </summary>
        public string DetailedVersionInfo
        {
            get
            {
                object engine = this.GetRemoteTranslationEngine();
                // Creation failures already surface as COMException from
                // GetRemoteTranslationEngine; this check covers a creation that returns null.
                if (engine == null)
                {
                    throw new COMException("GetRemoteTranslationEngine failed");
                }
                // An engine without ITranslationEngine3, or whose specification is not an
                // ITranslationEngineSpecification, falls through to the final throw.
                ITranslationEngine3 transEngine = engine as ITranslationEngine3;
                if (transEngine != null)
                {
                    ITranslationEngineSpecification transSpec = transEngine.TranslationEngineSpecification as ITranslationEngineSpecification;
                    if (transSpec != null)
                    {
                        return transSpec.DetailedVersionInfo;
                    }
                }
                throw new COMException("Failed to get detailed version info");
            }
        }

        public string LanguagePair
        {
            get
            {
                // Joins source and target with " to ", so "English" and "French" give "English to
                // French", the form TranslationEnginePairsComparer splits on.
                return fInfo.GetLangPair();
            }
        }

        public string SourceLanguage
        {
            get
            {
                return fInfo.fSrcLang;
            }
        }

        public string TargetLanguage
        {
            get
            {
                return fInfo.fTrgLang;
            }
        }

        public string TranslationEngineProgID
        {
            get
            {
                return fInfo.fTranslationEngineProgID;
            }
        }

        public string PreferencesEditorProgID
        {
            get
            {
                return fInfo.fPreferencesEditorProgID;
            }
        }

        public string DictionaryBrowserProgID
        {
            get
            {
                return fInfo.fDictionaryBrowserProgID;
            }
        }

        public string UserDictionaryEditorProgID
        {
            get
            {
                return fInfo.fUserDictionaryEditorProgID;
            }
        }

        public string TMAEditorProgID
        {
            get
            {
                return fInfo.fTMAEditorProgID;
            }
        }

        public string FuzzyMatchEditorProgID
        {
            get
            {
                return fInfo.fFuzzyEditorProgID;
            }
        }

        /// <summary>
        /// COMExceptions pass through; any other failure becomes a COMException with E_FAIL
        /// (0x80004005).
        /// </summary>
        public object GetRemoteTranslationEngine()
        {
            try
            {
                return mkObjectWithTimeout(this.fInfo.fTranslationEngineProgID);
            }
            catch (COMException ex)
            {
                // "throw ex" restarts the stack trace at this point.
                throw ex;
            }
            catch (Exception)
            {
                // The original exception and its message are discarded; only this generic message
                // and HRESULT reach the caller.
                throw new COMException("Operation failed", unchecked((int)0x80004005));
            }
        }

        /// <summary>
        /// Despite the name, no timeout is applied; the create call blocks until the COM server
        /// responds.
        /// </summary>
        object mkObjectWithTimeout(string progId)
        {
            // Late-bound creation from the ProgID string; the returned object's type is checked
            // only by callers such as DetailedVersionInfo.
            return Microsoft.VisualBasic.Interaction.CreateObject(progId);
        }

        #endregion ITranslationEngineSpecification Specific Members
    }
}
