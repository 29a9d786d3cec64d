/*
 * Wraps one preferences object and forwards each call to whichever of two COM preference
 * interfaces it implements, preferring ITranslationPreferences3 over ITranslationPreferences2.
 * Both interfaces are resolved once, in the object constructor, by `as` casts, so every later call
 * just tests the two cached fields in that order. When neither interface is present, most
 * operations throw a COMException carrying E_NOINTERFACE, while a few return a neutral value
 * instead. On top of the single-value calls, numbered keys such as prefix0, prefix1 and so on
 * model ordered lists. The dictionary helpers read the "Dictionary_" list and filter it with the
 * name-classification queries.
 */
using System.Collections.Generic;

namespace SelraNix {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TranslationPreferencesHelper {
        /// <summary>
        /// HRESULT placed in every COMException thrown below when the wrapped object implements
        /// neither interface.
        /// </summary>
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        /// <summary>
        /// The object exactly as passed in. IsNull and IsNonNull test only this field, so an object
        /// that implements neither interface still counts as non-null while most calls on it throw.
        /// </summary>
        private object rawPrefs;

        /// <summary>
        /// Both fields are set together from rawPrefs and are not reassigned after construction.
        /// Every method tests the version-3 field first, so when an object implements both
        /// interfaces only the version-3 path is used.
        /// </summary>
        private ITranslationPreferences3 translationPreferences3;
        private ITranslationPreferences2 translationPreferences2;

        /// <summary>
        /// An empty wrapper: IsNull returns true and every forwarding call takes its no-interface
        /// branch.
        /// </summary>
        public TranslationPreferencesHelper() {
            rawPrefs = null;
            translationPreferences2 = null;
            translationPreferences3 = null;
        }

        public TranslationPreferencesHelper(object src) {
            rawPrefs = src;
            translationPreferences2 = src as ITranslationPreferences2;
            translationPreferences3 = src as ITranslationPreferences3;
        }

        public bool IsNull() {
            return rawPrefs == null;
        }

        public bool IsNonNull() {
            return rawPrefs != null;
        }

        /// <summary>
        /// A null or empty result comes back as string.Empty, so callers cannot tell a missing
        /// preference from an empty one. Throws E_NOINTERFACE when neither interface is available.
        /// </summary>
        public string GetPreference(string prefName) {
            string prefValue;

            if (this.translationPreferences3 != null) {
                prefValue = TranslationPreferencesExtensions.GetPreference(this.translationPreferences3, prefName);
            }
            else if (this.translationPreferences2 != null) {
                prefValue = TranslationPreferencesExtensions.GetPreference(this.translationPreferences2, prefName);
            }
            else {
                throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
            }

            if (string.IsNullOrEmpty(prefValue)) {
                return string.Empty;
            }

            return prefValue;
        }

        /// <summary>
        /// Same lookup as GetPreference, except that with neither interface prefValue stays null
        /// and string.Empty is returned instead of throwing. GetPreferenceList relies on this, so
        /// on such an object its loop stops at the first key. Exceptions raised by the interface
        /// call itself still propagate.
        /// </summary>
        public string GetPreference_NoThrow_E_INVALIDARG(string prefName) {
            string prefValue = null;

            if (this.translationPreferences3 != null) {
                prefValue = TranslationPreferencesExtensions.GetPreference(this.translationPreferences3, prefName);
            }
            else if (this.translationPreferences2 != null) {
                prefValue = TranslationPreferencesExtensions.GetPreference(this.translationPreferences2, prefName);
            }

            if (string.IsNullOrEmpty(prefValue)) {
                return string.Empty;
            }

            return prefValue;
        }

