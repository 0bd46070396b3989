/*
 * Drives the image viewer form through its real handlers, reading private fields and calling
 * private methods by reflection, and pumping the message loop after each step so that queued
 * events, timers and repaints run. Test images are drawn on the fly into a per-user temp folder. A
 * modal window blocks the call that opens it, so a test first arms a timer with Answer; on a later
 * tick the timer finds the visible modal form, answers it and records its title, and the function
 * Answer returns, called once the blocking call is back, disposes the timer and yields that title.
 * Preferences are read, changed and restored through reflection on the application's settings
 * object. Each test gets a new form, shown in the constructor and closed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PlugInBase;
using TorvoTo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The viewer as TorvoTo.exe runs it: ImageViewerForm shown (Form1_Load loads the FilmPack
    /// plug-in from Plugins/), its handlers called where the user clicks. Modal windows are
    /// answered by a timer the way a user would answer them.
    /// </summary>
    public class TorvoToTests : IDisposable
    {
        /// <summary>
        /// Shared by every test and every run, so MakeImage and the save tests overwrite files of
        /// the same name; the user name keeps accounts on one machine apart.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "torvoto-tests-" + Environment.UserName);
        readonly ImageViewerForm m_Form;

        public TorvoToTests()
        {
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(Dir);
            // One viewer per test: the plug-in list is static, as in a process with one window
            ImageViewerForm.Algos.Clear();
            // Showing the form runs its Load handler, and the pump lets that and the first layout
            // finish before a test reads any state.
            m_Form = new ImageViewerForm();
            m_Form.Show();
            Pump();
        }

        public void Dispose()
        {
            // Cleared first because closing a modified viewer raises the unsaved-changes prompt,
            // which would block here with no timer armed to answer it.
            m_Form.IsDirty = false;
            m_Form.Close();
            m_Form.Dispose();
            Pump();
        }

        #region helpers
        /// <summary>
        /// Thirty rounds of DoEvents with a 2 ms sleep each, so at least about 60 ms of message
        /// processing per call.
        /// </summary>
        static void Pump()
        {
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Reads a private instance field by name; a misspelt name gives a null FieldInfo and a
        /// NullReferenceException rather than a clear failure.
        /// </summary>
        T Get<T>(string pField)
        {
            return (T)typeof(ImageViewerForm).GetField(pField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Form);
        }

        /// <summary>
        /// Invokes a private instance method; ref and out results are written back into pArgs,
        /// which the DoFileSave checks rely on, and exceptions arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        object Call(string pMethod, params object[] pArgs)
        {
            return typeof(ImageViewerForm).GetMethod(pMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Form, pArgs);
        }

        /// <summary>
        /// These properties look the field up on every use, so they always see the form's current
        /// objects.
        /// </summary>
        ImageControl Control { get { return Get<ImageControl>("imageControl1"); } }
        ToolStripComboBox Zoom { get { return Get<ToolStripComboBox>("toolStripComboBoxZoom"); } }
        string StatusPath { get { return Get<ToolStripStatusLabel>("toolStripStatusLabelImagePath").Text; } }

        void Click(string pItem)
        {
            // PerformClick raises Click only when the item is enabled and available, so clicking a
            // disabled item does nothing.
            Get<ToolStripItem>(pItem).PerformClick();
            Pump();
        }

        void Open(string pPath)
        {
            // Opens through the same method the viewer uses for a chosen file, without the open
            // dialog.
            Call("AssignImage", pPath);
            Pump();
        }

        /// <summary>
        /// A picture, left half red and right half blue, saved by System.Drawing.
        /// </summary>
        static string MakeImage(string pName, int pWidth, int pHeight, ImageFormat pFormat)
        {
            // Files are overwritten on each call with the same name.
            string l_Path = Path.Combine(Dir, pName);
            using (Bitmap l_Bitmap = new Bitmap(pWidth, pHeight))
            using (Graphics l_G = Graphics.FromImage(l_Bitmap))
            {
                l_G.FillRectangle(Brushes.Red, 0, 0, pWidth / 2, pHeight);
                // For a width of 120 the red fill covers columns 0 to 59 and the blue 60 to 119;
                // for an odd width such as 5, red takes 2 columns and blue the remaining 3.
                l_G.FillRectangle(Brushes.Blue, pWidth / 2, 0, pWidth - pWidth / 2, pHeight);
                l_Bitmap.Save(l_Path, pFormat);
            }
            return l_Path;
        }

        /// <summary>
        /// Answers the next modal window (message box, file dialog, preferences, about box) with
        /// pAnswer, which returns the result that closes it. Returns the window's title afterwards.
        /// </summary>
        static Func<string> Answer(Func<Form, DialogResult> pAnswer)
        {
            // Shared by the tick handler and the returned function; it stays null when no modal
            // window was seen before that function is called.
            string l_Seen = null;
            System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer();
            l_Timer.Interval = 50;
            l_Timer.Tick += delegate
            {
                // Scans all open forms each tick and answers only the first one that is both modal
                // and visible.
                foreach (Form l_Form in Application.OpenForms)
                {
                    if (!l_Form.Modal || !l_Form.Visible)
                        continue;
                    // Stopped before pAnswer runs, so a window opened from inside pAnswer is never
                    // answered by this same timer; nested answers arm timers of their own.
                    l_Timer.Stop();
                    l_Seen = l_Form.Text;
                    DialogResult l_Result = pAnswer(l_Form);
                    // None means pAnswer has already closed the window itself, as a clicked
                    // file-dialog button does, so its result is left alone.
                    if (l_Result != DialogResult.None)
                        l_Form.DialogResult = l_Result;
                    return;
                }
            };
            l_Timer.Start();
            // Disposing also stops a timer that never fired, so a test that sees no window does
            // not leave a timer answering later tests.
            return delegate { l_Timer.Dispose(); return l_Seen; };
        }

        static Func<string> Answer(DialogResult pResult)
        {
            return Answer(delegate { return pResult; });
        }

        /// <summary>
        /// Answers the save dialog as the user does: types pPath as the file name and clicks Save,
        /// or with no path clicks Cancel.
        /// </summary>
        static Func<string> AnswerSave(string pPath)
        {
            // The old file is removed so that a file from an earlier run cannot pass for the new
            // save.
            if (pPath != null)
                File.Delete(pPath);
            return Answer(delegate(Form f)
            {
                WizardPagesTests.ClickFileDialog(f, pPath == null ? "cancelButton" : "openSaveButton", pPath);
                // None leaves the dialog to be closed by the clicked button.
                return DialogResult.None;
            });
        }

        static object Setting(string pName, object pValue)
        {
            // The settings class is reached by name because tests cannot refer to it directly;
            // Default is its shared instance.
            Type l_Type = typeof(ImageViewerForm).Assembly.GetType("TorvoTo.Properties.Settings");
            object l_Default = l_Type.GetProperty("Default").GetValue(null, null);
            PropertyInfo l_Property = l_Type.GetProperty(pName);
            // The previous value is returned so callers can restore it in a finally block, as the
            // preference tests do.
            object l_Old = l_Property.GetValue(l_Default, null);
            // A null pValue only reads, so this helper can never set a setting to null.
            if (pValue != null)
                l_Property.SetValue(l_Default, pValue, null);
            return l_Old;
        }

        Control PanelControl(string pName)
        {
            // Searches the first plug-in's panel recursively; an unknown name makes the [0] throw.
            return ImageViewerForm.Algos[0].UserInterface.Controls.Find(pName, true)[0];
        }

        /// <summary>
        /// Channels may differ by 2 to allow for rounding; pure red (255, 0, 0) fails at once since
        /// R and G differ by 255.
        /// </summary>
        static bool IsGrey(Color c) { return Math.Abs(c.R - c.G) <= 2 && Math.Abs(c.G - c.B) <= 2; }
        #endregion helpers

        [Fact]
        public void StartLoadsThePlugInWithItsMenus()
        {
            // The constructor cleared the static list, so exactly one plug-in here means Load
            // registered just FilmPack.
            Assert.Single(ImageViewerForm.Algos);
            IPlugInBase l_PlugIn = ImageViewerForm.Algos[0];
            Assert.Same(m_Form, l_PlugIn.Host);
            Assert.Equal(6, Zoom.SelectedIndex);
            Assert.Equal("Fit", Zoom.Text);
            // With no image open, zooming and saving stay disabled.
            Assert.False(Zoom.Enabled);
            Assert.False(Get<ToolStripButton>("toolStripButtonSaveAs").Enabled);
            ToolStripItemCollection l_Tools = Get<ToolStripMenuItem>("toolsToolStripMenuItem").DropDownItems;
            // The Tools menu lists Preferences first, then one item per plug-in named after it.
            Assert.Equal(new[] { "&Preferences...", "FilmPack" }, new[] { l_Tools[0].Text, l_Tools[1].Text });
            // The plug-in item's Tag carries its settings window, which stays hidden until the
            // item is clicked.
            Assert.IsType<PluginSettingsForm>(l_Tools[1].Tag);
            Assert.False(((PluginSettingsForm)l_Tools[1].Tag).Form.Visible);
            Assert.Equal("&Open...", Get<ToolStripMenuItem>("openToolStripMenuItem").Text);
        }

        [Fact]
        public void OpenShowsTheImageFittedAndRefusesOtherFiles()
        {
            string l_Jpeg = MakeImage("open.jpg", 120, 80, ImageFormat.Jpeg);
            Open(l_Jpeg);
            Assert.Equal(l_Jpeg, StatusPath);
            Assert.Equal(new Size(120, 80), Control.OriginalImage.Size);
            Assert.True(Control.ZoomToFit && Control.IsFullImageDisplayed);
            // Fitting uses the smaller ratio, so the whole picture is visible: a 600 by 500 client
            // area gives 600/120 = 5 and 500/80 = 6.25, hence 5.
            Assert.Equal(Math.Min(Control.ClientSize.Width / 120f, Control.ClientSize.Height / 80f), m_Form.ZoomScale, 3);
            Assert.True(Zoom.Enabled && Get<ToolStripButton>("toolStripButtonRotateLeft").Enabled);
            Assert.NotNull(Control.CorrectedImage);

            // a TIFF dropped on the image area
            string l_Tiff = MakeImage("drop.tif", 60, 40, ImageFormat.Tiff);
            DataObject l_Data = new DataObject(DataFormats.FileDrop, new[] { l_Tiff });
            // typeof(Control) here names the WinForms type, while the Control argument to Invoke
            // is this class's property; calling the protected OnDragDrop reproduces a drop at
            // client point 10, 10.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Control, new object[] { new DragEventArgs(l_Data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy) });
            Pump();
            Assert.Equal(l_Tiff, StatusPath);
            Assert.Equal(new Size(60, 40), Control.FullResImage.Size);

            // a file no plug-in accepts: UnexpectedFileFormat, titled with the file name; the image stays
            string l_Text = Path.Combine(Dir, "notes.txt");
            File.WriteAllText(l_Text, "not an image");
            // Armed before Open because the message box blocks inside AssignImage.
            Func<string> l_Box = Answer(DialogResult.OK);
            Open(l_Text);
            Assert.Equal("notes.txt", l_Box());
            Assert.Equal(l_Tiff, StatusPath);
        }

        [Fact]
        public void ZoomPresetsTypedPercentAndFit()
        {
            Open(MakeImage("zoom.jpg", 1600, 1200, ImageFormat.Jpeg));
            // The cast relies on the combo items being in ZoomFactor order.
            Zoom.SelectedIndex = (int)ZoomFactor.Zoom150;
            // The handler is called directly, as when the user closes the list after picking.
            Call("toolStripComboBoxZoom_DropDownClosed", Zoom, EventArgs.Empty);
            Pump();
            Assert.Equal(1.5f, m_Form.ZoomScale);
            Assert.Equal("150.00%", Zoom.Text);
            Assert.False(Control.IsFullImageDisplayed);
            RectangleF l_ROI = Control.ROI;
            // The region is measured in image pixels: a client width of 700 at 150% shows 700 /
            // 1.5 = 466.67, rounded up to 467.
            Assert.Equal(Math.Ceiling(Control.ClientSize.Width / 1.5), l_ROI.Width, 0);
            // The form exposes the control's region unchanged.
            Assert.Equal(l_ROI, m_Form.ROI);

            Zoom.SelectedIndex = (int)ZoomFactor.Fit;
            Call("toolStripComboBoxZoom_DropDownClosed", Zoom, EventArgs.Empty);
            Assert.True(Control.ZoomToFit && Control.IsFullImageDisplayed);
            // Back to fit, the scale again follows the smaller ratio, here compared to 4 decimals.
            Assert.Equal(Math.Min(Control.ClientSize.Width / 1600f, Control.ClientSize.Height / 1200f), m_Form.ZoomScale, 4);
        }

        [Fact]
        public void ZoomTextIsParsedAndKeptWithin5To500Percent()
        {
            Open(MakeImage("typed.jpg", 300, 200, ImageFormat.Jpeg));
            // Types a text into the zoom box and sends Enter, which is what applies it.
            Action<string> l_Enter = delegate(string pText)
            {
                Zoom.Text = pText;
                Call("toolStripComboBoxZoom_KeyPress", Zoom, new KeyPressEventArgs((char)Keys.Enter));
                Pump();
            };
            // 250 is read as 250% and the text is rewritten with two decimals and a percent sign.
            l_Enter("250");
            Assert.Equal(2.5f, m_Form.ZoomScale);
            Assert.Equal(Color.White, Zoom.BackColor);
            Assert.Equal("250.00%", Zoom.Text);
            // A trailing percent sign is accepted; 5% is the lowest allowed value.
            l_Enter("5%");
            Assert.Equal(0.05f, m_Form.ZoomScale, 4);
            // 600 lies above 500, 4 below 5 and abc is no number: each turns the box red and keeps
            // the last good scale.
            foreach (string l_Bad in new[] { "600", "4", "abc" })
            {
                l_Enter(l_Bad);
                Assert.Equal(Color.Red, Zoom.BackColor);
                Assert.Equal(0.05f, m_Form.ZoomScale, 4);
            }
            // A rejected entry stays in the box as typed.
            Assert.Equal("abc", Zoom.Text);
            // 500 is inside the range, so the upper bound is inclusive, and the box turns white
            // again.
            l_Enter("500");
            Assert.Equal(5f, m_Form.ZoomScale);
            Assert.Equal(Color.White, Zoom.BackColor);

            // keys other than digits, dot, comma, backspace and Enter are swallowed
            KeyPressEventArgs l_Key = new KeyPressEventArgs('x');
            Call("toolStripComboBoxZoom_KeyPress", Zoom, l_Key);
            // Handled true makes the combo box drop the character.
            Assert.True(l_Key.Handled);
            l_Key = new KeyPressEventArgs('7');
            Call("toolStripComboBoxZoom_KeyPress", Zoom, l_Key);
            Assert.False(l_Key.Handled);
        }

        [Fact]
        public void RotationTurnsTheShownImageAndCombinesForTheSave()
        {
            Open(MakeImage("rotate.jpg", 120, 80, ImageFormat.Jpeg));
            // Each right turn steps None, Right, Twice, Left and back to None; each left turn
            // walks the same cycle backwards.
            Click("toolStripButtonRotateRight");
            Assert.Equal(ImageControl.Rotation.Right, Control.RotationValue);
            // The shown image swaps its sides, 120 by 80 becoming 80 by 120, and is fitted again.
            Assert.Equal(new Size(80, 120), Control.OriginalImage.Size);
            Assert.True(Control.ZoomToFit);
            // clockwise: the red left half is now on top
            Assert.True(Control.OriginalImage.GetPixel(40, 10).R > 200 && Control.OriginalImage.GetPixel(40, 110).B > 200);

            Click("toolStripButtonRotateRight");
            Assert.Equal(ImageControl.Rotation.Twice, Control.RotationValue);
            Click("toolStripButtonRotateRight");
            Assert.Equal(ImageControl.Rotation.Left, Control.RotationValue);
            Click("toolStripButtonRotateRight");
            Assert.Equal(ImageControl.Rotation.None, Control.RotationValue);
            Click("toolStripButtonRotateLeft");
            Assert.Equal(ImageControl.Rotation.Left, Control.RotationValue);
            Click("toolStripButtonRotateLeft");
            Assert.Equal(ImageControl.Rotation.Twice, Control.RotationValue);
            Click("toolStripButtonRotateRight");
            Click("toolStripButtonRotateRight");
            Click("toolStripButtonRotateRight");
            Assert.Equal(ImageControl.Rotation.Right, Control.RotationValue);

            // the save turns the full image the same way as the screen
            string l_Saved = Path.Combine(Dir, "rotated.tif");
            // Armed before SaveImage because the save dialog blocks inside it.
            Func<string> l_Dialog = AnswerSave(l_Saved);
            Assert.True(m_Form.SaveImage());
            l_Dialog();
            // Bitmap keeps the file open, so it is read inside using to release it before later
            // tests.
            using (Bitmap l_Read = new Bitmap(l_Saved))
            {
                Assert.Equal(new Size(80, 120), l_Read.Size);
                Assert.True(l_Read.GetPixel(40, 10).R > 200 && l_Read.GetPixel(40, 110).B > 200);
            }
            // a new image starts unturned
            Open(MakeImage("rotate2.jpg", 50, 30, ImageFormat.Jpeg));
            // Opening resets the turn, so the earlier Right is not carried over.
            Assert.Equal(ImageControl.Rotation.None, Control.RotationValue);
        }

        [Fact]
        public void FilmLookFromToolsRendersTheShownRegionAndMarksModified()
        {
            Open(MakeImage("film.jpg", 800, 500, ImageFormat.Jpeg));
            Assert.False(m_Form.IsDirty);
            // Index 1 is the FilmPack item, after Preferences.
            ToolStripItem l_Item = Get<ToolStripMenuItem>("toolsToolStripMenuItem").DropDownItems[1];
            l_Item.PerformClick();
            Pump();
            // The settings window is shown without blocking and holds the plug-in's own panel.
            SettingsForm l_Settings = ((PluginSettingsForm)l_Item.Tag).Form;
            Assert.True(l_Settings.Visible);
            Assert.True(l_Settings.Controls.Contains(ImageViewerForm.Algos[0].UserInterface));
            // Before any look is chosen, the left half of the corrected image is still red.
            Assert.False(IsGrey(Control.CorrectedImage.GetPixel(10, 40)));

            ((ComboBox)PanelControl("comboBoxRendition")).SelectedIndex = 3; // black and white film
            Pump();
            // Choosing a film on the panel re-renders and marks the image modified.
            Assert.True(m_Form.IsDirty);
            Assert.True(IsGrey(Control.CorrectedImage.GetPixel(10, 40)) && IsGrey(Control.CorrectedImage.GetPixel(790, 40)));
            // The look goes to the corrected image only; the original keeps its colours.
            Assert.False(IsGrey(Control.OriginalImage.GetPixel(10, 40)));

            // zoomed in, the shown region is rendered in place: the same pixels as when fitted
            Color[] l_Fitted = { Control.CorrectedImage.GetPixel(300, 200), Control.CorrectedImage.GetPixel(390, 250), Control.CorrectedImage.GetPixel(410, 250) };
            Zoom.SelectedIndex = (int)ZoomFactor.Zoom200;
            Call("toolStripComboBoxZoom_DropDownClosed", Zoom, EventArgs.Empty);
            Pump();
            // At 200% the sampled point lies in the shown region while the image no longer fits.
            Assert.True(Control.ROI.Contains(300, 200) && !Control.IsFullImageDisplayed);
            Assert.Equal(l_Fitted, new[] { Control.CorrectedImage.GetPixel(300, 200), Control.CorrectedImage.GetPixel(390, 250), Control.CorrectedImage.GetPixel(410, 250) });

            // its close box hides the window; Tools shows it again
            l_Settings.Close();
            Pump();
            // Closing hides the window but keeps it, so the same instance can be shown again.
            Assert.False(l_Settings.Visible || l_Settings.IsDisposed);
            l_Item.PerformClick();
            Assert.True(l_Settings.Visible);
        }

        [Fact]
        public void SaveAsJpegAndTiffWithTheLookTagAndPreferences()
        {
            // Known starting values: the first two saves use quality 95 and uncompressed TIFF.
            object l_Quality = Setting("JPEGQuality", 95);
            object l_Compress = Setting("TIFFCompress", false);
            try
            {
                Open(MakeImage("save.jpg", 160, 100, ImageFormat.Jpeg));
                ((ComboBox)PanelControl("comboBoxRendition")).SelectedIndex = 3;
                Pump();
                string[] l_Names = { "out.jpg", "out.tif", "low.jpg", "packed.tif" };
                for (int i = 0; i < l_Names.Length; i++)
                {
                    // From the third name on, quality drops to 10 and TIFF compression is on,
                    // giving the two file pairs compared below.
                    if (i == 2)
                    {
                        Setting("JPEGQuality", 10);
                        Setting("TIFFCompress", true);
                    }
                    string l_Path = Path.Combine(Dir, l_Names[i]);
                    Func<string> l_Dialog = AnswerSave(l_Path);
                    Assert.True(m_Form.SaveImage());
                    l_Dialog();
                    // A successful save clears the modified flag and puts the new path in the
                    // status bar.
                    Assert.False(m_Form.IsDirty);
                    Assert.Equal(l_Path, StatusPath);
                    using (Bitmap l_Read = new Bitmap(l_Path))
                    {
                        Assert.Equal(new Size(160, 100), l_Read.Size);
                        // The saved full-size image carries the black and white look in both
                        // halves.
                        Assert.True(IsGrey(l_Read.GetPixel(20, 50)) && IsGrey(l_Read.GetPixel(140, 50)));
                    }
                    // The plug-in's name is written into the file's bytes, found here by reading
                    // them as ASCII.
                    Assert.Contains("FilmPack", Encoding.ASCII.GetString(File.ReadAllBytes(l_Path)));
                }
                Assert.True(new FileInfo(Path.Combine(Dir, "low.jpg")).Length < new FileInfo(Path.Combine(Dir, "out.jpg")).Length);
                Assert.True(new FileInfo(Path.Combine(Dir, "packed.tif")).Length < new FileInfo(Path.Combine(Dir, "out.tif")).Length);

                // a cancelled dialog saves nothing
                Func<string> l_Cancel = AnswerSave(null);
                // A cancelled save dialog makes SaveImage return false.
                Assert.False(m_Form.SaveImage());
                l_Cancel();
            }
            finally
            {
                Setting("JPEGQuality", l_Quality);
                Setting("TIFFCompress", l_Compress);
            }
        }

        [Fact]
        public void UnsavedChangesPromptAnswersDecideWhetherToGoOn()
        {
            Open(MakeImage("dirty.jpg", 60, 40, ImageFormat.Jpeg));
            // DoFileSave takes one ref or out bool, which Invoke writes back into this array; true
            // means the caller stops, false means it goes on.
            object[] l_Args = { null };
            // Marks the image modified before each call so the prompt always appears.
            Func<bool> l_Prompt = delegate { m_Form.IsDirty = true; Call("DoFileSave", l_Args); return (bool)l_Args[0]; };

            Func<string> l_Box = Answer(DialogResult.No);
            // No goes on without saving; the prompt is titled Save image as...
            Assert.False(l_Prompt());
            Assert.Equal("Save image as...", l_Box());
            l_Box = Answer(DialogResult.Cancel);
            // Cancel stops the caller.
            Assert.True(l_Prompt());
            l_Box();

            // Yes, then the save dialog cancelled: stay
            Func<string> l_Dialog = Answer(delegate(Form f) { AnswerSave(null); return DialogResult.Yes; });
            Assert.True(l_Prompt());
            l_Dialog();
            // a film chosen on the panel modifies the image; Yes, then saved: go on, no longer modified
            m_Form.IsDirty = false;
            ((ComboBox)PanelControl("comboBoxRendition")).SelectedIndex = 3;
            Pump();
            Assert.True(m_Form.IsDirty);
            string l_Path = Path.Combine(Dir, "dirty_saved.jpg");
            // Yes, then the dialog typing a path and clicking Save, lets the caller go on.
            l_Dialog = Answer(delegate(Form f) { AnswerSave(l_Path); return DialogResult.Yes; });
            Call("DoFileSave", l_Args);
            Assert.False((bool)l_Args[0]);
            l_Dialog();
            Assert.True(File.Exists(l_Path) && !m_Form.IsDirty);

            // re-rendering the film look for a zoom, or for a newly opened image, modifies nothing
            Zoom.SelectedIndex = (int)ZoomFactor.Zoom200;
            Call("toolStripComboBoxZoom_DropDownClosed", Zoom, EventArgs.Empty);
            Pump();
            Assert.False(m_Form.IsDirty);
            Open(MakeImage("dirty2.jpg", 60, 40, ImageFormat.Jpeg));
            Assert.False(m_Form.IsDirty);

            // not modified: no prompt at all
            Call("DoFileSave", l_Args);
            Assert.False((bool)l_Args[0]);

            // closing with changes, answered Cancel: the window stays, with its image still there to save
            m_Form.IsDirty = true;
            l_Box = Answer(DialogResult.Cancel);
            m_Form.Close();
            Pump();
            l_Box();
            Assert.True(m_Form.Visible && !m_Form.IsDisposed);
            // LANDEZAImage still holds a non-zero value, so the open image survives the refused
            // close.
            Assert.NotEqual(IntPtr.Zero, m_Form.LANDEZAImage);

            // closing with changes, answered Yes, and the save fails: the window stays, still modified
            string l_Bad = Path.Combine(Dir, "dirty.bmp");
            // Three nested answers: Yes to the prompt, the save dialog given a .bmp path, then OK
            // to the message that follows.
            l_Box = Answer(delegate(Form f)
            {
                Answer(delegate(Form g) { WizardPagesTests.ClickFileDialog(g, "openSaveButton", l_Bad); Answer(DialogResult.OK); return DialogResult.None; });
                return DialogResult.Yes;
            });
            m_Form.Close();
            Pump();
            l_Box();
            // The window stays open and modified, and nothing is written at that path.
            Assert.True(m_Form.Visible && m_Form.IsDirty && !File.Exists(l_Bad));
        }

        [Fact]
        public void PreferencesAreKeptOnlyWithOK()
        {
            // Each call stores the old value and sets a known one, so every change made in the
            // dialog can be seen.
            object[] l_Old = { Setting("JPEGQuality", 80), Setting("TIFFCompress", true), Setting("TIFFForce8Bits", false),
                               Setting("ApplyScreenProfile", true), Setting("Culture", "en-US") };
            try
            {
                // Edits every field, then clicks OK; OK is returned as well, in case the click
                // alone does not close the dialog.
                Func<string> l_Dialog = Answer(delegate(Form f)
                {
                    ((NumericUpDown)f.Controls.Find("numericUpDownJPEGQuality", true)[0]).Value = 55;
                    ((CheckBox)f.Controls.Find("checkBoxCompressTIFF", true)[0]).Checked = false;
                    ((CheckBox)f.Controls.Find("checkBoxForce8Bits", true)[0]).Checked = true;
                    ((CheckBox)f.Controls.Find("checkBoxScreenProfile", true)[0]).Checked = false;
                    ((ComboBox)f.Controls.Find("comboBoxCulture", true)[0]).SelectedItem = "fr-FR";
                    ((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick();
                    return DialogResult.OK;
                });
                Click("preferencesToolStripMenuItem");
                Assert.Equal("Preferences", l_Dialog());
                // Passing null reads the settings back without changing them.
                Assert.Equal(new object[] { 55, false, true, false, "fr-FR" }, new[] { Setting("JPEGQuality", null), Setting("TIFFCompress", null),
                    Setting("TIFFForce8Bits", null), Setting("ApplyScreenProfile", null), Setting("Culture", null) });

                // A changed quality closed with Cancel must be thrown away.
                l_Dialog = Answer(delegate(Form f)
                {
                    ((NumericUpDown)f.Controls.Find("numericUpDownJPEGQuality", true)[0]).Value = 20;
                    return DialogResult.Cancel;
                });
                Click("preferencesToolStripMenuItem");
                l_Dialog();
                Assert.Equal(55, Setting("JPEGQuality", null));
            }
            finally
            {
                // Restores every old value, even when an assertion above fails.
                string[] l_Names = { "JPEGQuality", "TIFFCompress", "TIFFForce8Bits", "ApplyScreenProfile", "Culture" };
                for (int i = 0; i < l_Names.Length; i++)
                    Setting(l_Names[i], l_Old[i]);
            }
        }

        [Fact]
        public void AboutBox()
        {
            string l_Version = null;
            // The label is read inside the answer because the window is gone once the click
            // returns.
            Func<string> l_Dialog = Answer(delegate(Form f)
            {
                l_Version = f.Controls.Find("labelVersion", true)[0].Text;
                return DialogResult.OK;
            });
            Click("aboutToolStripMenuItem");
            Assert.Equal("About FilmPack", l_Dialog());
            Assert.Equal("Version 1.0.0.0", l_Version);
        }

        /// <summary>
        /// A plug-in that reports a full licence and records the calls it gets.
        /// </summary>
        class RecordingPlugIn : RealProxy
        {
            /// <summary>
            /// Every call made on the transparent proxy goes through Invoke below; property getters
            /// are recorded as get_ names.
            /// </summary>
            public List<string> Calls = new List<string>();
            public RecordingPlugIn() : base(typeof(IPlugInBase)) { }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage l_Call = (IMethodCallMessage)msg;
                Calls.Add(l_Call.MethodName);
                object l_Result = null;
                // Reports a full licence and the name Recorder; every other call returns null with
                // no out arguments.
                if (l_Call.MethodName == "GetProtectionStatus")
                    l_Result = AuthorizationState.authorized_full;
                else if (l_Call.MethodName == "get_Name" || l_Call.MethodName == "get_ShowName")
                    l_Result = "Recorder";
                return new ReturnMessage(l_Result, null, 0, l_Call.LogicalCallContext, l_Call);
            }
        }

        [Fact]
        public void HelpActivateAndTransferFollowTheProtectionStatus()
        {
            // Items 1 and 2 belong to FilmPack; each registered plug-in appears to add an activate
            // and a transfer item.
            ToolStripItemCollection l_Help = Get<ToolStripMenuItem>("helpToolStripMenuItem").DropDownItems;
            // the FilmPack stand-in is not licensed: activate on, transfer off
            Assert.Equal(new[] { "Activate FilmPack", "Transfer FilmPack license" }, new[] { l_Help[1].Text, l_Help[2].Text });
            Assert.True(l_Help[1].Enabled);
            Assert.False(l_Help[2].Enabled);
            l_Help[1].PerformClick();
            // Clicking Activate leaves FilmPack unlicensed.
            Assert.Equal(AuthorizationState.not_Authorized, ImageViewerForm.Algos[0].GetProtectionStatus());

            RecordingPlugIn l_Proxy = new RecordingPlugIn();
            PluginSettingsForm l_PSF = new PluginSettingsForm();
            l_PSF.PlugIn = (IPlugInBase)l_Proxy.GetTransparentProxy();
            // Registering the proxy adds its pair of help items at indices 3 and 4.
            m_Form.RegisterPlugin(l_PSF);
            // Fully licensed, so Activate is off and Transfer is on.
            Assert.False(l_Help[3].Enabled);
            Assert.True(l_Help[4].Enabled);
            l_Help[4].PerformClick();
            l_Help[3].PerformClick(); // disabled: no call
            // Only names ending in atePlugin are kept, which drops the getter and status calls
            // made while building the menus; just DeactivatePlugin remains, from the Transfer
            // click.
            Assert.Equal(new[] { "DeactivatePlugin" }, l_Proxy.Calls.FindAll(c => c.EndsWith("atePlugin")).ToArray());
        }
    }
}
