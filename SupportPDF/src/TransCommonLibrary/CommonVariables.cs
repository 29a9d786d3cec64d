/*
 * Holds product-wide constants: product identity strings, registry key paths and value names,
 * named-pipe names built from the identity strings, Python install lookup keys, and short message
 * type codes.
 */
namespace TransCommonLibrary
{
	public static class CommonVariables
	{
		public const string PRODUCTID = "KoryaV28";

		public const string PRODUCTKEY = "K28";

		public const string PRODUCTYEAR = "2026";

		public static readonly string PRODUCTVER = "28.0";

		/// <summary>
		/// Evaluates to "Korya2026\28.0". Because of the embedded backslash, Path.Combine treats it
		/// as two nested folders.
		/// </summary>
		public static readonly string PRODUCTNAME = "Korya2026" + "\\" + PRODUCTVER;

		/// <summary>
		/// These are placeholder tokens. MAINPYTHON_REPLACE pairs the first three with their real
		/// values; the package and port tokens are not in that table.
		/// </summary>
		public static readonly string B_PRODUCTID = "$$LVPI$$";

		public static readonly string B_PRODUCTVER = "$$LVPV$$";

		public static readonly string B_PRODUCTNAME = "$$LVPN$$";

		public static readonly string B_PRODUCTPACKAGES = "$$LVKP$$";

		public static readonly string B_LOCALSITEPORT = "$$LVPORT$$";

		/// <summary>
		/// Concatenates to "KoryaV28K28pipeserver", and the client name likewise to
		/// "KoryaV28K28pipeclient".
		/// </summary>
		public static readonly string IPC_PIPESERVER_NAME = PRODUCTID + PRODUCTKEY + "pipeserver";

		public static readonly string IPC_PIPECLIENT_NAME = PRODUCTID + PRODUCTKEY + "pipeclient";

		/// <summary>
		/// Both operands are const, so this can be const and evaluates to
		/// "KoryaV28K28NTranslationAssistantpipeserver".
		/// </summary>
		public const string IPC_PIPESERVER_NTRANSLATIONASS_NAME = PRODUCTID + PRODUCTKEY + "NTranslationAssistant" + "pipeserver";

		public const string IPC_PIPESERVER_OCRTRANS_NAME = PRODUCTID + PRODUCTKEY + "LVOCRTranslationViewer" + "pipeserver";

		/// <summary>
		/// Each row is {token, replacement}: product ID, version, then name.
		/// </summary>
		public static readonly string[,] MAINPYTHON_REPLACE = new string[3, 2]
		{
			{ B_PRODUCTID, PRODUCTID },
			{ B_PRODUCTVER, PRODUCTVER },
			{ B_PRODUCTNAME, PRODUCTNAME }
		};

		/// <summary>
		/// Spells out "KoryaV28" instead of referencing PRODUCTID, so changing PRODUCTID does not
		/// move these registry paths.
		/// </summary>
		public const string KEY_PRODUCTINFO = "SOFTWARE\\DalleTia_Corp\\" + "KoryaV28" + "\\ProductInfo";

		public const string KEY_KORYAPACKAGES = "SOFTWARE\\DalleTia_Corp\\" + "KoryaV28" + "\\korya-packages";

		public const string NAME_ARGOSPATHROOT = "ArgosPathRoot";

		public const string NAME_USERPATHROOT = "UserPathRoot";

		public const string NAME_PORTNUMBER = "PortNumber";

		public const string NAME_PYVERSION = "PyVersion";

		public const string NAME_PRODUCTNAME = "ProductName";

		/// <summary>
		/// PRE + version + SUF rebuilds a version-specific path; for example, "3.9" yields exactly
		/// KEY_PYTHON3_INSTALLPATH.
		/// </summary>
		public const string KEY_PYTHON3_INSTALLPATH_PRE = "Software\\Python\\PythonCore\\";

		public const string KEY_PYTHON3_INSTALLPATH_SUF = "\\InstallPath";

		public const string KEY_PYTHON3_INSTALLPATH = "Software\\Python\\PythonCore\\3.9\\InstallPath";

		public const string NAME_PYTHON3_ECECUTABLEPATH = "ExecutablePath";

		public const int EXIST_KORYAIP = 147;

		public const int EXIST_KORYAML = 1095;

		public const string JSON_KEY_TYPE_TRANSTXT = "1";

		public const string JSON_KEY_TYPE_CLOSEOCRTRANS = "10";

		public const string JSON_KEY_TYPE_CLOSENTRANS = "20";
	}
}
