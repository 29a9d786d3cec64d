/*
 * Defines dictionary-type values as long constants, each a distinct power of two from 1 to 256, so
 * several types combine into one mask.
 */
namespace SelraNix.Interfaces
{
    public static class LVDictTypes
    {
        /// <summary>
        /// For example, System | User | Learning = 1 + 2 + 256 = 259; test for one type with (mask
        /// &amp; value) != 0.
        /// </summary>
        public const long kLVDictionariesType_System = 1;
        public const long kLVDictionariesType_User = 2;
        public const long kLVDictionariesType_TMA = 4;
        public const long kLVDictionariesType_SEF = 8;
        public const long kLVDictionariesType_Pre = 16;
        public const long kLVDictionariesType_Post = 32;
        public const long kLVDictionariesType_Tech = 64;
        public const long kLVDictionariesType_SystemTMA = 128;
        public const long kLVDictionariesType_Learning = 256;
    }
}
