/*
 * Gives typed, read-only access to the bitmaps, icon and ribbon XML strings embedded in the
 * add-in's resource table. Every property asks one shared ResourceManager, created on first use,
 * and passes the Culture value, so a single override changes every lookup. The image getters cast
 * whatever GetObject returns, so a missing name gives null while a resource of another type throws
 * InvalidCastException. ExcelRibbon's getImages callback hands these images to ConvertImage, which
 * wraps them as IPictureDisp for the ribbon.
 */
namespace Excel2010AddIn.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Shared manager, null until the ResourceManager getter first runs and then reused by
        /// every property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null unless Culture is set; with null, ResourceManager picks resources for the current
        /// thread's CurrentUICulture and falls back to the neutral resources.
        /// </summary>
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
                // Only the first read builds the manager; each later read returns the same
                // instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded .resources name in this assembly; if
                    // it does not, lookups throw MissingManifestResourceException rather than
                    // returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Excel2010AddIn.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns null when no override has been set.
                return resourceCulture;
            }
            set {
                // The new culture applies to every later lookup through this class, since all
                // getters pass resourceCulture.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap AddinHelp {
            get {
                // Returned by getImages for the name AddinHelp; GetObject yields null for a name
                // it lacks, and the cast keeps that null.
                object obj = ResourceManager.GetObject("AddinHelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap DictionaryViewer {
            get {
                // Returned by getImages for the name DictionaryViewer.
                object obj = ResourceManager.GetObject("DictionaryViewer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &lt;customUI xmlns=&quot;http://schemas.microsoft.com/office/2006/01/customui&quot;&gt;
        ///	&lt;ribbon&gt;
        ///		&lt;tabs&gt;
        ///			&lt;tab id=&quot;K28_Tab&quot; label=&quot;K-SAAS&quot;&gt;
        ///				&lt;group id=&quot;K28_EngieGroup&quot; label=&quot;エンジンペア&quot;&gt;
        ///					&lt;comboBox id=&quot;K28_SelectedEngine&quot;
        ///						getItemCount=&quot;GetSelectEngineCount&quot;
        ///						getItemID=&quot;GetSelectEngineItemID&quot;
        ///						getItemLabel=&quot;GetSelectEngineItemLabel&quot;
        ///						getSelectedItemIndex=&quot;GetSelectedEnginePair&quot;
        ///						onChange=&quot;OnSelectEngine&quot;
        ///						label=&quot;翻訳エンジンペア&quot; /&gt;
        ///					&lt;separator id=&quot;K28_Separator11&quot; /&gt;
        ///					&lt;comboBox id=&quot;K28_SelectedSource&quot;
        ///						showLabel=&quot;fa [残りの文字列は切り捨てられました]&quot;;.
        /// </summary>
        internal static string ExcelEngine_BI {
            get {
                // The markup text exactly as stored; a non-string resource under this name makes
                // GetString throw InvalidOperationException.
                return ResourceManager.GetString("ExcelEngine_BI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &lt;customUI xmlns=&quot;http://schemas.microsoft.com/office/2006/01/customui&quot;&gt;
        ///	&lt;ribbon&gt;
        ///		&lt;tabs&gt;
        ///			&lt;tab id=&quot;K28_Tab&quot; label=&quot;K-SAAS&quot;&gt;
        ///				&lt;group id=&quot;K28_EngieGroup&quot; label=&quot;エンジンペア&quot;&gt;
        ///					&lt;comboBox id=&quot;K28_SelectedEngine&quot;
        ///						getItemCount=&quot;GetSelectEngineCount&quot;
        ///						getItemID=&quot;GetSelectEngineItemID&quot;
        ///						getItemLabel=&quot;GetSelectEngineItemLabel&quot;
        ///						getSelectedItemIndex=&quot;GetSelectedEnginePair&quot;
        ///						onChange=&quot;OnSelectEngine&quot;
        ///						label=&quot;翻訳エンジンペア&quot; /&gt;
        ///					&lt;separator id=&quot;K28_Separator11&quot; /&gt;
        ///					&lt;comboBox id=&quot;K28_SelectedSource&quot;
        ///						showLabel=&quot;fa [残りの文字列は切り捨てられました]&quot;;.
        /// </summary>
        internal static string ExcelEngine_ML {
            get {
                // Same lookup as ExcelEngine_BI, under the name ExcelEngine_ML.
                return ResourceManager.GetString("ExcelEngine_ML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon に類似した型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon korya {
            get {
                // Stored as an Icon, not a Bitmap; getImages maps the name Korya to it, and the
                // Icon overload of ConvertImage.Convert calls ToBitmap before building the
                // IPictureDisp.
                object obj = ResourceManager.GetObject("korya", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap SendToTA {
            get {
                // Returned by getImages for the name SendToTA.
                object obj = ResourceManager.GetObject("SendToTA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap StyleManager {
            get {
                // Returned by getImages for the name StyleManager.
                object obj = ResourceManager.GetObject("StyleManager", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap TransInsert {
            get {
                // Returned by getImages for the name TransInsert.
                object obj = ResourceManager.GetObject("TransInsert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap TransOver {
            get {
                // Returned by getImages for the name TransOver.
                object obj = ResourceManager.GetObject("TransOver", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
