using System;
using System.Text;
using SelraNix;
using Microsoft.Win32;

namespace TranslationEngineWrapper
{
	public class CheckRegistrationClass
	{
		/// <summary>
		/// Storage location for registration
		/// </summary>
		private const string _DEMO_EXPIRED_REG_KEY = @"SOFTWARE\TorvaRioSystem\K28147";
		private const string _DEMO_REG_PRODUCT_INFO = @"SOFTWARE\DalleTia_Corp\KoryaV28\ProductInfo_ExJ";

		/// <summary>
		/// Grace period for demo use, expressed in days
		/// </summary>
		private const int kMaxDemoDays = 30;

		/// <summary>
		/// This method determines based on the installed serial number whether we are running
		/// a registered release or not.
		/// </summary>
		/// <returns></returns>
		public static bool PassesRegistrationTest()
		{
			var installSerial = GetInstallSerial();
			if (string.IsNullOrEmpty(installSerial))
			{
				return false;
			}

			// A serial whose twelfth character is 'L', or one ending in a space, passes without
			// the expiry check. The length test guards the index.
			if (installSerial.Length > 11 && installSerial[11] == 'L')
			{
				return true;
			}
			else if (installSerial[installSerial.Length - 1] == ' ')
			{
				return true;
			}

			// Any other serial passes only while the demo record exists and has not expired. A
			// missing record counts as expired.
			return !IsExpired(_DEMO_EXPIRED_REG_KEY);
		}

		public static string GetInstallSerial()
		{
			string installSerial = string.Empty;

			string headerKey = _DEMO_REG_PRODUCT_INFO;
			using (var root = Microsoft.Win32.Registry.LocalMachine)
			using (var subKey = root.OpenSubKey(headerKey, writable: false))
			{
				if (subKey == null)
					return installSerial;

				var rawValue = subKey.GetValue("SerialNo") as string;
				if (rawValue == null)
					return installSerial;

				// Only ASCII a–z are upper-cased. Digits, punctuation and non-ASCII letters are
				// copied unchanged.
				var buff = new StringBuilder(rawValue.Length /* maxLength */);
				foreach (var c in rawValue)
				{
					// Capitalize all characters (i.e. ABC1234567-ssU -> ABC1234567-SSU).
					if ('a' <= c && c <= 'z')
						buff.Append((char)(c - 0x20));
					else
						buff.Append(c);
				}

				installSerial = buff.ToString();
			}
			return installSerial;
		}

		public static bool GetInstallDate(string checkReg, out string installDate, out int demoLimit)
		{
			installDate = string.Empty;
			demoLimit = 0;

			// Uses the 32-bit registry view, so on 64-bit Windows the key is read through WOW64
			// redirection.
			using (var hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
			using (var subKey = hive.OpenSubKey(checkReg))
			{
				if (subKey == null)
				{
					return false;
				}

				// The key's default value holds the install date, and the Num value holds the demo
				// limit. Both must be present.
				var instDate = subKey.GetValue(null) as string;
				if (instDate == null)
				{
					return false;
				}

				installDate = instDate as string;

				var numValue = subKey.GetValue("Num");
				if (numValue == null)
				{
					return false;
				}

				// Registry APIs that we've been using may produce an integer or a long integer
				if (numValue is int)
				{
					int demoLimitInt = (int)numValue;
					demoLimit = demoLimitInt;
				}
				else if (numValue is long)
				{
					long demoLimitLong = (long)numValue;
					// A QWORD is narrowed to int, so values beyond the int range wrap.
					demoLimit = (int)demoLimitLong; /* demoLimitLong is in seconds */
				}
				else
				{
					// Any other value type, such as a string, is treated like a missing record.
					return false;
				}
				return true;
			}
		}

		private static bool IsExpired(string checkReg)
		{
			string installDate;
			int demoLimit;
			if (GetInstallDate(checkReg, out installDate, out demoLimit) == false)
			{
				return true;
			}
			else
			{
				long currentDate = DateTimeOffset.Now.ToUnixTimeSeconds();
				// 30 days × 86400 = 2,592,000 seconds.
				long graceInSecs = kMaxDemoDays * 86400;

				// 有効かどうか判定
				if ((demoLimit > currentDate) || ((demoLimit - currentDate) > graceInSecs))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
	}
}
