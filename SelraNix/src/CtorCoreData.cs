/*
 * Stores GUID strings for COM components as named constants and turns English language names into
 * the short codes that the engines are keyed by. EngineCoreInfo takes a source and a target
 * language name in its constructor. From each name it derives two things through the static
 * helpers getLangCode and getLangChar: a culture-based language code and a one- or two-letter
 * engine letter. getEngineProgID then joins the two engine letters into a ProgID string, so the
 * letter scheme in getLangChar lines up with the letter pairs in the CLSIDs constant names.
 * Unknown names never throw; each helper returns an empty string instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace SelraNix
{
#pragma warning disable 1591
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CLSIDs
    {
        /// <summary>
        /// Every value here is a GUID in uppercase registry form without braces, so Guid.Parse or
        /// new Guid(string) accepts it directly. Because these are const, the text is compiled into
        /// each assembly that reads them, and editing a value means rebuilding those callers as
        /// well.
        /// </summary>
        public const string kTranslationEngineLocator_TranslationEngineLocator = "D21F9B66-FF7B-4AC4-BCF4-BD66311F713F";
        public const string kTranslationEngineLocator_BogusHackToAssureInterfacesInTypeLib = "3328B895-18F1-47EF-8AAA-5EE67F8B693C";

        /// <summary>
        /// Each name is built as component_object, so the part before the underscore groups the
        /// identifiers of one component. The composite locator has two entries here and the
        /// composite engine has four.
        /// </summary>
        public const string kLVCompositeEngineLocator_CompositeEngineLocator = "4FD18A7F-5BF7-4D6A-95F9-86F2268CE26E";
        public const string kLVCompositeEngineLocator_TranslationEngineSpecification = "9C10FEA9-2438-4C92-B716-0C1937CD160F";
        public const string kLVCompositeTranslationEngine_TranslationEngine = "C1FD04E2-2BC9-4E3C-BED2-29199814C928";
        public const string kLVCompositeTranslationEngine_TranslationEngineSpecification = "AE0B864E-88BD-4E9E-B746-FA3A592C7BC3";
        // Unified List for Regular Engine:
        public const string kLVCompositeTranslationEngine_TranslationPreferences = "3684B733-949E-435E-8104-7E77A11DD0DB";
        public const string kLVCompositeTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "AAD9124A-9DA0-4FC9-B7CE-EC7B5D74919A";


        /// <summary>
        /// These application-level identifiers sit outside the per-language-pair groups below and
        /// follow no letter-pair naming.
        /// </summary>
        public const string kTranslationStyleManagerLib_TranslationStyleManagerApplication = "64674080-8E99-4A27-A4C1-0CDEA725CB8B";
        public const string kGrinder_GrinderApplication = "6865ADC9-E160-4AD3-B278-70DE4EA1188F";

        //Unified List for EU specific lang engines:
        public const string kEJTranslationEngine_TranslationEngine = "1835D232-1DD3-4566-85F8-970305D87C15";
        /// <summary>
        /// The letter pairs in these engine names, such as EJ and JE, use the same letters that
        /// getLangChar returns. They read in the order getEngineProgID writes them, source letter
        /// then target letter.
        /// </summary>
        public const string kEJTranslationEngine_TranslationEngineSpecification = "DA0F99C7-8498-4800-8BE0-F7FC4DC9888D";
        public const string kEJTranslationEngine_TranslationPreferences = "1EF57528-6FA7-4F8B-B409-78240EA541A3";
        public const string kEJTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "7096FE82-A4AC-44B7-94BB-266C730E0DF1";

        //Unified list for Asian language engines
        public const string kJETranslationEngine_TranslationEngine = "C4DCA6C6-AD22-4311-95AB-EB2A595CC3F4";
        public const string kJETranslationEngine_TranslationEngineSpecification = "6724093C-11DB-4D2A-A879-98392696D885";
        public const string kJETranslationEngine_TranslationPreferences = "3BDFFF3C-114D-4AF9-A940-24CA96920231";
        public const string kJETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "82306170-3186-4DC8-AC55-BCA39B268D3F";

        /// <summary>
        /// Helper and document-support identifiers; none of their names carries a language pair.
        /// </summary>
        public const string kSolviDex_XlateHelper = "A8D80A08-8F45-4818-8EC7-CE71AEA3326F";
        public const string kSolviDex_VBAHelper = "AF913062-D088-4B2E-9CD1-39BA3520BEAF";
        public const string kSupportWord_SupportWordClass = "43CBB69A-7158-407B-A947-A8C2FE7A63D5";
        public const string kSupportExcel_SupportExcelClass = "8219AAF3-510D-4083-A0B1-9427FCEB75AD";
        public const string kSupportPPT_SupportPPTClass = "5977D514-0DB0-40C7-909D-389023B503DA";
        public const string kSupportPDF_SupportPDFClass = "9E4FB73B-3CD4-42E6-A34F-F49AB6E326F1";

        //  Individual Language Engines
        public const string kEFTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "6E502FBC-E803-49EB-8F0B-58E1D7043A31";
        /// <summary>
        /// From here on, each language pair has four entries: type library, engine, specification
        /// and preferences. The order of the four varies within a group (the IE, PE and TlE groups
        /// list the specification before the engine), so look entries up by name, not by position.
        /// </summary>
        public const string kEFTranslationEngine_TranslationEngine = "EFE54BEC-163C-4AFF-A74D-E04BC1AF6DC6";
        public const string kEFTranslationEngine_TranslationEngineSpecification = "3DF2D2C0-3BDD-41C8-A783-571C0C6CCD71";
        public const string kEFTranslationEngine_TranslationPreferences = "A95168EE-2934-4FEF-9E6D-44C13CFDEA98";

        /// <summary>
        /// Each pair appears in both directions as separate groups, EF and FE here, and each
        /// direction has its own four GUIDs.
        /// </summary>
        public const string kFETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "41FFDFE4-BA42-43A3-82AE-E39E099FF363";
        public const string kFETranslationEngine_TranslationEngine = "D62B892E-522A-485D-A57F-EC1825818FDF";
        public const string kFETranslationEngine_TranslationEngineSpecification = "B28C748F-8454-49BD-BDB2-A879E9AA10AE";
        public const string kFETranslationEngine_TranslationPreferences = "AB1FC16A-29F9-46BA-B46E-64C3F0F10E42";

        public const string kEGTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "05CB429C-447B-4A30-9AAB-DBD18F5ABE24";
        public const string kEGTranslationEngine_TranslationEngine = "A30C5B09-7FBA-4C5E-A212-F67F0A2302C7";
        public const string kEGTranslationEngine_TranslationEngineSpecification = "D9E63396-152C-42B9-BE55-7922DC5C01B3";
        public const string kEGTranslationEngine_TranslationPreferences = "3F5E0DE2-891C-42D2-8C2F-E69570F9AE7C";

        public const string kGETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "2250AE35-9651-4EB6-9744-3919BBB26F11";
        public const string kGETranslationEngine_TranslationEngine = "1F1028D5-D437-4E72-8185-BD991619E332";
        public const string kGETranslationEngine_TranslationEngineSpecification = "A675823F-DB9B-4BA7-93F5-FF8CB558BA6A";
        public const string kGETranslationEngine_TranslationPreferences = "419D171C-E1D7-473C-B21B-A39A0A17515A";

        public const string kEITranslationEngine_BogusHackToAssureInterfacesInTypeLib = "88C93A02-330A-4CA4-B812-3C281CAED3B8";
        public const string kEITranslationEngine_TranslationEngine = "487198C7-D083-447B-B333-75329BB0DA9D";
        public const string kEITranslationEngine_TranslationEngineSpecification = "CE376401-4C0F-493E-809E-F74C268A1431";
        public const string kEITranslationEngine_TranslationPreferences = "40460EDF-5E95-4B38-9B4C-77EBFA309A91";

        public const string kIETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "8764C8D5-001C-411D-A7A9-5236BA1E41E0";
        public const string kIETranslationEngine_TranslationEngineSpecification = "329FC567-98C4-410C-A3B6-061936442F02";
        public const string kIETranslationEngine_TranslationEngine = "4E048A97-FFD6-404B-9A14-9A09FDA72120";
        public const string kIETranslationEngine_TranslationPreferences = "6EF8532D-3545-4800-9EBC-4E745E5F1097";

        public const string kEPTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "0A59A089-ED2A-48E5-899C-ECA0F637C121";
        public const string kEPTranslationEngine_TranslationEngine = "98556BC8-7907-4FCD-927E-844D011ADF93";
        public const string kEPTranslationEngine_TranslationEngineSpecification = "5959CC05-1221-42B5-B8B3-EA3E35C78C2A";
        public const string kEPTranslationEngine_TranslationPreferences = "570D207D-6DCF-448D-B084-C08DA750E7AE";

        public const string kPETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "A14221C7-167F-4CF7-9F06-4797160560C8";
        public const string kPETranslationEngine_TranslationEngineSpecification = "FDC4E9BF-C427-4B83-B6B7-ECBF07EB24EE";
        public const string kPETranslationEngine_TranslationEngine = "1F7E6166-9DDA-4580-9836-F157B94A1FEE";
        public const string kPETranslationEngine_TranslationPreferences = "AC59D82A-D233-4CD8-B47A-6043DB199609";

        public const string kERTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "40A3F7C2-7FEC-48E6-B652-0F782A983CF0";
        public const string kERTranslationEngine_TranslationEngine = "A93901C6-697F-435A-BCB7-AEC01EC7F974";
        public const string kERTranslationEngine_TranslationEngineSpecification = "390DA865-6AF4-4545-A448-541ECD187C5E";
        public const string kERTranslationEngine_TranslationPreferences = "ECD9557E-F2BF-4143-8EF1-FD9064CC3E67";

        public const string kRETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "5C0FC394-10E1-4D86-B891-F3A0FD28A169";
        public const string kRETranslationEngine_TranslationEngine = "67ABBFE4-FA67-42CF-8492-C0943EACD2B1";
        public const string kRETranslationEngine_TranslationEngineSpecification = "40BA2DC0-D68F-467A-B122-F7DC3B84ACBB";
        public const string kRETranslationEngine_TranslationPreferences = "AF2B3506-6761-485A-ADF7-3800255107F0";

        public const string kESTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "8FF679B7-D191-422F-9AA2-252BDF4EA408";
        public const string kESTranslationEngine_TranslationEngine = "D61FF777-21B8-4DF0-A6DE-C21B1D0EED56";
        public const string kESTranslationEngine_TranslationEngineSpecification = "01B11FCB-B714-4992-AFAD-5757A1D897C3";
        public const string kESTranslationEngine_TranslationPreferences = "C8E9CC2E-40B8-4E6A-A558-A5CAAF83B7FD";

        public const string kSETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "E889DF87-C521-4AF4-B929-3D97F0ABC9F3";
        public const string kSETranslationEngine_TranslationEngine = "4542538A-00EA-4CDD-9FB5-B2A8543D7EC9";
        public const string kSETranslationEngine_TranslationEngineSpecification = "FA1892B6-619D-4230-BCF6-B8EC0E9E5DD3";
        public const string kSETranslationEngine_TranslationPreferences = "16CE278B-077E-4FC2-831B-8377A40DBA46";

        public const string kEUTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "04461ACA-02BE-498A-A0DF-BFD31D268886";
        public const string kEUTranslationEngine_TranslationEngine = "AC5BADD8-DC54-47D9-B89F-1239FE574C29";
        public const string kEUTranslationEngine_TranslationEngineSpecification = "340538F9-EAA7-455B-BD09-90D441B538C5";
        public const string kEUTranslationEngine_TranslationPreferences = "ECA3CABB-8C95-415F-B757-34DCD9210EDA";

        public const string kUETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "8EE77C20-9132-4A9A-8C46-A68C04EFCF66";
        public const string kUETranslationEngine_TranslationEngine = "859532C1-D2C9-4AC7-8119-C46B108C2845";
        public const string kUETranslationEngine_TranslationEngineSpecification = "AEACB4A1-97B6-4F64-98F3-B787A91BD73D";
        public const string kUETranslationEngine_TranslationPreferences = "CCFEAC1D-A40D-4FEC-912C-E0750574AE59";

        /// <summary>
        /// Multi-letter codes make a pair longer than two letters. English to Tagalog becomes ETl
        /// because getLangChar returns "E" for English and "Tl" for Tagalog.
        /// </summary>
        public const string kETlTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "25936D71-A15C-426F-9F5A-4D1B90B17831";
        public const string kETlTranslationEngine_TranslationEngine = "AE2BB2F5-1134-4907-ADC7-7F3C2233D972";
        public const string kETlTranslationEngine_TranslationEngineSpecification = "13B52F0D-BAE6-47D0-878B-C3B795572F15";
        public const string kETlTranslationEngine_TranslationPreferences = "3670192E-B568-49A5-8E38-21335868BD81";

        public const string kTlETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "9DD278BF-5A50-4C0E-B15D-5307B1EC2828";
        public const string kTlETranslationEngine_TranslationEngineSpecification = "246336F4-D444-4972-B2D2-C56CA0566FFE";
        public const string kTlETranslationEngine_TranslationEngine = "B397841E-0658-4420-97D2-AA3770A22AE5";
        public const string kTlETranslationEngine_TranslationPreferences = "FD314020-A001-4107-8FE7-98BB55D3B8CE";

        public const string kEVTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "4799E3E6-4B34-4D34-9F74-361FCFF06810";
        public const string kEVTranslationEngine_TranslationEngine = "A4D02F13-EE4B-4C12-988A-71B57FC2D7CF";
        public const string kEVTranslationEngine_TranslationEngineSpecification = "4A53E8D8-5473-420A-8BBC-BFCF66446C59";
        public const string kEVTranslationEngine_TranslationPreferences = "8BF624C5-F8B9-41A8-9A7C-53BACAF385EF";

        public const string kVETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "89B43E60-B968-4174-97EA-89FF65DC51BE";
        public const string kVETranslationEngine_TranslationEngine = "713532DA-AB77-40D0-A6ED-E551B3C044F9";
        public const string kVETranslationEngine_TranslationEngineSpecification = "C822E1AD-CBE7-43EF-9912-7855100FFE3F";
        public const string kVETranslationEngine_TranslationPreferences = "D647A27B-C227-450E-842C-B1DB96EEE960";

        /// <summary>
        /// The Chinese pairs use the two-letter codes Cs and Ct from getLangChar, which gives names
        /// like ECs and CtE with no separator between the source and target parts.
        /// </summary>
        public const string kECsTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "518BD11C-C25A-476C-A4BF-63230022D3D4";
        public const string kECsTranslationEngine_TranslationEngine = "A7AD8B2D-0B29-4B90-8F8D-BCDE7F2AC490";
        public const string kECsTranslationEngine_TranslationEngineSpecification = "4E97FE6E-F04F-4D0C-80F9-094AAF9B3754";
        public const string kECsTranslationEngine_TranslationPreferences = "008B9F3D-3C1A-4361-BD1C-ECB5EDE3E627";

        public const string kECtTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "432ED61F-123E-4C9A-8887-D825DF4ADC16";
        public const string kECtTranslationEngine_TranslationEngine = "4C9AEAC4-4177-4663-9091-71CB53A1D71F";
        public const string kECtTranslationEngine_TranslationEngineSpecification = "C0B16D2A-51CB-4975-BBDD-4ED438D250AF";
        public const string kECtTranslationEngine_TranslationPreferences = "3D0B6912-A8DC-4D1C-B8A0-C2785D47CB9D";

        public const string kCsETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "330F80E3-86D6-43ED-85E7-3880445EAEC3";
        public const string kCsETranslationEngine_TranslationEngine = "D385C530-739E-45A8-A21E-EA6E1A1CEAA5";
        public const string kCsETranslationEngine_TranslationEngineSpecification = "28DDA13D-2117-4DAF-BFA6-BBCA36F680CD";
        public const string kCsETranslationEngine_TranslationPreferences = "7111F20F-A385-48AC-83EA-2A91DFB7F30F";

        public const string kCtETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "C2B86DA2-B415-461B-A4E8-8F5F1A4A7269";
        public const string kCtETranslationEngine_TranslationEngine = "F56F075E-9226-4C2F-8957-88EF05EFE436";
        public const string kCtETranslationEngine_TranslationEngineSpecification = "1EFB22A3-D1E4-499F-A8C2-98FB44A9F400";
        public const string kCtETranslationEngine_TranslationPreferences = "F0391316-6EFA-4343-AD28-B45B189927DC";

        public const string kEKTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "20EA2D7B-1D7E-4E14-AE5B-7CF3909EAE98";
        public const string kEKTranslationEngine_TranslationEngine = "A884DF4C-0A45-4587-A3BB-4F70321721D4";
        public const string kEKTranslationEngine_TranslationEngineSpecification = "6ADECBBD-829B-4DDE-BD8D-2447380CAA18";
        public const string kEKTranslationEngine_TranslationPreferences = "14A534B0-7CB0-40D0-B456-5CBC885ECD31";

        public const string kKETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "7A074D6D-491C-4DC0-833E-1CBE7BD36A94";
        public const string kKETranslationEngine_TranslationEngine = "B49B391B-16AD-45B5-B559-6AF6819887DD";
        public const string kKETranslationEngine_TranslationEngineSpecification = "AAE27CB6-A355-445A-9F58-26B4ED84FDC8";
        public const string kKETranslationEngine_TranslationPreferences = "D134C2CC-10C6-4924-85B5-63C050D87A8F";

        /// <summary>
        /// JK and KJ are the only pairs in this class without E on either side; under getLangChar's
        /// letters they join J and K directly.
        /// </summary>
        public const string kJKTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "674E0ACC-93C6-4E44-A256-63C4B98E0248";
        public const string kJKTranslationEngine_TranslationEngine = "1CEF101A-2F40-4E0B-BEC8-B455687C66F9";
        public const string kJKTranslationEngine_TranslationEngineSpecification = "5B6866FE-48D7-4A88-A011-81EB6E647EA1";
        public const string kJKTranslationEngine_TranslationPreferences = "763265CB-D7F9-43FF-B9AA-1156265456D8";

        public const string kKJTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "6C393F4B-A487-4028-B33E-BFDF9D7640DC";
        public const string kKJTranslationEngine_TranslationEngine = "FFFD4835-9FB1-4501-A602-38A548D1BE70";
        public const string kKJTranslationEngine_TranslationEngineSpecification = "11BDBBBD-0D48-4B52-99F9-F207BBA21021";
        public const string kKJTranslationEngine_TranslationPreferences = "FE75782B-1E07-43EE-A89F-29117E37D18D";

        public const string kEATranslationEngine_BogusHackToAssureInterfacesInTypeLib = "6F4FBF9D-943A-47B4-BD29-B0BED9F05223";
        public const string kEATranslationEngine_TranslationEngine = "F1D06CBC-2950-44C8-8CE3-3B3F6BB82FEB";
        public const string kEATranslationEngine_TranslationEngineSpecification = "EA4E6F3F-3B4C-4345-8A20-71F8E24D9880";
        public const string kEATranslationEngine_TranslationPreferences = "2678D425-F6CE-487B-835B-2D785386E7DB";

        public const string kAETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "B0DF172D-B3E8-4F8B-9413-B424EC1851C0";
        public const string kAETranslationEngine_TranslationEngine = "EA04BC54-C5CE-4911-BBE3-64F1A27E35E8";
        public const string kAETranslationEngine_TranslationEngineSpecification = "99C49CAA-B1E8-4533-9E59-F3038E38740F";
        public const string kAETranslationEngine_TranslationPreferences = "49C0C9EA-9BD0-4BCC-A925-7AB7EC9B40E9";

        /// <summary>
        /// Fa is kept apart from F, so EFa and EF are different groups. getLangChar returns "F" for
        /// French and "Fa" for Persian.
        /// </summary>
        public const string kEFaTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "8A67B7E3-4D4C-4403-A1AB-ACDFAE99E9EB";
        public const string kEFaTranslationEngine_TranslationEngine = "0CB8574A-06E0-4360-8282-057EF088312A";
        public const string kEFaTranslationEngine_TranslationEngineSpecification = "FE0DCD92-BBA8-4B7C-9B50-18DE0A0786AE";
        public const string kEFaTranslationEngine_TranslationPreferences = "47E31021-2D3A-4398-80B7-A328D07CC847";

        public const string kFaETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "90C9664F-A12A-48E9-9FD8-DEF10E9EBE50";
        public const string kFaETranslationEngine_TranslationEngine = "EF8D8CF7-5B1A-4BEE-B40F-9EE26792A3DC";
        public const string kFaETranslationEngine_TranslationEngineSpecification = "6FE7F9B4-5771-477F-AEEC-520B5CE2FB62";
        public const string kFaETranslationEngine_TranslationPreferences = "52CCE79B-79B9-49B4-B0B2-EE1DBFBE16B7";

        public const string kEIdTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "D8D23E3E-8EF8-4E57-ABCD-B7FC4D09FF29";
        public const string kEIdTranslationEngine_TranslationEngine = "B75AA250-F763-4DE0-BC1C-82D7D485A859";
        public const string kEIdTranslationEngine_TranslationEngineSpecification = "459B6422-E1D6-49C6-98EE-17D3817B27B2";
        public const string kEIdTranslationEngine_TranslationPreferences = "0EF9AB97-8941-4FE2-A7E9-61073D7FCE94";

        public const string kIdETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "DAF847F5-A4B2-4A97-9645-8F166CFFD7BA";
        public const string kIdETranslationEngine_TranslationEngine = "6AE6D9BC-30B9-4BB8-9A53-6E1665034F10";
        public const string kIdETranslationEngine_TranslationEngineSpecification = "5B5C6D1F-CBAB-4FE1-A668-DEFA8EC105C7";
        public const string kIdETranslationEngine_TranslationPreferences = "F456DAC1-C3D9-4D14-B289-DA1B7D37A8A2";

        /// <summary>
        /// T here is the letter getLangChar returns for Turkish, which is distinct from the Tl used
        /// by the ETl and TlE groups.
        /// </summary>
        public const string kETTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "0C8A6D69-3C68-4326-820A-D1A2EB28F72A";
        public const string kETTranslationEngine_TranslationEngine = "EA065090-93A9-49D2-B4F5-CBA678980349";
        public const string kETTranslationEngine_TranslationEngineSpecification = "CFFBF0D3-FA14-498C-B229-E03EDC9B7B9E";
        public const string kETTranslationEngine_TranslationPreferences = "4A36C0A0-E823-436C-89F4-EBF739EE6C59";

        public const string kTETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "D23F6F4A-EEF0-4BD6-B110-17B720419351";
        public const string kTETranslationEngine_TranslationEngine = "5E9EFBA1-BA78-4836-824B-A36C29B2DF36";
        public const string kTETranslationEngine_TranslationEngineSpecification = "F1B17C0F-DFB8-43C3-9B57-81920B2739DE";
        public const string kTETranslationEngine_TranslationPreferences = "6522800E-5144-41B5-8E12-725120CDF6D5";

        public const string kEUrTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "0A275C79-122B-4990-88E7-011B04CF85DB";
        public const string kEUrTranslationEngine_TranslationEngine = "A36ECEE7-2796-484C-9881-4B6DAEBD566C";
        public const string kEUrTranslationEngine_TranslationEngineSpecification = "6CAE74B1-6CBF-49BD-BB06-849FAE4C8CB0";
        public const string kEUrTranslationEngine_TranslationPreferences = "ABDDA1E6-82A3-476D-B916-504231E8BCD7";

        public const string kUrETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "C62C6501-1B3B-4F76-A320-D8F6F3CA562E";
        public const string kUrETranslationEngine_TranslationEngine = "8960B318-F4AE-4BD3-8F68-EA0B8F3A7800";
        public const string kUrETranslationEngine_TranslationEngineSpecification = "FAC4A835-9CA4-4385-82FC-7A5857FD9A06";
        public const string kUrETranslationEngine_TranslationPreferences = "8D20886D-1D70-430C-840B-A4656D2EA596";

        public const string kEHTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "16AFE6F0-76A6-4A5B-BF5A-F66B25B384BE";
        public const string kEHTranslationEngine_TranslationEngine = "E929A579-BC92-43C6-A426-8D41033C5A25";
        public const string kEHTranslationEngine_TranslationEngineSpecification = "98AEB9FC-C746-4C45-88E1-B6619AAA5B68";
        public const string kEHTranslationEngine_TranslationPreferences = "DD58BCA0-4607-458E-9669-736D28AD1CCD";

        public const string kHETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "3C060AC0-4DBF-4431-8B09-E28C4D3DCE07";
        public const string kHETranslationEngine_TranslationEngine = "D39BEE4E-21C6-4159-99A0-EB1418378979";
        public const string kHETranslationEngine_TranslationEngineSpecification = "E2D70F05-F970-49A2-A37C-17C677A1CEB4";
        public const string kHETranslationEngine_TranslationPreferences = "EFD0AC61-3D15-4978-B02D-554F58D71F12";

        public const string kEBTranslationEngine_BogusHackToAssureInterfacesInTypeLib = "20F8C0FA-66B1-4B59-9E1F-18F020CA2098";
        public const string kEBTranslationEngine_TranslationEngine = "C7CB9BB9-FBC3-4447-83CD-041DF0D61862";
        public const string kEBTranslationEngine_TranslationEngineSpecification = "58A2CCA0-45C1-44BC-BA56-3B10AD858699";
        public const string kEBTranslationEngine_TranslationPreferences = "1BE8A3A1-F5AC-40F5-B6C0-1A962245BB3C";

        /// <summary>
        /// This BE group closes the table. For getEngineProgID to produce a name matching any pair
        /// in this table, getLangChar needs a case that returns each letter of the pair.
        /// </summary>
        public const string kBETranslationEngine_BogusHackToAssureInterfacesInTypeLib = "0D75B691-504B-4261-BEFF-ED024BBE06AF";
        public const string kBETranslationEngine_TranslationEngine = "45117BFE-4421-4FCF-BBDC-C570E250F7F6";
        public const string kBETranslationEngine_TranslationEngineSpecification = "2EE0F225-EBCE-4D37-8F66-5334ED6BB018";
        public const string kBETranslationEngine_TranslationPreferences = "CE1C122E-D848-4851-B9E5-04F8E51FB375";
    }
#pragma warning restore 1591

    /// <summary>
    /// An extremely simple class that mostly just works with languages.
    /// That's worth abstracting out because we have to keep translating English language names 
    ///     to ISO 639 language codes in multiple places and putting that code in one place is important.
    /// </summary>
    public class EngineCoreInfo
    {
        /// <summary>
        /// The constructor runs all four derivations once, eagerly. For example, ("English",
        /// "French") gives FromCode "en", ToCode "fr", SrcChar "E" and TrgChar "F". Null or
        /// unrecognised names are not rejected; they leave the matching derived values as empty
        /// strings.
        /// </summary>
        public EngineCoreInfo(string srcLang, string trgLang)
        {
            SourceLang = srcLang;
            TargetLang = trgLang;
            // The lookups read SourceLang and TargetLang, which is why the two assignments above
            // come first.
            FromCode = getLangCode(SourceLang);
            ToCode = getLangCode(TargetLang);
            SrcChar = getLangChar(SourceLang);
            TrgChar = getLangChar(TargetLang);           
        }
        /// <summary>
        /// All six properties have public setters, and the derived four are not recomputed when
        /// SourceLang or TargetLang change later. Assigning a new language name after construction
        /// leaves FromCode, ToCode, SrcChar and TrgChar describing the old one.
        /// </summary>
        public string SourceLang {get;set;}
        public string TargetLang {get;set;}
        /// <summary>
        /// FromCode and ToCode hold the getLangCode results; an empty string means that name was
        /// not recognised.
        /// </summary>
        public string FromCode {get;set;}
        public string ToCode {get;set;}
        /// <summary>
        /// SrcChar and TrgChar hold the getLangChar results of one or two letters, or empty.
        /// getEngineProgID reads these two properties directly.
        /// </summary>
        public string SrcChar {get;set;}
        public string TrgChar {get;set;}


        /// <summary>
        /// Resolves a language name in two stages: a short fixed table first, then a scan of the
        /// neutral cultures known to .NET, comparing each culture's EnglishName.
        /// </summary>
        public static string getLangCode(string lang)
        {
            // Matching is exact and case-sensitive, because a string switch and == both compare
            // ordinally. "french" or "French " with a trailing space falls through both stages and
            // returns "".
            switch(lang)
            {
                // These three names are answered here before any culture scan, and their codes
                // come from this table rather than from CultureInfo. ChineseS and ChineseT get
                // distinct codes, "zh" and "zt".
                case "ChineseS":
                    return "zh";
                case "ChineseT":
                    return "zt";
                case "Tagalog":
                    return "tl";
            }
            // Enumerates the neutral (language-only, no region) cultures again on every call, so
            // each call repeats the scan, and the constructor runs it up to twice. The first
            // culture whose EnglishName matches wins; for example "German" matches the neutral
            // culture named German and returns "de".
            foreach (var item in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                if (item.EnglishName == lang)
                {
                    return item.TwoLetterISOLanguageName;
                }
            }
            // Reached for null, empty or unmatched names. Callers get "" rather than an exception,
            // so an empty code is the only signal that the name was not recognised.
            return "";
        }
        /// <summary>
        /// A fixed table with no culture lookup, so only the 21 names listed produce a letter.
        /// Every other input, including names that getLangCode can resolve through CultureInfo,
        /// returns "".
        /// </summary>
        public static string getLangChar(string lang)
        {
            switch (lang)
            {
                // The letters are case-sensitive text that getEngineProgID inserts unchanged, so
                // the case shown here must match the letters in the CLSIDs names.
                case "English":
                    return "E";
                case "Japanese":
                    return "J";
                case "Spanish":
                    return "S";
                case "Korean":
                    return "K";
                case "Arabic":
                    return "A";
                case "French":
                    return "F";
                case "German":
                    return "G";
                // Two-letter results keep languages apart when their first letter is already
                // taken: Cs and Ct for the two Chinese entries, Tl for Tagalog (Turkish holds T),
                // Fa for Persian (French holds F), Ur for Urdu (Ukrainian holds U), and Id for
                // Indonesian (Italian holds I).
                case "ChineseS":
                    return "Cs";
                case "ChineseT":
                    return "Ct";
                case "Russian":
                    return "R";
                case "Ukrainian":
                    return "U";
                case "Italian":
                    return "I";
                case "Portuguese":
                    return "P";
                case "Tagalog":
                    return "Tl";
                case "Vietnamese":
                    return "V";
                case "Persian":
                    return "Fa";
                case "Indonesian":
                    return "Id";
                case "Turkish":
                    return "T";
                case "Urdu":
                    return "Ur";
                case "Bengali":
                    return "B";
                case "Hindi":
                    return "H";
                // The default also covers null, since a null string matches no case label.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds the ProgID by putting SrcChar and then TrgChar between a fixed prefix and suffix.
        /// English to Japanese gives "K28EJTranslationEngine.TranslationEngine", and Tagalog to
        /// English gives "K28TlETranslationEngine.TranslationEngine". It reads the current property
        /// values, so a SrcChar set by hand after construction is used as it stands.
        /// </summary>
        public string getEngineProgID()
        {
            // Empty letters are not checked. English with an unlisted target yields
            // "K28ETranslationEngine.TranslationEngine", and two unknown languages yield
            // "K28TranslationEngine.TranslationEngine", so a caller that needs a real pair tests
            // SrcChar and TrgChar for empty first.
            return String.Format("K28{0}{1}TranslationEngine.TranslationEngine", this.SrcChar, this.TrgChar);
        }

    }  // end of EngineCoreInfo
}  // namespace SelraNix
