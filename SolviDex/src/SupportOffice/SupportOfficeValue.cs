/*
 * Holds string constants, plus one integer, named for a toolbar, a menu bar, a help registry
 * location, external application ProgIDs and individual toolbar and menu controls. All members are
 * public constants, so their values are compiled into every referencing assembly, and a change
 * takes effect there only after that assembly is rebuilt. The control identifiers come in parallel
 * sets: a group of 24 ids with a menu counterpart for each, and ten sub-button and ten sub-menu
 * ids numbered 00 to 09.
 */
using System.Windows.Forms;

namespace SupportOffice
{
    /// <summary>
    /// It has only constants, so it needs no instance and no initialization order.
    /// </summary>
    public static class SupportOfficeValue
    {
        /// <summary>
        /// ツールバーの名前
        /// </summary>
        public const string RALNONO_TOOLBAR = "コリャ英和！2026";
        /// <summary>
        /// メニューバーの名前
        /// (&Xを入れないと一瞬消える)
        /// </summary>
        public const string RALNONO_MENUBAR = "コリャ英和！2026(&X)";
        /// <summary>
        /// メニューバーのTAG
        /// </summary>
        public const string RALNONO_MENUTAG = "KORYAEIWA240MENUBAR";
        /// <summary>
        /// ヘルプ用
        /// </summary>
        public const string HelpLocationKey = "SOFTWARE\\DalleTia_Corp\\KoryaV28\\AddinManager\\FileInformation";
        /// <summary>
        /// Name of the value read under HelpLocationKey; that key is written with escaped
        /// backslashes and has no hive prefix, so the code reading it chooses the root.
        /// </summary>
        public const string HelpLocationItemName = "AddinFolder";
        /// <summary>
        /// A bare name with no path or extension.
        /// </summary>
        public const string RALNONO_HELPFILE = "K28";

        /// <summary>
        /// Strings in dotted ProgID form; all of them end in .Application except the speech entry,
        /// which ends in .LVSpeech.
        /// </summary>
        public const string conTranslationAssistantTransID = "K28TranslationAssistant.Application";
        public const string conQuickTransID = "K28QuickTrans.Application";
        public const string conDictionaryBrowserLightID = "K28DictionaryBrowserLight.Application";
        public const string conTransWindowID = "K28TranslationAssistantLight.Application";
        public const string conSearchWindowID = "K28SearchTranslator.Application";
        public const string conKenDictionaryBrowserID = "K28EWDictionaryBrowserExe.Application";
        public const string conWritingStudioID = "K28WritingStudio.Application";
        public const string conTDPrefsEditorID = "K28TDPrefsEditor.Application";
        public const string conAgentSpeechID = "K28Agent.LVSpeech";
        /// <summary>
        /// The only non-string member of the class.
        /// </summary>
        public const int conSpeechCommand = 13592;

        /// <summary>
        /// Combo-box ids for the engine pair, source, target and style; these and every id down to
        /// the last window id follow the K28Name_90 pattern.
        /// </summary>
        public const string RALNONOAddinComboEngineString = "K28EnginePair_90";
        public const string RALNONOAddinComboSourceString = "K28EngineSource_90";
        public const string RALNONOAddinComboTargetString = "K28EngineTarget_90";
        public const string RALNONOAddinComboStyleString = "K28EngineStyle_90";
        /// <summary>
        /// Button ids; the TRADOS value spells TRADOSTRans, which differs in letter case and the
        /// final s from its member name, so any text compared against it must match the value as
        /// written.
        /// </summary>
        public const string RALNONOAddinButtonTransString = "K28Trans_90";
        public const string RALNONOAddinButtonTransInsertString = "K28TransInsert_90";
        public const string RALNONOAddinButtonQuickTransString = "K28QuickTrans_90";
        public const string RALNONOAddinButtonDBLString = "K28DBL_90";
        public const string RALNONOAddinButtonKenDBString = "K28KenDB_90";
        public const string RALNONOAddinButtonSSDicString = "K28SSDic_90";
        public const string RALNONOAddinButtonPreferenceString = "K28Preference_90";
        public const string RALNONOAddinButtonWritingStudioString = "K28WritingStudio_90";
        public const string RALNONOAddinButtonSpeechString = "K28Speech_90";
        public const string RALNONOAddinButtonHelpString = "K28Help_90";
        public const string RALNONOAddinButtonSendTextString = "K28SendText_90";
        public const string RALNONOAddinButtonGetTextString = "K28GetText_90";
        public const string RALNONOAddinButtonUDBString = "K28UDB_90";
        public const string RALNONOAddinButtonStyleManagerString = "K28StyleManager_90";
        public const string RALNONOAddinButtonTRADOSTranString = "K28TRADOSTRans_90";
        /// <summary>
        /// These five member names contain neither Button nor Combo, but their values follow the
        /// same pattern.
        /// </summary>
        public const string RALNONOAddinCommonPrefEditorString = "K28CommonPref_90";
        public const string RALNONOAddinGroupingOptionString = "K28GroupingOption_90";
        public const string RALNONOAddinTDPrefsEditorString = "K28TDPrefsEditor_90";
        public const string RALNONOAddinSrchWindowString = "K28SrchWindow_90";
        public const string RALNONOAddinTransWindowString = "K28TransWindow_90";

