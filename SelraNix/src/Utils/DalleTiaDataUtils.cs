/*
 * Resolves a root folder and a relative data path from registry values and shell special folders,
 * joins them and creates the resulting directory. CreateDataFolders asks GetSpecialFolderPath for
 * the root and CNorvevelProductInformation.GetRegDataPath for the data path, then appends the
 * caller's folder name. CreateDataFolders_UForMD tries this under LocalApplicationData first and
 * falls back to Personal. CNorvevelProductInformation maps each FolderType to a registry subkey
 * and value name and reads that value from the local-machine or the current-user hive, normalizing
 * it to end in a backslash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SelraNix.Utils
{
    public static class DalleTiaDataUtils
    {
        /// <summary>
        /// Returns true with strResult from the first attempt that succeeds; if both fail,
        /// strResult is empty. An exception from creating the directory is not caught, so it
        /// escapes without trying the fallback.
        /// </summary>
        public static bool CreateDataFolders_UForMD(string strDataFolder, out string strResult)
        {
            if (CreateDataFolders(Environment.SpecialFolder.LocalApplicationData, strDataFolder, out strResult))
                return true;
            return CreateDataFolders(Environment.SpecialFolder.Personal, strDataFolder, out strResult);
        }

        /// <summary>
        /// Both lookups must succeed before anything touches the disk; either failure returns false
        /// with an empty result. fType selects the registry entry for both the root and the data
        /// path.
        /// </summary>
        public static bool CreateDataFolders(Environment.SpecialFolder folderType, string strDataFolder, out string strResult, CNorvevelProductInformation.FolderType fType = CNorvevelProductInformation.FolderType.eProductDefalut)
        {
            string strUFPath;
            if (!GetSpecialFolderPath(folderType, out strUFPath, fType))
            {
                strResult = string.Empty;
                return false;
            }

            string strDataPath;
            if (!CNorvevelProductInformation.GetRegDataPath(out strDataPath, fType))
            {
                strResult = string.Empty;
                return false;
            }

            strDataPath = System.IO.Path.Combine(strDataPath, strDataFolder);
            // For example, root U:\root\, data path data\ and folder Dicts give data\Dicts and
            // then U:\root\data\Dicts. Path.Combine returns its second argument when that argument
            // is rooted, so an absolute data path from the registry replaces the root entirely.
            strResult = System.IO.Path.Combine(strUFPath, strDataPath);
            Directory.CreateDirectory(strResult);
            return true;
        }

        /// <summary>
        /// For LocalApplicationData the root is not taken from the shell but from the current-user
        /// registry value for fType. That lookup returns true with an empty path when fType has no
        /// table entry. Other folders ignore fType, use Environment.GetFolderPath, and return false
        /// when it gives an empty path.
        /// </summary>
        public static bool GetSpecialFolderPath(Environment.SpecialFolder folderType, out string strResult, CNorvevelProductInformation.FolderType fType = CNorvevelProductInformation.FolderType.eProductDefalut)
        {
            if (folderType == Environment.SpecialFolder.LocalApplicationData)
            {
                return CNorvevelProductInformation.GetRegUserPath(out strResult, fType);
            }

            strResult = Environment.GetFolderPath(folderType);
            if (!string.IsNullOrEmpty(strResult))
            {
                strResult = EnsureTrailingBackslash(strResult);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads a string value under the local-machine hive. A missing key, a non-string value or
        /// an empty string all give false with an empty result; otherwise the result is the value
        /// with a trailing backslash.
        /// </summary>
        private static bool TryGetRegistryFolderPath(string keyPath, string valueName, out string result)
        {
            result = string.Empty;
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    var value = key.GetValue(valueName) as string;
                    if (value != null && !string.IsNullOrEmpty(value))
                    {
                        result = EnsureTrailingBackslash(value);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Appends a backslash only when one is absent, so applying it twice leaves the path
        /// unchanged.
        /// </summary>
        private static string EnsureTrailingBackslash(string path)
        {
            return path.EndsWith("\\") ? path : path + "\\";
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class CNorvevelProductInformation
    {
        /// <summary>
        /// eProductDefalut and eKorya28 map to the same registry subkey in RegistryPaths.
        /// </summary>
        public enum FolderType
        {
            eProductDefalut, // = runningexe
            eXProV6,
            eXProV5,
            eXProV4,
            eXProV3,
            eKorya28,
            eKorya26,
            eKorya25,
            eKorya24,
            eKorya22,
            eKorya21,
            eKorya20,
            eKorya19,
            eKorya18,
            eKorya17,
            eKorya16,
            eKorya15,
            eKorya14,
            eKorya13,
            eKorya12,
            eKorya11,
            eKorya10,
            eKorya9,
            eKorya8,
            eKorya7,
            eMulti2,
            eKorya6,
            eKorya5,
        }

        /// <summary>
        /// Pairs each FolderType with a subkey path below the hive root and the value name read
        /// from it. Every FolderType member has an entry, and all of them use UserPathRoot. The
        /// same table serves both the local-machine and the current-user lookups.
        /// </summary>
        private static readonly Dictionary<FolderType, (string SubKey, string ValueName)> RegistryPaths = new Dictionary<FolderType, (string, string)>
        {
            { FolderType.eProductDefalut, (@"SOFTWARE\DalleTia_Corp\KoryaV28\ProductInfo", "UserPathRoot") },
            { FolderType.eXProV6, (@"SOFTWARE\DalleTia_Corp\XProV6\ProductInfo", "UserPathRoot") },
            { FolderType.eXProV5, (@"SOFTWARE\DalleTia_Corp\XProV5\ProductInfo", "UserPathRoot") },
            { FolderType.eXProV4, (@"SOFTWARE\DalleTia_Corp\XProV4\ProductInfo", "UserPathRoot") },
            { FolderType.eXProV3, (@"SOFTWARE\DalleTia\LVPro\ProductInfo", "UserPathRoot") },
            { FolderType.eKorya28, (@"SOFTWARE\DalleTia_Corp\KoryaV28\ProductInfo", "UserPathRoot") },         // KW28
            { FolderType.eKorya26, (@"SOFTWARE\DalleTia_Corp\KoryaV26\ProductInfo", "UserPathRoot") },         // KW26
            { FolderType.eKorya25, (@"SOFTWARE\DalleTia_Corp\KoryaV25\ProductInfo", "UserPathRoot") },         // KW25
            { FolderType.eKorya24, (@"SOFTWARE\DalleTia_Corp\KoryaV24\ProductInfo", "UserPathRoot") },         // KW24
            { FolderType.eKorya22, (@"SOFTWARE\DalleTia_Corp\KoryaV22\ProductInfo", "UserPathRoot") },         // KW22
            { FolderType.eKorya21, (@"SOFTWARE\DalleTia_Corp\KoryaV21\ProductInfo", "UserPathRoot") },         // KW21
            { FolderType.eKorya20, (@"SOFTWARE\DalleTia_Corp\KoryaV20\ProductInfo", "UserPathRoot") },         // KW20
            { FolderType.eKorya19, (@"SOFTWARE\DalleTia_Corp\KoryaV19\ProductInfo", "UserPathRoot") },         // KW19
            { FolderType.eKorya18, (@"SOFTWARE\DalleTia_Corp\KoryaV18\ProductInfo", "UserPathRoot") },         // KW18
            { FolderType.eKorya17, (@"SOFTWARE\DalleTia_Corp\KoryaV17\ProductInfo", "UserPathRoot") },         // KW17
            { FolderType.eKorya16, (@"SOFTWARE\DalleTia_Corp\KoryaV16\ProductInfo", "UserPathRoot") },         // KW16
            { FolderType.eKorya15, (@"SOFTWARE\DalleTia_Corp\KoryaV15\ProductInfo", "UserPathRoot") },         // KW15
            { FolderType.eKorya14, (@"SOFTWARE\DalleTia_Corp\KoryaV14\ProductInfo", "UserPathRoot") },         // KW14
            { FolderType.eKorya13, (@"SOFTWARE\DalleTia_Corp\KoryaV13\ProductInfo", "UserPathRoot") },         // KW13
            { FolderType.eKorya12, (@"SOFTWARE\DalleTia_Corp\KoryaV12\ProductInfo", "UserPathRoot") },         // KW12
            { FolderType.eKorya11, (@"SOFTWARE\DalleTia_Corp\KoryaV11\ProductInfo", "UserPathRoot") },         // KW11
            { FolderType.eKorya10, (@"SOFTWARE\DalleTia_Corp\KoryaV10\ProductInfo", "UserPathRoot") },         // KW10
            { FolderType.eKorya9, (@"SOFTWARE\DalleTia_Corp\KoryaV9\ProductInfo", "UserPathRoot") },           // KW09
            { FolderType.eKorya8, (@"SOFTWARE\DalleTia_Corp\KoryaV8\ProductInfo", "UserPathRoot") },           // HotKoreanWriter08
            { FolderType.eKorya7, (@"SOFTWARE\DalleTia_Corp\KoryaV7\ProductInfo", "UserPathRoot") },           // HotKoreanWriter07
            { FolderType.eMulti2, (@"SOFTWARE\DalleTia Corp.\KoryaV6Multi\ProductInfo", "UserPathRoot") },          // HotKoreanWriter06Multi
            { FolderType.eKorya6, (@"SOFTWARE\DalleTia Corp.\KoryaV6\ProductInfo", "UserPathRoot") },           // HotKoreanWriter06
            { FolderType.eKorya5, (@"Software\DalleTia\KoryaIP", "UserPathRoot") }                      // HotKoreanWriter
        };

        /// <summary>
        /// Reads from the local-machine hive. A FolderType without an entry, possible only through
        /// a cast, skips the read and returns true with an empty path. Otherwise, a missing key or
        /// an empty value returns false.
        /// </summary>
        public static bool GetRegDataPath(out string strDataPath, FolderType fType = FolderType.eProductDefalut, bool addShare = true)
        {
            strDataPath = string.Empty;

            if (RegistryPaths.TryGetValue(fType, out var regPath))
            {
                if (!TryGetRegistryValue(Microsoft.Win32.Registry.LocalMachine, regPath.SubKey, regPath.ValueName, out strDataPath))
                {
                    return false;
                }
            }

            // Adds a trailing backslash so callers can append folder names; an empty path stays
            // empty.
            if (!string.IsNullOrEmpty(strDataPath) && !strDataPath.EndsWith("\\"))
            {
                strDataPath += "\\";
            }

            return true;
        }

        /// <summary>
        /// Same lookup as GetRegDataPath, but against the current-user hive, so the two hives can
        /// hold different values under identical subkeys.
        /// </summary>
        public static bool GetRegUserPath(out string strUserPath, FolderType fType = FolderType.eProductDefalut)
        {
            strUserPath = string.Empty;

            if (RegistryPaths.TryGetValue(fType, out var regPath))
            {
                if (!TryGetRegistryValue(Microsoft.Win32.Registry.CurrentUser, regPath.SubKey, regPath.ValueName, out strUserPath))
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(strUserPath) && !strUserPath.EndsWith("\\"))
            {
                strUserPath += "\\";
            }

            return true;
        }

        /// <summary>
        /// Only a non-empty string value counts, because any other type makes the `as` cast yield
        /// null. The key is opened read-only and closed by the using block.
        /// </summary>
        private static bool TryGetRegistryValue(Microsoft.Win32.RegistryKey root, string subKey, string valueName, out string result)
        {
            result = string.Empty;
            using (var key = root.OpenSubKey(subKey))
            {
                if (key != null)
                {
                    var value = key.GetValue(valueName) as string;
                    if (value != null && !string.IsNullOrEmpty(value))
                    {
                        result = value;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
