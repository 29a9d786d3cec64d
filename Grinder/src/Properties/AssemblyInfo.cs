using System.Runtime.InteropServices;
using SelraNix;

// The type library ID; App reads it to unregister the type library.
[assembly: Guid(Typelibs.kGrinderLib)]
