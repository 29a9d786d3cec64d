// Stand-in for NMeCab's NMeCab.Specialized.MeCabIpaDicNode: one morpheme of a MeCabIpaDicTagger
// analysis, with the members LanroRel.LVMultiHttp reads (Surface, Feature, OriginalForm, BPos, Length).
namespace NMeCab.Specialized
{
    public class MeCabIpaDicNode
    {
        internal MeCabIpaDicNode(string surface, string feature, int bPos)
        {
            Surface = surface;
            Feature = feature;
            BPos = bPos;
        }

        /// <summary>The text of the morpheme.</summary>
        public string Surface { get; }

        /// <summary>The dictionary's comma-separated feature fields.</summary>
        public string Feature { get; }

        /// <summary>Start of the morpheme in the parsed string (in characters).</summary>
        public int BPos { get; }

        /// <summary>Length of the surface in characters.</summary>
        public int Length => Surface.Length;

        /// <summary>The base form: IPA dictionary feature field 7 (null when the feature has fewer fields).</summary>
        public string OriginalForm
        {
            get
            {
                string[] f = Feature.Split(',');
                return f.Length > 6 ? f[6] : null;
            }
        }
    }
}
