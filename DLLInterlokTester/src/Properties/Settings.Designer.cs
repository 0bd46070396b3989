namespace DLLInterlokTester.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2007-01-01")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime LastDemoDateFP1 {
            get {
                return ((global::System.DateTime)(this["LastDemoDateFP1"]));
            }
            set {
                this["LastDemoDateFP1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2007-02-01")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime LastDemoDateOP1 {
            get {
                return ((global::System.DateTime)(this["LastDemoDateOP1"]));
            }
            set {
                this["LastDemoDateOP1"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://activation.landeza.com/WS2/Service.asmx")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DLLInterlokTester_WebActivationServices_LandeZaWebService {
            get {
                return ((string)(this["DLLInterlokTester_WebActivationServices_LandeZaWebService"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2007-02-01")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime LastDemoDateOP2 {
            get {
                return ((global::System.DateTime)(this["LastDemoDateOP2"]));
            }
            set {
                this["LastDemoDateOP2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2007-02-01")]
        public global::System.DateTime LastDemoDateOP3 {
            get {
                return ((global::System.DateTime)(this["LastDemoDateOP3"]));
            }
            set {
                this["LastDemoDateOP3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DoNotShowAgainFP {
            get {
                return ((bool)(this["DoNotShowAgainFP"]));
            }
            set {
                this["DoNotShowAgainFP"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DoNotShowAgainOP {
            get {
                return ((bool)(this["DoNotShowAgainOP"]));
            }
            set {
                this["DoNotShowAgainOP"] = value;
            }
        }
    }
}
