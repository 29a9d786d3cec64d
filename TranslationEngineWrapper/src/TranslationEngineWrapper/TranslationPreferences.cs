using SelraNix;
using SelraNix.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace TranslationEngineWrapper
{
	/// <summary>
	/// The preferences of an LVMultiHttpTranslationEngine, kept in memory: string values by name.
	/// The dictionaries are Dictionary_0, Dictionary_1, ... in order (a name, or a file URL); the
	/// kind of a dictionary is told by its suffix, one of the engine's EngineDefs suffixes given in
	/// the order system, technical, user, TMA, SEF, pre-edit, post-edit, system TMA. A style is
	/// saved and loaded through IPersistStream.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class LVMultiHttpTranslationPreferences : ITranslationPreferences3, IPersistStream
	{
		private readonly Dictionary<string, string> fPrefs = new Dictionary<string, string>();
		private readonly string[] fSuffixes;
		private uint fChangeCount;
		private uint fSavedChangeCount;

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

		public void GetClassID(out Guid pClassID)
		{
			pClassID = GetType().GUID;
		}

		/// <summary>
		/// S_OK (0) when a preference changed since the last load or clearing save, else S_FALSE (1).
		/// </summary>
		public int IsDirty()
		{
			return fChangeCount != fSavedChangeCount ? 0 : 1;
		}

		/// <summary>
		/// Replaces every preference with those of the stream, read as Save writes them.
		/// </summary>
		public void Load(IStream pStm)
		{
			byte[] size = new byte[4];
			pStm.Read(size, size.Length, IntPtr.Zero);
			byte[] data = new byte[BitConverter.ToInt32(size, 0)];
			pStm.Read(data, data.Length, IntPtr.Zero);
			fPrefs.Clear();
			using (var reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
			{
				for (int count = reader.ReadInt32(); count > 0; count--)
				{
					fPrefs[reader.ReadString()] = reader.ReadString();
				}
			}
			IncrementChangeCount();
			fSavedChangeCount = fChangeCount;
		}

		public void Save(IStream pStm, bool fClearDirty)
		{
			byte[] data = Serialize();
			pStm.Write(data, data.Length, IntPtr.Zero);
			if (fClearDirty)
			{
				fSavedChangeCount = fChangeCount;
			}
		}

		public void GetSizeMax(out long pcbSize)
		{
			pcbSize = Serialize().Length;
		}

		/// <summary>
		/// The byte count of the rest (4 bytes), then the number of preferences and each tag with its
		/// value, as a BinaryWriter writes them in UTF-8.
		/// </summary>
		private byte[] Serialize()
		{
			var buffer = new MemoryStream();
			using (var writer = new BinaryWriter(buffer, Encoding.UTF8))
			{
				writer.Write(0);
				writer.Write(fPrefs.Count);
				foreach (var pref in fPrefs)
				{
					writer.Write(pref.Key);
					writer.Write(pref.Value);
				}
				writer.Seek(0, SeekOrigin.Begin);
				writer.Write((int)buffer.Length - 4);
			}
			return buffer.ToArray();
		}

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
