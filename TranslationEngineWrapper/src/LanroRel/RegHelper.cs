/*
 * Reads product settings from the Windows registry: a user path root, the install folder, a port
 * number and a run-entry path. The user path prefers the current-user hive and falls back to the
 * machine hive. Each lookup returns a fallback, an empty string or 8000, when the key or value is
 * missing.
 */
using Microsoft.Win32;
using System;

namespace LanroRel
{
	public class RegHelper
	{
		public const string PRODUCTID = "KoryaV28";
		public static readonly string PRODUCTVER = "28.0";
		public static readonly string PRODUCTNAME = "Korya2026";
		public const string PRODUCTKEY = "K28";

		/// Product Info
		private const string KEY_PRODUCTINFO = "SOFTWARE\\DalleTia_Corp\\KoryaV28\\ProductInfo_ExJ";

		private const string c_regInstallFolderEntry = "InstallFolder";
		private const string c_regUserPathRootEntry = "UserPathRoot";
		private const string NAME_USERPATHROOT = "UserPathRoot";

		/// NMTService Reg 
		private const string KEY_PORTKEY = "SOFTWARE\\DalleTia_Corp\\KoryaV28\\korya-packages";
		private const string c_regPortNumber = "PortNumber";

		private const string KoryaTransWorker_32 = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
		private const string KoryaTransWorker_64 = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";
		private const string c_regKoryaTransWorkerEntry = "K28KoryaTransWorker";

		/// <summary>
		/// Example: with no HKCU value and an HKLM UserPathRoot of "Korya", the result is
		/// &lt;Documents&gt;\Korya. If both values are empty, the result is the empty string.
		/// </summary>
		public string GetProductUserPath()
		{
			RegistryKey headerKey;

			// Only match for current user
			string userPathRoot = GetCurrentUserProductUserPath();
			if (string.IsNullOrEmpty(userPathRoot))
			{
				string userPath = "";
				headerKey = Registry.LocalMachine.OpenSubKey(KEY_PRODUCTINFO);
				if (headerKey != null)
				{
					userPath = (string)headerKey.GetValue(NAME_USERPATHROOT, "");
					headerKey.Close();
				}

				//Default current user
				if (!String.IsNullOrEmpty(userPath))
				{
					// Only the machine value is joined to the user's Personal folder; a
					// current-user value is returned as stored.
					userPathRoot = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + userPath;
				}
			}
			return userPathRoot;
		}

		public string GetCurrentUserProductUserPath()
		{
			RegistryKey headerKey;
			string userPathRoot = "";

			// Only match for current user
			headerKey = Registry.CurrentUser.OpenSubKey(KEY_PRODUCTINFO);
			if (headerKey != null)
			{
				userPathRoot = (string)headerKey.GetValue(NAME_USERPATHROOT, "");
				headerKey.Close();
			}

			return userPathRoot;
		}

		public string GetInstallFolderPath()
		{
			string installFolder = "";

			RegistryKey theRegHeader = Registry.LocalMachine.OpenSubKey(KEY_PRODUCTINFO);
			if (theRegHeader != null)
			{
				installFolder = (string)theRegHeader.GetValue(c_regInstallFolderEntry, "");
				theRegHeader.Close();
			}

			return installFolder;
		}

		public int GetPortNumber()
		{
			int portNumber = 8000;

			// CreateSubKey creates the HKCU key when it is absent, so the first call leaves an
			// empty key behind and returns 8000.
			var theSubKey = Registry.CurrentUser.CreateSubKey(KEY_PORTKEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
			if (theSubKey != null)
			{
				// The cast needs PortNumber to be stored as a DWORD.
				portNumber = (int)theSubKey.GetValue(c_regPortNumber, portNumber);
				theSubKey.Close();
			}

			return portNumber;
		}

		public string KoryaTransWorkerPath()
		{
			// Registry.GetValue takes a full path that starts with the hive name. It returns the
			// empty default when the entry is missing and null when the key doesn't exist.
			return (string)Registry.GetValue(KoryaTransWorker_64, c_regKoryaTransWorkerEntry, "");
		}
	}
}
