/*
 * Implements a translation progress callback that ignores byte counts and, when told the work is
 * done, sets a Win32 event so that a thread waiting on it can resume.
 */
using SelraNix;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SolviDex
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TranslationEngineProgress : Interfaces.ISimpleTranslationProgress
    {
        private IntPtr _waitEvent;

        /// <summary>
        /// The handle is stored as given and never closed here, so the caller owns it and must keep
        /// it open until Done has run.
        /// </summary>
        public TranslationEngineProgress(IntPtr eventHandle)
        {
            _waitEvent = eventHandle;
        }

        public float NotificationFrequency
        {
            get
            {
                return -1;
            }
        }

        public void NoteBytesProcessed(int nBytes)
        {
        }

        public void Done(bool terminatedNormally)
        {
            if (_waitEvent == IntPtr.Zero)
            {
                // A zero handle cannot be signalled, so Done throws instead of calling SetEvent.
                throw new COMException("Invalid event handle");
            }
            NativeMethods.SetEvent(_waitEvent);
        }
    }
}
