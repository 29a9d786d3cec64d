using LanroRel;

namespace SelraNix
{
	public class EngineCoreInfo
	{
		public EngineCoreInfo(string srcLang, string trgLang)
		{
			this.SourceLang = srcLang;
			this.TargetLang = trgLang;

			this.FromCode = getLangCode(this.SourceLang);
			this.ToCode = getLangCode(this.TargetLang);

			this.SrcChar = getLangChar(this.SourceLang);
			this.TrgChar = getLangChar(this.TargetLang);
		}

		public string SourceLang { get; set; }

		public string TargetLang { get; set; }
		public string FromCode { get; set; }
		public string ToCode { get; set; }

		public string SrcChar { get; set; }

		public string TrgChar { get; set; }

		public static string getLangCode(string lang)
		{
			if (lang == "ChineseS")
			{
				return "zh";
			}
			else if (lang == "ChineseT")
			{
				return "zt";
			}
			else if (lang == "Tagalog")
			{
				return "tl";
			}

			var cultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures);
			foreach (var culture in cultures)
			{
				if (culture.EnglishName == lang)
				{
					return culture.TwoLetterISOLanguageName;
				}
			}
			return "";
		}

		public static string getLangChar(string lang)
		{
			if (lang == "English")
			{
				return "E";
			}
			else if (lang == "Japanese")
			{
				return "J";
			}
			else if (lang == "Spanish")
			{
				return "S";
			}
			else if (lang == "Korean")
			{
				return "K";
			}
			else if (lang == "Arabic")
			{
				return "A";
			}
			else if (lang == "French")
			{
				return "F";
			}
			else if (lang == "German")
			{
				return "G";
			}
			else if (lang == "ChineseS")
			{
				return "Cs";
			}
			else if (lang == "ChineseT")
			{
				return "Ct";
			}
			else if (lang == "Russian")
			{
				return "R";
			}
			else if (lang == "Ukrainian")
			{
				return "U";
			}
			else if (lang == "Italian")
			{
				return "I";
			}
			else if (lang == "Portuguese")
			{
				return "P";
			}
			else if (lang == "Tagalog")
			{
				return "Tl";
			}
			else if (lang == "Vietnamese")
			{
				return "V";
			}
			else if (lang == "Persian")
			{
				return "Fa";
			}
			else if (lang == "Indonesian")
			{
				return "Id";
			}
			else if (lang == "Turkish")
			{
				return "T";
			}
			else if (lang == "Urdu")
			{
				return "Ur";
			}
			else if (lang == "Bengali")
			{
				return "B";
			}

			return "";
		}

		public string getEngineProgID()
		{
			string engineProgID = string.Format("{0}{1}{2}TranslationEngine.TranslationEngine", RegHelper.PRODUCTKEY, SrcChar, TrgChar);

			return engineProgID;
		}
	}
}
