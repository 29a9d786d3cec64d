/*
 * Wraps the per-user font preferences key in a RegistryInterfaceOnKey, creating the key when
 * absent. The parameterless constructor asks for read-write checking, and the bool constructor
 * picks read-write or read-only.
 */
using Microsoft.Win32;

namespace SelraNix.Utils
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LVPrefsFile_FontPrefs : RegistryInterfaceOnKey
    {
        private const string kdRegPathCommonFont = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Fonts";
        public LVPrefsFile_FontPrefs()
            : base(OpenTheKey(true)) { }
        public LVPrefsFile_FontPrefs(bool writable)
            : base(OpenTheKey(writable)) { }

        public static RegistryKey OpenTheKey(bool writable)
        {
            RegistryKey result = Registry.CurrentUser.CreateSubKey(kdRegPathCommonFont,
                writable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.ReadSubTree);
            if (result == null)
            {
                // Unlike DordeRio, a null key raises a plain Exception here.
                throw new System.Exception("Registry entry not found");
            }
            return result;
        }
    }
}
