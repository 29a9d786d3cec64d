using System;

namespace SelraNix.Interfaces
{
    /// <summary>
    /// Several members are 0, for example READ, FAILIFTHERE and DIRECT, so HasFlag always reports
    /// true for them. They are the defaults when no other bit is set.
    /// </summary>
    [Flags]
    public enum STGM
    {
        // Access
        STGM_READ = 0x00000000,
        STGM_WRITE = 0x00000001,
        STGM_READWRITE = 0x00000002,

        // Sharing
        STGM_SHARE_DENY_NONE = 0x00000040,
        /// <summary>
        /// DENY_READ (0x30) overlaps DENY_WRITE (0x20) and EXCLUSIVE (0x10), so test sharing modes
        /// by equality, not by bit tests.
        /// </summary>
        STGM_SHARE_DENY_READ = 0x00000030,
        STGM_SHARE_DENY_WRITE = 0x00000020,
        STGM_SHARE_EXCLUSIVE = 0x00000010,

        // Options
        STGM_PRIORITY = 0x00040000,
        STGM_CREATE = 0x00001000,
        STGM_CONVERT = 0x00020000,
        STGM_FAILIFTHERE = 0x00000000,
        STGM_DIRECT = 0x00000000,
        STGM_TRANSACTED = 0x00010000,
        STGM_NOSCRATCH = 0x00100000,
        STGM_NOSNAPSHOT = 0x00200000,
        STGM_SIMPLE = 0x08000000,
        STGM_DIRECT_SWMR = 0x00400000,
        STGM_DELETEONRELEASE = 0x04000000,
    }
}
