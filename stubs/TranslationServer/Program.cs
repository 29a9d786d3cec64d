// Stand-in for the two local machine-translation servers that LanroRel.LVMultiHttp (005) calls:
// the NiuTrans server API at http://127.0.0.1:6666/NiuTransServer/ (GET status, POST translation?
// with form fields from/to/src_text/apikey[/dictflag/dict]) and the Argos translate API at
// http://localhost:8000 (GET /, POST /Translate with JSON from_code/to_code/text). Both answer
// with the text HTML-escaped, which LVMultiHttp decodes.
// No MT engine can be had here: WordTranslator translates word by word from wordlist.tsv.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace TranslationServer
{
    static class Program
    {
        private const string NiuPrefix = "http://127.0.0.1:6666/NiuTransServer/";
        private const string ArgosPrefix = "http://localhost:8000/";

        private static readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private static WordTranslator translator;

        static void Main()
        {
            translator = new WordTranslator(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wordlist.tsv"));

            var listener = new HttpListener();
            listener.Prefixes.Add(NiuPrefix);
            listener.Prefixes.Add(ArgosPrefix);
            listener.Start();
            Console.WriteLine("TranslationServer listening on " + NiuPrefix + " (NiuTrans API) and " + ArgosPrefix + " (Argos API)");

            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    if (ctx.Request.Url.Port == 6666) Niu(ctx);
                    else Argos(ctx);
                }
                catch (Exception ex)
                {
                    Reply(ctx, 500, "text/plain", ex.Message);
                }
            }
        }

        // NiuTrans API. "translation" takes its fields from the query and from a form body (the
        // client POSTs with X-HTTP-Method-Override: GET); tgt_text is HTML-escaped.
        private static void Niu(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Substring("/NiuTransServer/".Length);
            if (path == "status")
            {
                Reply(ctx, 200, "text/plain", "2");
                return;
            }
            if (path != "translation")
            {
                Reply(ctx, 404, "text/plain", "not found");
                return;
            }

            var form = HttpUtility.ParseQueryString(ctx.Request.Url.Query, Encoding.UTF8);
            if (ctx.Request.HasEntityBody)
            {
                form.Add(HttpUtility.ParseQueryString(ReadBody(ctx), Encoding.UTF8));
            }
            string from = form["from"] ?? "", to = form["to"] ?? "", src = form["src_text"] ?? "";

            Dictionary<string, string> glossary = null;
            if (form["dictflag"] == "1" && !string.IsNullOrEmpty(form["dict"]))
            {
                glossary = json.Deserialize<Dictionary<string, string>>(form["dict"]);
            }

            string tgt = translator.Translate(from, to, src, glossary, null);
            var reply = new Dictionary<string, string> { { "from", from }, { "to", to }, { "tgt_text", Escape(tgt, "&#39;") } };
            Reply(ctx, 200, "application/json", json.Serialize(reply));
        }

        // Argos API: "/" says hello; "/Translate" answers in the request's shape, lines joined with
        // "\n" and the text HTML-escaped (the client turns both back).
        private static void Argos(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (path == "/" && ctx.Request.HttpMethod == "GET")
            {
                Reply(ctx, 200, "application/json", json.Serialize(new Dictionary<string, string> { { "message", "Hello World" } }));
                return;
            }
            if (path != "/Translate" || ctx.Request.HttpMethod != "POST")
            {
                Reply(ctx, 404, "text/plain", "not found");
                return;
            }

            var req = json.Deserialize<Dictionary<string, string>>(ReadBody(ctx));
            string from, to, text;
            req.TryGetValue("from_code", out from);
            req.TryGetValue("to_code", out to);
            req.TryGetValue("text", out text);

            string tgt = translator.Translate(from ?? "", to ?? "", text ?? "", null, "\n");
            var reply = new Dictionary<string, string> { { "from_code", from }, { "to_code", to }, { "text", Escape(tgt, "&apos;") } };
            Reply(ctx, 200, "application/json", json.Serialize(reply));
        }

        // The NiuTrans client decodes with HttpUtility.HtmlDecode (Mono's has no &apos;); the Argos
        // client with its own ReplaceEscapeChar, which knows &apos;.
        private static string Escape(string s, string apostrophe)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", apostrophe);
        }

        private static string ReadBody(HttpListenerContext ctx)
        {
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static void Reply(HttpListenerContext ctx, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType + "; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
