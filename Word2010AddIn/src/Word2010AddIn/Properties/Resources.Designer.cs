namespace Word2010AddIn.Properties {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Word2010AddIn.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup に対する現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   A Bitmap を型 Bitmap のローカライズされたリソースへ検索します。
        /// </summary>
        internal static System.Drawing.Bitmap AddinHelp {
            get {
                object obj = ResourceManager.GetObject("AddinHelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   A Bitmap を型 Bitmap のローカライズされたリソースへ検索します。
        /// </summary>
        internal static System.Drawing.Bitmap DictionaryViewer {
            get {
                object obj = ResourceManager.GetObject("DictionaryViewer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon korya {
            get {
                object obj = ResourceManager.GetObject("korya", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon MenuSetting {
            get {
                object obj = ResourceManager.GetObject("MenuSetting", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }


        /// <summary>
        ///   A Bitmap を型 Bitmap のローカライズされたリソースへ検索します。
        /// </summary>
        internal static System.Drawing.Bitmap SendToTA {
            get {
                object obj = ResourceManager.GetObject("SendToTA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   A Bitmap を型 Bitmap のローカライズされたリソースへ検索します。
        /// </summary>
        internal static System.Drawing.Bitmap StyleManager {
            get {
                object obj = ResourceManager.GetObject("StyleManager", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   A Bitmap を型 Bitmap のローカライズされたリソースへ検索します。
        /// </summary>
        internal static System.Drawing.Bitmap TransInsert {
            get {
                object obj = ResourceManager.GetObject("TransInsert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   A Bitmap を型 Bitmap のローカライズされたリソースへ検索します。
        /// </summary>
        internal static System.Drawing.Bitmap TransOver {
            get {
                object obj = ResourceManager.GetObject("TransOver", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

		/// <summary>
		///   &lt;?xml version=&quot;1.0&quot; encoding=&quot;UTF-8&quot;?&gt;
		///&lt;customUI xmlns=&quot;http://schemas.microsoft.com/office/2009/07/customui&quot;&gt;
		///	&lt;commands&gt;
		///		&lt;command idMso=&quot;GroupShowHideControlsMathExplorer&quot;/&gt;
		///		&lt;command idMso=&quot;AppForeColor&quot;/&gt;
		///	&lt;/commands&gt;
		///	&lt;backstage&gt;
		///		&lt;tab id=&quot;K27_BackstageTab&quot; label=&quot;K28_BackstageTabLabel&quot; insertAfterMso=&quot;TabInfo&quot;&gt;
		///			&lt;firstColumn&gt;
		///				&lt;primaryItem&gt;
		///					&lt;group id=&quot;K27_Classification&quot; title=&quot;K28_Classification&quot;&gt;
		///						&lt;button id=&quot;K27_GeneralBao&quot; label=&quot;K28_General&quot; image=&quot;C1R0&quot; onAction=&quot;Ribbo [残りは省略されました。]
		/// </summary>
		internal static string WordEngine_BI {
			get {
				return ResourceManager.GetString("WordEngine_BI", resourceCulture);
			}
		}
        
        /// <summary>
        ///   &lt;?xml version=&quot;1.0&quot; encoding=&quot;UTF-8&quot;?&gt;
        ///&lt;customUI xmlns=&quot;http://schemas.microsoft.com/office/2009/07/customui&quot;&gt;
        ///	&lt;commands&gt;
        ///		&lt;command idMso=&quot;GroupShowHideControlsMathExplorer&quot;/&gt;
        ///		&lt;command idMso=&quot;AppForeColor&quot;/&gt;
        ///	&lt;/commands&gt;
        ///	&lt;backstage&gt;
        ///		&lt;tab id=&quot;K27_BackstageTab&quot; label=&quot;K28_BackstageTabLabel&quot; insertAfterMso=&quot;TabInfo&quot;&gt;
        ///			&lt;firstColumn&gt;
        ///				&lt;primaryItem&gt;
        ///					&lt;group id=&quot;K27_Classification&quot; title=&quot;K28_Classification&quot;&gt;
        ///						&lt;button id=&quot;K27_GeneralBao&quot; label=&quot;K28_General&quot; image=&quot;C1R0&quot; onAction=&quot;Ribbo [残りは省略されました。]
        /// </summary>
        internal static string WordEngine_ML {
            get {
                return ResourceManager.GetString("WordEngine_ML", resourceCulture);
            }
        }
    }
}
