using LanroRel;
using SelraNix;
using SelraNix.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper
{
	/// <summary>
	/// What the registered engines share: ITranslationEngine3 over LanroRel.LVMultiHttp for one
	/// language pair. Japanese to English goes through TransJE with the user dictionaries of the
	/// preferences (Dictionary_N) as glossary; a pair of languages that the NiuTrans server knows
	/// (English, Japanese) through NiuTranslateSentence; any other pair through the Argos server,
	/// with the ISO codes of the two languages.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public abstract class LVMultiHttpTranslationEngine : ITranslationEngine3
	{
		private readonly LVMultiHttp fHttp = new LVMultiHttp();
		private readonly LVMultiHttpEngineSpecification fSpecification;
		private readonly string[] fDictionarySuffixes;
		private readonly string[] fDefaultDictionaries;

		/// <param name="dictionarySuffixes">EngineDefs suffixes: system, technical, user, TMA, SEF, pre-edit, post-edit, system TMA.</param>
		/// <param name="defaultDictionaries">The dictionaries of the default preferences, in order.</param>
		protected LVMultiHttpTranslationEngine(LVMultiHttpEngineSpecification specification, string[] dictionarySuffixes, params string[] defaultDictionaries)
		{
			fSpecification = specification;
			fDictionarySuffixes = dictionarySuffixes;
			fDefaultDictionaries = defaultDictionaries;
			fHttp.InitJE();
			Preferences = GetDefaultPreferences();
		}

		public object TranslationEngineSpecification
		{
			get { return fSpecification; }
		}

		public object ShallowClone()
		{
			throw new NotImplementedException();
		}

		public object Preferences { get; set; }

		public object ErrorInterface { get; set; }

		public object GetDefaultPreferences()
		{
			var prefs = new LVMultiHttpTranslationPreferences(fDictionarySuffixes);
			new TranslationPreferencesHelper(prefs).SetListOfMangledDictionaries(fDefaultDictionaries.ToList());
			return prefs;
		}

		public string Translate(string sourceText)
		{
			string src = fSpecification.SourceLanguage;
			string trg = fSpecification.TargetLanguage;

			if (src == AppStrings.kJapaneseDisplayName && trg == AppStrings.kEnglishDisplayName)
			{
				fHttp.CheckAndLaunchNiutransSdk();
				List<string> userDictionaries = new TranslationPreferencesHelper(Preferences).GetMangledListOfUDs();
				object dictIDs = null, srcStarts = null, srcLengths = null, trgStarts = null, trgLengths = null;
				return fHttp.TransJE(src, trg, sourceText, ref dictIDs, ref srcStarts, ref srcLengths, ref trgStarts, ref trgLengths,
					userDictionaries.Count > 0 ? userDictionaries : null);
			}

			// NiuTrans takes the languages that DisplayNameToISOLanguageName maps.
			if (AppStrings.DisplayNameToISOLanguageName(src) != src && AppStrings.DisplayNameToISOLanguageName(trg) != trg)
			{
				fHttp.CheckAndLaunchNiutransSdk();
				return fHttp.NiuTranslateSentence(src, trg, sourceText);
			}

			return fHttp.SyncTranslateSentenceV2(EngineCoreInfo.getLangCode(src), EngineCoreInfo.getLangCode(trg), sourceText);
		}

		public string TranslateOneSentence(string sourceText)
		{
			return Translate(sourceText);
		}

		public object StartTranslation(object translationSource, object translationSink, object translationProgress, object startContext)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// The specification an engine gives of itself (ITranslationEngine3.TranslationEngineSpecification).
	/// No editor applet is registered for these engines, so the editor ProgIDs are empty.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class LVMultiHttpEngineSpecification : ITranslationEngineSpecification
	{
		public LVMultiHttpEngineSpecification(string fullName, string versionIndependentFullName, string familyName, string majorVersionName,
			string languagePair, string sourceLanguage, string targetLanguage, string translationEngineProgID)
		{
			FullName = fullName;
			VersionIndependentFullName = versionIndependentFullName;
			FamilyName = familyName;
			MajorVersionName = majorVersionName;
			LanguagePair = languagePair;
			SourceLanguage = sourceLanguage;
			TargetLanguage = targetLanguage;
			TranslationEngineProgID = translationEngineProgID;
		}

		public string FullName { get; }

		public string VersionIndependentFullName { get; }

		public string FamilyName { get; }

		public string MajorVersionName { get; }

		/// <summary>
		/// The full name and the version of this assembly.
		/// </summary>
		public string DetailedVersionInfo
		{
			get { return FullName + " (" + typeof(LVMultiHttpEngineSpecification).Assembly.GetName().Version + ")"; }
		}

		public string LanguagePair { get; }

		public string SourceLanguage { get; }

		public string TargetLanguage { get; }

		public string TranslationEngineProgID { get; }

		public string PreferencesEditorProgID => string.Empty;

		public string DictionaryBrowserProgID => string.Empty;

		public string UserDictionaryEditorProgID => string.Empty;

		public string TMAEditorProgID => string.Empty;

		public string FuzzyMatchEditorProgID => string.Empty;

		public object GetRemoteTranslationEngine()
		{
			return Microsoft.VisualBasic.Interaction.CreateObject(TranslationEngineProgID);
		}
	}

	/// <summary>
	/// Korya2026 J to E Translation Engine (EngineDefs, EngineVersions).
	/// </summary>
	[ComVisible(true)]
	[Guid(CLSIDs.kJETranslationEngine_TranslationEngine)]
	[ProgId(kProgID)]
	[ClassInterface(ClassInterfaceType.None)]
	public class JETranslationEngine : LVMultiHttpTranslationEngine
	{
		private const string kProgID = "K28JETranslationEngine.TranslationEngine";

		public JETranslationEngine()
			: base(new LVMultiHttpEngineSpecification(EngineVersions.kFullName, EngineVersions.kVersionIndependentFullName, EngineVersions.kFamilyName,
					EngineVersions.kMajorVersionName, EngineVersions.kLangPair, EngineVersions.kSourceLanguage, EngineVersions.kTargetLanguage, kProgID),
				new[] { EngineDefs.kSuffixSysDict, EngineDefs.kSuffixTechDict, EngineDefs.kSuffixUserDict, EngineDefs.kSuffixUserTMA,
					EngineDefs.kSuffixSEFDict, EngineDefs.kSuffixPreEditDict, EngineDefs.kSuffixPostEditDict, EngineDefs.kSuffixSysTMA },
				EngineDefs.kdBuiltinUserDictName + EngineDefs.kSuffixUserDict, EngineDefs.kSysDictName)
		{
		}
	}

	/// <summary>
	/// Korya2026 E to J Translation Engine (EtoJ.EngineDefs, EtoJ.EngineVersions).
	/// </summary>
	[ComVisible(true)]
	[Guid(CLSIDs.kEJTranslationEngine_TranslationEngine)]
	[ProgId(kProgID)]
	[ClassInterface(ClassInterfaceType.None)]
	public class EJTranslationEngine : LVMultiHttpTranslationEngine
	{
		private const string kProgID = "K28EJTranslationEngine.TranslationEngine";

		public EJTranslationEngine()
			: base(new LVMultiHttpEngineSpecification(EtoJ.EngineVersions.kFullName, EtoJ.EngineVersions.kVersionIndependentFullName, EtoJ.EngineVersions.kFamilyName,
					EtoJ.EngineVersions.kMajorVersionName, EtoJ.EngineVersions.kLangPair, EtoJ.EngineVersions.kSourceLanguage, EtoJ.EngineVersions.kTargetLanguage, kProgID),
				new[] { EtoJ.EngineDefs.kSuffixSysDict, EtoJ.EngineDefs.kSuffixTechDict, EtoJ.EngineDefs.kSuffixUserDict, EtoJ.EngineDefs.kSuffixUserTMA,
					EtoJ.EngineDefs.kSuffixSEFDict, EtoJ.EngineDefs.kSuffixPreEditDict, EtoJ.EngineDefs.kSuffixPostEditDict, EtoJ.EngineDefs.kSuffixSysTMA },
				EtoJ.EngineDefs.kdBuiltinUserDictName + EtoJ.EngineDefs.kSuffixUserDict, EtoJ.EngineDefs.kSysDictName)
		{
		}
	}

	/// <summary>
	/// Korya2026 E to Cs Translation Engine (English to simplified Chinese); it has no dictionaries.
	/// </summary>
	[ComVisible(true)]
	[Guid(CLSIDs.kECsTranslationEngine_TranslationEngine)]
	[ProgId(kProgID)]
	[ClassInterface(ClassInterfaceType.None)]
	public class ECsTranslationEngine : LVMultiHttpTranslationEngine
	{
		private const string kProgID = "K28ECsTranslationEngine.TranslationEngine";

		public ECsTranslationEngine()
			: base(new LVMultiHttpEngineSpecification("Korya2026 E to Cs Translation Engine 18.0", "Korya2026 E to Cs Translation Engine", "Korya2026",
					"1.0", "English to ChineseS", "English", "ChineseS", kProgID),
				new string[0])
		{
		}
	}

	/// <summary>
	/// Korya2026 E to F Translation Engine (English to French); it has no dictionaries.
	/// </summary>
	[ComVisible(true)]
	[Guid(CLSIDs.kEFTranslationEngine_TranslationEngine)]
	[ProgId(kProgID)]
	[ClassInterface(ClassInterfaceType.None)]
	public class EFTranslationEngine : LVMultiHttpTranslationEngine
	{
		private const string kProgID = "K28EFTranslationEngine.TranslationEngine";

		public EFTranslationEngine()
			: base(new LVMultiHttpEngineSpecification("Korya2026 E to F Translation Engine 5.0", "Korya2026 E to F Translation Engine", "Korya2026",
					"5.0", "English to French", "English", "French", kProgID),
				new string[0])
		{
		}
	}
}