        /// <summary>
        /// The early returns make each call write through exactly one interface. An object with
        /// neither interface gets E_NOINTERFACE and nothing is written.
        /// </summary>
        public void SetPreference(string prefName, string prefValue) {
            if (this.translationPreferences3 != null) {
                TranslationPreferencesExtensions.SetPreference(this.translationPreferences3, prefName, prefValue);
                return;
            }

            if (this.translationPreferences2 != null) {
                TranslationPreferencesExtensions.SetPreference(this.translationPreferences2, prefName, prefValue);
                return;
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public void ClearPreference(string prefName) {
            if (this.translationPreferences3 != null) {
                this.translationPreferences3.ClearPreference(prefName);
                return;
            }

            if (this.translationPreferences2 != null) {
                this.translationPreferences2.ClearPreference(prefName);
                return;
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public void ClearAllPreferences() {
            if (this.translationPreferences3 != null) {
                this.translationPreferences3.ClearAllPreferences();
                return;
            }

            if (this.translationPreferences2 != null) {
                this.translationPreferences2.ClearAllPreferences();
                return;
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        /// <summary>
        /// The interface exposes the tags as a variant array, and
        /// COMUtils.UnpackBSTRsFromVariantArray turns it into the returned list.
        /// </summary>
        public List<string> GetPreferenceTags() {
            if (this.translationPreferences3 != null) {
                return COMUtils.UnpackBSTRsFromVariantArray(this.translationPreferences3.PreferenceTags);
            }

            if (this.translationPreferences2 != null) {
                return COMUtils.UnpackBSTRsFromVariantArray(this.translationPreferences2.PreferenceTags);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public void IncrementChangeCount() {
            if (this.translationPreferences3 != null) {
                this.translationPreferences3.IncrementChangeCount();
                return;
            }

            if (this.translationPreferences2 != null) {
                this.translationPreferences2.IncrementChangeCount();
                return;
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public uint GetChangeCount() {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.ChangeCount;
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.ChangeCount;
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        /// <summary>
        /// Returns whatever the interface's Clone yields, as a plain object. To call these helpers
        /// on it, wrap it with the object constructor.
        /// </summary>
        public object Clone() {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.Clone();
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.Clone();
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public void MergeInPreferences(object copyFromPreferenceObject) {
            if (this.translationPreferences3 != null) {
                this.translationPreferences3.MergeInPreferences(copyFromPreferenceObject);
                return;
            }

            if (this.translationPreferences2 != null) {
                this.translationPreferences2.MergeInPreferences(copyFromPreferenceObject);
                return;
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        /// <summary>
        /// errorInterface defaults to null and is passed on unchanged to whichever interface is
        /// used.
        /// </summary>
        public void Validate(object errorInterface = null) {
            if (this.translationPreferences3 != null) {
                this.translationPreferences3.Validate(errorInterface);
                return;
            }

            if (this.translationPreferences2 != null) {
                this.translationPreferences2.Validate(errorInterface);
                return;
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        /// <summary>
        /// Turns validation into a yes/no answer: isLoadable becomes true only if the validate call
        /// returns normally. Any exception, including the E_NOINTERFACE thrown here when neither
        /// interface exists, is swallowed by the catch and yields false.
        /// </summary>
        public bool ValidateDictionary(string dictName, object errorInterface = null) {
            bool isLoadable = false;

            try {
                if (this.translationPreferences3 != null) {
                    this.translationPreferences3.ValidateDictionary(dictName, errorInterface);
                }
                else if (this.translationPreferences2 != null) {
                    this.translationPreferences2.ValidateDictionary(dictName, errorInterface);
                }
                else {
                    throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
                }

                isLoadable = true;
            }
            catch {
                // Nothing needed here
            }

            return isLoadable;
        }

        // --- Dictionary Queries

        public List<string> DictionarySuffixes() {
            // Gives the same result as DictionarySuffixesW, because it only forwards to it.
            return this.DictionarySuffixesW();
        }

        public List<string> DictionarySuffixesW() {
            if (this.translationPreferences3 != null) {
                return COMUtils.UnpackBSTRsFromVariantArray(this.translationPreferences3.DictionarySuffixes);
            }

            if (this.translationPreferences2 != null) {
                return COMUtils.UnpackBSTRsFromVariantArray(this.translationPreferences2.DictionarySuffixes);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        /// <summary>
        /// All the classification queries below take a full dictionary name or a suffix. They
        /// follow the same version-3-then-version-2 order and throw E_NOINTERFACE when neither
        /// interface is present.
        /// </summary>
        public bool IsSystemDictionaryName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsSystemDictionaryName(dictNameOrSuffix);
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.IsSystemDictionaryName(dictNameOrSuffix);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public bool IsTechnicalDictionaryName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsTechnicalDictionaryName(dictNameOrSuffix);
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.IsTechnicalDictionaryName(dictNameOrSuffix);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public bool IsUserDictionaryName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsUserDictionaryName(dictNameOrSuffix);
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.IsUserDictionaryName(dictNameOrSuffix);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public bool IsTMADictionaryName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsTMADictionaryName(dictNameOrSuffix);
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.IsTMADictionaryName(dictNameOrSuffix);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public bool IsSEFDictionaryName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsSEFDictionaryName(dictNameOrSuffix);
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.IsSEFDictionaryName(dictNameOrSuffix);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public bool IsPreEditDictionaryName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsPreEditDictionaryName(dictNameOrSuffix);
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.IsPreEditDictionaryName(dictNameOrSuffix);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        public bool IsPostEditDictionaryName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsPostEditDictionaryName(dictNameOrSuffix);
            }

            if (this.translationPreferences2 != null) {
                return this.translationPreferences2.IsPostEditDictionaryName(dictNameOrSuffix);
            }

            throw new System.Runtime.InteropServices.COMException("E_NOINTERFACE", E_NOINTERFACE);
        }

        /// <summary>
        /// Unlike the other queries, this one exists only on version 3. An object with only version
        /// 2 answers false, and one with neither interface also answers false rather than throwing.
        /// </summary>
        public bool IsSystemTMAName(string dictNameOrSuffix) {
            if (this.translationPreferences3 != null) {
                return this.translationPreferences3.IsSystemTMAName(dictNameOrSuffix);
            }

            return false;
        }

        // --- End Dictionary Queries

        public List<string> GetListOfMangledDictionaries() {
            // Dictionary entries are stored as the numbered list Dictionary_0, Dictionary_1 and so
            // on, which GetPreferenceList reads in order.
            return this.GetPreferenceList("Dictionary_");
        }

        public void SetListOfMangledDictionaries(List<string> newDictList) {
            this.SetPreferenceList("Dictionary_", newDictList);
        }

        /// <summary>
        /// Keeps, in list order, the entries that IsUserDictionaryName accepts. When neither
        /// interface exists the dictionary list is already empty, so the filter never reaches the
        /// query that would throw.
        /// </summary>
        public List<string> GetMangledListOfUDs() {
            List<string> onlyUDs = new List<string>();

            foreach (var mangledName in this.GetListOfMangledDictionaries()) {
                if (this.IsUserDictionaryName(mangledName)) {
                    onlyUDs.Add(mangledName);
                }
            }

            return onlyUDs;
        }

        /// <summary>
        /// Same filter as GetMangledListOfUDs, using IsTMADictionaryName instead.
        /// </summary>
        public List<string> GetMangledListOfTMAs() {
            List<string> onlyTMAs = new List<string>();

            foreach (var mangledName in this.GetListOfMangledDictionaries()) {
                if (this.IsTMADictionaryName(mangledName)) {
                    onlyTMAs.Add(mangledName);
                }
            }

            return onlyTMAs;
        }

        /// <summary>
        /// With only version 2 available, IsSystemTMAName is always false, so this returns an empty
        /// list.
        /// </summary>
        public List<string> GetMangledListOfSystemTMAs() {
            List<string> onlySystemTMAs = new List<string>();

            foreach (var mangledName in this.GetListOfMangledDictionaries()) {
                if (this.IsSystemTMAName(mangledName)) {
                    onlySystemTMAs.Add(mangledName);
                }
            }

            return onlySystemTMAs;
        }

        /// <summary>
        /// Reads prefix0, prefix1 and so on, and stops at the first empty value, so an empty entry
        /// hides every entry after it. For example, Dictionary_0 = a, Dictionary_1 = b and an empty
        /// Dictionary_2 give [a, b]. An empty wrapper yields an empty list. An exception thrown
        /// partway is swallowed, leaving the entries read so far.
        /// </summary>
        public List<string> GetPreferenceList(string prefix) {
            List<string> prefList = new List<string>();

            if (this.IsNonNull()) {
                try {
                    for (int i = 0; ; i++) {
                        // No separator or padding is added, so index 10 gives prefix10.
                        string prefName = string.Format("{0}{1}", prefix, i);
                        string prefValue = this.GetPreference_NoThrow_E_INVALIDARG(prefName);
                        if (string.IsNullOrEmpty(prefValue)) {
                            break;
                        }
                        prefList.Add(prefValue);
                    }
                }
                catch {
                    // Nothing needed here
                }
            }

            return prefList;
        }

        /// <summary>
        /// Writes newPrefList.Count + 1 keys, the last one empty, so GetPreferenceList stops right
        /// after the new entries. For example, writing [a, b] over an old list of four sets prefix0
        /// = a, prefix1 = b and prefix2 = empty; the old prefix3 stays stored but is no longer
        /// reached. A null list throws at Count, and with neither interface the first SetPreference
        /// throws before anything is written.
        /// </summary>
        public void SetPreferenceList(string prefix, List<string> newPrefList) {
            var newListSize = newPrefList.Count;

            // Adding a null item at the end to ensure that any old entries are cleared
            for (int i = 0; i <= newListSize; i++) {
                string prefName = string.Format("{0}{1}", prefix, i);
                string prefValue = (i == newListSize) ? "" : newPrefList[i];
                this.SetPreference(prefName, prefValue);
            }
        }
    }
}
