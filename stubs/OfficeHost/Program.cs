// Stand-in for Microsoft Office starting an add-in: runs OfficeStandIn.OfficeHost (stubs/Office) for one run.
using System;

namespace OfficeStandIn
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            return OfficeHost.Run(args);
        }
    }
}
