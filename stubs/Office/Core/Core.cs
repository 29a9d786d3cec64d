// Stand-in for Office Core interop types (office.dll, Microsoft.Office.Core) that the code names
// and the first commit does not declare; Office itself is not rebuilt. Plain declarations.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>Base of Office Core's dispatch objects (TextRange2, Font2); no members are called.</summary>
    [ComImport]
    [Guid("000C0300-0000-0000-C000-000000000046")]
    public interface _IMsoDispObj
    {
    }

    /// <summary>The control handed to ribbon callbacks; the add-ins only pass it around.</summary>
    [ComImport]
    [Guid("000C0395-0000-0000-C000-000000000046")]
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    public enum MsoShapeType
    {
        msoAutoShape = 1,
        msoComment = 4,
        msoGroup = 6,
        msoPlaceholder = 14,
        msoTextBox = 17,
        msoTable = 19,
        msoCanvas = 20,
    }

    public enum MsoAutomationSecurity
    {
        msoAutomationSecurityLow = 1,
        msoAutomationSecurityByUI = 2,
        msoAutomationSecurityForceDisable = 3,
    }
}

namespace stdole
{
    /// <summary>Stand-in for OLE Automation's picture interface; used as a type only.</summary>
    [ComImport]
    [Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    public interface IPictureDisp
    {
    }
}
