/*
 * Declares the contract between a host application and image add-ins, with no working code of its
 * own. The host takes an add-in through IPlugInHost.Register, and the add-in reaches the host's
 * bitmaps, region of interest and zoom through its Host property. When the host loads a new image
 * it passes path and size in ImageChangedEventArgs to OnImageChanged. The remaining add-in members
 * exchange Bitmaps and opaque pointer handles for processing, loading, saving and rotation.
 */
namespace PlugInBase
{
    using System.Drawing;
    using System.Windows.Forms;
    using System.Web;

    /// <summary>
    /// GetProtectionStatus reports one of these values. Because the numbers are explicit, an
    /// integer cast to this type keeps its meaning even if members are reordered.
    /// </summary>
    public enum AuthorizationState
    {
        not_Authorized = 200,
        authorized_demo = 201,
        authorized_full = 202,
        /// <summary>
        /// The protection library or its export could not be reached.
        /// </summary>
        NOT_AVAILABLE = 300
    };
    /// <summary>
    /// RotateLANDEZAImage takes one of these values, which span 0 to 3, and returns a new handle
    /// rather than changing its input.
    /// </summary>
    public enum Rotation
    {
        None = 0,
        Right = 1,
        Left = 2,
        Twice = 3
    }

    public interface IPlugInBase
    {
        string Name { get; }
        string ShowName { get; } 
        /// <summary>
        /// Settable so that the host can hand itself to the add-in, the counterpart of
        /// IPlugInHost.Register.
        /// </summary>
        IPlugInHost Host { get; set; }
        Point OpenLocation { get; set; }
        UserControl UserInterface { get; }
        System.Web.UI.UserControl WebInterface { get; }

        void Init();
        void Release();
        AuthorizationState GetProtectionStatus();
        void ActivatePlugin();
        void DeactivatePlugin();
        void ProcessImage(Rectangle roi);
        Bitmap ProcessImage(Rectangle roi, Bitmap imageToCorrect);
        /// <summary>
        /// Image handles are raw pointers owned by the add-in; a handle from
        /// CreateLANDEZAImageRGB, CloneLANDEZAImage, LoadLANDEZAImageRGB or RotateLANDEZAImage
        /// must be given back to DestroyLANDEZAImage.
        /// </summary>
        bool ProcessLANDEZAImage(Rectangle roi, System.IntPtr pLANDEZAImage);
        bool ApplyScreenProfileToBGRA32Or64Bits(System.IntPtr pExif, string pScreenProfile, System.IntPtr pHDC, Bitmap pBitmap);
        System.IntPtr LoadExifFromFile(string pImageFileName);
        void FreeExif(System.IntPtr pExif);
        bool AcceptImage(string pImageFileName);
        bool SaveBGRA64BitsToTIFF16Bits(System.IntPtr pExif, Bitmap pBitmap, string pFileName);
        System.IntPtr CreateLANDEZAImageRGB(int pImageWidth, int pImageHeight, bool pIs16Bits);
        System.IntPtr CloneLANDEZAImage(System.IntPtr pLANDEZAImage);
        bool DestroyLANDEZAImage(System.IntPtr pLANDEZAImage);
        System.IntPtr LoadLANDEZAImageRGB(string pFileName);
        bool SaveLANDEZAImageRGB(System.IntPtr pLANDEZAImage, string pFileName, int pJPEGCompressionRatio, bool pTIFFIsCompressed, bool pTIFFForce8Bits);
        /// <summary>
        /// The bool result reports success. C# requires every out value to be assigned even on
        /// failure, so callers should check the result before using the plane pointers. A single
        /// stride is reported for all three planes.
        /// </summary>
        bool GetLANDEZAImageInfo(System.IntPtr pLANDEZAImage, out System.IntPtr pPlaneR, out System.IntPtr pPlaneG, out System.IntPtr pPlaneB, out int pImageWidth, out int pImageHeight, out int pStride, out bool pIs16Bits);
        bool GetLANDEZAImageSize(System.IntPtr pLANDEZAImage, out int pImageWidth, out int pImageHeight);
        bool ScaleLANDEZAImage(System.IntPtr pInputLANDEZAImage, System.IntPtr pOutputLANDEZAImage);
        Bitmap LANDEZAImageToBitmap(System.IntPtr pLANDEZAImage);
        System.IntPtr ConvertLANDEZAImageTo8BitsBGRAInterlaced(System.IntPtr pLANDEZAImage);
        bool ApplyWatermarkToLANDEZAImage(System.IntPtr pLANDEZAImage);
        System.IntPtr RotateLANDEZAImage(System.IntPtr pLANDEZAImage, Rotation pRotation);
        bool AddSoftwareTag(System.IntPtr pLANDEZAImage, string pTagValue);

        /// <summary>
        /// This signature matches ImageChangedEventHandler, and CorrectROI's matches
        /// CorrectROIEvendHandler, so both can be subscribed to events directly.
        /// </summary>
        void OnImageChanged(object sender, ImageChangedEventArgs args);
        void CheckForUpdate();
        void CorrectROI(object sender, System.EventArgs e);
     
    }
    public delegate void ImageChangedEventHandler(object sender, ImageChangedEventArgs args);

    public delegate void CorrectROIEvendHandler(object sender, System.EventArgs args);

    /// <summary>
    /// The image the host has just loaded: its path and full-resolution size.
    /// </summary>
    public class ImageChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Plain backing fields with no validation, so a zero or negative size or a null path
        /// passes through unchanged.
        /// </summary>
        private string imagePath;
        private int height;
        private int width;

        public string ImagePath
        {
            get { return this.imagePath; }
            set { this.imagePath = value; }
        }

        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
    }



    /// <summary>
    /// The host side of the contract, shared with every registered add-in.
    /// </summary>
    public interface IPlugInHost
    {
        bool Register(IPlugInBase ipi);
        Bitmap CorrectedImage { get; set; }
        Bitmap OriginalImage { get; set; }
        Bitmap FullResImage { get; }
        Rectangle ViewerRectangle { get; }
        string CurrentImagePath { get; set; }
        /// <summary>
        /// A RectangleF, whereas ProcessImage takes an integer Rectangle, so a caller must convert
        /// between them.
        /// </summary>
        RectangleF ROI { get; }
        float ZoomScale { get; }
        bool IsDirty { get; set; }
        bool IsFullImage {get;}
       bool Visible { get; set; }
    
    }
}
