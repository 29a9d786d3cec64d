// Stand-in for NMeCab's NMeCab.Specialized.MeCabIpaDicTagger (the NMeCab library is not to be had
// here): only Create(dicDir, userDics), Parse(string) and Dispose, which LanroRel.LVMultiHttp calls.
// The analysis is handed to Debian's MeCab library (libmecab.so.2) with an IPA dictionary such as
// mecab-ipadic-utf8; user dictionaries are ones compiled by mecab-dict-index.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NMeCab.Specialized
{
    public class MeCabIpaDicTagger : IDisposable
    {
        private const byte MECAB_BOS_NODE = 2;
        private const byte MECAB_EOS_NODE = 3;

        private IntPtr mecab;

        private MeCabIpaDicTagger(IntPtr mecab)
        {
            this.mecab = mecab;
        }

        /// <summary>Opens the dictionary in dicDir (MeCab's own default when empty) with the given compiled user dictionaries.</summary>
        public static MeCabIpaDicTagger Create(string dicDir, string[] userDics = null)
        {
            var args = new List<string> { "mecab" };
            if (!string.IsNullOrEmpty(dicDir))
            {
                args.Add("-d");
                args.Add(LocalPath(dicDir));
            }
            if (userDics != null && userDics.Length > 0)
            {
                args.Add("-u");
                args.Add(string.Join(",", Array.ConvertAll(userDics, LocalPath)));
            }
            IntPtr m = mecab_new(args.Count, args.ToArray());
            if (m == IntPtr.Zero)
            {
                // libmecab 0.996 leaves its global error text empty here.
                string err = Utf8(mecab_strerror(IntPtr.Zero), -1);
                throw new ArgumentException(err.Length > 0 ? err : "MeCab cannot open: " + string.Join(" ", args.GetRange(1, args.Count - 1)));
            }
            return new MeCabIpaDicTagger(m);
        }

        /// <summary>The nodes of the best analysis of sentence, without the BOS/EOS nodes.</summary>
        public MeCabIpaDicNode[] Parse(string sentence)
        {
            if (mecab == IntPtr.Zero) throw new ObjectDisposedException(nameof(MeCabIpaDicTagger));
            byte[] bytes = Encoding.UTF8.GetBytes(sentence);
            // MeCab's nodes point into the input, so it is kept in unmanaged memory for the walk.
            IntPtr buf = Marshal.AllocHGlobal(bytes.Length + 1);
            try
            {
                Marshal.Copy(bytes, 0, buf, bytes.Length);
                Marshal.WriteByte(buf, bytes.Length, 0);
                IntPtr p = mecab_sparse_tonode(mecab, buf);
                if (p == IntPtr.Zero) throw new InvalidOperationException(Utf8(mecab_strerror(mecab), -1));

                var nodes = new List<MeCabIpaDicNode>();
                for (; p != IntPtr.Zero; )
                {
                    var n = (NativeNode)Marshal.PtrToStructure(p, typeof(NativeNode));
                    if (n.stat != MECAB_BOS_NODE && n.stat != MECAB_EOS_NODE)
                    {
                        int byteStart = (int)(n.surface.ToInt64() - buf.ToInt64());
                        nodes.Add(new MeCabIpaDicNode(
                            Encoding.UTF8.GetString(bytes, byteStart, n.length),
                            Utf8(n.feature, -1),
                            Encoding.UTF8.GetCharCount(bytes, 0, byteStart)));
                    }
                    p = n.next;
                }
                return nodes.ToArray();
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }
        }

        public void Dispose()
        {
            if (mecab != IntPtr.Zero)
            {
                mecab_destroy(mecab);
                mecab = IntPtr.Zero;
            }
        }

        // Backslash paths (as the callers build them) become this system's separators.
        private static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        private static string Utf8(IntPtr p, int length)
        {
            if (p == IntPtr.Zero) return "";
            if (length < 0)
            {
                length = 0;
                while (Marshal.ReadByte(p, length) != 0) length++;
            }
            byte[] b = new byte[length];
            Marshal.Copy(p, b, 0, length);
            return Encoding.UTF8.GetString(b);
        }

        // The leading fields of mecab_node_t (mecab.h, MeCab 0.996).
        [StructLayout(LayoutKind.Sequential)]
        private struct NativeNode
        {
            public IntPtr prev;
            public IntPtr next;
            public IntPtr enext;
            public IntPtr bnext;
            public IntPtr rpath;
            public IntPtr lpath;
            public IntPtr surface;
            public IntPtr feature;
            public uint id;
            public ushort length;
            public ushort rlength;
            public ushort rcAttr;
            public ushort lcAttr;
            public ushort posid;
            public byte char_type;
            public byte stat;
        }

        [DllImport("libmecab.so.2")]
        private static extern IntPtr mecab_new(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] argv);

        [DllImport("libmecab.so.2")]
        private static extern IntPtr mecab_strerror(IntPtr mecab);

        [DllImport("libmecab.so.2")]
        private static extern IntPtr mecab_sparse_tonode(IntPtr mecab, IntPtr str);

        [DllImport("libmecab.so.2")]
        private static extern void mecab_destroy(IntPtr mecab);
    }
}
