/*
 * Reads and writes typed preference values under one registry key and leaves it to subclasses how
 * that key is obtained and released. The base-class operations bracket their work with
 * GetSectionKey and ReleaseSectionKey. This lets RegistryInterfaceOnKey reuse a key it holds for
 * its whole lifetime, while RegistryInterfaceImpl opens a fresh key on each call and closes it
 * afterwards. GetRegistryPrefNames uses a temporary RegistryInterfaceOnKey to list a subkey's
 * value names.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace SelraNix.Utils {
	public abstract class RegistryInterface {
		public abstract RegistryKey GetSectionKey();

		public abstract void ReleaseSectionKey(RegistryKey key);

		/// <summary>
		/// Returns an empty list when parentKey is null or listing throws, and [""] when the subkey
		/// is missing. Otherwise it returns the value names sorted with exactly one "", which
		/// stands for the key's default value and sorts first.
		/// </summary>
		public static List<string> GetRegistryPrefNames(RegistryKey parentKey, string engineName) {
			var names = new List<string>();

			try {
                if (parentKey != null) {
                    using (var key = parentKey.OpenSubKey(engineName)) {
                        if (key != null) {
                            var rootedRegistryPrefs = new RegistryInterfaceOnKey(key);
                            try {
                                try {
                                    names = rootedRegistryPrefs.GetSubValues();
                                    if (names.Contains("")) {
                                        names.Remove("");
                                    }
                                    names.Insert(0, "");
                                    names.Sort();
                                }
                                catch (Exception) {
                                }
                            }
                            finally {
                                // Detach drops the wrapper's reference, so the key is disposed
                                // only by the using block and never by the wrapper.
                                rootedRegistryPrefs.Detach();
                            }
                        }
                        else {
                            names.Add("");
                        }
                    }
                }
			}
			catch (Exception) {
			}

			return names;
		}

		/// <summary>
		/// Returns false when the value is missing or is not a string, so a DWORD stored under the
		/// same name does not count.
		/// </summary>
		public virtual bool LookupPref(string prefName, out string value) {
			var key = this.GetSectionKey();
			value = key.GetValue(prefName) as string;
			this.ReleaseSectionKey(key);
			return value != null;
		}

		/// <summary>
		/// Only values the registry returns as int, that is DWORD values, succeed. QWORD values
		/// arrive as long and give false with value 0.
		/// </summary>
		public virtual bool LookupPref(string prefName, out int value) {
			var key = this.GetSectionKey();
			var rawValue = key.GetValue(prefName);
			this.ReleaseSectionKey(key);

			if (rawValue is int intValue) {
				value = intValue;
				return true;
			}

			value = 0;
			return false;
		}

		/// <summary>
		/// Any nonzero DWORD reads as true, and StorePref(bool) writes 1 or 0 to match.
		/// </summary>
		public virtual bool LookupPref(string prefName, out bool value) {
			if (LookupPref(prefName, out int intValue)) {
				value = intValue != 0;
				return true;
			}

			value = false;
			return false;
		}

		/// <summary>
		/// Unlike the other lookups, this one checks prefName and the key for null. A null key
		/// returns false without calling ReleaseSectionKey.
		/// </summary>
		public bool LookupPref(string prefName, out byte[] resultData) {
			resultData = null;

			if (prefName is null) {
				throw new ArgumentNullException(nameof(prefName));
			}

			var key = GetSectionKey();
			if (key is null) {
				return false;
			}

			try {
                var value = key.GetValue(prefName, null) as byte[];
				if (value != null) {
					resultData = value;
					return true;
				}
			}
			finally {
				ReleaseSectionKey(key);
			}

			return false;
		}

		public virtual void StorePref(string prefName, string value) {
			var key = this.GetSectionKey();
			try {
				key.SetValue(prefName, value, RegistryValueKind.String);
			}
			finally {
				this.ReleaseSectionKey(key);
			}
		}

		public virtual void StorePref(string prefName, int value) {
			var key = this.GetSectionKey();
			try {
				key.SetValue(prefName, value, RegistryValueKind.DWord);
			}
			finally {
				this.ReleaseSectionKey(key);
			}
		}

		public virtual void StorePref(string prefName, bool value) {
			this.StorePref(prefName, value ? 1 : 0);
		}

		public virtual void StorePref(string prefName, byte[] data) {
			var key = GetSectionKey();
			try {
				key.SetValue(prefName, data, RegistryValueKind.Binary);
			}
			finally {
				ReleaseSectionKey(key);
			}
		}

		/// <summary>
		/// DeleteValue is told not to throw for a missing value, and any other failure is also
		/// swallowed before the key is released.
		/// </summary>
		public virtual void RemovePref(string prefName) {
			var key = GetSectionKey();

			try {
				key.DeleteValue(prefName, false);
			}
			catch {
			}

			ReleaseSectionKey(key);
		}

		public virtual List<string> GetSubKeys() {
			var keyNames = new List<string>();

			var key = this.GetSectionKey();

			foreach (var valueName in key.GetSubKeyNames()) {
				keyNames.Add(valueName);
			}

			this.ReleaseSectionKey(key);
			return keyNames;
		}

		public virtual List<string> GetSubValues() {
			var valueNames = new List<string>();

			var key = this.GetSectionKey();

			foreach (var valueName in key.GetValueNames()) {
				valueNames.Add(valueName);
			}

			this.ReleaseSectionKey(key);
			return valueNames;
		}

		/// <summary>
		/// Deletes every subkey tree whose name starts with subKeyPrefix, ignoring case: prefix eng
		/// removes Engine1 and ENG_X.
		/// </summary>
		public virtual void DeleteAllSubKeys(string subKeyPrefix) {
			var key = this.GetSectionKey();

			try {
				foreach (var subKeyName in key.GetSubKeyNames()) {
					if (subKeyName.StartsWith(subKeyPrefix,
						StringComparison.OrdinalIgnoreCase)) {
						key.DeleteSubKeyTree(subKeyName, false);
					}
				}
			}
			finally {
				this.ReleaseSectionKey(key);
			}
		}

		public virtual void DeleteAllSubKeys() {
			var key = this.GetSectionKey();

			try {
				foreach (var subKeyName in key.GetSubKeyNames()) {
					key.DeleteSubKeyTree(subKeyName, false);
				}
			}
			finally {
				this.ReleaseSectionKey(key);
			}
		}
	}

	/// <summary>
	/// Hands out the same caller-supplied key on every call. ReleaseSectionKey does nothing, so the
	/// key stays open until Dispose.
	/// </summary>
	public class RegistryInterfaceOnKey : RegistryInterface, IDisposable {
		RegistryKey fSectionKey;

		#region IDisposable Support

		private bool disposedValue = false; // To detect redundant calls

		public RegistryInterfaceOnKey(RegistryKey sectionKey) {
			this.fSectionKey = sectionKey;
		}

		protected virtual void Dispose(bool disposing) {
			if (!disposedValue) {
				if (disposing) {
					if (fSectionKey != null) {
						fSectionKey.Dispose();
						fSectionKey = null;
					}
				}

				disposedValue = true;
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~RegistryInterfaceOnKey() {
		  Dispose(false);
		}
		#endregion

		public override RegistryKey GetSectionKey() {
			return this.fSectionKey;
		}

		public override void ReleaseSectionKey(RegistryKey key) {
		}

		/// <summary>
		/// Forgets the key without closing it and leaves ownership with whoever supplied it; a
		/// later Dispose then has nothing to close.
		/// </summary>
		public void Detach() {
			this.fSectionKey = null;
		}

		/// <summary>
		/// Setting a new key replaces the held one without disposing the old one.
		/// </summary>
		public RegistryKey SectionKey {
			get => fSectionKey;
			set => fSectionKey = value;
		}
	}

	/// <summary>
	/// Opens the section key afresh for each operation and closes it in ReleaseSectionKey.
	/// Read-only instances use OpenSubKey, which returns null for a missing path; writable ones use
	/// CreateSubKey, which creates the path if absent. The base key defaults to the current-user
	/// hive.
	/// </summary>
	public class RegistryInterfaceImpl : RegistryInterface {
		private readonly string _registryPath;
		private readonly RegistryKey _baseKey;
		private readonly bool _writable;

		public RegistryInterfaceImpl(string registryPath, RegistryKey baseKey = null, bool writable = false) {
			_registryPath = registryPath;
			_baseKey = baseKey ?? Registry.CurrentUser;
			_writable = writable;
		}

		public override RegistryKey GetSectionKey() {
			if (!_writable) {
				return _baseKey.OpenSubKey(_registryPath);
			}
			else {
				return _baseKey.CreateSubKey(_registryPath, true);
			}
		}

		public override void ReleaseSectionKey(RegistryKey key) {
			key.Close();
		}
	}
}
