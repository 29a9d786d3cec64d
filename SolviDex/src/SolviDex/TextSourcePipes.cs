using System;
using System.Runtime.InteropServices;
using SelraNix.Interfaces;

namespace SolviDex
{
    //=============================================================================
    //
    //  MemoryTranslationScanner returns its text in chunks of at most kTextBufferSize characters per ReadCharacters() call.
    //
    //=============================================================================
    [ComVisible(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MemoryTranslationScanner : ITranslationSource
    {
        private const int kTextBufferSize = 32768;

        private string fSrcText;
        private int fCurOffset;

        public MemoryTranslationScanner()
        {
            this.fSrcText = String.Empty;
            this.fCurOffset = 0;
        }

        public MemoryTranslationScanner(string text)
        {
            this.fSrcText = text ?? String.Empty;
            this.fCurOffset = 0;
        }

        /// <summary>
        /// Each call returns the next chunk of at most 32768 characters, then an empty string on
        /// every call after the end. For example, 70000 characters come back as 32768, 32768, 4464
        /// and then "".
        /// </summary>
        public string ReadCharacters()
        {
            if (this.fSrcText == null)
                throw new ArgumentNullException("fSrcText");

            int length = Math.Min(fSrcText.Length - fCurOffset, kTextBufferSize);
            String text = fSrcText.Substring(fCurOffset, length);
            fCurOffset += length;
            return text;
        }
    }

    [ComVisible(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MemoryTranslationSource : ITranslationSource
    {
        private string _data;
        private bool _srcTextHasBeenRead;

        /// <summary>
        /// A null srcText is returned as null by the first read, and reads after that return an
        /// empty string.
        /// </summary>
        public MemoryTranslationSource(string srcText)
        {
            _data = srcText;
            _srcTextHasBeenRead = false;
        }

        /**
         * @note Because this is called by the COM side as an [out] parameter, the
         * lifetime of this string must be extended. Thus we clear our own internal
         * reference to _data, letting this function return the final reference.
         *
         * @note We only allow ReadCharacters() to return once, on the theory that
         * this class resides between two translation engines in a pipe.
         */
        public string ReadCharacters()
        {
            try
            {
                if (this._srcTextHasBeenRead)
                    return String.Empty;

                var result = _data;
                _data = String.Empty;
                _srcTextHasBeenRead = true;
                return result;
            }
            catch (Exception error)
            {
                throw new COMException("ReadCharacters failed", error);
            }
        }
    }

    [ComVisible(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MemoryTranslationSink : ITranslationSink
    {
        private string _data = String.Empty;

        public void WriteCharacters(string data)
        {
            try
            {
                // Each write appends to the end, and each concatenation copies the whole
                // accumulated text.
                _data += data;
            }
            catch (Exception error)
            {
                throw new COMException("WriteCharacters failed", error);
            }
        }

        /// <summary>
        /// Returns everything written so far. The buffer is never cleared, so later writes keep
        /// appending to it.
        /// </summary>
        public string GetTranslatedText()
        {
            return _data;
        }
    }
}
