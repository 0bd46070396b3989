using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PlugInBase;

namespace FilmPackPlugin
{
    /// <summary>
    /// The FilmPack add-in: TorvoTo creates it by the name "FilmPackPlugin.Plugin" and drives it
    /// through IPlugInBase; every image and film operation goes to the native engine through one
    /// ExecuteDLLFunction instance.
    /// </summary>
    public class Plugin : IPlugInBase
    {
        #region -- CONSTANTS --

        /// <summary>
        /// The native film engine, beside the plug-in assembly in Plugins/.
        /// </summary>
        private const string c_EngineFileName = "FilmPackEngine.so";

        /// <summary>
        /// The largest grain size, in pixels, that the panel offers.
        /// </summary>
        internal const int c_MaxGrainSize = 10;

        #endregion

        #region -- FIELDS --

        private ExecuteDLLFunction m_Engine;
        private unsafe void* m_ProxySuite = null;
        private IPlugInHost m_Host;
        private FilmPackPanel m_Panel;

        #endregion

        #region -- PROPERTIES --

        public string Name
        {
            get { return Properties.Resources.FPName; }
        }

        public string ShowName
        {
            get { return Properties.Resources.FPName; }
        }

        public IPlugInHost Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }

        /// <summary>
        /// Where the settings window opens, kept in the FilmPack user settings.
        /// </summary>
        public Point OpenLocation
        {
            get { return Properties.FilmPack.Default.SettingsPanelPoint; }
            set
            {
                Properties.FilmPack.Default.SettingsPanelPoint = value;
                Properties.FilmPack.Default.Save();
            }
        }

        public UserControl UserInterface
        {
            get { return m_Panel; }
        }

        public System.Web.UI.UserControl WebInterface
        {
            get { return null; }
        }

        #endregion

        #region -- LIFE CYCLE --

        public void Init()
        {
            string l_Folder = Path.GetDirectoryName(typeof(Plugin).Assembly.Location);
            m_Engine = new ExecuteDLLFunction(Path.Combine(l_Folder, c_EngineFileName));
            m_Panel = new FilmPackPanel();
            m_Panel.SettingsChanged += new EventHandler(Panel_SettingsChanged);
        }

        public unsafe void Release()
        {
            if (m_ProxySuite != null)
            {
                m_Engine.CleanupProxySuite(m_ProxySuite);
                m_ProxySuite = null;
            }
        }

        public AuthorizationState GetProtectionStatus()
        {
            return m_Engine.GetProtectionStatus();
        }

        public void ActivatePlugin()
        {
            m_Engine.ActivateSoftware();
        }

        public void DeactivatePlugin()
        {
            m_Engine.DeActivateSoftware();
        }

        /// <summary>
        /// There is no update service to ask, so nothing is checked.
        /// </summary>
        public void CheckForUpdate()
        {
        }

        #endregion

        #region -- FILM RENDERING --

        /// <summary>
        /// A new image: the proxy suite is made for its size and takes the panel's settings.
        /// </summary>
        public unsafe void OnImageChanged(object sender, ImageChangedEventArgs args)
        {
            if (m_ProxySuite != null)
                m_Engine.CleanupProxySuite(m_ProxySuite);
            m_ProxySuite = m_Engine.CreateProxySuite(args.Width, args.Height);
            SendParameters();
        }

        /// <summary>
        /// Renders the host's region of interest with the current settings into
        /// Host.CorrectedImage. Nothing is rendered before OnImageChanged has made the proxy suite.
        /// </summary>
        public unsafe void CorrectROI(object sender, EventArgs e)
        {
            if (m_Host == null || m_Host.OriginalImage == null || m_ProxySuite == null)
                return;
            Rectangle l_ROI = Rectangle.Round(m_Host.ROI);
            l_ROI.Intersect(new Rectangle(Point.Empty, m_Host.OriginalImage.Size));
            ProcessImage(l_ROI);
        }

