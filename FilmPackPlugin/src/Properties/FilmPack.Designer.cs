namespace FilmPackPlugin.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class FilmPack : global::System.Configuration.ApplicationSettingsBase {
        
        private static FilmPack defaultInstance = ((FilmPack)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FilmPack())));

        public static FilmPack Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100, 100")]
        public global::System.Drawing.Point SettingsPanelPoint {
            get {
                return ((global::System.Drawing.Point)(this["SettingsPanelPoint"]));
            }
            set {
                this["SettingsPanelPoint"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int InternalVersionFP {
            get {
                return ((int)(this["InternalVersionFP"]));
            }
        }
    }
}
