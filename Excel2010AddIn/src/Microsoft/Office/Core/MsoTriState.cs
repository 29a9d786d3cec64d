/*
 * Office tri-state flag; true is -1, unlike msoCTrue's 1.
 */
using System.Runtime.InteropServices;


namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        /// <summary>
        /// Implicitly -2, one above the toggle value.
        /// </summary>
        msoTriStateMixed
    }
}
