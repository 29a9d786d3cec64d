namespace Microsoft.Office.Core
{
    
    
    /// <summary>
    /// Local declaration of the Office ribbon interface. The GUID and DispId must match Office's,
    /// or COM calls will not reach InvalidateControl.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("000C03A7-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IRibbonUI
    {
        
        /// <summary>
        /// InternalCall together with ComImport leaves the call to the runtime's COM dispatch.
        /// There is no managed body.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void InvalidateControl([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ControlID);
    }
    
    /// <summary>
    /// Office queries the add-in for this interface and calls GetCustomUI to obtain the ribbon XML.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("000C0396-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IRibbonExtensibility
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCustomUI([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string RibbonID);
    }
}
