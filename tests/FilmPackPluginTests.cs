/*
 * Drives the film plug-in through IPlugInBase as the host application does and checks loading,
 * rotation, region correction, saving and the settings panel. The constructor creates the plug-in
 * by type name, calls Init and then assigns a FakeHost. xUnit builds a new instance of the class
 * for each test, so each test gets its own temporary directory, which Dispose deletes. Native
 * handles from LoadLANDEZAImageRGB and RotateLANDEZAImage are released with DestroyLANDEZAImage,
 * and the BGRA buffer with Marshal.FreeHGlobal. Colour checks allow a tolerance because JPEG is
 * lossy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using FilmPackPlugin;
using PlugInBase;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The FilmPack plug-in driven as TorvoTo drives it: created by name, Init, Host set, then
    /// OnImageChanged, CorrectROI and the native image calls.
    /// </summary>
    public class FilmPackPluginTests : IDisposable
    {
        /// <summary>
        /// Stands in for the viewer: tests set Original and Roi and read Corrected and Dirty as
        /// plain fields, while the plug-in reaches the same fields through the IPlugInHost
        /// properties. Register always accepts, ZoomScale is fixed at 1, IsFullImage is always true
        /// and ViewerRectangle is always 800x600.
        /// </summary>
        private class FakeHost : IPlugInHost
        {
            public Bitmap Original;
            public Bitmap Corrected;
            public RectangleF Roi;
            public bool Dirty;
            public bool Register(IPlugInBase ipi) { return true; }
            public Bitmap CorrectedImage { get { return Corrected; } set { Corrected = value; } }
            public Bitmap OriginalImage { get { return Original; } set { Original = value; } }
            public Bitmap FullResImage { get { return Original; } }
            public Rectangle ViewerRectangle { get { return new Rectangle(0, 0, 800, 600); } }
            public string CurrentImagePath { get; set; }
            public RectangleF ROI { get { return Roi; } }
            public float ZoomScale { get { return 1f; } }
            public bool IsDirty { get { return Dirty; } set { Dirty = value; } }
            public bool IsFullImage { get { return true; } }
            public bool Visible { get; set; }
        }

        /// <summary>
        /// The Guid in "N" format (32 hex digits, no dashes) gives each test instance a directory
        /// of its own.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "fptests_" + Guid.NewGuid().ToString("N"));
        private readonly FakeHost m_Host = new FakeHost();
        private readonly IPlugInBase m_Plugin;

        public FilmPackPluginTests()
        {
            Directory.CreateDirectory(m_Dir);
            // as LoadPlugins: "<assembly name>.Plugin", Init, then Host
            m_Plugin = (IPlugInBase)typeof(Film).Assembly.CreateInstance("FilmPackPlugin.Plugin", true);
            m_Plugin.Init();
            m_Plugin.Host = m_Host;
        }

        public void Dispose()
        {
            // The recursive delete also removes the images written and saved by the tests.
            Directory.Delete(m_Dir, true);
        }

        /// <summary>40x30: left half red, right half blue, a green 4x4 block at the top-left.</summary>
        private string WriteImage(string pName, ImageFormat pFormat)
        {
            string l_Path = Path.Combine(m_Dir, pName);
            using (Bitmap l_Bmp = new Bitmap(40, 30, PixelFormat.Format24bppRgb))
            {
                // The green test comes first, so the 4x4 block overrides red, and x < 20 splits
                // the 40 columns in half: the tests sample (1,1) for green, (10,15) for red and
                // (35,15) for blue.
                for (int y = 0; y < 30; y++)
                    for (int x = 0; x < 40; x++)
                        l_Bmp.SetPixel(x, y, x < 4 && y < 4 ? Color.Lime : (x < 20 ? Color.Red : Color.Blue));
                l_Bmp.Save(l_Path, pFormat);
            }
            return l_Path;
        }

        private static void AssertNear(Color pExpected, Color pActual)
        {
            // Each channel may be off by up to 39, so a JPEG red of (230,10,5) still passes for
            // (255,0,0).
            Assert.True(Math.Abs(pExpected.R - pActual.R) < 40 && Math.Abs(pExpected.G - pActual.G) < 40 && Math.Abs(pExpected.B - pActual.B) < 40,
                        string.Format("expected about {0}, got {1}", pExpected, pActual));
        }

        private static void AssertGrey(Color pColor)
        {
            // Only R against G and G against B are compared, so (100,102,104) passes even though R
            // and B differ by 4.
            Assert.True(Math.Abs(pColor.R - pColor.G) <= 2 && Math.Abs(pColor.G - pColor.B) <= 2, "not grey: " + pColor);
        }

        private T Control<T>(string pName) where T : System.Windows.Forms.Control
        {
            // Find searches nested controls too; [0] throws IndexOutOfRangeException when no
            // control has the name, and the cast throws when its type differs.
            return (T)m_Plugin.UserInterface.Controls.Find(pName, true)[0];
        }

        private void AnnounceImage(Bitmap pImage)
        {
            // The host holds the bitmap before OnImageChanged runs, so the plug-in finds it there
            // if it reads the host during the event.
            m_Host.Original = pImage;
            ImageChangedEventArgs l_Args = new ImageChangedEventArgs();
            l_Args.Width = pImage.Width;
            l_Args.Height = pImage.Height;
            m_Plugin.OnImageChanged(m_Host, l_Args);
        }

        [Fact]
        public void OpensJpegAndTiffAsBitmaps()
        {
            foreach (string l_Path in new string[] { WriteImage("a.jpg", ImageFormat.Jpeg), WriteImage("b.tif", ImageFormat.Tiff) })
            {
                Assert.True(m_Plugin.AcceptImage(l_Path));
                IntPtr l_Img = m_Plugin.LoadLANDEZAImageRGB(l_Path);
                Assert.NotEqual(IntPtr.Zero, l_Img);
                Bitmap l_Bmp = m_Plugin.LANDEZAImageToBitmap(l_Img);
                Assert.Equal(new Size(40, 30), l_Bmp.Size);
                AssertNear(Color.Lime, l_Bmp.GetPixel(1, 1));
                AssertNear(Color.Red, l_Bmp.GetPixel(10, 15));
                AssertNear(Color.Blue, l_Bmp.GetPixel(35, 15));

                IntPtr r, g, b;
                int w, h, stride;
                bool is16;
                // The image is held as separate R, G and B planes that share one stride, and the
                // stride may exceed the width when rows are padded.
                Assert.True(m_Plugin.GetLANDEZAImageInfo(l_Img, out r, out g, out b, out w, out h, out stride, out is16));
                Assert.True(w == 40 && h == 30 && stride >= 40 && !is16);
                // Offset 15 * stride + 10 is pixel (10,15) in the red half, so the red plane is
                // high there and the blue plane low.
                Assert.True(Marshal.ReadByte(r, 15 * stride + 10) > 200 && Marshal.ReadByte(b, 15 * stride + 10) < 60);

                // the BGRA buffer belongs to the caller: B, G, R, A per pixel, freed with FreeHGlobal
                IntPtr l_Buffer = m_Plugin.ConvertLANDEZAImageTo8BitsBGRAInterlaced(l_Img);
                // The buffer is indexed with rows of exactly 40 * 4 bytes: pixel (10,15) starts at
                // (15 * 40 + 10) * 4 = 2440, where byte 0 is blue, byte 2 red and byte 3 an opaque
                // alpha of 255.
                int l_Red = (15 * 40 + 10) * 4;
                Assert.True(Marshal.ReadByte(l_Buffer, l_Red) < 60 && Marshal.ReadByte(l_Buffer, l_Red + 2) > 200);
                Assert.Equal(255, Marshal.ReadByte(l_Buffer, l_Red + 3));
                Marshal.FreeHGlobal(l_Buffer);

                Assert.True(m_Plugin.DestroyLANDEZAImage(l_Img));
            }
        }

        [Fact]
        public void RotationsTurnTheImage()
        {
            IntPtr l_Img = m_Plugin.LoadLANDEZAImageRGB(WriteImage("r.tif", ImageFormat.Tiff));
            // where the green top-left block lands after each turn (Right is clockwise)
            Dictionary<Rotation, Point> l_Green = new Dictionary<Rotation, Point>();
            // A clockwise turn moves (x,y) to (29 - y, x), so (1,1) lands at (28,1); a
            // counter-clockwise turn moves it to (y, 39 - x) = (1,38), and a half turn to (39 - x,
            // 29 - y) = (38,28).
            l_Green[Rotation.None] = new Point(1, 1);
            l_Green[Rotation.Right] = new Point(28, 1);
            l_Green[Rotation.Left] = new Point(1, 38);
            l_Green[Rotation.Twice] = new Point(38, 28);
            foreach (KeyValuePair<Rotation, Point> l_Case in l_Green)
            {
                IntPtr l_Turned = m_Plugin.RotateLANDEZAImage(l_Img, l_Case.Key);
                Assert.NotEqual(IntPtr.Zero, l_Turned);
                // Each turn returns a new handle and leaves the source as it was, so the same
                // l_Img serves every case and is destroyed once after the loop.
                Assert.NotEqual(l_Img, l_Turned);
                int w, h;
                Assert.True(m_Plugin.GetLANDEZAImageSize(l_Turned, out w, out h));
                bool l_Quarter = l_Case.Key == Rotation.Right || l_Case.Key == Rotation.Left;
                // Quarter turns swap the sides, so 40x30 becomes 30x40.
                Assert.Equal(l_Quarter ? new Size(30, 40) : new Size(40, 30), new Size(w, h));
                Bitmap l_Bmp = m_Plugin.LANDEZAImageToBitmap(l_Turned);
                AssertNear(Color.Lime, l_Bmp.GetPixel(l_Case.Value.X, l_Case.Value.Y));
                Assert.True(m_Plugin.DestroyLANDEZAImage(l_Turned));
            }
            m_Plugin.DestroyLANDEZAImage(l_Img);
        }

        [Fact]
        public void CorrectROIWithBlackAndWhiteGivesGreyAndMarksDirty()
        {
            IntPtr l_Img = m_Plugin.LoadLANDEZAImageRGB(WriteImage("c.jpg", ImageFormat.Jpeg));
            AnnounceImage(m_Plugin.LANDEZAImageToBitmap(l_Img));
            // The region is the left, red half, which also holds the green block.
            m_Host.Roi = new RectangleF(0, 0, 20, 30);

            // original settings: a copy of the image, not a modification
            m_Plugin.CorrectROI(m_Host, EventArgs.Empty);
            Assert.NotNull(m_Host.Corrected);
            AssertNear(Color.Red, m_Host.Corrected.GetPixel(10, 15));
            // Dirty stays false until a setting is changed on the panel.
            Assert.False(m_Host.Dirty);

            // black-and-white film chosen on the panel re-renders the region through the host
            Control<ComboBox>("comboBoxRendition").SelectedIndex = (int)ColorRenditionType.BlackAndWhiteFilm;
            Assert.True(m_Host.Dirty);
            // The corrected bitmap keeps the whole image's 40x30 size rather than the 20x30
            // region, and only the region's pixels are re-rendered.
            Assert.Equal(new Size(40, 30), m_Host.Corrected.Size);
            AssertGrey(m_Host.Corrected.GetPixel(10, 15));
            AssertGrey(m_Host.Corrected.GetPixel(1, 1));
            AssertNear(Color.Blue, m_Host.Corrected.GetPixel(35, 15)); // outside the region
            m_Plugin.DestroyLANDEZAImage(l_Img);
        }

        [Fact]
        public void SavesTheProcessedImageWithTheSoftwareTag()
        {
            IntPtr l_Img = m_Plugin.LoadLANDEZAImageRGB(WriteImage("s.tif", ImageFormat.Tiff));
            AnnounceImage(m_Plugin.LANDEZAImageToBitmap(l_Img));
            Control<ComboBox>("comboBoxToning").SelectedIndex = 1; // black and white
            Control<ComboBox>("comboBoxToning").SelectedIndex = 2; // sepia toning

            // as SaveImage: turn, process the whole image, tag, save
            IntPtr l_Turned = m_Plugin.RotateLANDEZAImage(l_Img, Rotation.Right);
            int w, h;
            m_Plugin.GetLANDEZAImageSize(l_Turned, out w, out h);
            // The turned image is 30x40, so this rectangle covers all of it.
            Assert.True(m_Plugin.ProcessLANDEZAImage(new Rectangle(0, 0, w, h), l_Turned));
            // An empty tag text is refused, and only a non-empty text is accepted.
            Assert.False(m_Plugin.AddSoftwareTag(l_Turned, ""));
            Assert.True(m_Plugin.AddSoftwareTag(l_Turned, "TorvoTo test tag"));
            foreach (string l_Name in new string[] { "out.jpg", "out.tif" })
            {
                string l_Path = Path.Combine(m_Dir, l_Name);
                Assert.True(m_Plugin.SaveLANDEZAImageRGB(l_Turned, l_Path, 90, true, true));
                using (Bitmap l_Back = new Bitmap(l_Path))
                {
                    // Turned clockwise, the red left half (x < 20) becomes the top half (y < 20):
                    // (15,10) comes from red and (15,35) from blue.
                    Assert.Equal(new Size(30, 40), l_Back.Size);
                    Color l_Red = l_Back.GetPixel(15, 10);   // was red, now sepia: warm, R >= G >= B
                    Color l_Blue = l_Back.GetPixel(15, 35);
                    // Sepia keeps R >= G >= B within a slack of 2, and R - B > 15 tells a warm
                    // tone from a plain grey.
                    Assert.True(l_Red.R + 2 >= l_Red.G && l_Red.G + 2 >= l_Red.B && l_Red.R - l_Red.B > 15, "not sepia: " + l_Red);
                    // The blue source comes out as a darker sepia, so its red channel is lower
                    // than that of the red source.
                    Assert.True(l_Blue.R + 2 >= l_Blue.G && l_Blue.G + 2 >= l_Blue.B && l_Blue.R < l_Red.R, "blue not darker sepia: " + l_Blue);
                }
                // The tag text is searched for in the raw file bytes read as ASCII, whatever the
                // format.
                Assert.Contains("TorvoTo test tag", Encoding.ASCII.GetString(File.ReadAllBytes(l_Path)));
            }
            // A .png target is refused.
            Assert.False(m_Plugin.SaveLANDEZAImageRGB(l_Turned, Path.Combine(m_Dir, "out.png"), 90, true, true));
            m_Plugin.DestroyLANDEZAImage(l_Turned);
            m_Plugin.DestroyLANDEZAImage(l_Img);
        }

        [Fact]
        public void AcceptsJpegAndTiffByContentOrExtension()
        {
            string l_Jpeg = WriteImage("jpeg.dat", ImageFormat.Jpeg);
            string l_Png = WriteImage("image.png", ImageFormat.Png);
            string l_Text = Path.Combine(m_Dir, "text.tif");
            File.WriteAllText(l_Text, "not an image");
            // A JPEG under a .dat name is accepted by its content, and a missing file named .JPEG
            // is accepted by its extension, whatever its case.
            Assert.True(m_Plugin.AcceptImage(l_Jpeg));
            Assert.True(m_Plugin.AcceptImage(Path.Combine(m_Dir, "missing.JPEG")));
            // A text file named .tif is accepted by its name alone, while a real PNG and a missing
            // .txt are refused.
            Assert.True(m_Plugin.AcceptImage(l_Text));
            Assert.False(m_Plugin.AcceptImage(l_Png));
            Assert.False(m_Plugin.AcceptImage(Path.Combine(m_Dir, "missing.txt")));
            Assert.False(m_Plugin.AcceptImage(""));
            // accepted by its name, but it does not load: no handle, no bitmap
            Assert.Equal(IntPtr.Zero, m_Plugin.LoadLANDEZAImageRGB(l_Text));
            Assert.Null(m_Plugin.LANDEZAImageToBitmap(IntPtr.Zero));
        }

        [Fact]
        public void PanelListsEachRenditionsFilmsByName()
        {
            ComboBox l_Rendition = Control<ComboBox>("comboBoxRendition");
            ComboBox l_Films = Control<ComboBox>("comboBoxFilm");
            int[] l_Counts = { 1, 8, 5, 9, 2 }; // Original, positive (less 5 generic), negative, B&W, cross
            // Each pair is a half-open range of FilmType values for the rendition at that index,
            // checked as start to end - 1, so index 1 allows 1000 to 1012.
            int[,] l_Ranges = { { 0, 1 }, { 1000, 1013 }, { 1250, 1255 }, { 1750, 1759 }, { 1500, 1502 } };
            for (int l_Index = 0; l_Index < 5; l_Index++)
            {
                // Selecting a rendition refills comboBoxFilm with that rendition's films.
                l_Rendition.SelectedIndex = l_Index;
                Assert.Equal(l_Counts[l_Index], l_Films.Items.Count);
                for (int i = 0; i < l_Films.Items.Count; i++)
                {
                    Film l_Film = (Film)l_Films.Items[i];
                    Assert.False(string.IsNullOrEmpty(l_Film.FilmName));
                    Assert.InRange((int)l_Film.FilmType, l_Ranges[l_Index, 0], l_Ranges[l_Index, 1] - 1);
                    // Each film must sort strictly after the one before it, which also rules out
                    // duplicates.
                    if (i > 0)
                        Assert.True(Film.CompareFilms((Film)l_Films.Items[i - 1], l_Film) < 0);
                }
            }
            l_Rendition.SelectedIndex = (int)ColorRenditionType.ColorPositiveFilm;
            Assert.Equal("Fuji Astia 100", ((Film)l_Films.Items[0]).FilmName);
            // Two rendering types are left out of the positive list.
            Assert.DoesNotContain(l_Films.Items.Cast<Film>(), f => f.FilmType == FilmType.RenderingVelvia || f.FilmType == FilmType.RenderingKod64);
            l_Rendition.SelectedIndex = (int)ColorRenditionType.BlackAndWhiteFilm;
            Assert.Contains(l_Films.Items.Cast<Film>(), f => f.FilmName == "Kodak Tri-X 400");
            // A positive result means the first film sorts after the second.
            Assert.True(Film.CompareFilms(new Film(FilmType.RenderingKodakTriX400), new Film(FilmType.RenderingIllfordDelta400)) > 0);

            // grain: "No grain" first, then every listed film by name
            ComboBox l_Grain = Control<ComboBox>("comboBoxGrainFilm");
            Assert.Equal(FilmType.RenderingNoGrain, ((Film)l_Grain.Items[0]).FilmType);
            // The grain list has 1 + 8 + 5 + 9 + 2 = 25 items, the same total as the five film
            // lists.
            Assert.Equal(1 + 8 + 5 + 9 + 2, l_Grain.Items.Count);
        }
    }
}