        /// <summary>
        /// Corrects roi of the host's original image and hands the result to the host.
        /// </summary>
        public void ProcessImage(Rectangle roi)
        {
            Bitmap l_Corrected = ProcessImage(roi, m_Host.OriginalImage);
            if (l_Corrected == null)
                return;
            Bitmap l_Previous = m_Host.CorrectedImage;
            m_Host.CorrectedImage = l_Corrected;
            if (l_Previous != null && l_Previous != m_Host.OriginalImage)
                l_Previous.Dispose();
        }

        /// <summary>
        /// Returns a 32-bit copy of imageToCorrect, the same size, in which roi is rendered with
        /// the current settings; null when the engine could not render it.
        /// </summary>
        public unsafe Bitmap ProcessImage(Rectangle roi, Bitmap imageToCorrect)
        {
            Bitmap l_Result = imageToCorrect.Clone(new Rectangle(Point.Empty, imageToCorrect.Size), PixelFormat.Format32bppArgb);
            if (roi.Width <= 0 || roi.Height <= 0)
                return l_Result;
            // The whole bitmap is locked and the region addressed inside it: libgdiplus writes a
            // locked sub-rectangle back to the wrong place.
            BitmapData l_Data = l_Result.LockBits(new Rectangle(Point.Empty, l_Result.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte* l_Region = (byte*)l_Data.Scan0.ToPointer() + (long)roi.Y * l_Data.Stride + roi.X * 4;
            bool l_Done = m_Engine.ApplyFilters(m_ProxySuite, l_Region, (int)LANDEZAPixelFormat.LANDEZAPixelFormat_BGRA,
                                                l_Data.Stride, roi.Width, roi.Height, 8);
            l_Result.UnlockBits(l_Data);
            if (l_Done == false)
            {
                l_Result.Dispose();
                MessageBox.Show(Properties.Resources.ProcessError, Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return l_Result;
        }

        /// <summary>
        /// Applies the current settings to a whole native image (the save).
        /// </summary>
        public unsafe bool ProcessLANDEZAImage(Rectangle roi, IntPtr pLANDEZAImage)
        {
            return m_Engine.ApplyEffectsToLANDEZAImage(m_ProxySuite, pLANDEZAImage.ToPointer());
        }

        private void Panel_SettingsChanged(object sender, EventArgs e)
        {
            SendParameters();
            CorrectROI(this, EventArgs.Empty);
            if (m_Host != null && m_Host.OriginalImage != null)
                m_Host.IsDirty = true;
        }

        /// <summary>
        /// Forwards the panel's settings to the proxy suite; outside the custom format the grain
        /// size comes from the engine for the film format and is shown on the panel.
        /// </summary>
        private unsafe void SendParameters()
        {
            if (m_ProxySuite == null)
                return;
            int l_GrainSize = m_Panel.GrainSize;
            if (m_Panel.GrainFormat != FilmFormat.CustomFormat)
            {
                l_GrainSize = m_Engine.ComputeGrainSize(m_ProxySuite, (int)m_Panel.GrainFormat, c_MaxGrainSize);
                m_Panel.GrainSize = l_GrainSize;
            }
            m_Engine.SetParameters(m_ProxySuite, (int)m_Panel.Rendition, (int)m_Panel.FilmProfile, (int)m_Panel.Contrast,
                                   (int)m_Panel.Saturation, (int)m_Panel.Toning, (int)m_Panel.GrainFilm,
                                   m_Panel.GrainIntensity, (int)m_Panel.GrainFormat, l_GrainSize, m_Panel.Activated);
        }

        #endregion

        #region -- COLOUR MANAGEMENT --

        public unsafe bool ApplyScreenProfileToBGRA32Or64Bits(IntPtr pExif, string pScreenProfile, IntPtr pHDC, Bitmap pBitmap)
        {
            bool l_Is64Bits = (pBitmap.PixelFormat == PixelFormat.Format64bppArgb || pBitmap.PixelFormat == PixelFormat.Format64bppPArgb);
            PixelFormat l_Format = l_Is64Bits ? pBitmap.PixelFormat : PixelFormat.Format32bppArgb;
            BitmapData l_Data = pBitmap.LockBits(new Rectangle(Point.Empty, pBitmap.Size), ImageLockMode.ReadWrite, l_Format);
            bool l_Applied = m_Engine.ApplyScreenProfileToBGRA32Or64Bits(pExif, pScreenProfile, m_ProxySuite, pHDC.ToPointer(),
                                                                         l_Data.Scan0.ToPointer(), l_Data.Stride, l_Data.Width, l_Data.Height, l_Is64Bits);
            pBitmap.UnlockBits(l_Data);
            return l_Applied;
        }

        /// <summary>
        /// The returned handle is given back to FreeExif.
        /// </summary>
        public unsafe IntPtr LoadExifFromFile(string pImageFileName)
        {
            return m_Engine.LoadExifFromFile(m_ProxySuite, pImageFileName);
        }

        public unsafe void FreeExif(IntPtr pExif)
        {
            m_Engine.FreeExif(m_ProxySuite, pExif);
        }

        public unsafe bool SaveBGRA64BitsToTIFF16Bits(IntPtr pExif, Bitmap pBitmap, string pFileName)
        {
            BitmapData l_Data = pBitmap.LockBits(new Rectangle(Point.Empty, pBitmap.Size), ImageLockMode.ReadOnly, PixelFormat.Format64bppArgb);
            bool l_Saved = m_Engine.SaveBGRA64BitsToTIFF16Bits(m_ProxySuite, l_Data.Scan0.ToPointer(), l_Data.Stride, l_Data.Width, l_Data.Height,
                                                               pExif.ToPointer(), pFileName);
            pBitmap.UnlockBits(l_Data);
            return l_Saved;
        }

        #endregion

        #region -- NATIVE IMAGES --

        public unsafe bool AcceptImage(string pImageFileName)
        {
            return m_Engine.AcceptImage(m_ProxySuite, pImageFileName);
        }

        public unsafe IntPtr CreateLANDEZAImageRGB(int pImageWidth, int pImageHeight, bool pIs16Bits)
        {
            return new IntPtr(m_Engine.CreateLANDEZAImageRGB(m_ProxySuite, pImageWidth, pImageHeight, pIs16Bits));
        }

        public unsafe IntPtr CloneLANDEZAImage(IntPtr pLANDEZAImage)
        {
            return new IntPtr(m_Engine.CloneLANDEZAImage(m_ProxySuite, pLANDEZAImage.ToPointer()));
        }

        public unsafe bool DestroyLANDEZAImage(IntPtr pLANDEZAImage)
        {
            return m_Engine.DestroyLANDEZAImage(m_ProxySuite, pLANDEZAImage.ToPointer());
        }

        public unsafe IntPtr LoadLANDEZAImageRGB(string pFileName)
        {
            return new IntPtr(m_Engine.LoadLANDEZAImageRGB(m_ProxySuite, pFileName));
        }

        public unsafe bool SaveLANDEZAImageRGB(IntPtr pLANDEZAImage, string pFileName, int pJPEGCompressionRatio, bool pTIFFIsCompressed, bool pTIFFForce8Bits)
        {
            return m_Engine.SaveLANDEZAImageRGB(m_ProxySuite, pLANDEZAImage.ToPointer(), pFileName, pJPEGCompressionRatio, pTIFFIsCompressed, pTIFFForce8Bits);
        }

        public unsafe bool GetLANDEZAImageInfo(IntPtr pLANDEZAImage, out IntPtr pPlaneR, out IntPtr pPlaneG, out IntPtr pPlaneB, out int pImageWidth, out int pImageHeight, out int pStride, out bool pIs16Bits)
        {
            byte* l_R = null;
            byte* l_G = null;
            byte* l_B = null;
            int l_Width = 0;
            int l_Height = 0;
            int l_Stride = 0;
            bool l_Is16Bits = false;
            bool l_Done = m_Engine.GetLANDEZAImageInfo(m_ProxySuite, pLANDEZAImage.ToPointer(), &l_R, &l_G, &l_B, &l_Width, &l_Height, &l_Stride, &l_Is16Bits);
            pPlaneR = new IntPtr(l_R);
            pPlaneG = new IntPtr(l_G);
            pPlaneB = new IntPtr(l_B);
            pImageWidth = l_Width;
            pImageHeight = l_Height;
            pStride = l_Stride;
            pIs16Bits = l_Is16Bits;
            return l_Done;
        }

        public unsafe bool GetLANDEZAImageSize(IntPtr pLANDEZAImage, out int pImageWidth, out int pImageHeight)
        {
            int l_Width = 0;
            int l_Height = 0;
            bool l_Done = m_Engine.GetLANDEZAImageSize(m_ProxySuite, pLANDEZAImage.ToPointer(), &l_Width, &l_Height);
            pImageWidth = l_Width;
            pImageHeight = l_Height;
            return l_Done;
        }

        public unsafe bool ScaleLANDEZAImage(IntPtr pInputLANDEZAImage, IntPtr pOutputLANDEZAImage)
        {
            return m_Engine.ScaleLANDEZAImage(m_ProxySuite, pInputLANDEZAImage.ToPointer(), pOutputLANDEZAImage.ToPointer());
        }

        /// <summary>
        /// A 32-bit Bitmap of the native image, or null when the image is not valid. The engine's
        /// 8-bit BGRA buffer is copied into the Bitmap and freed here.
        /// </summary>
        public unsafe Bitmap LANDEZAImageToBitmap(IntPtr pLANDEZAImage)
        {
            int l_Width;
            int l_Height;
            if (GetLANDEZAImageSize(pLANDEZAImage, out l_Width, out l_Height) == false)
                return null;
            IntPtr l_Buffer = ConvertLANDEZAImageTo8BitsBGRAInterlaced(pLANDEZAImage);
            if (l_Buffer == IntPtr.Zero)
                return null;
            Bitmap l_Bitmap = new Bitmap(l_Width, l_Height, PixelFormat.Format32bppArgb);
            BitmapData l_Data = l_Bitmap.LockBits(new Rectangle(0, 0, l_Width, l_Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int l_Line = 0; l_Line < l_Height; l_Line++)
            {
                Buffer.MemoryCopy((byte*)l_Buffer.ToPointer() + (long)l_Line * l_Width * 4,
                                  (byte*)l_Data.Scan0.ToPointer() + (long)l_Line * l_Data.Stride,
                                  l_Data.Stride, l_Width * 4);
            }
            l_Bitmap.UnlockBits(l_Data);
            Marshal.FreeHGlobal(l_Buffer);
            return l_Bitmap;
        }

        /// <summary>
        /// A new native buffer of width * height B, G, R, A bytes (rows of width * 4 bytes); the
        /// caller owns it and frees it with Marshal.FreeHGlobal.
        /// </summary>
        public unsafe IntPtr ConvertLANDEZAImageTo8BitsBGRAInterlaced(IntPtr pLANDEZAImage)
        {
            return new IntPtr(m_Engine.ConvertLANDEZAImageTo8BitsBGRAInterlaced(m_ProxySuite, pLANDEZAImage.ToPointer()));
        }

        public unsafe bool ApplyWatermarkToLANDEZAImage(IntPtr pLANDEZAImage)
        {
            return m_Engine.ApplyWatermarkToLANDEZAImage(m_ProxySuite, pLANDEZAImage.ToPointer());
        }

        /// <summary>
        /// A new image turned by pRotation (None gives a copy); it is given back to
        /// DestroyLANDEZAImage.
        /// </summary>
        public unsafe IntPtr RotateLANDEZAImage(IntPtr pLANDEZAImage, Rotation pRotation)
        {
            return new IntPtr(m_Engine.RotateLANDEZAImage(m_ProxySuite, pLANDEZAImage.ToPointer(), (int)pRotation));
        }

        /// <summary>
        /// The tag stays with the image and is written into the saved file.
        /// </summary>
        public unsafe bool AddSoftwareTag(IntPtr pLANDEZAImage, string pTagValue)
        {
            return m_Engine.AddSoftwareTag(m_ProxySuite, pLANDEZAImage.ToPointer(), pTagValue);
        }

        #endregion
    }
}
