/*
 * Lets other processes create K28Grinder.Application objects in this running process by
 * registering a COM class factory, and withdraws that registration through the stored cookie. The
 * factory builds a new KoryaApplet for each request and hands back its IKoryaAppletInterface
 * pointer, turning any constructor exception into an HRESULT. RegisterClassObject must run before
 * clients activate the class.
 */
using System;
using System.Runtime.InteropServices;
using SelraNix;

namespace Grinder
{
    /// <summary>
    /// Registers K28Grinder.Application's class object with COM for as long as the program runs,
    /// as TranslationEnvManager does for the style manager.
    /// </summary>
    public static class KoryaAppletServer
    {
        public static Guid CLSID_KoryaApplet = new Guid(CLSIDs.kGrinder_GrinderApplication);

        /// <summary>
        /// Zero means nothing is registered, which RevokeClassObject relies on.
        /// </summary>
        private static uint registrationCookie = 0;

        [DllImport("ole32.dll")]
        private static extern int CoRegisterClassObject(
            ref Guid rclsid,
            SelraNix.Interfaces.IClassFactory pUnk,
            uint dwClsContext,
            uint flags,
            out uint lpdwRegister);

        [DllImport("ole32.dll")]
        private static extern int CoRevokeClassObject(uint dwRegister);

        public static void RegisterClassObject()
        {
            // Local server means out-of-process clients; multiple use lets one registration serve
            // every activation.
            uint CLSCTX_LOCAL_SERVER = 4;
            uint REGCLS_MULTIPLEUSE = 1;

            int hr = CoRegisterClassObject(
                ref CLSID_KoryaApplet,
                new KoryaAppletClassFactory(),
                CLSCTX_LOCAL_SERVER,
                REGCLS_MULTIPLEUSE,
                out registrationCookie);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }
        }

        public static void RevokeClassObject()
        {
            if (registrationCookie != 0)
            {
                CoRevokeClassObject(registrationCookie);
                // Cleared so a second revoke does nothing.
                registrationCookie = 0;
            }
        }
    }

    public class KoryaAppletClassFactory : SelraNix.Interfaces.IClassFactory
    {
        public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            if (pUnkOuter != IntPtr.Zero)
            {
                ppvObject = IntPtr.Zero;
                return unchecked((int)0x80040110); // CLASS_E_NOAGGREGATION
            }

            try
            {
                // The constructor may wait up to 5 s for the window and then throw; the catch
                // returns that as the failing HRESULT.
                var instance = new KoryaApplet();
                ppvObject = Marshal.GetComInterfaceForObject(instance, typeof(IKoryaAppletInterface));
                return 0; // S_OK
            }
            catch (Exception ex)
            {
                ppvObject = IntPtr.Zero;
                return Marshal.GetHRForException(ex);
            }
        }

        public int LockServer(bool fLock)
        {
            // The lock count is ignored.
            return 0; // S_OK
        }
    }
}
