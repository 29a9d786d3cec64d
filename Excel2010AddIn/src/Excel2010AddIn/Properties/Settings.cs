/*
 * Holds the add-in's single settings instance, built once when the class initializes and wrapped
 * by SettingsBase.Synchronized so its members are accessed under a lock; no setting properties are
 * declared here.
 */
namespace Excel2010AddIn.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                
                return defaultInstance;
            }
        }
    }
}
