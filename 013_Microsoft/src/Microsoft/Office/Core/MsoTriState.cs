using System.Runtime.InteropServices;


namespace Microsoft.Office.Core
{
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
    public enum MsoTriState
    {
        msoTrue = -1,
        /// <summary>
        /// Implicitly 0, one above msoTrue.
        /// </summary>
        msoFalse,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        /// <summary>
        /// Implicitly -2, one above msoTriStateToggle.
        /// </summary>
        msoTriStateMixed
    }
}
