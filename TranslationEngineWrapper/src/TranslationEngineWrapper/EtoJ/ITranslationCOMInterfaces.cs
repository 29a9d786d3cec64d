using System;
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ
{
	#region Data interfaces/ classes

	#region ITranslationSink
	/// <summary>
	/// When writing out the translated document, the calling application must implement this interface to receive
	/// the characters that are being written out.
	/// </summary>
	[Guid("FDB9BCCB-5F9D-44C4-BDC9-A0D98766BB66")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	public interface ITranslationSink
	{
		/// <summary>Write out the supplied characters.</summary>
		/// <param name="data">A set of UTF-16/ UCS-2 characters.</param>
		[DispId(1)]
		void WriteCharacters([MarshalAs(UnmanagedType.BStr)] string data);
	}
	#endregion // ITranslationSink

	#region ITranslationSource
	/// <summary>When reading the SFM document, the calling application must implement this method to provide the
	/// source SFM text to the translation run.</summary>
	[Guid("F6CDFB59-875F-4DDB-81D0-363049D2C0A2")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	public interface ITranslationSource
	{
		/// <summary>Read all Unicode characters from the data source. This method will be called until (the C#
		/// hacked to match C-style naming) "Reads" and empty string.</summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ReadCharacters();
	}
	#endregion // ITranslationSource

	/// <summary>
	/// Plain int constants rather than an enum, ordered by rising severity from 0 to 3, so callers
	/// can compare levels numerically (a value of 2 or higher means translation should stop).
	/// Changing a number changes how every existing caller reads a reported code. The class carries
	/// no COM attributes, so only managed code sees these names.
	/// </summary>
	public static class SeverityCodes
	{
		/// <summary>The problem for the user being reported is informational and is for beginners to help
		/// configure TE properly.</summary>
		public const int kTranslationSeverity_Informational = 0;
		/// <summary>The problem being reported may allow TE to proceed, but is not ideal.</summary>
		public const int kTranslationSeverity_Warning = 1;
		/// <summary>The problem being reported should stop the translation process.</summary>
		public const int kTranslationSeverity_Error = 2;
		/// <summary>The problem reported is catestrophic and TE will likely have to quit.</summary>
		public const int kTranslationSeverity_FatalError = 3;
	} // SeverityCodes
	#endregion // Data classes
}
