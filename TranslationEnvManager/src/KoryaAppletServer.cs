/*
 * Registers a class factory for the KoryaApplet CLSID with COM at run time, so client activation
 * of that CLSID connects to this running process. RegisterClassObject stores the cookie that
 * CoRegisterClassObject returns, and RevokeClassObject hands it back. Between the two calls, each
 * CreateInstance builds a fresh KoryaApplet.
 */
using System;
using System.Runtime.InteropServices;
using SelraNix;

namespace TranslationEnvManager
{
    //クライアント起動時に接続できるようにする方法
    //	•	RegisterClassObject() は GUI プロセスの main スレッド（or COM スレッド）に1度だけ登録。

    public static class KoryaAppletServer
    {
        // CLSID（IDL に定義された CLSID）
        public static Guid CLSID_KoryaApplet = new Guid(CLSIDs.kTranslationStyleManagerLib_TranslationStyleManagerApplication);

        // RegisterClassObject の戻り値（Cookie）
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
            uint CLSCTX_LOCAL_SERVER = 4;
            // Multiple-use registration lets this one factory serve every client activation, not
            // just the first.
            uint REGCLS_MULTIPLEUSE = 1;

            var factory = new KoryaAppletClassFactory();

            int hr = CoRegisterClassObject(
                ref CLSID_KoryaApplet,
                factory,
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
            // A zero cookie means nothing is registered, so revoking twice, or without
            // registering, does nothing.
            if (registrationCookie != 0)
            {
                CoRevokeClassObject(registrationCookie);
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
                var instance = new KoryaApplet();
                // The returned pointer is for IKoryaAppletInterface. An exception, such as the
                // KoryaApplet constructor's timeout, becomes an HRESULT through GetHRForException
                // instead of crossing the COM boundary.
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
            return 0; // S_OK
        }
    }

}
