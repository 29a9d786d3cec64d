// Stand-in for Microsoft PowerPoint as an add-in host: OfficeHost's "powerpoint" mode (Office is not rebuilt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OfficeStandIn.PowerPoint;
using P = Microsoft.Office.Interop.PowerPoint;

namespace OfficeStandIn
{
    public static partial class OfficeHost
    {
        static partial void RegisterPowerPoint(Dictionary<string, Func<Mode>> modes)
        {
            modes["powerpoint"] = () => new PowerPointMode();
        }

        private sealed class PowerPointMode : Mode
        {
            private readonly PowerPoint.Application app = new PowerPoint.Application();
            public override object Application { get { return app; } }
            public override string RibbonId { get { return "Microsoft.PowerPoint.Presentation"; } }
            public override object Context { get { return app.ActiveWindow; } }

            public override void Open(string path)
            {
                app.Presentations.Open(path);
            }

            /// <summary>
            /// "none"; "slides:1,3" (slide numbers); "shapes:2:Title 1,TextBox 2" (slide number, shape
            /// names); "text:2:TextBox 2[:start:length]" (start 1-based; length 0 is a caret; without
            /// them the whole text).
            /// </summary>
            public override void Select(string spec)
            {
                var window = app.Active;
                string[] parts = spec.Split(':');
                List<Slide> slides = window.Presentation.SlideList;
                if (parts[0] == "none") {
                    window.Selection = new Selection();
                    return;
                }
                if (parts[0] == "slides") {
                    window.Selection = new Selection(P.PpSelectionType.ppSelectionSlides,
                        parts[1].Split(',').Select(n => slides[Number(n) - 1]).ToList(), null, null);
                    return;
                }
                Slide slide = slides[Number(parts[1]) - 1];
                List<Shape> shapes = parts[2].Split(',').Select(name => Find(slide.ShapeList, name.Trim())).ToList();
                if (parts[0] == "shapes") {
                    window.Selection = new Selection(P.PpSelectionType.ppSelectionShapes, new List<Slide> { slide }, shapes, null);
                    return;
                }
                TextFrame frame = shapes[0].Frame;
                var text = parts.Length > 4 ? new TextRange(frame, Number(parts[3]) - 1, Number(parts[4])) : new TextRange(frame, 0, -1);
                window.Selection = new Selection(P.PpSelectionType.ppSelectionText, new List<Slide> { slide }, shapes, text);
            }

            private static int Number(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

            /// <summary>A shape by name, also inside groups.</summary>
            private static Shape Find(List<Shape> shapes, string name)
            {
                return shapes.Select(s => s.Name == name ? s : Find(s.Children, name)).FirstOrDefault(s => s != null);
            }

            public override string Text { get { return app.Active.Presentation.Serialize(); } }
        }
    }
}
