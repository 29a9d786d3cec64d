/*
 * Extends IXlateHelper4 by one dual COM member, whose dispatch ID 46 follows directly on
 * IXlateHelper4's last ID, 45.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    [Guid("2589AB77-B58F-454A-B38D-47C55F696F21")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IXlateHelper5 : IXlateHelper4
    {
        [DispId(46)]
        void LaunchKoryaApplet(
            string bstrProgID,
            int lCommand,
            string bstrCommand,
            string bstrEnginePair);
    }
}
