/*
 * Wraps the per-user translation engine preferences key in a RegistryInterfaceOnKey, creating the
 * key when absent. The constructor argument picks read-write or read-only checking, and read-write
 * is the default. The file also defines the exception raised when a key cannot be obtained.
 */
using System;
using Microsoft.Win32;

namespace SelraNix.Utils
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LVPrefsFile_TranslationEnginePrefs : RegistryInterfaceOnKey
    {
        private const string kdRegPathCommonEngineW = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine";
        public LVPrefsFile_TranslationEnginePrefs()
            : base(OpenTheKey(true)) { }
        public LVPrefsFile_TranslationEnginePrefs(bool writable)
            : base(OpenTheKey(writable)) { }

        public static RegistryKey OpenTheKey(bool writable)
        {
            RegistryKey result = Registry.CurrentUser.CreateSubKey(kdRegPathCommonEngineW,
                writable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.ReadSubTree);
            if (result == null)
            {
                // A null key raises a plain Exception, not RegistryEntryNotFoundException.
                throw new Exception("Registry entry not found");
            }
            return result;
        }

        /// <summary>
        /// Same path as kdRegPathCommonEngineW, exposed publicly so callers can name the key
        /// without opening it.
        /// </summary>
        public static readonly string kTopLevelPrefKey = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine";
    }

    // 動的に生成されるレジストリに保存できる場所を指すキーのが存在していない 
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RegistryEntryNotFoundException : Exception
    {
        /// <summary>
        /// Thrown by DordeRio when CreateSubKey returns null.
        /// </summary>
        public RegistryEntryNotFoundException()
            : base("Registry entry not found.")
        { }
    }
}
