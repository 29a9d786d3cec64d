/*
 * Reads, updates and creates the DisableConvertPdfWarning DWORD under the current user's Word 16.0
 * Options key. GetRegistryValue reports absence as -1. SetRegistryValue writes only into a key
 * that already exists, while CreateRegistryKey builds the key path first and then writes.
 */
using Microsoft.Win32;

namespace SupportPDF
{
    public class RegHelper
    {
         private const string RegistryPath = @"Software\Microsoft\Office\16.0\Word\Options";
        private const string RegistryKey = "DisableConvertPdfWarning";
        public static int GetRegistryValue()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                if (key != null)
                {
                    object value = key.GetValue(RegistryKey);
                    // A value stored as a string or other non-DWORD type fails this test, so it is
                    // reported as -1 exactly like a missing value.
                    if (value is int intValue)
                    {
                        return intValue;
                    }
                }
            }
            return -1; // キーが存在しない場合は -1 を返す
        }

        public static void SetRegistryValue(int value)
        {
            // Opened writable; when the Options key path does not exist the value is silently not
            // written, which is why CreateRegistryKey exists.
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath, true))
            {
                if (key != null)
                {
                    key.SetValue(RegistryKey, value, RegistryValueKind.DWord);
                }
            }
        }

        public static void CreateRegistryKey(int value)
        {
            // CreateSubKey opens the key if it already exists, so calling this on an existing key
            // simply overwrites the value.
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                if (key != null)
                {
                    key.SetValue(RegistryKey, value, RegistryValueKind.DWord);
                }
            }
        }

    }
}
