namespace SelraNix.Interfaces
{
    /// <summary>
    /// The values are passed as dwCommand to ShowTranslationStyleManager.
    /// </summary>
    public enum LoadTranslationStyleManagerMode
    {
        /// <summary>
        /// -1 sits outside the tab range 1 to 8.
        /// </summary>
        eTSMInitializeRegistry = -1,
        eTSMLoadOnly = 0,				// Load, but don't display anything.
        eTSMLoadAndOptionsEditor = 1,	// Load and display the dialog box.
        eTSMLoadAndLoadDictsTab = 2,	// Load and display the Dictionaries tab.
        eTSMLoadAndLoadSourceTab = 3,	// Load and display the Source tab.
        eTSMLoadAndLoadTargetTab = 4,	// Load and display the first Target tab.
        eTSMLoadAndLoadTarget2Tab = 5,	// Load and display the second Target tab.
        eTSMLoadAndLoadTarget3Tab = 6,	// Load and display the third Target tab.
        eTSMLoadAndLoadLearningTab = 7,	// Load and display the Learning tab.
        eTSMLoadAndLoadFuzzyTab = 8		// Load and display the Fuzzy Match tab.
    }
}