        /// <summary>
        /// Menu counterparts of the 24 ids above, in the same order; each value inserts Menu after
        /// K28, for example K28Trans_90 becomes K28MenuTrans_90.
        /// </summary>
        public const string RALNONOAddinMenuEngineString = "K28MenuEnginePair_90";
        public const string RALNONOAddinMenuSourceString = "K28MenuEngineSource_90";
        public const string RALNONOAddinMenuTargetString = "K28MenuEngineTarget_90";
        public const string RALNONOAddinMenuStyleString = "K28MenuEngineStyle_90";
        public const string RALNONOAddinMenuTransString = "K28MenuTrans_90";
        public const string RALNONOAddinMenuTransInsertString = "K28MenuTransInsert_90";
        public const string RALNONOAddinMenuQuickTransString = "K28MenuQuickTrans_90";
        public const string RALNONOAddinMenuDBLString = "K28MenuDBL_90";
        public const string RALNONOAddinMenuKenDBString = "K28MenuKenDB_90";
        public const string RALNONOAddinMenuSSDicString = "K28MenuSSDic_90";
        public const string RALNONOAddinMenuPreferenceString = "K28MenuPreference_90";
        public const string RALNONOAddinMenuWritingStudioString = "K28MenuWritingStudio_90";
        public const string RALNONOAddinMenuSpeechString = "K28MenuSpeech_90";
        public const string RALNONOAddinMenuHelpString = "K28MenuHelp_90";
        public const string RALNONOAddinMenuSendTextString = "K28MenuSendText_90";
        public const string RALNONOAddinMenuGetTextString = "K28MenuGetText_90";
        public const string RALNONOAddinMenuUDBString = "K28MenuUDB_90";
        public const string RALNONOAddinMenuStyleManagerString = "K28MenuStyleManager_90";
        public const string RALNONOAddinMenuTRADOSTranString = "K28MenuTRADOSTRans_90";
        public const string RALNONOAddinMenuCommonPrefEditorString = "K28MenuCommonPref_90";
        public const string RALNONOAddinMenuGroupingOptionString = "K28MenuGroupingOption_90";
        public const string RALNONOAddinMenuTDPrefsEditorString = "K28MenuTDPrefsEditor_90";
        public const string RALNONOAddinMenuSrchWindowString = "K28MenuSrchWindow_90";
        public const string RALNONOAddinMenuTransWindowString = "K28MenuTransWindow_90";

        /// <summary>
        /// Ten numbered sub-button ids, 00 through 09; here 90 comes before the index, as in
        /// K28AddinSubButtonString90_03, and not as the _90 suffix used above.
        /// </summary>
        public const string RALNONOAddinSubButtonString_00 = "K28AddinSubButtonString90_00";
        public const string RALNONOAddinSubButtonString_01 = "K28AddinSubButtonString90_01";
        public const string RALNONOAddinSubButtonString_02 = "K28AddinSubButtonString90_02";
        public const string RALNONOAddinSubButtonString_03 = "K28AddinSubButtonString90_03";
        public const string RALNONOAddinSubButtonString_04 = "K28AddinSubButtonString90_04";
        public const string RALNONOAddinSubButtonString_05 = "K28AddinSubButtonString90_05";
        public const string RALNONOAddinSubButtonString_06 = "K28AddinSubButtonString90_06";
        public const string RALNONOAddinSubButtonString_07 = "K28AddinSubButtonString90_07";
        public const string RALNONOAddinSubButtonString_08 = "K28AddinSubButtonString90_08";
        public const string RALNONOAddinSubButtonString_09 = "K28AddinSubButtonString90_09";

        /// <summary>
        /// Sub-menu ids mirror the sub-button set one for one, with SubMenu in place of SubButton.
        /// </summary>
        public const string RALNONOAddinSubMenuString_00 = "K28AddinSubMenuString90_00";
        public const string RALNONOAddinSubMenuString_01 = "K28AddinSubMenuString90_01";
        public const string RALNONOAddinSubMenuString_02 = "K28AddinSubMenuString90_02";
        public const string RALNONOAddinSubMenuString_03 = "K28AddinSubMenuString90_03";
        public const string RALNONOAddinSubMenuString_04 = "K28AddinSubMenuString90_04";
        public const string RALNONOAddinSubMenuString_05 = "K28AddinSubMenuString90_05";
        public const string RALNONOAddinSubMenuString_06 = "K28AddinSubMenuString90_06";
        public const string RALNONOAddinSubMenuString_07 = "K28AddinSubMenuString90_07";
        public const string RALNONOAddinSubMenuString_08 = "K28AddinSubMenuString90_08";
        /// <summary>
        /// A further sub-menu id needs its own constant, because the set is a fixed list of ten
        /// with no array or formula behind it.
        /// </summary>
        public const string RALNONOAddinSubMenuString_09 = "K28AddinSubMenuString90_09";
    }
}
