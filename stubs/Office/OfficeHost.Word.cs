// Stand-in for Microsoft Word as an add-in host: OfficeHost's "word" mode (Office is not rebuilt).
using System;
using System.Globalization;
using OfficeStandIn.Word;
using W = Microsoft.Office.Interop.Word;

namespace OfficeStandIn
{
    public static partial class OfficeHost
    {
        private sealed class WordMode : Mode
        {
            private readonly WordApplication app = new WordApplication();
            public override object Application { get { return app; } }
            public override string RibbonId { get { return "Microsoft.Word.Document"; } }
            public override object Context { get { return app.ActiveWindow; } }

            public override void Open(string path)
            {
                object fileName = path;
                app.Documents.Open(ref fileName);
            }

            /// <summary>"start:end", character positions from 0 as Range.Start/End count them.</summary>
            public override void Select(string spec)
            {
                string[] bounds = spec.Split(':');
                app.Selection.SetRange(int.Parse(bounds[0], CultureInfo.InvariantCulture), int.Parse(bounds[1], CultureInfo.InvariantCulture));
            }

            public override string Text {
                get { return WordApplication.ToFileText(((WordDocument)app.ActiveDocument).story.ToString()); }
            }
        }
    }
}
