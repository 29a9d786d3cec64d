/*
 * Declares the Word automation interfaces that the add-in calls through COM. Each property or
 * method is an empty declaration that the runtime forwards to the live Word object by DispId.
 * Cells and InlineShapes are walked with foreach through a custom marshaler that wraps Word's COM
 * enumerator as a .NET IEnumerator. Fields is walked by Count and a numeric indexer. Characters
 * supports both foreach and the indexer. Cell, Field and InlineShape each lead back to a Range.
 * Options reads or sets a single IME setting.
 */
namespace Microsoft.Office.Interop.Word
{
    
    
    /// <summary>
    /// Local declarations of Word interfaces, compiled into the shared Office stand-in (stubs/Office)
    /// so all parts use one definition. Only members declared here can be called, and any member
    /// added must carry Word's exact DispId.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0002096C-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Item")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public partial interface Documents : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DISPID: 2
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Count {
            // ComImport together with InternalCall means this getter has no managed body, and each
            // read becomes a COM property-get on the underlying Documents object.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
    }
    
    [System.Runtime.InteropServices.GuidAttribute("0002095D-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public partial interface Characters : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DispId -4 is the COM new-enumerator slot. The marshaler turns the IEnumVARIANT it
        /// returns into an IEnumerator, and `new` hides the inherited GetEnumerator so that foreach
        /// uses this version.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// DISPID: 0
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        Range this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            // DispId 0 makes this the COM default member. The returned pointer is marshaled as an
            // interface and handed back as a Range. Word numbers collection items from 1, so Index
            // 1 gives the first character.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Only enumeration is declared here, with no Count or indexer, so callers can reach cells only
    /// through foreach.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0002094A-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Item")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Cells : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Each enumerated item comes back typed as object, and the caller must cast it to Cell
        /// before reading its Range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// Here the default member is Range, not Item, so its getter sits at DispId 0.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0002094E-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Range")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Cell
    {
        
        /// <summary>
        /// DISPID: 0
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        Range Range {
            // The Range is marshaled as an interface pointer and refers to the cell's contents
            // inside the document.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Fields declares both Count and an indexer, so callers can loop from 1 to Count as well as
    /// use foreach.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("00020930-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Fields : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DISPID: 1
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int Count {
            // Count uses DispId 1 here, unlike Documents.Count at DispId 2. Each interface keeps
            // Word's own numbering for its members.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// DISPID: 0
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        Field this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            // The indexer returns a Field interface. An Index outside 1..Count is rejected by Word
            // and surfaces as a COM exception.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Code is both the default member and DispId 0, so reading the field object by default yields
    /// its code Range.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0002092F-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Code")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Field
    {
        
        /// <summary>
        /// DISPID: 0
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        Range Code {
            // The getter returns the Range that holds the field's code text rather than its
            // displayed result.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes a Range inward as an interface pointer. InAttribute marks the call
            // as one-way, so nothing is copied back.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
    }
    
    /// <summary>
    /// InlineShapes, like Cells, exposes only enumeration.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("000209A9-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Item")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface InlineShapes : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Each enumerated item is an object that the caller casts to InlineShape.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// InlineShape has no DefaultMember, and its Range sits at DispId 2, so Range is not read by
    /// default.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("000209A8-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface InlineShape
    {
        
        /// <summary>
        /// DISPID: 2
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        Range Range {
            // The returned Range marks where the inline shape is anchored in the text.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Options declares a single property, so no other Word option can be read or set through this
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("000209B7-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Options
    {
        
        /// <summary>
        /// DISPID: 87
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(87)]
        bool IMEAutomaticControl {
            // For COM interfaces, the bool is marshaled by default as a VARIANT_BOOL.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(87)]
            get;
            // Setting this value calls Word's property-put at the same DispId 87, so the getter
            // and setter read and write the same option.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(87)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
}
