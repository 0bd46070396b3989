namespace TorvoTo.Properties {
    /// <summary>
    ///   Una classe di risorse sottoposta a binding avanzato per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvoTo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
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
        ///   Cerca una stringa con nome localizzata simile a Activate Software.
        /// </summary>
        internal static string ActivateSoftware {
            get {
                return ResourceManager.GetString("ActivateSoftware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a Sorry, the image could not be loaded....
        /// </summary>
        internal static string CouldNotLoadImage {
            get {
                return ResourceManager.GetString("CouldNotLoadImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a The image could not be saved.
        /// </summary>
        internal static string CouldNotSaveImage {
            get {
                return ResourceManager.GetString("CouldNotSaveImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a Do you want to save the current image before opening a new one?.
        /// </summary>
        internal static string DirtyDocument {
            get {
                return ResourceManager.GetString("DirtyDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a Drag and drop inside this area to open an image.
        /// </summary>
        internal static string DragDropInfo {
            get {
                return ResourceManager.GetString("DragDropInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata.
        /// </summary>
        internal static System.Drawing.Bitmap filmpack {
            get {
                object obj = ResourceManager.GetObject("filmpack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a FilmPack.
        /// </summary>
        internal static string HostProductName {
            get {
                return ResourceManager.GetString("HostProductName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata.
        /// </summary>
        internal static System.Drawing.Bitmap ImageScienceLogo {
            get {
                object obj = ResourceManager.GetObject("ImageScienceLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a Sorry, but the file selected is not an image.
        /// </summary>
        internal static string NotImageFile {
            get {
                return ResourceManager.GetString("NotImageFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a Save image as....
        /// </summary>
        internal static string SaveImage {
            get {
                return ResourceManager.GetString("SaveImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a Sorry, saving 16bits images is not supported for this file format..
        /// </summary>
        internal static string Saving16BitsImagesNotSupportedForThisFileFormat {
            get {
                return ResourceManager.GetString("Saving16BitsImagesNotSupportedForThisFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a Transfer license.
        /// </summary>
        internal static string TransferLicense {
            get {
                return ResourceManager.GetString("TransferLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa con nome localizzata simile a The image file format is not a supported extension.
        /// </summary>
        internal static string UnexpectedFileFormat {
            get {
                return ResourceManager.GetString("UnexpectedFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata.
        /// </summary>
        internal static System.Drawing.Bitmap ZoomHS {
            get {
                object obj = ResourceManager.GetObject("ZoomHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
