/*
 * Declares a COM-visible IDispatch interface for translating PDF documents, converting files to a
 * target format, and cancelling or ending work. Its fixed DispIds keep the bindings of late-bound
 * callers stable.
 */
using System;
using System.Runtime.InteropServices;

namespace SupportPDF
{
	[ComVisible(true)]
	[Guid("8BB5F476-5EF0-4B0D-A257-A9D5CE267E62")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISupportPDFInterface
	{
		[DispId(2)]
		void Term();

		[DispId(3)]
		bool CancelTranslate();

		/// <summary>
		/// pProgress is typed as object, so any COM object can be passed through IDispatch.
		/// </summary>
		[DispId(4)]
		void TranslatePDFDocumet(string sInputName,
								 string sOutputName,
								 string sEnginePair,
								 string sEnginePref,
								 object pProgress,
								 bool bOpen);

		[DispId(5)]
		string ConvertToTargetFormat(string sinputFile, string sOutputFile, string sTargetFormat, object pProgress);
	}
}
