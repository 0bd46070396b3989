namespace FilmPackPlugin.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FilmPackPlugin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BlackAndWhite {
            get {
                return ResourceManager.GetString("BlackAndWhite", resourceCulture);
            }
        }
        
        internal static string BlackAndWhiteFilm {
            get {
                return ResourceManager.GetString("BlackAndWhiteFilm", resourceCulture);
            }
        }
        
        internal static string ColorNegativeFilm {
            get {
                return ResourceManager.GetString("ColorNegativeFilm", resourceCulture);
            }
        }
        
        internal static string ColorPositiveFilm {
            get {
                return ResourceManager.GetString("ColorPositiveFilm", resourceCulture);
            }
        }
        
        internal static string CrossProcessed {
            get {
                return ResourceManager.GetString("CrossProcessed", resourceCulture);
            }
        }
        
        internal static string CustomFormat {
            get {
                return ResourceManager.GetString("CustomFormat", resourceCulture);
            }
        }
        
        internal static string FPName {
            get {
                return ResourceManager.GetString("FPName", resourceCulture);
            }
        }
        
        internal static string FPNewVersion {
            get {
                return ResourceManager.GetString("FPNewVersion", resourceCulture);
            }
        }
        
        internal static string FPUptodate {
            get {
                return ResourceManager.GetString("FPUptodate", resourceCulture);
            }
        }
        
        internal static string LargeFormat {
            get {
                return ResourceManager.GetString("LargeFormat", resourceCulture);
            }
        }
        
        internal static string LittleFormat {
            get {
                return ResourceManager.GetString("LittleFormat", resourceCulture);
            }
        }
        
        internal static string MediumFormat {
            get {
                return ResourceManager.GetString("MediumFormat", resourceCulture);
            }
        }
        
        internal static string ModeContrastHigh {
            get {
                return ResourceManager.GetString("ModeContrastHigh", resourceCulture);
            }
        }
        
        internal static string ModeContrastLow {
            get {
                return ResourceManager.GetString("ModeContrastLow", resourceCulture);
            }
        }
        
        internal static string ModeContrastMedHigh {
            get {
                return ResourceManager.GetString("ModeContrastMedHigh", resourceCulture);
            }
        }
        
        internal static string ModeContrastMedLow {
            get {
                return ResourceManager.GetString("ModeContrastMedLow", resourceCulture);
            }
        }
        
        internal static string ModeContrastOriginal {
            get {
                return ResourceManager.GetString("ModeContrastOriginal", resourceCulture);
            }
        }
        
        internal static string ModeSaturationHigh {
            get {
                return ResourceManager.GetString("ModeSaturationHigh", resourceCulture);
            }
        }
        
        internal static string ModeSaturationLow {
            get {
                return ResourceManager.GetString("ModeSaturationLow", resourceCulture);
            }
        }
        
        internal static string ModeSaturationMedHigh {
            get {
                return ResourceManager.GetString("ModeSaturationMedHigh", resourceCulture);
            }
        }
        
        internal static string ModeSaturationMedLow {
            get {
                return ResourceManager.GetString("ModeSaturationMedLow", resourceCulture);
            }
        }
        
        internal static string ModeSaturationOriginal {
            get {
                return ResourceManager.GetString("ModeSaturationOriginal", resourceCulture);
            }
        }
        
        internal static string Original {
            get {
                return ResourceManager.GetString("Original", resourceCulture);
            }
        }
        
        internal static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        internal static string ProcessError {
            get {
                return ResourceManager.GetString("ProcessError", resourceCulture);
            }
        }
        
        internal static string RendergingCurrentProfile {
            get {
                return ResourceManager.GetString("RendergingCurrentProfile", resourceCulture);
            }
        }
        
        internal static string RenderingAstia {
            get {
                return ResourceManager.GetString("RenderingAstia", resourceCulture);
            }
        }
        
        internal static string RenderingBlackAndWhiteFilmTypeFirst {
            get {
                return ResourceManager.GetString("RenderingBlackAndWhiteFilmTypeFirst", resourceCulture);
            }
        }
        
        internal static string RenderingColorNegativeFilmTypeFirst {
            get {
                return ResourceManager.GetString("RenderingColorNegativeFilmTypeFirst", resourceCulture);
            }
        }
        
        internal static string RenderingColorPositiveFilmFirst {
            get {
                return ResourceManager.GetString("RenderingColorPositiveFilmFirst", resourceCulture);
            }
        }
        
        internal static string RenderingCrossProcessedFilmTypeFirst {
            get {
                return ResourceManager.GetString("RenderingCrossProcessedFilmTypeFirst", resourceCulture);
            }
        }
        
        internal static string RenderingEkta100VS {
            get {
                return ResourceManager.GetString("RenderingEkta100VS", resourceCulture);
            }
        }
        
        internal static string RenderingFujiAstia100 {
            get {
                return ResourceManager.GetString("RenderingFujiAstia100", resourceCulture);
            }
        }
        
        internal static string RenderingFujiNeopanAcros100 {
            get {
                return ResourceManager.GetString("RenderingFujiNeopanAcros100", resourceCulture);
            }
        }
        
        internal static string RenderingFujiProvia100 {
            get {
                return ResourceManager.GetString("RenderingFujiProvia100", resourceCulture);
            }
        }
        
        internal static string RenderingFujiSuperia200E6 {
            get {
                return ResourceManager.GetString("RenderingFujiSuperia200E6", resourceCulture);
            }
        }
        
        internal static string RenderingFujiSuperiaHG1600 {
            get {
                return ResourceManager.GetString("RenderingFujiSuperiaHG1600", resourceCulture);
            }
        }
        
        internal static string RenderingFujiSuperiaReala100 {
            get {
                return ResourceManager.GetString("RenderingFujiSuperiaReala100", resourceCulture);
            }
        }
        
        internal static string RenderingFujiSuperiaXtra800 {
            get {
                return ResourceManager.GetString("RenderingFujiSuperiaXtra800", resourceCulture);
            }
        }
        
        internal static string RenderingFujiVelvia50 {
            get {
                return ResourceManager.GetString("RenderingFujiVelvia50", resourceCulture);
            }
        }
        
        internal static string RenderingIllfordDelta400 {
            get {
                return ResourceManager.GetString("RenderingIllfordDelta400", resourceCulture);
            }
        }
        
        internal static string RenderingIllfordHP5Plus400 {
            get {
                return ResourceManager.GetString("RenderingIllfordHP5Plus400", resourceCulture);
            }
        }
        
        internal static string RenderingIllfordHPS800 {
            get {
                return ResourceManager.GetString("RenderingIllfordHPS800", resourceCulture);
            }
        }
        
        internal static string RenderingIllfordPanFPlus50 {
            get {
                return ResourceManager.GetString("RenderingIllfordPanFPlus50", resourceCulture);
            }
        }
        
        internal static string RenderingIllfordXP2 {
            get {
                return ResourceManager.GetString("RenderingIllfordXP2", resourceCulture);
            }
        }
        
        internal static string RenderingKod64 {
            get {
                return ResourceManager.GetString("RenderingKod64", resourceCulture);
            }
        }
        
        internal static string RenderingKodakBW400CN {
            get {
                return ResourceManager.GetString("RenderingKodakBW400CN", resourceCulture);
            }
        }
        
        internal static string RenderingKodakEkta100VS {
            get {
                return ResourceManager.GetString("RenderingKodakEkta100VS", resourceCulture);
            }
        }
        
        internal static string RenderingKodakEkta64T {
            get {
                return ResourceManager.GetString("RenderingKodakEkta64T", resourceCulture);
            }
        }
        
        internal static string RenderingKodakElite100C41 {
            get {
                return ResourceManager.GetString("RenderingKodakElite100C41", resourceCulture);
            }
        }
        
        internal static string RenderingKodakKodachrome200 {
            get {
                return ResourceManager.GetString("RenderingKodakKodachrome200", resourceCulture);
            }
        }
        
        internal static string RenderingKodakKodachrome25 {
            get {
                return ResourceManager.GetString("RenderingKodakKodachrome25", resourceCulture);
            }
        }
        
        internal static string RenderingKodakKodachrome64 {
            get {
                return ResourceManager.GetString("RenderingKodakKodachrome64", resourceCulture);
            }
        }
        
        internal static string RenderingKodakPortra160NC {
            get {
                return ResourceManager.GetString("RenderingKodakPortra160NC", resourceCulture);
            }
        }
        
        internal static string RenderingKodakPortra160VC {
            get {
                return ResourceManager.GetString("RenderingKodakPortra160VC", resourceCulture);
            }
        }
        
        internal static string RenderingKodakTMax3200 {
            get {
                return ResourceManager.GetString("RenderingKodakTMax3200", resourceCulture);
            }
        }
        
        internal static string RenderingKodakTriX400 {
            get {
                return ResourceManager.GetString("RenderingKodakTriX400", resourceCulture);
            }
        }
        
        internal static string RenderingNoGrain {
            get {
                return ResourceManager.GetString("RenderingNoGrain", resourceCulture);
            }
        }
        
        internal static string RenderingOriginal {
            get {
                return ResourceManager.GetString("RenderingOriginal", resourceCulture);
            }
        }
        
        internal static string RenderingProvia {
            get {
                return ResourceManager.GetString("RenderingProvia", resourceCulture);
            }
        }
        
        internal static string RenderingVelvia {
            get {
                return ResourceManager.GetString("RenderingVelvia", resourceCulture);
            }
        }
        
        internal static string ToningFerricSulfate {
            get {
                return ResourceManager.GetString("ToningFerricSulfate", resourceCulture);
            }
        }
        
        internal static string ToningGold {
            get {
                return ResourceManager.GetString("ToningGold", resourceCulture);
            }
        }
        
        internal static string ToningSelenium {
            get {
                return ResourceManager.GetString("ToningSelenium", resourceCulture);
            }
        }
        
        internal static string ToningSepia {
            get {
                return ResourceManager.GetString("ToningSepia", resourceCulture);
            }
        }
        
        internal static string ToningSepiaGold {
            get {
                return ResourceManager.GetString("ToningSepiaGold", resourceCulture);
            }
        }
        
        internal static string ToningSepiaTerra {
            get {
                return ResourceManager.GetString("ToningSepiaTerra", resourceCulture);
            }
        }
    }
}
