using System;
using System.Collections.Generic;
using System.Linq;

namespace SelraNix
{
    public static class COMUtils
    {
        /// <summary>
        /// An array yields one string per element, a single string yields a one-item list, and
        /// anything else, including null, yields an empty list.
        /// </summary>
        public static List<string> UnpackBSTRsFromVariantArray(object variant)
        {
            if (variant is object[] objects)
                return (from x in objects
                        select x.ToString())
                        .ToList();

            if (variant is string s)
                return new List<string> { s };

            return new List<string>();
        }

        /// <summary>
        /// Turns a dictionary file name into the URL form in which dictionaries are listed in the
        /// preferences (Dictionary_N); a relative name is taken from the current folder.
        /// </summary>
        public static string URLMangleFileName(string fileName)
        {
            return new Uri(System.IO.Path.GetFullPath(fileName)).AbsoluteUri;
        }
    }
}
