using SelraNix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper
{
	/// <summary>
	/// The preferences of an LVMultiHttpTranslationEngine, kept in memory: string values by name.
	/// The dictionaries are Dictionary_0, Dictionary_1, ... in order (a name, or a file URL); the
	/// kind of a dictionary is told by its suffix, one of the engine's EngineDefs suffixes given in
	/// the order system, technical, user, TMA, SEF, pre-edit, post-edit, system TMA.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class LVMultiHttpTranslationPreferences : ITranslationPreferences3
	{
		private readonly Dictionary<string, string> fPrefs = new Dictionary<string, string>();
		private readonly string[] fSuffixes;
		private uint fChangeCount;

		public LVMultiHttpTranslationPreferences(string[] dictionarySuffixes)
		{
			fSuffixes = dictionarySuffixes;
		}

		/// <summary>
		/// A preference that was never set reads as an empty string.
		/// </summary>
		public string this[string prefName]
		{
			get { return fPrefs.TryGetValue(prefName, out string value) ? value : string.Empty; }
			set
			{
				fPrefs[prefName] = value ?? string.Empty;
				IncrementChangeCount();
			}
		}

		public void ClearPreference(string prefName)
		{
			if (fPrefs.Remove(prefName))
			{
				IncrementChangeCount();
			}
		}

		public void ClearAllPreferences()
		{
			fPrefs.Clear();
			IncrementChangeCount();
		}

		public object PreferenceTags
		{
			get { return fPrefs.Keys.Cast<object>().ToArray(); }
		}

		public void IncrementChangeCount()
		{
			fChangeCount++;
		}

		public uint ChangeCount
		{
			get { return fChangeCount; }
		}

		public object Clone()
		{
			var copy = new LVMultiHttpTranslationPreferences(fSuffixes);
			copy.MergeInPreferences(this);
			return copy;
		}

		/// <summary>
		/// Takes over every preference of the other object, replacing values of the same name.
		/// </summary>
		public void MergeInPreferences(object copyFromPreferenceObject)
		{
			var from = new TranslationPreferencesHelper(copyFromPreferenceObject);
			foreach (string tag in from.GetPreferenceTags())
			{
				this[tag] = from.GetPreference(tag);
			}
		}

		public void Validate(object errorInterface)
		{
			throw new NotImplementedException();
		}

		public void ValidateDictionary(string dictName, object errorInterface)
		{
			throw new NotImplementedException();
		}

		public object DictionarySuffixes
		{
			get { return fSuffixes.Where(suffix => suffix.Length > 0).Cast<object>().ToArray(); }
		}

		public bool IsSystemDictionaryName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 0);

		public bool IsTechnicalDictionaryName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 1);

		public bool IsUserDictionaryName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 2);

		public bool IsTMADictionaryName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 3);

		public bool IsSEFDictionaryName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 4);

		public bool IsPreEditDictionaryName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 5);

		public bool IsPostEditDictionaryName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 6);

		public bool IsSystemTMAName(string dictNameOrSuffix) => HasSuffix(dictNameOrSuffix, 7);

		/// <summary>
		/// An empty suffix (none of that kind) matches no name.
		/// </summary>
		private bool HasSuffix(string dictNameOrSuffix, int kind)
		{
			return kind < fSuffixes.Length && fSuffixes[kind].Length > 0
				&& (dictNameOrSuffix ?? string.Empty).EndsWith(fSuffixes[kind], StringComparison.OrdinalIgnoreCase);
		}
	}
}
