namespace DLLInterlokTester.WebActivationServices {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="opticsPro/WebServices")]
    public partial class DemoExtension {
        
        private int responseValueField;
        
        private string responseCodeField;
        
        /// <remarks/>
        public int ResponseValue {
            get {
                return this.responseValueField;
            }
            set {
                this.responseValueField = value;
            }
        }
        
        /// <remarks/>
        public string ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }
    }
}
