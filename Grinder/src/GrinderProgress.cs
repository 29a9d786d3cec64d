using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using SelraNix.Interfaces;
using SelraNix.Utils;

namespace Grinder
{
    /// <summary>
    /// The progress object one translation step hands to the text translation or to the
    /// SupportWord / SupportExcel / SupportPPT / SupportPDF servers: it moves the window's progress
    /// bar, answers IsCancel from the window's cancel button and signals the step's event on Done,
    /// which the window waits for. SupportPDF leaves its temporary file names in fHandleFile.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class GrinderProgress : IGrinderProgress
    {
        private readonly IntPtr fDoneEvent;
        private readonly CancellationTokenSource fCts;
        private readonly ProgressBar fProgressBar;

        public GrinderProgress(IntPtr doneEvent, CancellationTokenSource cts, ProgressBar progressBar)
        {
            fDoneEvent = doneEvent;
            fCts = cts;
            fProgressBar = progressBar;
        }

        public string fHandleFile { get; set; }

        /// <summary>
        /// Starts the bar over for a job of this size.
        /// </summary>
        public void NoteTotalSize(int totalSize)
        {
            fProgressBar.Dispatcher.BeginInvoke((Action)(() =>
            {
                fProgressBar.Maximum = totalSize;
                fProgressBar.Value = 0;
            }));
        }

        /// <summary>
        /// Adds what has been processed since the last call.
        /// </summary>
        public void NoteProcessed(int sizeProcessed)
        {
            fProgressBar.Dispatcher.BeginInvoke((Action)(() =>
            {
                fProgressBar.Value = Math.Min(fProgressBar.Value + sizeProcessed, fProgressBar.Maximum);
            }));
        }

        /// <summary>
        /// The job has ended (bTranslate: it finished); the waiting step may go on.
        /// </summary>
        public void Done(bool bTranslate)
        {
            if (bTranslate)
            {
                fProgressBar.Dispatcher.BeginInvoke((Action)(() => fProgressBar.Value = fProgressBar.Maximum));
            }
            NativeMethods.SetEvent(fDoneEvent);
        }

        public bool IsCancel()
        {
            return fCts.IsCancellationRequested;
        }
    }
}
