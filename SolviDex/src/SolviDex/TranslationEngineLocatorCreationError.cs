/*
 * Defines an exception type, hidden from COM, with the three usual constructors: none, a message,
 * or a message and the exception that caused it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SolviDex
{
    [ComVisible(false)]
    public class TranslationEngineLocatorCreationError : Exception
    {
        public TranslationEngineLocatorCreationError()
        {
        }

        public TranslationEngineLocatorCreationError(string message)
            : base(message)
        {
        }

        public TranslationEngineLocatorCreationError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
