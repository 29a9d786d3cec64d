// Stand-in for Microsoft Excel as an add-in host: OfficeHost's "excel" mode (Office is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using OfficeStandIn.Excel;

namespace OfficeStandIn
{
    public static partial class OfficeHost
    {
        static partial void RegisterExcel(Dictionary<string, Func<Mode>> modes)
        {
            modes["excel"] = () => new ExcelMode();
        }

        private sealed class ExcelMode : Mode
        {
            private readonly Excel.Application app = new Excel.Application();
            public override object Application { get { return app; } }
            public override string RibbonId { get { return "Microsoft.Excel.Workbook"; } }
            public override object Context { get { return app.ActiveWindow; } }

            public override void Open(string path)
            {
                app.Workbooks.Open(path);
            }

            /// <summary>
            /// "[Sheet!]A1" or "[Sheet!]A1:B2" selects cells; otherwise shape names split by commas
            /// (one gives a Rectangle or TextBox selection, several a DrawingObjects one).
            /// </summary>
            public override void Select(string spec)
            {
                var book = (Workbook)app.ActiveWorkbook;
                Match cells = Regex.Match(spec, @"^(?:(.+)!)?([A-Za-z]+\d+)(?::([A-Za-z]+\d+))?$");
                if (cells.Success) {
                    Worksheet sheet = cells.Groups[1].Success ? book.SheetList.First(s => s.Name == cells.Groups[1].Value) : book.ActiveSheet;
                    string from = cells.Groups[2].Value, to = cells.Groups[3].Success ? cells.Groups[3].Value : from;
                    new Range(sheet, Worksheet.ParseRow(from), Worksheet.ParseColumn(from), Worksheet.ParseRow(to), Worksheet.ParseColumn(to)).Select();
                    return;
                }
                List<Shape> shapes = spec.Split(',').Select(name => book.ActiveSheet.Shapes.First(s => s.Name == name.Trim())).ToList();
                book.ActiveSheet.Selection = shapes.Count == 1 ? shapes[0].AsSelection() : new DrawingObjects(shapes);
            }

            public override string Text { get { return ((Workbook)app.ActiveWorkbook).Serialize(); } }
        }
    }
}
