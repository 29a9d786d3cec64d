/*
 * Declares COM interop interfaces through which managed code and COM components call each other: a
 * structured-storage interface, an error-info query, and dispatchable interfaces for translation
 * engines, their locators and specifications, text sources, sinks and events, dictionary editing,
 * tokenizing, helper dialogs and the layered IXlateHelper chain. None of these types holds state
 * or code. Each interface fixes its COM identity with a Guid and its binding with InterfaceType,
 * and most members also carry a DispId for late-bound callers. For IUnknown and dual interfaces,
 * declaration order is vtable order, so inserting or reordering members breaks existing binary
 * callers and implementers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace SelraNix.Interfaces
{
	/// <summary>
	/// Bound through IUnknown only, so callers reach these methods by vtable slot, never by name.
	/// Because no method uses PreserveSig, a failing HRESULT surfaces as a COM exception and the
	/// caller gets no out value.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("0000000B-0000-0000-C000-000000000046")]
	public interface IStorage
	{
		/// <summary>
		/// Names cross as null-terminated UTF-16 pointers (LPWStr); the reserved arguments are
		/// passed through unchanged.
		/// </summary>
		void CreateStream([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In] STGM grfMode, [In] int reserved1, [In] int reserved2, [Out] out IStream ppstm);

		/// <summary>
		/// Unlike the reserved ints of CreateStream, reserved1 here is pointer-sized, so it is
		/// eight bytes wide in a 64-bit process.
		/// </summary>
		void OpenStream([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In] IntPtr reserved1, [In] STGM grfMode, [In] int reserved2, [Out] out IStream ppstm);

		void CreateStorage([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In] STGM grfMode, [In] int reserved1, [In] int reserved2, [Out] out IStorage ppstg);

		/// <summary>
		/// snbExclude is a raw pointer, so the caller builds or zeroes the exclusion block itself
		/// with no marshaling; pstgPriority goes across as an interface pointer.
		/// </summary>
		void OpenStorage([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In][MarshalAs(UnmanagedType.Interface)] IStorage pstgPriority, [In] STGM grfMode, [In] IntPtr snbExclude, [In] int reserved, [Out] out IStorage ppstg);

		/// <summary>
		/// SizeParamIndex = 0 makes ciidExclude the array length the other side sees: a count of 2
		/// with a three-element array means a native implementer reads only the first two GUIDs.
		/// </summary>
		void CopyTo([In] int ciidExclude, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] Guid[] rgiidExclude, [In] IntPtr snbExclude, [In][MarshalAs(UnmanagedType.Interface)] IStorage pstgDest);

		void MoveElementTo([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In][MarshalAs(UnmanagedType.Interface)] IStorage pstgDest, [In][MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, [In] STGM grfFlags);

		/// <summary>
		/// Commit flags are a plain int rather than an enum, so the compiler checks nothing about
		/// their value.
		/// </summary>
		void Commit([In] int grfCommitFlags);

		void Revert();

		/// <summary>
		/// The enumerator comes back as an interface pointer; the STATSTG records it yields are the
		/// ComTypes struct pinned by the alias above.
		/// </summary>
		void EnumElements([In] int reserved1, [In] IntPtr reserved2, [In] int reserved3, [Out][MarshalAs(UnmanagedType.Interface)] out IEnumSTATSTG ppEnum);

		void DestroyElement([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

		void RenameElement([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [In][MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);

		/// <summary>
		/// Each FILETIME is passed by reference, so the method receives a pointer to the caller's
		/// struct.
		/// </summary>
		void SetElementTimes([In][MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In] ref FILETIME pctime, [In] ref FILETIME patime, [In] ref FILETIME pmtime);

		void SetClass([In] ref Guid clsid);

		void SetStateBits([In] int grfStateBits, [In] int grfMask);

		void Stat([Out] out STATSTG pstatstg, [In] int grfStatFlag);
	}

	[ComVisible(true)]
	[Guid("DF0B3D60-548F-101B-8E65-08002B2BD119")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISupportErrorInfo
	{
		/// <summary>
		/// PreserveSig hands back the raw HRESULT as the int result instead of throwing, so a
		/// success code other than zero, such as S_FALSE (1), reaches the caller as data.
		/// </summary>
		[PreserveSig]
		int InterfaceSupportsErrorInfo([In] ref Guid riid);
	}

	/// <summary>
	/// Dual binding lets callers use either the vtable or IDispatch with these DispIds. Every
	/// member except GetErrorMessage returns an int alongside the hidden HRESULT; a failing HRESULT
	/// still throws.
	/// </summary>
	[ComVisible(true)]
	[Guid("EFA24D11-C0B1-46AA-ACC6-5A0807F081D1")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITMAEditing
	{
		[DispId(1)]
		string GetErrorMessage(int errCode);

		/// <summary>
		/// The list comes back as an untyped VARIANT, so the caller must check its runtime type
		/// before using it.
		/// </summary>
		[DispId(2)]
		int GetDictionariesList(out object varDicts);

		[DispId(3)]
		int CreateDictionary(string dictName);

		[DispId(4)]
		int RemoveDictionary(string dictName);

		/// <summary>
		/// dispProgress is marshaled as IDispatch, so any dispatchable object is accepted and its
		/// methods are bound only at call time.
		/// </summary>
		[DispId(5)]
		int Import(string dictName, string importFile, string errLogFile, [In][MarshalAs(UnmanagedType.IDispatch)] object dispProgress);

		/// <summary>
		/// dumpFormat is an unchecked int, and dumpItems is written through the out parameter
		/// beside the int result.
		/// </summary>
		[DispId(6)]
		int Export(string dictName, string exportFile, int dumpFormat, out int dumpItems);

		[DispId(7)]
		int AddEntry(string dictName, string srcText, string trgText);

		[DispId(8)]
		int DelEntry(string dictName, string srcText, string trgText);

		/// <summary>
		/// All four results are untyped VARIANTs; nothing in the signature keeps their element
		/// counts equal or within nMax.
		/// </summary>
		[DispId(9)]
		int FindSimilarSentences(string srcText, int nMinSim, int nMax, out object varDictNames, out object varSims, out object varSimSrcs, out object varSimTgts);

		[DispId(10)]
		int MakeTargetBySim(string srcText, string srcSimText, string trgSimText, out string trgText);

		[DispId(11)]
		int GetFullPath(string fname, out string fullpath);
	}

	[ComVisible(true)]
	[Guid("6A568677-5D30-43E5-ACAB-134264A32077")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITokenInfo
	{
		/// <summary>
		/// UnmanagedType.Struct on an object return marshals it as a VARIANT, and the token IDs
		/// arrive in a second VARIANT through the out parameter.
		/// </summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetEngineTokens([In][MarshalAs(UnmanagedType.IDispatch)] object dispPref, [In] string bstrText, out object varTokenIDs);

		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetSimpleTokens([In] string bstrText, out object varTokenIDs);
	}

	[ComVisible(true)]
	[Guid("E0DC2156-9D10-4C97-AE9B-D26027C490A9")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITranslationEngine3
	{
		[DispId(101)]
		object TranslationEngineSpecification
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Returned as IDispatch, so callers reach the clone only through late binding unless they
		/// cast it.
		/// </summary>
		[DispId(111)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object ShallowClone();

		/// <summary>
		/// Getter and setter share DispId 120 and are told apart by the property-get or
		/// property-put invoke kind.
		/// </summary>
		[DispId(120)]
		object Preferences
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(120)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(120)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		/// <summary>
		/// Settable IDispatch reference; any dispatchable object can be stored here.
		/// </summary>
		[DispId(121)]
		object ErrorInterface
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(131)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetDefaultPreferences();

		/// <summary>
		/// Both text directions use BSTRs, which carry a length prefix and so may hold embedded
		/// null characters.
		/// </summary>
		[DispId(141)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Translate([In][MarshalAs(UnmanagedType.BStr)] string sourceText);

		[DispId(142)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string TranslateOneSentence([In][MarshalAs(UnmanagedType.BStr)] string sourceText);

		/// <summary>
		/// Source, sink, progress and context are all typed as IDispatch objects;
		/// ITranslationSource and ITranslationSink below are dual, so objects implementing them can
		/// be passed here.
		/// </summary>
		[DispId(151)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object StartTranslation([In][MarshalAs(UnmanagedType.IDispatch)] object translationSource, [In][MarshalAs(UnmanagedType.IDispatch)] object translationSink, [In][MarshalAs(UnmanagedType.IDispatch)] object translationProgress, [In][MarshalAs(UnmanagedType.IDispatch)] object startContext);
	}

	[ComVisible(true)]
	[Guid("B6AA09E1-914F-49E9-990B-04CDFE7341C2")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITranslationEngineLocator3
	{
		/// <summary>
		/// Optional marks allowWildCards as omittable in the exported type library, so late-bound
		/// callers may leave it out; the results come back as untyped VARIANTs.
		/// </summary>
		[DispId(101)]
		object AllLanguagePairs([In][Optional] bool allowWildCards);

		[DispId(102)]
		object AllSourceLanguages([In][Optional] bool allowWildCards);

		[DispId(103)]
		object AllTargetLanguages([In][Optional] bool allowWildCards);

		[DispId(104)]
		object AllVersionIndependentFullNames([In][Optional] bool allowWildCards);

		[DispId(105)]
		object GetAllVersionIndependentFullNamesForLanguagePair([In] string langPair, [In][Optional] bool allowWildCards);

		[DispId(111)]
		object AllTranslationEngines([In][Optional] bool allowWildCards);

		[DispId(112)]
		object GetAllTranslationEnginesForLanguagePair([In] string langPair, [In][Optional] bool allowWildCards);

		[DispId(113)]
		object GetAllTranslationEnginesForVersionIndependentFullName([In] string versionIndependentFullName);

		/// <summary>
		/// This result, like GetTranslationEngineByName's, is marshaled as a plain interface
		/// pointer rather than IDispatch.
		/// </summary>
		[DispId(114)]
		[return: MarshalAs(UnmanagedType.Interface)]
		object GetLatestForVersionIndependentFullName([In] string versionIndependentFullName);

		[DispId(115)]
		[return: MarshalAs(UnmanagedType.Interface)]
		object GetTranslationEngineByName([In] string fullName);
	}

	/// <summary>
	/// Every property is read-only and returns a string; member order still fixes the vtable
	/// layout, because the binding is dual.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("150CA087-E88C-46EB-B906-3BF7C071FB24")]
	public interface ITranslationEngineSpecification
	{
		[DispId(101)]
		string FullName { get; }

		[DispId(102)]
		string VersionIndependentFullName { get; }

		[DispId(103)]
		string FamilyName { get; }

		[DispId(104)]
		string MajorVersionName { get; }

		[DispId(105)]
		string DetailedVersionInfo { get; }

		[DispId(106)]
		string LanguagePair { get; }

		[DispId(107)]
		string SourceLanguage { get; }

		[DispId(108)]
		string TargetLanguage { get; }

		[DispId(111)]
		string TranslationEngineProgID { get; }

		[DispId(112)]
		string PreferencesEditorProgID { get; }

		[DispId(113)]
		string DictionaryBrowserProgID { get; }

		[DispId(114)]
		string UserDictionaryEditorProgID { get; }

		[DispId(115)]
		string TMAEditorProgID { get; }

		[DispId(116)]
		string FuzzyMatchEditorProgID { get; }

		[DispId(121)]
		[return: MarshalAs(UnmanagedType.Interface)]
		object GetRemoteTranslationEngine();
	}

	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("429ED89C-7AB8-4F85-ADA0-2E0552FF3B1E")]
	public interface ITranslationError
	{
		/// <summary>
		/// The four arg values travel as VARIANTs, so each may be of any automation type or empty.
		/// </summary>
		[DispId(1)]
		void LogError(int severityCode, int errorCode, object arg1, object arg2, object arg3, object arg4, string messageSummary);
	}

	/// <summary>
	/// Dispatch-only: every call goes through IDispatch::Invoke, so DispIds 1 and 2, not member
	/// order, form the contract.
	/// </summary>
	[ComVisible(true)]
	[Guid("06651549-28B5-416A-9D22-225CD719593C")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ITranslationEvents
	{
		[DispId(1)]
		void Done([In] bool terminateNormally);

		/// <summary>
		/// Each array arrives as an untyped VARIANT, so the marshaler checks neither element types
		/// nor whether the arrays have matching lengths.
		/// </summary>
		[DispId(2)]
		void WriteSentence([In] object sharedWordEntryArray_DictID, [In] object sharedWordEntryArray_DictWordLen, [In] object srcWordsArray_Start, [In] object srcWordsArray_Length, [In] object srcWordsArray_PartOfSpeech, [In] object srcWordsArray_WhichSharedWordEntry, [In] object trgWordsArray_Start, [In] object trgWordsArray_Length, [In] object trgWordsArray_PartOfSpeech, [In] object trgWordsArray_WhichSharedWordEntry, [In] int inputTextConsumed, [In][MarshalAs(UnmanagedType.BStr)] string outputText);
	}

	[ComVisible(true)]
	[Guid("64E768AB-F841-47AD-A397-CF0464DA25E3")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITranslationSink
	{
		[DispId(1)]
		void WriteCharacters([In][MarshalAs(UnmanagedType.BStr)] string data);
	}

	[ComVisible(true)]
	[Guid("B22B04FE-38F3-44BF-A8A4-C92E44A52A90")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITranslationSource
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ReadCharacters();
	}

	/// <summary>
	/// Unlike its neighbours, no member carries a DispId.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("7CBB427D-7CAE-4E47-A1D6-E4EC7351ED9C")]
	public interface IUserDictionaryEntries
	{
		/// <summary>
		/// The dictionary is passed by ref, so the method can fill it or replace it, and the bool
		/// result comes back beside it.
		/// </summary>
		bool OpenLookupAll([In] string dictName, [In][Out] ref Dictionary<string, string> entries);

		void AddUDEntry([In] string fSource, [In] string fTranslation, [In] string DictName);

		void UpdateEntry([In] string fOldSource, [In] string fOldTranslation, [In] string fSource, [In] string fTranslation, string DictName);

		void DeleteUDEntry([In] string fSource, [In] string fTranslation, [In] string DictName);

		void ImportEntries([In] string DictName, [In] string importText);

		string DoExport([In] string DictName);
	}

	/// <summary>
	/// Dispatch-only, so callers bind these members by DispId at call time.
	/// </summary>
	[ComVisible(true)]
	[Guid("241F7B06-927B-4268-AA34-B992A0A2A923")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVBAHelper
	{
		[DispId(1)]
		void ShowCancelDialog([In][MarshalAs(UnmanagedType.BStr)] string bstrTitle);

		/// <summary>
		/// Returns a 64-bit long, not a bool.
		/// </summary>
		[DispId(2)]
		long bCancel();

		[DispId(3)]
		void HideCancelDialog();
	}

	/// <summary>
	/// Each level of this chain uses its own DispId range (1 to 3, 11 to 13, 21, 31), so one object
	/// can answer dispatch calls for all levels without two members sharing an id; a new member
	/// needs an unused id.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("D382EEAF-69B4-4E27-B12A-DCAC497F5ED7")]
	public interface IVBAHelper2 : IVBAHelper
	{
		[DispId(11)]
		void ShowCancelDialogNoCancel([In][MarshalAs(UnmanagedType.BStr)] string bstrTitle);

		[DispId(12)]
		void DoEvents();

		[DispId(13)]
		long IsWindowsNT();
	}

	/// <summary>
	/// Listing IVBAHelper beside IVBAHelper2 adds no members, since IVBAHelper2 already inherits
	/// it.
	/// </summary>
	[ComVisible(true)]
	[Guid("99AE072C-7128-4CF9-8641-1A02B9CDF58B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVBAHelper3 : IVBAHelper2, IVBAHelper
	{
		[DispId(21)]
		void ShowGroupingOptionDialog([In][MarshalAs(UnmanagedType.BStr)] string bstrProduct);
	}

	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("A9346A7C-3968-42D4-9EB5-7A23A471247C")]
	public interface IVBAHelper4 : IVBAHelper3, IVBAHelper2, IVBAHelper
	{
		[DispId(31)]
		long GetIsVistaEaro();
	}

	/// <summary>
	/// The TypeLibType flags mark the exported type-library entry as both dual and dispatchable, to
	/// match the InterfaceType given below it.
	/// </summary>
	[ComVisible(true)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("AC3865E9-F4E2-49AD-A73E-E75909AFC449")]
	public interface IWildCardTranslationEngineLocator2
	{
		/// <summary>
		/// Both language arguments are BSTRs, and the specification comes back as IDispatch.
		/// </summary>
		[DispId(101)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetTranslationEngineSpec([In][MarshalAs(UnmanagedType.BStr)] string srcLang, [In][MarshalAs(UnmanagedType.BStr)] string trgLang);
	}

	/// <summary>
	/// Base of the IXlateHelper chain, which uses DispIds 1 to 6; each derived level uses a
	/// separate range (10 to 13, 21 to 25, 111 to 116, 120 to 138).
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("752E299F-72F7-4846-B696-367D33133835")]
	public interface IXlateHelper
	{
		[DispId(1)]
		void SetEnginePair(string bstrPair);

		[DispId(2)]
		string SyncTranslate(string bstrSrc);

		[DispId(3)]
		void EditCommonPreferences();

		[DispId(4)]
		bool IsEngineAvailable(string bstrPair);

		[DispId(5)]
		string GetEngineName(string bstrPair);

		[DispId(6)]
		string SyncTranslateForWord(string bstrSrc);
	}

	/// <summary>
	/// Derives from IXlateHelper11 and others; its own members sit at DispIds 111 to 116, below
	/// IXlateHelper11's range of 120 to 138.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("2AF76C4D-3E14-4330-9BD2-97253329663E")]
	public interface IXlateHelper10 : IXlateHelper9, IXlateHelper11, IXlateHelper8, IXlateHelper7, IXlateHelper6, IXlateHelper5, IXlateHelper4, IXlateHelper3, IXlateHelper2, IXlateHelper
	{
		[DispId(111)]
		object GetAltWords2(string bstrSourceSentence, string bstrTrgWord, int lSrcWordStart, int lSrcWordLen, int lSrcPOS, int lTrgPOS, int lDictID, int lDictWordLen);

		[DispId(112)]
		void LearnChoice(string bstrSourceSentence, string bstrTrgWord, int lSrcWordStart, int lSrcWordLen, int lSrcPOS, int lTrgPOS, int lDictID, int lDictWordLen);

		[DispId(113)]
		void StartAltTranslation(string srcText);

		[DispId(114)]
		string ExportXml(string dictName);

		/// <summary>
		/// Returns an int and reports errors separately through the varErrors VARIANT.
		/// </summary>
		[DispId(115)]
		int ImportXml(string dictName, string importXml, out object varErrors);

		[DispId(116)]
		int RemoveXml(string dictName, string removeXml, out object varErrors);
	}

	/// <summary>
	/// Members run from DispId 120 to 138 in declaration order.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("BE15259B-3D76-406E-A88F-EEE497065875")]
	public interface IXlateHelper11 : IXlateHelper8, IXlateHelper7, IXlateHelper6, IXlateHelper5, IXlateHelper4, IXlateHelper3, IXlateHelper2, IXlateHelper
	{
		[DispId(120)]
		void SetModeHTML(bool bModeHTML);

		[DispId(121)]
		bool IsGCTEngineAvailable();

		[DispId(122)]
		string GetGCTAPIKey();

		[DispId(123)]
		void SetGCTAPIKey(string bstrAPIKey);

		[DispId(124)]
		object GetGCTAllLanguages(int lType);

		[DispId(125)]
		object GetUserGCTLanguages();

		[DispId(126)]
		void SetUserGCTLanguages(object varLanguages);

		[DispId(127)]
		string GetGCTUILanguageName(string bstrLanguage);

		[DispId(128)]
		string SyncGCTranslate(string bstrSourceLanguage, string bstrTargetLanguage, string bstrSrc);

		[DispId(129)]
		void InitLanroRel();

		[DispId(130)]
		void LaunchNApplet(string bstrProgID);

		[DispId(131)]
		int GetGCTUsage();

		[DispId(132)]
		object GetSentenceEnd(string bstrSrc);

		[DispId(133)]
		bool GetGCTCancelState();

		[DispId(134)]
		bool ResetGCTCancelState();

		[DispId(135)]
		string SyncGCTranslateSub(string bstrSourceLanguage, string bstrTargetLanguage, string bstrSrc);

		[DispId(136)]
		string SyncGCTranslateLayout(string bstrSourceLanguage, string bstrTargetLanguage, string bstrSrc);

		[DispId(137)]
		string SyncNiuTranslate(string bstrSourceLanguage, string bstrTargetLanguage, string bstrSrc);

		[DispId(138)]
		string SyncNiuTranslateWithDict(string bstrSourceLanguage, string bstrTargetLanguage, string bstrSrc, object varWordEntryArray);
	}

	[ComVisible(true)]
	[Guid("776B70D5-E6D5-4E06-95F4-40BD99CD3CC5")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IXlateHelper2 : IXlateHelper
	{
		[DispId(10)]
		bool IsDemoVersion(string bstrPair, out short nDemoDaysLeft);

		[DispId(11)]
		void GetNeedCodePage(string bstrPair, out int nSource, out int nTarget);

		[DispId(12)]
		void GetDefaultFontName(string bstrPair, out string bstrSource, out string bstrTarget);

		/// <summary>
		/// The parent window handle is passed as a 32-bit int.
		/// </summary>
		[DispId(13)]
		bool LookupString(string bstrLookupString, int hParentWnd);
	}

	[ComVisible(true)]
	[Guid("92E32D0E-91B1-472D-BB1C-7D8129786A27")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IXlateHelper3 : IXlateHelper2, IXlateHelper
	{
		/// <summary>
		/// The filter is taken as IDispatch; StopTranslate, declared next, takes no arguments.
		/// </summary>
		[DispId(21)]
		void StartTranslate([In][MarshalAs(UnmanagedType.IDispatch)] object dispFilter);

		[DispId(22)]
		void StopTranslate();

		[DispId(23)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetCurrentEngine();

		[DispId(24)]
		bool LookupStringEx(string bstrLookupString, int hParentWnd, string bstrTitleString);

		/// <summary>
		/// Returns two strings and two ints, all through out parameters.
		/// </summary>
		[DispId(25)]
		void GetAppFontInfo(string bstrPair, out string bstrSource, out string bstrTarget, out int nSource, out int nTarget);
	}
}
