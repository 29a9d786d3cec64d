/*
 * A COM-visible translation object that drives work through one owned TranslationThread. Start
 * stops, waits for and disposes any existing thread, then builds a new one from the caller's
 * objects. Progress and Running query that thread and map its exceptions to HRESULTs, while
 * Dispose or the finalizer stops it.
 */
using SelraNix;
using SelraNix.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper
{
	[ComVisible(true)]
	[Guid("82306170-3186-4DC8-AC55-BCA39B268D3F")]
	[ClassInterface(ClassInterfaceType.None)]
	public class BackgroundTranslation : IBackgroundTranslation2, ISupportErrorInfo, IDisposable
	{
		/// <summary>
		/// HRESULT codes for COM callers. Progress returns them as values, while Start and Running
		/// throw them inside COMException.
		/// </summary>
		private const int E_INVALIDARG = unchecked((int)0x80070057);
		private const int E_ABORT = unchecked((int)0x80004004);
		private const int E_OUTOFMEMORY = unchecked((int)0x8007000E);
		private const int E_FAIL = unchecked((int)0x80004005);
		private const int E_CALL_REJECTED = unchecked((int)0x80040265);

		private TranslationThread fTranslationThread = null;
		private bool disposed = false;

		public BackgroundTranslation()
		{
		}

		// Finalize -- needed in the event that Dispose isn't explicitly called.
		~BackgroundTranslation()
		{
			Dispose(false);
		}

		// Dispose() -- standard implementation for IDisposable interface
		public void Dispose()
		{
			// Call code common to both the explicit Dispose call and the destructor
			Dispose(true);

			// Since all resources are released here, make sure the destructor doesn't try to clean up again.
			GC.SuppressFinalize(this);
		}

		// Dispose(disposing) -- main Dispose code.
		//                       will be called twice if the Dispose() method is caled explicitly
		//                        (with disposing == true) and at destruction time (disposing = false).
		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag turns repeat calls into no-ops.
			if (!disposed)
			{
				if (fTranslationThread != null)
				{
					fTranslationThread.Terminate();
					// Only an explicit Dispose blocks until the thread finishes; the finalizer
					// path signals termination and disposes without waiting.
					if (disposing)
					{
						fTranslationThread.WaitTilDone();
					}
					fTranslationThread.Dispose();
					fTranslationThread = null;
				}

				this.disposed = true;
			}
		}

		public int InterfaceSupportsErrorInfo(ref Guid riid)
		{
			// Only this one interface ID reports rich error info. A return of 0 (S_OK) means yes
			// and 1 (S_FALSE) means no.
			Guid[] IIDsThatSupportErrorInfo = new Guid[] { new Guid("ACED5DEB-1E67-475A-A834-FDA9E8F2C686") };
			foreach (Guid g in IIDsThatSupportErrorInfo)
            {
				if (g == riid)
				{
					return 0;
				}
			}
			return 1;
		}

		public void Terminate()
		{
			if (fTranslationThread != null)
			{
				fTranslationThread.Terminate();
			}
		}

		[return: MarshalAs(UnmanagedType.Interface)]
		public void Start(
			[MarshalAs(UnmanagedType.IDispatch)] object translationPreferences,
			[MarshalAs(UnmanagedType.IDispatch)] object translationSource,
			[MarshalAs(UnmanagedType.IDispatch)] object translationSink,
			[MarshalAs(UnmanagedType.IDispatch)] object translationProgress,
			[MarshalAs(UnmanagedType.IDispatch)] object errorInterface,
			[MarshalAs(UnmanagedType.IDispatch)] object oldEngineHelper)
		{
			try
			{
				// The old thread is terminated and waited on before disposal, so it has stopped
				// before the field is overwritten.
				if (fTranslationThread != null)
				{
					fTranslationThread.Terminate();
					fTranslationThread.WaitTilDone();
					fTranslationThread.Dispose();
				}
				fTranslationThread = new TranslationThread(translationPreferences, translationSource, translationSink, translationProgress, oldEngineHelper);
			}
			catch (COMException ex)
			{
				throw ex;
			}
			catch (Exception)
			{
				// Any non-COM failure, including one from the TranslationThread constructor,
				// reaches COM as E_INVALIDARG.
				throw new COMException("Invalid argument", E_INVALIDARG);
			}
		}

		public int Progress
		{
			get
			{
				try
				{
					if (fTranslationThread == null)
					{
						// -1 means no thread exists, either because Start hasn't run or because
						// the object was disposed.
						return -1;
					}
					else
					{
						return fTranslationThread.GetInputCharactersTranslated();
					}
				}
				catch (UserCanceledException)
				{
					// Errors are returned as HRESULT values in place of the character count, and
					// E_CALL_REJECTED is reported as E_FAIL.
					return E_ABORT;
				}
				catch (OutOfMemoryException)
				{
					return E_OUTOFMEMORY;
				}
				catch (COMException comEx)
				{
					if (comEx.ErrorCode == E_CALL_REJECTED)
					{
						return E_FAIL;
					}
					else
					{
						return comEx.ErrorCode;
					}
				}
				catch (Exception)
				{
					return E_FAIL;
				}
			}
		}

		public bool Running
		{
			get
			{
				try
				{
					if (fTranslationThread == null)
					{
						return false;
					}
					else
					{
						return fTranslationThread.GetRunning();
					}
				}
				catch (UserCanceledException)
				{
					// Unlike Progress, Running throws, wrapping each failure in a COMException
					// that carries the matching HRESULT.
					throw new COMException("Operation aborted", E_ABORT);
				}
				catch (OutOfMemoryException)
				{
					throw new COMException("Out of memory", E_OUTOFMEMORY);
				}
				catch (COMException comEx)
				{
					throw comEx;
				}
				catch (Exception)
				{
					throw new COMException("Operation failed", E_FAIL);
				}
			}
		}

		public object TranslationContextResult
		{
			get
			{
				// No context result is produced, so callers always receive null.
				return null;
			}
		}
	}
}
