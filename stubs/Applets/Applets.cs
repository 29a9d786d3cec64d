// Stand-in for the product's applets that are launched by ProgID but are not in this code: the
// Translation Assistant, the Translation Assistant light window and the English dictionary
// browser. Each is a separate program on Windows; here each is a class with the applet's ProgID
// and the members XlateHelper calls late-bound (Command, CommandEx). They show nothing: each prints
// one line saying what it was handed.
using System;
using System.Runtime.InteropServices;

namespace KoryaApplets
{
    /// <summary>What every applet does with a command: print it.</summary>
    public abstract class Applet
    {
        private readonly string progId;

        protected Applet(string progId) { this.progId = progId; }

        public void Command(int lCommand, string bstrCommand, string bstrEnginePair)
        {
            Console.WriteLine(progId + ".Command(" + lCommand + ", " + Quote(bstrCommand) + ", " + Quote(bstrEnginePair) + ")");
        }

        public void CommandEx(int lCommand, string bstrCommand, string bstrEnginePair, string bstrStyleName)
        {
            Console.WriteLine(progId + ".CommandEx(" + lCommand + ", " + Quote(bstrCommand) + ", " + Quote(bstrEnginePair) + ", " + Quote(bstrStyleName) + ")");
        }

        /// <summary>A string in quotes with its line breaks shown as \r and \n; null as null.</summary>
        private static string Quote(string s)
        {
            return s == null ? "null" : "\"" + s.Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }
    }

    [ComVisible(true)]
    [ProgId("K28TranslationAssistant.Application")]
    public class TranslationAssistant : Applet
    {
        public TranslationAssistant() : base("K28TranslationAssistant.Application") { }
    }

    [ComVisible(true)]
    [ProgId("K28TranslatorAssistantLight.Application")]
    public class TranslatorAssistantLight : Applet
    {
        public TranslatorAssistantLight() : base("K28TranslatorAssistantLight.Application") { }
    }

    [ComVisible(true)]
    [ProgId("K28EWDictionaryBrowserExe.Application")]
    public class EWDictionaryBrowser : Applet
    {
        public EWDictionaryBrowser() : base("K28EWDictionaryBrowserExe.Application") { }
    }
}
