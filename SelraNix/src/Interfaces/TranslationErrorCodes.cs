/*
 * Defines integer severity levels and translation error codes as constants, most derived by adding
 * 1 to the one before, so each value depends on its position in a chain. Severities and error
 * codes are separate numbering spaces that both start at 1. The value 1 means Informational as a
 * severity but CannotFindDictionary as an error code, so code that reads an int must know which
 * kind it holds. Being const, the values are compiled into callers.
 */
namespace SelraNix.Interfaces
{
    public static class TranslationErrorCodes
    {
        /// <summary>
        /// Severities rise from 1 to 4, so a test such as severity &gt;= kTranslationSeverity_Error
        /// selects Error and FatalError.
        /// </summary>
        public const int kTranslationSeverity_Informational = 1;
        public const int kTranslationSeverity_Warning = kTranslationSeverity_Informational + 1;
        public const int kTranslationSeverity_Error = kTranslationSeverity_Warning + 1;
        public const int kTranslationSeverity_FatalError = kTranslationSeverity_Error + 1;

        /// <summary>
        /// Each later code in this chain adds 1 to the one before. Inserting or removing a line
        /// here shifts every following value up to TranslationCanceled, which is 7.
        /// </summary>
        public const int kTranslationErrorCode_CannotFindDictionary = 1;
        public const int kTranslationErrorCode_CannotOpenDictionaryReadOnly = kTranslationErrorCode_CannotFindDictionary + 1;
        public const int kTranslationErrorCode_CannotOpenDictionaryForWrite = kTranslationErrorCode_CannotOpenDictionaryReadOnly + 1;
        public const int kTranslationErrorCode_OldFormatDictionary = kTranslationErrorCode_CannotOpenDictionaryForWrite + 1;
        public const int kTranslationErrorCode_NewerFormatDictionary = kTranslationErrorCode_OldFormatDictionary + 1;
        public const int kTranslationErrorCode_UnrecognizedFormatDictionary = kTranslationErrorCode_NewerFormatDictionary + 1;
        public const int kTranslationErrorCode_TranslationCanceled = kTranslationErrorCode_UnrecognizedFormatDictionary + 1;
        /// <summary>
        /// The chain restarts at an explicit 9, leaving 8 unassigned. From here the values climb by
        /// 1 again: WriteLock is 10, NoSystemDictionarySpecified is 11, and so on.
        /// </summary>
        public const int kTranslationErrorCode_UnableToGetReadLock = 9;
        public const int kTranslationErrorCode_UnableToGetWriteLock = kTranslationErrorCode_UnableToGetReadLock + 1;
        public const int kTranslationErrorCode_NoSystemDictionarySpecified = kTranslationErrorCode_UnableToGetWriteLock + 1;
        public const int kTranslationErrorCode_MoreThanOneSystemDictionarySpecified = kTranslationErrorCode_NoSystemDictionarySpecified + 1;
        public const int kTranslationErrorCode_UnknownErrorWithHRESULT = kTranslationErrorCode_MoreThanOneSystemDictionarySpecified + 1;
        public const int kTranslationErrorCode_TMAsNotSupported = kTranslationErrorCode_UnknownErrorWithHRESULT + 1;
        public const int kTranslationErrorCode_OutOfMemory = kTranslationErrorCode_TMAsNotSupported + 1;
        public const int kTranslationErrorCode_NoLearningDirectory = kTranslationErrorCode_OutOfMemory + 1;
        public const int kTranslationErrorCode_UseLearningNoLearningDirectory = kTranslationErrorCode_NoLearningDirectory + 1;
        public const int kTranslationErrorCode_MoreThanOneTDWithSameIDSpecified = kTranslationErrorCode_UseLearningNoLearningDirectory + 1;
        public const int kTranslationErrorCode_HTMLAltTransNotSupported = kTranslationErrorCode_MoreThanOneTDWithSameIDSpecified + 1;
        public const int kTranslationErrorCode_SGMLAltTransNotSupported = kTranslationErrorCode_HTMLAltTransNotSupported + 1;
        public const int kTranslationErrorCode_CannotFindRequiredSystemDictionaries = kTranslationErrorCode_SGMLAltTransNotSupported + 1;
        public const int kTranslationErrorCode_CannotFindRequiredDLLs = kTranslationErrorCode_CannotFindRequiredSystemDictionaries + 1;
        /// <summary>
        /// Counting on from 9, InternalEngineError is 23 and RegistrationKeyInvalid is 24.
        /// </summary>
        public const int kTranslationErrorCode_InternalEngineError = kTranslationErrorCode_CannotFindRequiredDLLs + 1;
        public const int kTranslationErrorCode_RegistrationKeyInvalid = kTranslationErrorCode_InternalEngineError + 1;
        public const int kTranslationErrorCode_DemoExpired = kTranslationErrorCode_RegistrationKeyInvalid + 1;
        public const int kTranslationErrorCode_LearningDirectoryNotFullPath = kTranslationErrorCode_DemoExpired + 1;
        public const int kTranslationErrorCode_CannotFindMarkupSchemeFile = kTranslationErrorCode_LearningDirectoryNotFullPath + 1;
        public const int kTranslationErrorCode_MarkupSchemeBadInputIgnored = kTranslationErrorCode_CannotFindMarkupSchemeFile + 1;
        public const int kTranslationErrorCode_MarkupSchemeErrorCausedAbort = kTranslationErrorCode_MarkupSchemeBadInputIgnored + 1;
        public const int kTranslationErrorCode_MarkupSchemeBadAttributeIgnored = kTranslationErrorCode_MarkupSchemeErrorCausedAbort + 1;
        public const int kTranslationErrorCode_MarkupSchemeEmptyAndTreatAsEmpty = kTranslationErrorCode_MarkupSchemeBadAttributeIgnored + 1;
        public const int kTranslationErrorCode_ConvertedOldDictionary = kTranslationErrorCode_MarkupSchemeEmptyAndTreatAsEmpty + 1;
        public const int kTranslationErrorCode_MissingRequiredCodePage = kTranslationErrorCode_ConvertedOldDictionary + 1;
        public const int kTranslationErrorCode_MoreThanOneUserDictionarySpecified = kTranslationErrorCode_MissingRequiredCodePage + 1;
        public const int kTranslationErrorCode_InternalEngineConfigurationError = kTranslationErrorCode_MoreThanOneUserDictionarySpecified + 1;
        public const int kTranslationErrorCode_NoPrivilegeError = kTranslationErrorCode_InternalEngineConfigurationError + 1;
        /// <summary>
        /// RegisterExpired ends the chain at 37, so a code appended after it would be 38.
        /// </summary>
        public const int kTranslationErrorCode_RegisterExpired = kTranslationErrorCode_NoPrivilegeError + 1;

        /// <summary>
        /// UD validation errors form a block above the chained codes, and a code c falls in it when
        /// First &lt;= c &amp;&amp; c &lt;= Last.
        /// </summary>
        public const int kTranslationErrorCode_UDValidateError_First = 101;
        /// <summary>
        /// 101 + 98 = 199, so the block spans 101 through 199, which is 99 codes.
        /// </summary>
        public const int kTranslationErrorCode_UDValidateError_Last = kTranslationErrorCode_UDValidateError_First + 98;

        /// <summary>
        /// 9999 lies outside the chain and the UD block, so it cannot collide with either.
        /// </summary>
        public const int kTranslationErrorCode_Unknown = 9999;
    }
}
