using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using SelraNix.Interfaces;
using SelraNix.Utils;

//=============================================================================
//
//  Configuration tokens look like this:
//      "{PairName}->{EngineName}::{Version}"
//  or:
//      "English to Japanese->Lac Plus Plus::**LATEST**"
//
//=============================================================================

namespace SolviDex
{
    /// <summary>
    /// Holds one configuration string per language pair, in the "{Pair}-&gt;{Engine}::{Version}"
    /// form shown above. It is loaded from and saved to the engine preferences under the
    /// kPreferencesPrefix list.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EngineConfigurationInfo
    {
        public static readonly string kPairAndEngineSeparator       = "->";                 // Separates the language pair name from the vendor in a config string
        public static readonly string kEngineAndVersionSeparator    = "::";                 // Separates the vendor from the version in a config string
        /// <summary>
        /// Stored in place of a version number; ParseEngineConfigurationString sets useLatest only
        /// on an exact match of this text.
        /// </summary>
        public static readonly string kLatestFlag                   = "**LATEST**";         // Tells whether the specified config should use the latest version
        public static readonly string kPreferencesPrefix            = "EngineConfig_";

        public static string BuildEngineConfigurationString(string languagePair, string engine, string version, bool useLatest)
        {
            // Example: ("English to Japanese", "Lac Plus Plus", any version, true) gives "English
            // to Japanese->Lac Plus Plus::**LATEST**". When useLatest is true the version argument
            // is dropped entirely.
            string combined = languagePair + kPairAndEngineSeparator + engine + kEngineAndVersionSeparator;
            combined = combined + ((useLatest == true) ? kLatestFlag : version);
            return combined;
        }

        // Always builds a configuration that uses the latest version.
        public static string BuildEngineConfigurationString(string languagePair, string engine)
        {
            return BuildEngineConfigurationString(languagePair, engine, string.Empty, true);
        }

        /// <summary>
        /// Returns true only when both separators are found. The first "-&gt;" and the first "::"
        /// are used, so a pair name must not contain "-&gt;" and neither name may contain "::". A
        /// "::" placed before the "-&gt;" gives a negative Substring length and throws. When
        /// "-&gt;" is present but "::" is not, languagePair is still filled in although the method
        /// returns false.
        /// </summary>
        public static bool ParseEngineConfigurationString(string configString, out string languagePair, out string engine, out string version, out bool useLatest)
        {
            // Initialize
            languagePair = string.Empty;
            engine = string.Empty;
            version = string.Empty;
            useLatest = false;
            bool retVal = false;

            // Find the separator between the language pair and the vendor
            int vendorStart = configString.IndexOf(kPairAndEngineSeparator);
            if (vendorStart != -1)
            {
                // Separate out the language pair name
                languagePair = configString.Substring(0, vendorStart);

                // Find the separator between the vendor and the version
                int versionStart = configString.IndexOf(kEngineAndVersionSeparator);
                if (versionStart != -1)
                {
                    // Separate out the vendor name
                    int vendorBegin = vendorStart + kPairAndEngineSeparator.Length;
                    // The engine is the text between the end of "->" and the start of "::". For
                    // the sample string this is "Lac Plus Plus".
                    engine = configString.Substring(vendorBegin, versionStart - vendorBegin);

                    // Separate out the version (or latest flag)
                    version = configString.Substring(versionStart + kEngineAndVersionSeparator.Length);
                    useLatest = (version == kLatestFlag);
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Only the useLatest path resolves an engine. In that case it looks up the engine by its
        /// version-independent name, and the pair and version are not used. With useLatest false,
        /// or with no locator, the result is null.
        /// </summary>
        public static ITranslationEngineSpecification GetEngine(string languagePair, string engine, string version, bool useLatest)
        {
            ITranslationEngineLocator3 locator = MyGetDefaultTranslationEngineLocator();
            if (useLatest && locator != null)
            {
                return locator.GetLatestForVersionIndependentFullName(engine) as ITranslationEngineSpecification;
            }
            return null;
        }

        /// <summary>
        /// Reads the stored preferences afresh on every call, so this reflects the registry rather
        /// than any EngineConfigurationInfo instance a caller holds in memory.
        /// </summary>
        public static ITranslationEngineSpecification GetEngine(string languagePair)
        {
            EngineConfigurationInfo configInfo = new EngineConfigurationInfo();
            configInfo.ResetConfigurations();
            return configInfo.GetEngine_(languagePair);
        }

        public EngineConfigurationInfo()
        {
            fConfigurations = new List<string>();
        }

        /// <summary>
        /// Read replaces fConfigurations with whatever the preferences hold, so nothing added in
        /// memory since the last Write survives this call.
        /// </summary>
        public void ResetConfigurations()
        {
            this.RemoveAllConfiguration();

            LVPrefsFile_TranslationEnginePrefs prefs = new LVPrefsFile_TranslationEnginePrefs();
            Read(prefs);
        }

        public string FindConfiguration(string languagePair)
        {
            int index = FindConfigurationIndex(languagePair);
            if (index == -1)
                return string.Empty;
            return fConfigurations[index];
        }

        /// <summary>
        /// Keeps one entry per pair: an existing entry for the same pair is overwritten in place,
        /// keeping its position. A string that cannot be parsed throws InvalidOperationException
        /// and leaves the list unchanged.
        /// </summary>
        public void AddConfiguration(string configuration)
        {
            string aLanguagePair;
            string aVendor;
            string aVersion;
            bool aUseLatest;

            if (ParseEngineConfigurationString(configuration, out aLanguagePair, out aVendor, out aVersion, out aUseLatest))
            {
                int index = this.FindConfigurationIndex(aLanguagePair);
                if (index != -1)
                {
                    fConfigurations[index] = configuration;
                }
                else
                {
                    fConfigurations.Add(configuration);
                }
            }
            else
            {
                throw new InvalidOperationException("Invalid configuration string provided.");
            }
        }

        /// <summary>
        /// Appends without looking for an existing entry. FindConfigurationIndex returns the first
        /// match, so any earlier entry for the same pair still wins.
        /// </summary>
        public void AddConfiguration(string languagePair, string vendor)
        {
            string config = BuildEngineConfigurationString(languagePair, vendor);
            fConfigurations.Add(config);
        }

        public void AddConfiguration(string languagePair, string vendor, string version, bool useLatest = false)
        {
            string config = BuildEngineConfigurationString(languagePair, vendor, version, useLatest);
            fConfigurations.Add(config);
        }

        public void RemoveConfiguration(string languagePair)
        {
            int index = this.FindConfigurationIndex(languagePair);
            if (index != -1)
                fConfigurations.RemoveAt(index);
        }

        /// <summary>
        /// Linear scan with ordinal, case-sensitive pair comparison. Entries that fail to parse are
        /// skipped rather than removed. Returns -1 when nothing matches or the list is empty.
        /// </summary>
        public int FindConfigurationIndex(string targetLanguagePair)
        {
            int index = 0;
            while (index < fConfigurations.Count)
            {
                string configuration = fConfigurations[index];

                string aLanguagePair;
                string aVendor;
                string aVersion;
                bool aUseLatest;

                if (ParseEngineConfigurationString(configuration, out aLanguagePair, out aVendor, out aVersion, out aUseLatest))
                {
                    if (aLanguagePair == targetLanguagePair)
                    {
                        return index;
                    }
                }

                index++;
            }

            return -1;
        }

        public void RemoveAllConfiguration()
        {
            fConfigurations.Clear();
        }

        // Returns a copy of the list of configuration strings.
        public List<string> GetConfigurations()
        {
            return new List<string>(fConfigurations);
        }

        /// <summary>
        /// An explicit configuration takes precedence. Without one, the first name the locator
        /// lists for the pair is resolved to its latest version.
        /// </summary>
        public ITranslationEngineSpecification GetEngine_(string languagePair)
        {
            string configString = FindConfiguration(languagePair);
            if (string.IsNullOrEmpty(configString))
            {
                /* K28 Custom -- If none specified, then ask the 
                 * engine locator for a preferred engine to use.
                 */
                ITranslationEngineLocator3 spLocator = MyGetDefaultTranslationEngineLocator();
                if (spLocator != null)
                {
                    var asBSTRs = spLocator.GetAllVersionIndependentFullNamesForLanguagePair(languagePair, true);
                    // Assumes the locator hands back an object array. Null elements become empty
                    // strings so that the list keeps its positions.
                    var items = (from item in (object[])asBSTRs
                                 select item?.ToString() ?? "")
                                 .ToList();

                    if (items.Count > 0)
                    {
                        return spLocator.GetLatestForVersionIndependentFullName(items[0]) as ITranslationEngineSpecification;
                    }
                }
            }

            // If the locator is null or lists no names, configString is still empty here. Parsing
            // then fails and the method returns null.
            string pair, vendor, version;
            bool useLatest;
	        if ( ParseEngineConfigurationString(configString, out pair, out vendor, out version, out useLatest) )
            {
                return EngineConfigurationInfo.GetEngine(pair, vendor, version, useLatest);
            }
	        return null;
        }

        public void Read(RegistryInterface prefs)
        {
            fConfigurations = RegistryHelper.LookupPrefList<string>(prefs, kPreferencesPrefix);
        }

        public void Write(RegistryInterface prefs)
        {
            // The stored list is removed before it is rewritten, so the stored list is replaced as
            // a whole rather than merged with the old one.
            RegistryHelper.RemovePrefList<string>(prefs, kPreferencesPrefix);
            RegistryHelper.StorePrefList<string>(prefs, kPreferencesPrefix, fConfigurations);
        }

        List<string> fConfigurations;

        /// <summary>
        /// May return null when the locator COM class cannot be created; callers in this class test
        /// for that.
        /// </summary>
        public static ITranslationEngineLocator3 MyGetDefaultTranslationEngineLocator()
        {
            return RALNONOHelperGlobals.GetDefaultTranslationEngineLocator();
        }
    }
}
