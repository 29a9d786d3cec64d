/*
 * Removes the VBAHelper COM registration entries when the assembly is unregistered; the runtime
 * calls the method marked as the unregister function, passing the class's registry key.
 */
using System;
using SolviDex;
using SelraNix;
using SelraNix.Interfaces;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;

namespace SolviDex
{
    #region VBAHelper
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AF913062-D088-4B2E-9CD1-39BA3520BEAF")]
    [ProgId("K28Helper.VBAHelper")]
    public partial class VBAHelper : Interfaces.IVBAHelper4
    {
        #region KEYS
        [ComUnregisterFunction]
        public static void UnregisterClass(string key)
        {
            try
            {
                // The key arrives as a full path that starts with the hive name; removing that
                // prefix makes it relative to ClassesRoot.
                using (RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(key.Replace(@"HKEY_CLASSES_ROOT\", ""), true))
                {
                    if (k != null)
                        k.DeleteValue("VersionIndependentProgID", false);
                }

                // The versioned ProgID is built by putting the assembly's major version number
                // after a dot.
                string strVersion = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                string strProgID = "K28Helper.VBAHelper." + strVersion;
                string strClass = "K28Helper.VBAHelper";

                // Passing false avoids an error when a subtree is missing, and the empty catch
                // swallows any other failure, so unregistration never fails from this method.
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(strClass, false);
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(strProgID, false);
            }
            catch { }
        }
        #endregion
    }
    #endregion
}
