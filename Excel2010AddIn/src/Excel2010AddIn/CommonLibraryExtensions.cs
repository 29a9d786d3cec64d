using AddinCommonLibrary;

namespace Excel2010AddIn
{
    /// <summary>
    /// What the add-in calls on CommonLibrary that the library does not have.
    /// </summary>
    internal static class CommonLibraryExtensions
    {
        /// <summary>
        /// The box the translated text of a cell may fill, in points from the cell's top left:
        /// maxWidth wide and maxHeight high (0: the cell's own). When inserting, the translation
        /// goes below the source text, in the lower half.
        /// </summary>
        public static bool CalcTargetTextboxRect(this CommonLibrary lib, ref bool bInsert, int maxWidth, int maxHeight,
            ref double dbTop, ref double dbBottom, ref double dbLeft, ref double dbRight)
        {
            dbLeft = 0;
            dbRight = maxWidth;
            dbTop = bInsert ? maxHeight / 2.0 : 0;
            dbBottom = maxHeight;
            return true;
        }
    }
}
