/*
 * Static helpers that keep preferences in the registry. List helpers store items under numbered
 * names (prefix0, prefix1, …) through a RegistryInterface and read them back up to the first
 * missing index. Engine helpers move a COM object's state between IPersistStream and one binary
 * registry value through an HGlobal-backed stream, for a fixed set of engine names. The wrappers
 * without an underscore discard every exception. A failed read falls back to copying a
 * machine-wide default into two date preferences. GetRegValue reads one string value and reports
 * failure by returning false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using SelraNix.Interfaces;

namespace SelraNix.Utils
{
    public static class RegistryHelper
    {
        /// <summary>
        /// CreateStreamOnHGlobal returns an HRESULT, which callers turn into an exception with
        /// Marshal.ThrowExceptionForHR.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ole32.dll", ExactSpelling = true)]
        private static extern int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, out System.Runtime.InteropServices.ComTypes.IStream ppstm);

        [System.Runtime.InteropServices.DllImport("ole32.dll", ExactSpelling = true)]
        private static extern int GetHGlobalFromStream(System.Runtime.InteropServices.ComTypes.IStream pStream, out IntPtr phGlobal);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern bool GlobalUnlock(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GlobalSize(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GlobalFree(IntPtr hMem);

        /// <summary>
        /// Removes prefix0, prefix1, … in order and stops at the first index LookupPref reports
        /// missing, so entries after a gap are kept.
        /// </summary>
        public static void RemovePrefList<T>(RegistryInterface prefs, string prefix)
        {
            _ = prefix ?? throw new ArgumentNullException(nameof(prefix));

            // With prefix0 and prefix1 present and prefix2 absent, two values are removed and the
            // loop ends.
            for (int i = 0; ; ++i)
            {
                string key = $"{prefix}{i}";
                if (!prefs.LookupPref(key, out string _))
                    break;
                prefs.RemovePref(key);
            }
        }
        /// <summary>
        /// Writes values in enumeration order to prefix0, prefix1, …; the dynamic cast picks the
        /// StorePref overload at run time from each value's actual type. Entries past the new count
        /// are left untouched, and RemovePrefList clears the old list.
        /// </summary>
        public static void StorePrefList<T>(RegistryInterface prefs, string prefix, IEnumerable<T> values)
        {
            // A null prefix throws before anything is written; a null values sequence throws
            // NullReferenceException at the foreach.
            _ = prefix ?? throw new ArgumentNullException(nameof(prefix));

            int n = 0;
            foreach (T value in values)
                prefs.StorePref($"{prefix}{n++}", (dynamic)value);
        }
        /// <summary>
        /// Collects string values up to the first missing index and converts each to T at run time.
        /// T therefore needs an implicit conversion from string, or Add throws a
        /// RuntimeBinderException. The list is empty when prefix0 is absent.
        /// </summary>
        public static List<T> LookupPrefList<T>(RegistryInterface prefs, string prefix)
        {
            _ = prefix ?? throw new ArgumentNullException(nameof(prefix));

            List<T> result = new List<T>();

            for (int n = 0; ; ++n)
            {
                string key = $"{prefix}{n}";
                if (!prefs.LookupPref(key, out string value))
                    break;
                result.Add((dynamic)value);
            }
            return result;
        }
        /// <summary>
        /// When the entry is missing, value is default(T) and the result is false.
        /// </summary>
        public static bool LookupNthPref<T>(RegistryInterface prefs, string prefix, int index, out T value)
        {
            _ = prefix ?? throw new ArgumentNullException(nameof(prefix));

            // Prefix "Font" with index 3 reads the value named "Font3".
            string key = $"{prefix}{index}";
            bool valueExists = prefs.LookupPref(key, out string temp);
            // The dynamic cast applies an explicit conversion from string to T at run time.
            value = valueExists ? (T)(dynamic)temp : default(T);
            return valueExists;
        }

        /// <summary>
        /// Overwrites one slot and leaves its neighbours alone. Storing index 5 while 0–3 exist
        /// leaves it unseen by LookupPrefList, which stops at 4.
        /// </summary>
        public static void StoreNthPref<T>(RegistryInterface prefs, string prefix, int index, T value)
        {
            _ = prefix ?? throw new ArgumentNullException(nameof(prefix));
            prefs.StorePref($"{prefix}{index}", (dynamic)value);
        }
        /// <summary>
        /// Any exception from ReadPrefsFromRegistry_ is discarded, including a failure in its
        /// fallback path, so callers see no error.
        /// </summary>
        public static void ReadPrefsFromRegistry(
            object prefsObj, RegistryKey parentKey, string engineName, string valueName, Boolean forceFullSpec)
        {
            try
            {
                ReadPrefsFromRegistry_(prefsObj, parentKey, engineName, valueName);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Discards every exception, including the ArgumentNullException, InvalidCastException and
        /// IOException that WritePrefsToRegistry_ can raise.
        /// </summary>
        public static void WritePrefsToRegistry(
            object prefsObj, RegistryKey parentKey, string engineName, string valueName, bool bSetProperty)
        {
            try
            {
                WritePrefsToRegistry_(prefsObj, parentKey, engineName, valueName, bSetProperty);
            }
            catch (Exception) { }
        }

        public static void ReadPrefsFromRegistry_(object prefsObj, RegistryKey parentKey, string engineName,
                string valueName = "")
        {
            // Returns without touching prefsObj and without running the fallback.
            if (parentKey == null || prefsObj == null || string.IsNullOrEmpty(engineName))
                return;

            System.Runtime.InteropServices.ComTypes.IStream iStream = null;
            IPersistStream persistStream = null;
            IntPtr hGlobal = IntPtr.Zero;

            // Set when the engine key is missing or any load step throws, and it selects the
            // machine-wide fallback below.
            bool useOSfor375Binary = false;
            // The check is case-sensitive, unlike the write side. A name such as "Korya2026 E to J
            // Translation Engine 18.0" passes because it contains the phrase. Other names return
            // with no fallback.
            if (engineName != "EtoJEngine" && engineName != "JtoEEngine" 
                && !engineName.Contains("E to J Translation Engine")
                && !engineName.Contains("J to E Translation Engine"))
                return;
            try
            {
                // The engine key is opened writable even though it is only read here.
                using (RegistryKey etojEngineKey = parentKey.OpenSubKey(engineName, true))
                {
                    if (etojEngineKey != null)
                    {
                        RegistryInterfaceOnKey riok = new RegistryInterfaceOnKey(etojEngineKey);
                        // Detach runs on both the failure and success paths before the using block
                        // disposes the key.
                        try
                        {
                            // A missing or null binary value throws, which the outer catch turns
                            // into the fallback.
                            if (riok.LookupPref(valueName, out byte[] etoj375FullSpecBinary)
                                && etoj375FullSpecBinary != null)
                            {
                                // The bytes go into unmanaged memory because CreateStreamOnHGlobal
                                // wraps a memory handle.
                                hGlobal = Marshal.AllocHGlobal(etoj375FullSpecBinary.Length);
                                Marshal.Copy(etoj375FullSpecBinary, 0, hGlobal, etoj375FullSpecBinary.Length);
                            }
                            else
                                throw new Exception("データがレジストリに存在しないか破損しています");
                        }
                        catch
                        {
                            riok.Detach();
                            throw;
                        }
                        riok.Detach();

                        if (hGlobal != IntPtr.Zero)
                        {
                            // fDeleteOnRelease is false, so the stream does not own hGlobal; the
                            // finally block frees it.
                            Marshal.ThrowExceptionForHR(CreateStreamOnHGlobal(hGlobal, false, out iStream));
                            IntPtr punk = Marshal.GetIUnknownForObject(prefsObj);
                            // The cast throws InvalidCastException when prefsObj lacks
                            // IPersistStream, which also leads to the fallback. Release balances
                            // the reference GetIUnknownForObject added.
                            persistStream = (IPersistStream)Marshal.GetObjectForIUnknown(punk);
                            Marshal.Release(punk);
                            persistStream?.Load(iStream);
                        }
                    }
                    else
                        useOSfor375Binary = true;
                }
            }
            catch
            {
                useOSfor375Binary = true;
            }
            finally
            {
                // The stream is released before the memory backing it is freed.
                if (iStream != null)
                    Marshal.ReleaseComObject(iStream);
                if (hGlobal != IntPtr.Zero)
                    Marshal.FreeHGlobal(hGlobal);
            }
            if (useOSfor375Binary)
            {
                // The fallback opens HKLM\Software\MyApp read-only. When its default value exists,
                // its text is stored as both the creation and the last-save date. StoreNamedPref
                // binds at run time, and a binding failure propagates to the caller.
                using (RegistryKey myAppKey = Registry.LocalMachine.OpenSubKey(@"Software\MyApp", false))
                {
                    if (myAppKey != null)
                    {
                        var defaultValue = myAppKey.GetValue(null);
                        if (defaultValue != null)
                        {
                            dynamic prefs = prefsObj;
                            prefs.StoreNamedPref("PreferencesCreateDTM", defaultValue.ToString());
                            prefs.StoreNamedPref("PreferencesLastSaveDTM", defaultValue.ToString());
                        }
                    }
                }
            }
        }

        public static void WritePrefsToRegistry_(object prefsObj, RegistryKey parentKey,
                string engineName, string valueName, bool setProperty)
        {
            // A null key returns silently, while a null object or empty name throws.
            if (parentKey == null)
            {
                return;
            }
            if (prefsObj == null)
                throw new ArgumentNullException(nameof(prefsObj));
            if (string.IsNullOrEmpty(engineName))
                throw new ArgumentNullException(nameof(engineName));

            // An empty name makes SetValue write the subkey's default value.
            valueName = valueName ?? string.Empty;

            // Only these two names are written, compared ignoring case.
            if (!engineName.Equals("Korya2026 E to J Translation Engine 18.0", StringComparison.OrdinalIgnoreCase)
                && !engineName.Equals("Korya2026 J to E Translation Engine 18.0", StringComparison.OrdinalIgnoreCase))
                return;

            // When prefsObj is a non-null TranslationPreferencesHelper, the creation date is set
            // only if empty, and the last-save date is set on every save.
            if (setProperty)
            {
                DateTime currentDTM = DateTime.Now;
                var helper = prefsObj as TranslationPreferencesHelper;
                if (helper != null && helper.IsNonNull())
                {
                    if (string.IsNullOrEmpty(helper.GetPreference("PreferencesCreateDTM")))
                        helper.SetPreference("PreferencesCreateDTM", FileTimeToString(currentDTM));
                    helper.SetPreference("PreferencesLastSaveDTM", FileTimeToString(currentDTM));
                }
            }

            System.Runtime.InteropServices.ComTypes.IStream iStream = null;
            IntPtr hGlobal = IntPtr.Zero;
            IntPtr buffer = IntPtr.Zero;

            try
            {
                // With a zero handle and fDeleteOnRelease true, the stream allocates its own
                // memory and frees it when released.
                Marshal.ThrowExceptionForHR(CreateStreamOnHGlobal(IntPtr.Zero, true, out iStream));

                IntPtr punk = Marshal.GetIUnknownForObject(prefsObj);
                IPersistStream persistStream = (IPersistStream)Marshal.GetObjectForIUnknown(punk);
                // Release balances the reference GetIUnknownForObject added; the cast itself
                // throws when the interface is absent.
                Marshal.Release(punk);
                if (persistStream == null)
                    throw new InvalidCastException("prefsObj は IPersistStream を実装していません。");

                // The true argument clears the object's dirty flag once it is saved.
                persistStream.Save(iStream, true);

                // ストリームの長さを取得
                System.Runtime.InteropServices.ComTypes.STATSTG stat;
                // cbSize is the stream's byte count after Save.
                iStream.Stat(out stat, 0);
                int size = (int)stat.cbSize;

                // 先頭に移動
                iStream.Seek(0, (int)SeekOrigin.Begin, IntPtr.Zero);

                // バッファを用意して読む
                byte[] data = new byte[size];
                iStream.Read(data, size, IntPtr.Zero);

                // レジストリに保存
                using (var k = parentKey.CreateSubKey(engineName))
                {
                    if (k == null)
                        throw new IOException("キーの作成に失敗しました: " + parentKey.Name + "\\" + engineName);
                    k.SetValue(valueName, data, RegistryValueKind.Binary);
                }
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    GlobalUnlock(buffer);
                if (hGlobal != IntPtr.Zero)
                    Marshal.FreeHGlobal(hGlobal);
                // Releasing the stream frees its memory because it was created with
                // fDeleteOnRelease true.
                if (iStream != null)
                    Marshal.ReleaseComObject(iStream);
            }
        }

        private static string FileTimeToString(DateTime dt)
        {
            // The "o" pattern keeps fractional seconds and, for DateTime.Now, the local UTC
            // offset.
            return dt.ToString("o");
        }

        /// <summary>
        /// Opens the subkey read-only and returns true only when the value exists and is a string.
        /// REG_MULTI_SZ yields string[] and so returns false. A missing subkey returns false
        /// silently. Exceptions, such as access denied or a null rootKey, are written to the
        /// console before false is returned.
        /// </summary>
        public static bool GetRegValue(RegistryKey rootKey, string subKeyPath, string valueName, out string value)
        {
            value = null;
            try
            {
                using (RegistryKey key = rootKey.OpenSubKey(subKeyPath))
                {
                    if (key != null)
                    {
                        if (key.GetValue(valueName) is string data) // ValueKind.String 用
                        {
                            value = data;
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("レジストリの読み取りエラー: " + ex.Message);
            }
            return false;
        }
    }
}
