// Stand-in for the machine translation done by the NiuTrans and Argos servers (see Program.cs): a
// word-by-word translation from the bilingual word list wordlist.tsv, unknown words kept as written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TranslationServer
{
    class WordTranslator
    {
        private readonly string[] languages;
        private readonly List<string[]> rows = new List<string[]>();

        // wordlist.tsv: '#' lines are comments; the first other line names the languages of the
        // columns; each further line is one word in those languages. An empty cell means the word has
        // no counterpart in that language and is left out of a translation into it.
        public WordTranslator(string path)
        {
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] cells = line.Split('\t').Select(c => c.Trim()).ToArray();
                if (languages == null) languages = cells;
                else rows.Add(cells);
            }
        }

        /// <summary>
        /// Translates text from one language code to another. Glossary entries (source → target) win
        /// over the word list and are put in as given. lineBreak replaces the text's line breaks
        /// (null keeps them).
        /// </summary>
        public string Translate(string from, string to, string text, Dictionary<string, string> glossary, string lineBreak)
        {
            from = Code(from);
            to = Code(to);
            var words = Lexicon(from, to);
            var gloss = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (glossary != null)
            {
                foreach (var kv in glossary)
                {
                    if (kv.Key.Length > 0 && !gloss.ContainsKey(kv.Key)) gloss.Add(kv.Key, kv.Value ?? "");
                }
            }

            string[] parts = Regex.Split(text, "(\r\n|\n|\r)");
            var sb = new StringBuilder();
            for (int i = 0; i < parts.Length; i++)
            {
                sb.Append(i % 2 == 1 ? (lineBreak ?? parts[i]) : TranslateLine(parts[i], from, to, gloss, words));
            }
            return sb.ToString();
        }

        private static string TranslateLine(string line, string from, string to, Dictionary<string, string> gloss, Dictionary<string, string> words)
        {
            // Japanese and Chinese have no spaces: every character is a unit and the longest run of
            // units found in the glossary or word list wins. Other languages: words and punctuation.
            bool unspaced = from == "ja" || from == "zh";
            Match[] units = Regex.Matches(line, unspaced ? @"\S" : @"[\p{L}\p{M}\p{N}'’\-]+|\S").Cast<Match>().ToArray();
            int maxKey = gloss.Keys.Concat(words.Keys).Select(k => k.Length).DefaultIfEmpty(0).Max();

            var output = new List<string>();
            int unknownEnd = -1;
            for (int i = 0; i < units.Length; )
            {
                string hit;
                int n = Longest(line, units, i, gloss, maxKey, out hit);
                if (hit == null) n = Longest(line, units, i, words, maxKey, out hit);

                if (hit != null)
                {
                    if (hit.Length > 0) output.Add(hit);
                    unknownEnd = -1;
                    i += n;
                }
                else
                {
                    // Unknown units that touch in the source stay together as written.
                    if (unknownEnd == units[i].Index) output[output.Count - 1] += units[i].Value;
                    else output.Add(units[i].Value);
                    unknownEnd = units[i].Index + units[i].Length;
                    i++;
                }
            }
            return Join(output, to == "ja" || to == "zh");
        }

        // The most units from i whose source text is a key of dict (0 and null when none is).
        private static int Longest(string line, Match[] units, int i, Dictionary<string, string> dict, int maxKey, out string value)
        {
            for (int n = units.Length - i; n >= 1; n--)
            {
                int start = units[i].Index, length = units[i + n - 1].Index + units[i + n - 1].Length - start;
                if (length <= maxKey && dict.TryGetValue(line.Substring(start, length), out value)) return n;
            }
            value = null;
            return 0;
        }

        // Spaced languages get a space between words but none before closing punctuation or after
        // opening punctuation; Japanese and Chinese only between two Latin words.
        private static string Join(List<string> tokens, bool unspaced)
        {
            var sb = new StringBuilder();
            foreach (string t in tokens)
            {
                if (sb.Length > 0)
                {
                    char prev = sb[sb.Length - 1], next = t[0];
                    bool space = unspaced
                        ? IsLatin(prev) && IsLatin(next)
                        : !IsClosing(next) && !IsOpening(prev);
                    if (space) sb.Append(' ');
                }
                sb.Append(t);
            }
            return sb.ToString();
        }

        private static bool IsLatin(char c) => c < 0x0250 && char.IsLetterOrDigit(c);

        private static bool IsClosing(char c) => char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.ClosePunctuation
            || char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.FinalQuotePunctuation
            || ".,!?;:%。、，！？；：".IndexOf(c) >= 0;

        private static bool IsOpening(char c) => char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.OpenPunctuation
            || char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.InitialQuotePunctuation;

        // Source word → target word for a pair of the list's columns; empty when either is missing.
        private Dictionary<string, string> Lexicon(string from, string to)
        {
            var lexicon = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int f = Array.IndexOf(languages, from), t = Array.IndexOf(languages, to);
            if (f < 0 || t < 0) return lexicon;
            foreach (string[] row in rows)
            {
                string src = f < row.Length ? row[f] : "";
                if (src.Length > 0 && !lexicon.ContainsKey(src)) lexicon.Add(src, t < row.Length ? row[t] : "");
            }
            return lexicon;
        }

        // "ja", "EN", "zh-CN", "zh_TW" → "ja", "en", "zh", "zh".
        private static string Code(string code) => code.Trim().ToLowerInvariant().Split('-', '_')[0];
    }
}
