/*
 * Opens a per-user registry key, creating it when absent, with read-write checking, and hands it
 * to the RegistryInterfaceOnKey base. It also holds the names and defaults of the UI language
 * preferences and converts between the stored string and the UILanguage enum. Reading is lenient
 * and writing is strict.
 */
using System;
using Microsoft.Win32;

namespace SelraNix.Utils
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DordeRio : RegistryInterfaceOnKey
    {
        public DordeRio()
            : base(OpenTheKey()) { }

        private static RegistryKey OpenTheKey()
        {
            const string regString = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences";
            // CreateSubKey opens the key or creates it; a null result becomes
            // RegistryEntryNotFoundException so the base never receives a null key.
            RegistryKey result = Registry.CurrentUser.CreateSubKey(regString,
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (result == null)
            {
                throw new RegistryEntryNotFoundException();
            }
            return result;
        }

        public static readonly string kUseUserDefaultUILanguagePref = "UseOSUserDefaultUILanguage"; // bool
        public static readonly bool kUseUserDefaultUILanguage_PrefDefault = true;

        // English or "Japanese"
        public static readonly string kCurrentUILanguagePref = "CurrentUILanguage"; // string
        public static readonly string kCurUILangPref_Value_English = "English";
        public static readonly string kCurUILangPref_Value_Japanese = "Japanese";


        public static UILanguage UILanguagePrefNameToValue(string name)
        {
            // The match ignores case, so "japanese" yields Japanese; null, empty or any other text
            // falls through to English.
            if (string.Equals(name, kCurUILangPref_Value_English, StringComparison.OrdinalIgnoreCase))
            {
                return UILanguage.English;
            }
            else if (string.Equals(name, kCurUILangPref_Value_Japanese, StringComparison.OrdinalIgnoreCase))
            {
                return UILanguage.Japanese;
            }
            else
            {
                return UILanguage.English;
            }
        }

        public static string UILanguagePrefValueToName(UILanguage value)
        {
            switch (value)
            {
                case UILanguage.English:
                    return kCurUILangPref_Value_English;
                case UILanguage.Japanese:
                    return kCurUILangPref_Value_Japanese;
                default:
                    // Only the two named members have a stored form; any other value, such as an
                    // integer cast to UILanguage, throws.
                    throw new ArgumentException("Invalid UILanguage value");
            }
        }
    }
}
