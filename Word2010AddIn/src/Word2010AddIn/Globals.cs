namespace Word2010AddIn {
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
	internal sealed partial class Globals {
		private Globals() {}

		private static ThisAddIn _ThisAddIn;

		private static ThisRibbonCollection _ThisRibbonCollection;

		internal static ThisAddIn ThisAddIn {
			get {
				return _ThisAddIn;
			}
			set {
				if ((_ThisAddIn == null)) {
					_ThisAddIn = value;
				}
				else {
					throw new System.NotSupportedException();
				}
			}
		}

		private static Microsoft.Office.Tools.Word.ApplicationFactory _factory;

		internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory {
			get {
				return _factory;
			}
			set {
				if ((_factory == null)) {
					_factory = value;
				}
				else {
					throw new System.NotSupportedException();
				}
			}
		}

		internal static ThisRibbonCollection Ribbons {
			get {
				if ((_ThisRibbonCollection == null)) {
					_ThisRibbonCollection = new ThisRibbonCollection(((Microsoft.Office.Tools.Factory)(_factory)).GetRibbonFactory());
				}
				return _ThisRibbonCollection;
			}
		}
	}

	/// <summary>The add-in's designer ribbons; it has none (its ribbon is WordRibbon's XML).</summary>
	internal sealed partial class ThisRibbonCollection {
		internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) {
		}
	}
}
