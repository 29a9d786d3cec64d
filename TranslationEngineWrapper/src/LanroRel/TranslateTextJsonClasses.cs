/*
 * Request and response shapes for a text translation call, each carrying source and target
 * language codes plus the text.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace LanroRel
{
    public class translateTextRequest
    {
        public string from_code { get; set; }
        public string to_code { get; set; }
        public string text { get; set; }
    }

    public class translateTextResponse
    {
        public string from_code { get; set; }
        public string to_code { get; set; }
        public string text { get; set; }
    }

}
