/*
 * Holds string constants that name features. Being const, each value is compiled into every
 * caller, so changing one requires rebuilding the dependent assemblies.
 */
namespace SelraNix.Interfaces
{
    public static class SupportedFeaturConstants
    {
        public const string kSupportedFeature_TMAs = "TMAs";
        public const string kSupportedFeature_UDs = "UDs";
        public const string kSupportedFeature_AddWordToUDCommand = "AddWordToUDCommand";
        /// <summary>
        /// The string value drops the trailing Command from the constant name, as the next two also
        /// do, so matching code must use these exact values.
        /// </summary>
        public const string kSupportedFeature_AddSentencesToTMACommand = "AddSentencesToTMA";
        public const string kSupportedFeature_DisableSpecificWordFromAlternateWordCommand = "DisableSpecificWordFromAlternateWord";
        public const string kSupportedFeature_InflectOtherWordFromAlternateWordCommand = "InflectOtherWordFromAlternateWord";
        public const string kSupportedFeature_LookupEntryCommand = "LookupEntryCommand";
        public const string kSupportedFeature_LearningWeightCommand = "LearningWeightCommand";
        public const string kSupportedFeature_CantCreateTMAs = "CantCreateTMAs";
        public const string kSupportedFeature_CantCreateUDs = "CantCreateUDs";
    }
}
