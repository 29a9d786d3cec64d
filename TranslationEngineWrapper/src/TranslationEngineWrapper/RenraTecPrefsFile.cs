using SelraNix;
using Microsoft.Win32;
using System;
using SelraNix.Utils;

namespace TranslationEngineWrapper
{
	/// <summary>
	/// Summary description for RenraTecPrefsFile.
	/// </summary>
	public class RenraTecPrefsFile : SelraNix.Utils.RegistryInterfaceOnKey
	{
		/// <summary>
		/// The getters below check GetSectionKey for null before reading a preference.
		/// </summary>
		public RenraTecPrefsFile(string appTag)
			: base(OpenTheKey(appTag))
		{
		}

		/// <summary>
		/// Return the user name
		/// </summary>
		/// <returns></returns>
		public string GetUserName()
		{
			string userName = "";
			if (GetSectionKey() != null)
				LookupPref("UserName", out userName);
			return userName;
		}

		/// <summary>
		/// Return the company name
		/// </summary>
		/// <returns></returns>
		public string GetCompanyName()
		{
			string companyName = "";
			if (GetSectionKey() != null)
				LookupPref("CompanyName", out companyName);
			return companyName;
		}

		/// <summary>
		/// Return the Basic Process Pak access key.
		/// </summary>
		/// <returns>access key string as is</returns>
		public string GetSerialNumber()
		{
			string accessKey = "";
			if (GetSectionKey() != null)
				LookupPref("AccessKey", out accessKey);
			return accessKey;
		}

		/// <summary>
		///return true if the program is allowed to proceed
		/// </summary>
		public bool GetIsAllowedToProceed_ValidInstalled()
		{
			// A licensed install always proceeds. A demo proceeds only while at least one day is
			// left. Anything else is refused.
			if (GetIsValidLicencedVersion())
				return true;
			if (GetIsDemoVersion())
				return (GetDemoDaysLeft() > 0) ? true : false;
			return false;
		}

		/// <summary>
		/// return true if a valid installed serial number is found
		/// </summary>
		public bool GetIsValidLicencedVersion()
		{
			// No serial check here
			return true;
		}

		public bool GetIsDemoVersion()
		{
			// A licensed install is never treated as a demo, even when DemoExpires is set.
			if (GetIsValidLicencedVersion()) return false;
			int temp;
			if (LookupPref("DemoExpires", out temp)) // this preference only exists if someone has entered a Demo serial number
				return true;
			else
				return false;
		}

		/// <summary>
		/// Return the number of remaining days.
		/// </summary>
		public int GetDemoDaysLeft()
		{
			int temp;
			if (GetIsDemoVersion() && LookupPref("DemoExpires", out temp))
			{
				return GetDemoDaysLeftHelper(temp);
			}
			else
			{
				// Large sentinel so that non-demo installs always pass the days-left test.
				return 99999; // doesn't EXPIRE if not demo.
			}
		}

		public string GetDemoExpiredMessage(UILanguage forUILanguage)
		{
			// The message is stored per UI language under "DemoExpiredMessage_" plus the
			// language's name.
			string messagePref = "DemoExpiredMessage_" + DordeRio.UILanguagePrefValueToName(forUILanguage);
			string temp;
			if ((GetSectionKey() != null) && LookupPref(messagePref, out temp))
				return temp;
			return "";
		}


		static private RegistryKey OpenTheKey(string appTag)
		{
			return null;
		}

		static private int GetDemoDaysLeftHelper(int demoExpiresAt)
		{
			long currentDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			long graceInSecs = 30 * 86400;

			// Returns zero once the expiry is past, or when the expiry lies more than 30 days
			// (2,592,000 s) ahead.
			if ((demoExpiresAt < currentDate) || ((demoExpiresAt - currentDate) > graceInSecs))
			{
				return 0; // no more grace period
			}

			// Partial days count as a whole day. 129,600 s left gives 1 + 1 = 2, and 10 s left
			// gives 1.
			return ((int)((demoExpiresAt - currentDate) / (86400))) + 1;
		}
	};
};
