using SelraNix.Interfaces;
using System;
using System.Threading;

namespace TranslationEngineWrapper
{
	/// <summary>
	/// Thrown on the translation thread when the run was terminated before the source was used up.
	/// </summary>
	public class UserCanceledException : Exception
	{
		public UserCanceledException() : base("The translation was canceled")
		{
		}
	}

	/// <summary>
	/// The thread behind BackgroundTranslation: reads the source piece by piece, translates each
	/// piece with the old engine's helper, writes it to the sink (with its alignment when the sink
	/// is an IFancyTranslationSink) and reports progress, then calls Done. A failure on the thread,
	/// cancellation included, is thrown again by GetInputCharactersTranslated and GetRunning.
	/// </summary>
	internal class TranslationThread : IDisposable
	{
		private readonly ITranslationSource fSource;
		private readonly object fSink;
		private readonly ISimpleTranslationProgress fProgress;
		private readonly EtoJ.NorvevelEJTranslationHelper fEngineHelper;
		private readonly Thread fThread;
		private volatile bool fTerminate;
		private volatile bool fRunning = true;
		private int fInputCharactersTranslated;
		private Exception fFailure;

		public TranslationThread(object translationPreferences, object translationSource, object translationSink, object translationProgress, object oldEngineHelper)
		{
			fSource = (ITranslationSource)translationSource;
			fSink = translationSink;
			fProgress = translationProgress as ISimpleTranslationProgress;
			fEngineHelper = oldEngineHelper as EtoJ.NorvevelEJTranslationHelper
				?? new EtoJ.NorvevelEJTranslationHelper(translationPreferences as SelraNix.ITranslationPreferences3);
			fThread = new Thread(Run) { IsBackground = true };
			fThread.Start();
		}

		private void Run()
		{
			try
			{
				for (string text = fSource.ReadCharacters(); !string.IsNullOrEmpty(text); text = fSource.ReadCharacters())
				{
					if (fTerminate)
					{
						throw new UserCanceledException();
					}

					object dicIDs = null, dictWordLen = null, srcOrders = null, srcStarts = null, srcLengthes = null, srcPOSes = null;
					object trgOrders = null, trgStarts = null, trgLengthes = null, trgPOSes = null;
					int inputTextConsumed = text.Length;
					string output = fEngineHelper.Translate(text, ref dicIDs, ref dictWordLen, ref srcOrders, ref srcStarts, ref srcLengthes, ref srcPOSes, ref trgOrders, ref trgStarts, ref trgLengthes, ref trgPOSes, ref inputTextConsumed);

					if (fSink is IFancyTranslationSink fancySink)
					{
						fancySink.WriteSentence(dicIDs, dictWordLen, srcStarts, srcLengthes, srcPOSes, srcOrders, trgStarts, trgLengthes, trgPOSes, trgOrders, inputTextConsumed, output);
					}
					else
					{
						((ITranslationSink)fSink).WriteCharacters(output);
					}

					Interlocked.Add(ref fInputCharactersTranslated, text.Length);
					fProgress?.NoteBytesProcessed(text.Length);
				}
			}
			catch (Exception ex)
			{
				fFailure = ex;
			}
			finally
			{
				fRunning = false;
				fProgress?.Done(fFailure == null);
			}
		}

		public void Terminate()
		{
			fTerminate = true;
		}

		public void WaitTilDone()
		{
			fThread.Join();
		}

		public int GetInputCharactersTranslated()
		{
			ThrowIfFailed();
			return fInputCharactersTranslated;
		}

		public bool GetRunning()
		{
			ThrowIfFailed();
			return fRunning;
		}

		private void ThrowIfFailed()
		{
			if (fFailure != null)
			{
				throw fFailure;
			}
		}

		public void Dispose()
		{
			fTerminate = true;
		}
	}
}
