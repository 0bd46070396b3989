/*
 * Hosts the main viewer window. It loads correction plug-ins from a Plugins folder beside the
 * executing assembly and shows each plug-in's user control in its own settings form. Image changes
 * and correction requests reach the plug-ins through the OnImageChanged and CorrectROI events. An
 * image is opened by the first plug-in whose AcceptImage returns true: that plug-in loads it into
 * a native handle kept in m_LANDEZAImage and converts it to a Bitmap for the ImageControl. Saving
 * goes back through the first non-null plug-in, which rotates, processes and writes the native
 * image. The dirty flag decides whether closing the form or opening another image first asks to
 * save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using PlugInBase;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;

namespace TorvoTo
{
	/// <summary>
	/// Main image viewer window hosting the correction plug-ins.
	/// </summary>
	public class ImageViewerForm : System.Windows.Forms.Form, PlugInBase.IPlugInHost
	{
		#region Events
		/// <summary>
		/// Raised by AssignImage after a new image is loaded. LoadPlugins subscribes each loaded
		/// plug-in's OnImageChanged handler.
		/// </summary>
		public event PlugInBase.ImageChangedEventHandler OnImageChanged;
		/// <summary>
		/// LoadPlugins adds each loaded plug-in's CorrectROI handler. The event is raised when the
		/// ImageControl requests a correction and by DoZoom.
		/// </summary>
		public event EventHandler CorrectROI;
		#endregion

		#region Attributes
		/// <summary>
		/// Name of the display's ICM profile, read in the constructor and handed to the
		/// ImageControl in Form1_Load.
		/// </summary>
		private string m_ScreenProfileName;
		/// <summary>
		/// Holds one entry per plug-in that got a settings form; RegisterPlugin adds to it, and
		/// AssignImage and EnablePlugins walk it.
		/// </summary>
		private List<PluginSettingsForm> plugins = new List<PluginSettingsForm>();
		/// <summary>
		/// Static, so one list is shared by every instance of the form. Form1_Load gives this same
		/// list object to the ImageControl as PlugIns, so plug-ins added later in OpenForm also
		/// appear in imageControl1.PlugIns.
		/// </summary>
		private static List<PlugInBase.IPlugInBase> algos = new List<PlugInBase.IPlugInBase>();
		/// <summary>
		/// Empty until AssignImage succeeds; pluginMenuClick uses its length to decide whether a
		/// reopened settings UI starts enabled.
		/// </summary>
		private string currentImagePath = "";
		/// <summary>
		/// Scale applied by the previous DoZoom call, starting at 0. DoZoom compares it with the
		/// new scale to decide whether to raise CorrectROI.
		/// </summary>
		private float lastZoomScale;
		/// <summary>
		/// AssignImage and a successful SaveImage reset it to false; nothing in this form sets it
		/// to true, so it changes only through the IsDirty property.
		/// </summary>
		private bool dirty;
		private List<string> acceptedExtensions = new List<string>();
		/// <summary>
		/// Created in Form1_Load rather than InitializeComponent, so it is null until the Load
		/// event has run; members that use it must not be called earlier.
		/// </summary>
		private ImageControl imageControl1;
		/// <summary>
		/// Native image handle owned by this form. It comes from a plug-in's LoadLANDEZAImageRGB
		/// and is released through a plug-in's DestroyLANDEZAImage; IntPtr.Zero means none is held.
		/// </summary>
		private IntPtr m_LANDEZAImage;
		#endregion Attributes
		/// <summary>
		/// The constructor calls this twice: first with a null buffer so the size lands in the int,
		/// then with a buffer of that size to receive the profile name.
		/// </summary>
		[DllImport("gdi32.dll")]
		unsafe static public extern Int32 GetICMProfile(
		  void* hdc, int *dw, void* pBuffer
		);
		#region Constructor(s)
		/// <summary>
		/// Sets the UI culture from the settings before InitializeComponent, so the localized
		/// resources it applies come from that culture, then reads the screen profile name.
		/// </summary>
		public ImageViewerForm()
		{
			#region Culture selection
			// The setting must hold a name CultureInfo accepts; an unknown name makes the
			// constructor throw and the form is not created.
			CultureInfo lCulture = new CultureInfo(TorvoTo.Properties.Settings.Default.Culture);
			if(lCulture != null)
				Thread.CurrentThread.CurrentUICulture = lCulture;
			#endregion Culture selection

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			#region Screen Profile Extraction
			// Reading Handle creates the window handle if it does not exist yet, so the form's
			// device context is available this early.
			Graphics l_Graphics = Graphics.FromHwnd(this.Handle);
			unsafe
			{
				Int32 l_Val = 0;
				IntPtr l_Hdc = l_Graphics.GetHdc();
				// With a null buffer only l_Val is filled, with the size the buffer needs.
				GetICMProfile(l_Hdc.ToPointer(), &l_Val, null);
				// One byte more than the reported size keeps a zero at the end.
				Byte[] l_ProfileName = new Byte[l_Val+1];
				fixed (void* l_pProfileName = l_ProfileName)
				{
					// The fixed block pins the array so the garbage collector cannot move it while
					// the native call writes into it.
					GetICMProfile(l_Hdc.ToPointer(), &l_Val, l_pProfileName);
				}
				
				// The device context is released before the Graphics object is disposed, as GetHdc
				// requires.
				l_Graphics.ReleaseHdc(l_Hdc);
				l_Graphics.Dispose();
				StringBuilder l_SB = new StringBuilder(l_Val + 1);
				//copy the string into the string builder. We'll need to bypass the padding
				foreach (Byte car in l_ProfileName)
				{
					// Each byte becomes one char, so the byte array is read as single-byte text.
					l_SB.Append((char)car);
				}
				// Trailing zero padding is dropped; for example the bytes 'a', 'b', 0, 0 give
				// "ab".
				m_ScreenProfileName = l_SB.ToString().TrimEnd('\0');
			}
			#endregion Screen Profile Extraction
		}
		#endregion Constructor(s)

		#region Properties
		/// <summary>
		/// IntPtr.Zero when no image is loaded or after DestroyLANDEZAImage has run.
		/// </summary>
		public IntPtr LANDEZAImage
		{
			get { return m_LANDEZAImage; }
		}
		#endregion Properties

		#region Form Methods
		/// <summary>
		/// Order matters: the ImageControl gets the shared plug-in list before LoadPlugins fills
		/// it, and its events are wired only after the plug-ins exist.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			imageControl1 = new ImageControl();
			imageControl1.PlugIns = algos;
			imageControl1.ScreenProfileName = m_ScreenProfileName;
			toolStripContainer1.ContentPanel.Controls.Add(imageControl1);

			// Rotation, zoom and Save As stay disabled until AssignImage loads an image
			// successfully.
			toolStripButtonRotateLeft.Enabled = false;
			toolStripButtonRotateRight.Enabled = false;
			toolStripStatusLabelImagePath.Text = "";
			toolStripStatusWebSite.LinkBehavior = LinkBehavior.AlwaysUnderline;
			toolStripStatusWebSite.Click += new EventHandler(toolStripStatusWebSite_Click);
			// Set zoom level combobox selected index to default: fit to view
			toolStripComboBoxZoom.SelectedIndex = Enum.GetNames(typeof(ZoomFactor)).Length - 2;
			toolStripComboBoxZoom.Enabled = false;
			toolStripComboBoxZoom.KeyPress += new KeyPressEventHandler(toolStripComboBoxZoom_KeyPress);

			toolStripButtonSaveAs.Enabled = false;

			// Fills algos and builds the settings forms and menu items, so the Tools and Help
			// menus are complete once Load finishes.
			LoadPlugins();

			this.AutoScroll = true;
			this.HScroll = true;
			this.VScroll = true;


			// Build the accepted image extensions
			acceptedExtensions.Add(".jpg");
			acceptedExtensions.Add(".tif");

			// Dropped files go through the same AssignImage path as the Open dialog.
			imageControl1.OnFileDropped += new FileDroppedEventHandler(imageControl1_OnFileDropped);
			imageControl1.OnRequestCorrection += new EventHandler(imageControl1_OnRequestCorrection);
			imageControl1.OnScaleChanged += new ScaleChangedEventHandler(imageControl1_OnScaleChanged);
			// Closing may be cancelled by the save prompt in ImageViewerForm_FormClosing.
			this.FormClosing += new FormClosingEventHandler(ImageViewerForm_FormClosing);
		}

		protected override void Dispose(bool disposing)
		{
			// components stays null unless the designer adds container components, so the check
			// avoids a null dereference.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerForm));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelImagePath = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusWebSite = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSaveAs = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonRotateLeft = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRotateRight = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBoxZoom = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButtonZoom = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.menuStrip2 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.RightToolStripPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.menuStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.AllowDrop = true;
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
			this.toolStripContainer1.ContentPanel.AllowDrop = true;
			resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
			resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.Name = "toolStripContainer1";
			// 
			// toolStripContainer1.RightToolStripPanel
			// 
			this.toolStripContainer1.RightToolStripPanel.Controls.Add(this.toolStrip2);
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(34)))), ((int)(((byte)(36)))));
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
			this.toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// statusStrip1
			// 
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelImagePath,
            this.toolStripStatusWebSite});
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripStatusLabelImagePath
			// 
			this.toolStripStatusLabelImagePath.Name = "toolStripStatusLabelImagePath";
			resources.ApplyResources(this.toolStripStatusLabelImagePath, "toolStripStatusLabelImagePath");
			// 
			// toolStripStatusWebSite
			// 
			this.toolStripStatusWebSite.IsLink = true;
			this.toolStripStatusWebSite.Name = "toolStripStatusWebSite";
			resources.ApplyResources(this.toolStripStatusWebSite, "toolStripStatusWebSite");
			this.toolStripStatusWebSite.VisitedLinkColor = System.Drawing.Color.Blue;
			// 
			// toolStrip2
			// 
			this.toolStrip2.CanOverflow = false;
			resources.ApplyResources(this.toolStrip2, "toolStrip2");
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.Name = "toolStrip2";
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButtonSaveAs,
            this.toolStripSeparator1,
            this.toolStripButtonRotateLeft,
            this.toolStripButtonRotateRight,
            this.toolStripSeparator2,
            this.toolStripLabel1,
            this.toolStripComboBoxZoom,
            this.toolStripButtonZoom,
            this.toolStripSeparator8});
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStrip1.Stretch = true;
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// toolStripButtonSaveAs
			// 
			this.toolStripButtonSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonSaveAs, "toolStripButtonSaveAs");
			this.toolStripButtonSaveAs.Name = "toolStripButtonSaveAs";
			this.toolStripButtonSaveAs.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButtonRotateLeft
			// 
			this.toolStripButtonRotateLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonRotateLeft, "toolStripButtonRotateLeft");
			this.toolStripButtonRotateLeft.Name = "toolStripButtonRotateLeft";
			this.toolStripButtonRotateLeft.Click += new System.EventHandler(this.toolStripButtonRotateLeft_Click);
			// 
			// toolStripButtonRotateRight
			// 
			this.toolStripButtonRotateRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonRotateRight, "toolStripButtonRotateRight");
			this.toolStripButtonRotateRight.Name = "toolStripButtonRotateRight";
			this.toolStripButtonRotateRight.Click += new System.EventHandler(this.toolStripButtonRotateRight_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
			// 
			// toolStripComboBoxZoom
			// 
			this.toolStripComboBoxZoom.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBoxZoom.Items"),
            resources.GetString("toolStripComboBoxZoom.Items1"),
            resources.GetString("toolStripComboBoxZoom.Items2"),
            resources.GetString("toolStripComboBoxZoom.Items3"),
            resources.GetString("toolStripComboBoxZoom.Items4"),
            resources.GetString("toolStripComboBoxZoom.Items5"),
            resources.GetString("toolStripComboBoxZoom.Items6")});
			this.toolStripComboBoxZoom.Name = "toolStripComboBoxZoom";
			resources.ApplyResources(this.toolStripComboBoxZoom, "toolStripComboBoxZoom");
			this.toolStripComboBoxZoom.DropDownClosed += new System.EventHandler(this.toolStripComboBoxZoom_DropDownClosed);
			// 
			// toolStripButtonZoom
			// 
			this.toolStripButtonZoom.CheckOnClick = true;
			this.toolStripButtonZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonZoom, "toolStripButtonZoom");
			this.toolStripButtonZoom.Name = "toolStripButtonZoom";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.ForeColor = System.Drawing.SystemColors.ControlText;
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			// 
			// openFileDialog1
			// 
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			this.openFileDialog1.FilterIndex = 4;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "JPG";
			resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
			this.saveFileDialog1.FilterIndex = 2;
			// 
			// menuStrip2
			// 
			this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
			resources.ApplyResources(this.menuStrip2, "menuStrip2");
			this.menuStrip2.Name = "menuStrip2";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator3,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem});
			this.toolsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
			// 
			// preferencesToolStripMenuItem
			// 
			this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
			resources.ApplyResources(this.preferencesToolStripMenuItem, "preferencesToolStripMenuItem");
			this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// ImageViewerForm
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer1);
			this.Controls.Add(this.menuStrip2);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.DoubleBuffered = true;
			this.Name = "ImageViewerForm";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.RightToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.RightToolStripPanel.PerformLayout();
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.menuStrip2.ResumeLayout(false);
			this.menuStrip2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButtonRotateLeft;
		private System.Windows.Forms.ToolStripButton toolStripButtonRotateRight;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripButton toolStripButtonZoom;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelImagePath;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton toolStripButtonSaveAs;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusWebSite;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxZoom;
		private System.Windows.Forms.MenuStrip menuStrip2;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		#endregion






		/// <summary>
		/// Shows the scale as a percentage with two decimals in the current culture; for example
		/// 0.5 becomes "50.00%".
		/// </summary>
		private void imageControl1_OnScaleChanged(object sender, ScaleChangedEventArgs args)
		{
			toolStripComboBoxZoom.Text = string.Format("{0:F2}%", args.ZoomScale * 100.0f);
		}

		/// <summary>
		/// Event handler for the request correction event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void imageControl1_OnRequestCorrection(object sender, EventArgs e)
		{
			// Forwards the ImageControl's request to every subscribed plug-in; the null check
			// covers the case where no plug-in was loaded.
			if (CorrectROI != null)
				CorrectROI(this, EventArgs.Empty);
		}

		/// <summary>
		/// Destroy to current LANDEZA Image
		/// </summary>
		protected void DestroyLANDEZAImage()
		{
			// Releases the native image through the first non-null plug-in, then clears the
			// handle. If no plug-in is non-null, the handle is left as it is.
			if (m_LANDEZAImage == IntPtr.Zero)
				return;
			// The loop body runs at most once because of the break; only the first usable plug-in
			// is asked.
			foreach (IPlugInBase algo in imageControl1.PlugIns)
			{
				if (algo == null)
					continue;

				algo.DestroyLANDEZAImage(m_LANDEZAImage);
				m_LANDEZAImage = IntPtr.Zero;
				break;
			}
		}


		/// <summary>
		///  Event Handler for the Form Closing event.
		///  This event is fired when the user clicks on "X" on the right side of the form.
		///  The objective here is to ask the user to save the corrected image if the current
		///  image has been modified and not saved.
		///  Pressing the "Cancel" button on the message box prevents the form to close.
		///  Pressing the "No" button closes the form, but does not save the corrected image.
		///  Pressing the "Yes" button closes the form after saving the corrected image.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageViewerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A cancel from the save prompt keeps the form open and keeps the native image;
			// otherwise the image is released before the window goes away.
			bool l_Cancel;
			DoFileSave(out l_Cancel);
			e.Cancel = l_Cancel;

			//Destroy the LandeZa image, unless the window stays open
			if (!l_Cancel)
				DestroyLANDEZAImage();
		}

		/// <summary>
		/// Asks user if we had modifications to apply
		/// </summary>
		/// <param name="pDoCancel"></param>
		private void DoFileSave(out bool pDoCancel)
		{
			// true tells the caller to abandon the pending close or open.
			pDoCancel = false;

			//Nothing to save, leave 
			if (!IsDirty)
				return;

			// Allow the user to save the document - since he/she has not done that yet
			DialogResult result = MessageBox.Show(string.Format(TorvoTo.Properties.Resources.DirtyDocument, CurrentImagePath), TorvoTo.Properties.Resources.SaveImage, MessageBoxButtons.YesNoCancel);
			// Yes saves, and cancels the action when SaveImage returns false, including when the
			// user dismisses the save dialog. No continues without saving. Cancel aborts.
			switch (result)
			{
				case DialogResult.Yes:
					if (!SaveImage())
						pDoCancel = true;
					else
						pDoCancel = false;
					break;
				case DialogResult.No:
					break;
				case DialogResult.Cancel:
					pDoCancel = true;
					break;
			}
		}

		/// <summary>
		/// Event handler for file dropped event. If the image viewer has control on the drag and drop event,
		/// we can do all the required error checking here.
		/// </summary>
		/// <param name="path">the path of the file dropped on top of the control</param>
		///<returns>true if we could process the logic if false otherwise</returns>
		bool imageControl1_OnFileDropped(object sender, FileDroppedEventArgs args)
		{
			// AssignImage reports its own errors and returns normally even for a rejected format,
			// so this returns true in that case too; false only if something still escapes
			// AssignImage.
			try
			{
				AssignImage(args.FileName);
				return true;
			}
			catch
			{
			}

			return false;
		}


		/// <summary>
		/// Backspace and '.' pass at once, Enter validates and applies the typed zoom, and other
		/// keys pass only if they are digits, '.' or ','.
		/// </summary>
		void toolStripComboBoxZoom_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '.' || e.KeyChar == (char)(Keys.Back))
			{
				e.Handled = false;
				return;
			}
			else if (e.KeyChar == (char)(Keys.Enter))
			{
				bool l_Valid = true;
				try
				{
					// Parses with the current culture after removing '%' and spaces; for example
					// "150 %" gives 150.
					float l_Val = float.Parse(toolStripComboBoxZoom.Text.Replace("%", "").Trim());
					// Values outside 5 to 500 percent are refused (the box turns red), but the
					// text is still rewritten below.
					if (l_Val < 5.0f || l_Val > 500.0f)
					{
						e.Handled = true;
						l_Valid = false;
					}
					// Normalizes the text, for example 150 becomes "150%"; DoZoom later reparses
					// this text.
					string l_String = string.Format("{0}%", l_Val);
					toolStripComboBoxZoom.Text = l_String;
					toolStripComboBoxZoom.SelectAll();
				}
				catch
				{
					e.Handled = true;
					l_Valid = false;
				}
				// A valid value clears the red marking and is applied as a custom zoom.
				if (l_Valid == true)
				{
					toolStripComboBoxZoom.BackColor = Color.White;
					e.Handled = true;
					DoZoom(ZoomFactor.Custom);
				}
				else
					toolStripComboBoxZoom.BackColor = Color.Red;
				return;
			}
			// Any other character is swallowed unless it is a digit or a decimal separator.
			string l_Text = "0123456789.,";
			int l_Index = l_Text.IndexOf(e.KeyChar);
			if (l_Index == -1)
				e.Handled = true;
		}

		/// <summary>
		/// Event handler for the mouse click event on the Website label on the tool strip.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void toolStripStatusWebSite_Click(object sender, EventArgs e)
		{
			string l_URL = "http://www.imaging-vendor.example";
			// Hands the address to the shell, which opens it with the default handler.
			Process.Start(l_URL);
		}

		private bool IsFitOnView()
		{
			// Fit is the entry at index (number of ZoomFactor names - 2), the same index
			// Form1_Load selects at start-up.
			if (toolStripComboBoxZoom.SelectedIndex == Enum.GetNames(typeof(ZoomFactor)).Length - 2)
				return true;
			return false;
		}

		//
		// Plugin loading
		//
		#region Plugin loading
		void LoadPlugins()
		{
			// Each DLL must expose a type named "<assembly name>.Plugin" implementing IPlugInBase.
			// Per plug-in the order is Init, GetProtectionStatus, OpenForm, Host, then the event
			// subscriptions. Any exception is written to the console and that file is skipped, but
			// steps already done, such as adding it to algos, stay in place.
			Assembly currentAssembly;
			Assembly l_AssemblyHandle = Assembly.GetExecutingAssembly();
			string l_Location = l_AssemblyHandle.Location;
			FileInfo l_Info = new FileInfo(l_Location);
			string l_Folder = Path.Combine(l_Info.Directory.FullName, "Plugins");
			DirectoryInfo l_Folder_Info = new DirectoryInfo(l_Folder);
			// GetFiles is outside the try, so the Plugins folder must exist; otherwise the
			// exception leaves Form1_Load.
			FileInfo[] l_Files = l_Folder_Info.GetFiles("*.dll");
			string l_ObjectFullName;
			int l_PluginCount = 0;
			//try to instanciate all the dll
			foreach (FileInfo l_File in l_Files)
			{
				try
				{
					currentAssembly = Assembly.LoadFrom(l_File.FullName);
					if (currentAssembly != null)
					{
						string l_AssemblyName = currentAssembly.GetName().Name;
						l_ObjectFullName = string.Format("{0}.Plugin", l_AssemblyName);
						// Type lookup ignores case. If no such type exists, lIPlugIn is null and
						// the next call throws, which the catch below turns into a console
						// message.
						object objPlugIn = currentAssembly.CreateInstance(l_ObjectFullName, true);
						IPlugInBase lIPlugIn = objPlugIn as IPlugInBase;
						//first initialize it's MAX Locale implement
						lIPlugIn.Init();
						//then get its protection status
						lIPlugIn.GetProtectionStatus();
						//finaly get UI and do whatever with it
						l_PluginCount++;
						Type currentType = currentAssembly.GetType(l_ObjectFullName);
						//Open the plugin form
						OpenForm(lIPlugIn, true);
						// Host is set after OpenForm, so the plug-in's user control already sits
						// in its settings form when it receives the host.
						lIPlugIn.Host = this;
						//Register callback for allowing the host to be warn of image changed
						OnImageChanged += new PlugInBase.ImageChangedEventHandler(lIPlugIn.OnImageChanged);
						// called when front-end correct button has been pressed
						CorrectROI += new EventHandler(lIPlugIn.CorrectROI);
					}
				}
				catch (Exception l_eX)
				{
					Console.WriteLine(l_eX.Message);
				}
			}
		}

		/// <summary>
		/// Wraps the plug-in's user control in a SettingsForm owned by this window. The form is
		/// shown then hidden at once, and the control is disabled until an image is loaded. Returns
		/// null when UserInterface is null; nothing is then registered, even with register set.
		/// </summary>
		private SettingsForm OpenForm(PlugInBase.IPlugInBase p, bool register)
		{
			SettingsForm l_SettingsForm = null;
			UserControl l_UserControl = p.UserInterface;
			//Don't open the form if the user Control was not valid
			if (l_UserControl != null)
			{
				//Create the equivalent form
				l_SettingsForm = new SettingsForm();
				//we will add our userControl to this form
				l_SettingsForm.Controls.Add(l_UserControl);
				l_SettingsForm.Text = p.Name;
				l_SettingsForm.TopLevel = true;
				l_SettingsForm.Size = l_UserControl.Size;
				//The form must be opened before showing up
				l_SettingsForm.Show(this);
				l_SettingsForm.Visible = false;
				l_UserControl.Enabled = false;
				//Set the current location of the form
				try
				{
					// If OpenLocation throws, the error is ignored and the default location is
					// kept.
					l_SettingsForm.Location = p.OpenLocation;
				}
				catch
				{
				}
				// Only LoadPlugins passes true. The Tag link lets SettingsClosing and the Tools
				// menu find the plug-in from the form.
				if (register == true)
				{
					algos.Add(p);
					PluginSettingsForm psf = new PluginSettingsForm();
					psf.Form = l_SettingsForm;
					l_SettingsForm.Tag = psf;
					psf.PlugIn = p;
					psf.Displayed = true;
					RegisterPlugin(psf);
					l_SettingsForm.FormClosing += new FormClosingEventHandler(SettingsClosing);
				}
			}
			return l_SettingsForm;
		}

		/// <summary>
		/// Saves the form's position in the plug-in's OpenLocation so the next OpenForm reuses it;
		/// it relies on Tag holding the PluginSettingsForm.
		/// </summary>
		private void SettingsClosing(object sender, FormClosingEventArgs e)
		{
			SettingsForm l_SettingsForm = (SettingsForm)sender;
			PluginSettingsForm l_PluginSettingsForm = (PluginSettingsForm)l_SettingsForm.Tag;
			//Save the current location of the closing form in the plugin data structure
			l_PluginSettingsForm.PlugIn.OpenLocation = l_SettingsForm.Location;
		}
		#endregion Plugin Loading
		#region IPlugInHost Inherited properties
		/// <summary>
		/// These host properties pass straight through to imageControl1, so they are usable only
		/// after Form1_Load.
		/// </summary>
		public Bitmap OriginalImage
		{
			get { return imageControl1.OriginalImage; }
			set { imageControl1.OriginalImage = value; }
		}

		public Bitmap FullResImage
		{
			get { return imageControl1.FullResImage; }
		}

		public Bitmap CorrectedImage
		{
			get { return imageControl1.CorrectedImage; }
			set { imageControl1.CorrectedImage = value; }
		}

		public RectangleF ROI
		{
			// Reads the region of interest from the ImageControl.
			get { return imageControl1.ROI; }
			set {
			}
		}

		public bool IsDirty
		{
			// This is the only route by which dirty can become true in the code here.
			get { return dirty; }
			set { dirty = value; }
		}

		public Control OutputSurface
		{
			// Gives plug-ins the ImageControl itself as their output surface.
			get { return imageControl1; }
		}

		#endregion IPlugInHost Inherited properties
		#region Local properties

		public string CurrentImagePath
		{
			get { return currentImagePath; }
			set { currentImagePath = value; }
		}

		/// <summary>
		/// Returns true if a full image (not a cropped image) is displayed.
		/// </summary>
        public bool IsFullImage
        {
            get { return imageControl1.IsFullImageDisplayed; }
        }

		#endregion Local properties

		#region Local Methods
		/// <summary>
		/// Registers the plug in's behavior
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public bool RegisterPlugin(PluginSettingsForm p)
		{
			// Adds a Tools item that reopens the settings form, plus Help items to activate and to
			// transfer the license. The protection status is read once here; activate is enabled
			// unless it is authorized_full, and transfer only when it is, so exactly one of the
			// two starts enabled. Always returns true.
			plugins.Add(p);
			ToolStripMenuItem l_Item = new ToolStripMenuItem();
			l_Item.Tag = p;
			l_Item.Text = p.PlugIn.ShowName;
			l_Item.Click += new EventHandler(pluginMenuClick);
			toolsToolStripMenuItem.DropDownItems.Add(l_Item);
			AuthorizationState l_State = p.PlugIn.GetProtectionStatus();

			l_Item = new ToolStripMenuItem();
			l_Item.Tag = p.PlugIn;
			l_Item.Text = string.Format(TorvoTo.Properties.Resources.ActivateSoftware, p.PlugIn.Name);
			l_Item.Enabled = (l_State != AuthorizationState.authorized_full);
			l_Item.Click += new EventHandler(pluginActivate);
			helpToolStripMenuItem.DropDownItems.Add(l_Item);

			l_Item = new ToolStripMenuItem();
			l_Item.Tag = p.PlugIn;
			l_Item.Text = string.Format(TorvoTo.Properties.Resources.TransferLicense, p.PlugIn.Name);
			l_Item.Enabled = (l_State == AuthorizationState.authorized_full);
			l_Item.Click += new EventHandler(pluginDeactivate);
			helpToolStripMenuItem.DropDownItems.Add(l_Item);
			return true;
		}

		public static bool IsChannelBitCount16Bits(Bitmap pBitmap)
		{
			// This is true for the 16-bit grayscale format and for the 48- and 64-bit formats.
			// Every other format, including the other 16-bit and the 24- and 32-bit ones, gives false.
			Boolean bRet = false;

			switch (pBitmap.PixelFormat)
			{
				case PixelFormat.Format16bppGrayScale:
				case PixelFormat.Format48bppRgb:
				case PixelFormat.Format64bppPArgb:
				case PixelFormat.Format64bppArgb:
					bRet = true;
					break;
			}

			return (bRet);
		}
		#endregion Local Methods
		#region Event handlers
		private void pluginDeactivate(object sender, EventArgs e)
		{
			// These Help items carry the plug-in itself in Tag, unlike Tools items, which carry
			// the PluginSettingsForm.
			ToolStripMenuItem l_Item = (ToolStripMenuItem)(sender);
			IPlugInBase l_PlugIn = (IPlugInBase)l_Item.Tag;
			l_PlugIn.DeactivatePlugin();
		}
		private void pluginActivate(object sender, EventArgs e)
		{
			ToolStripMenuItem l_Item = (ToolStripMenuItem)(sender);
			IPlugInBase l_PlugIn = (IPlugInBase)l_Item.Tag;
			l_PlugIn.ActivatePlugin();
		}
		private void pluginMenuClick(object sender, EventArgs e)
		{
			// Shows the existing form. If it is not marked displayed, a fresh form is opened
			// without registering, wired like a registered one, and its UI is enabled only when an
			// image path is set; otherwise the form is brought to the front.
			ToolStripMenuItem l_Item = (ToolStripMenuItem)(sender);
			PluginSettingsForm l_PSF = (PluginSettingsForm)l_Item.Tag;
			l_PSF.Form.Visible = true;
			if (l_PSF.Displayed == false)
			{
				l_PSF.Displayed = true;
				SettingsForm l_SettingsForm = OpenForm(l_PSF.PlugIn, false);
				l_SettingsForm.Tag = l_PSF;
				l_SettingsForm.FormClosing +=new FormClosingEventHandler(SettingsClosing);
				l_PSF.PlugIn.UserInterface.Enabled = (currentImagePath.Length != 0);
			}
			else
				l_PSF.Form.BringToFront();
		}
		#endregion Event Handlers

		#region IPlugInHost Members

		/// <summary>
		/// Accepts any plug-in without storing it; plug-ins are recorded by OpenForm instead.
		/// </summary>
		public bool Register(IPlugInBase ipi)
		{
			return true;
		}

		public Rectangle ViewerRectangle
		{
			// Area of the content panel where the ImageControl sits.
			get { return this.toolStripContainer1.ContentPanel.DisplayRectangle; }
		}

		#endregion

		#region IPlugInHost Members


		bool IPlugInHost.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}
		#endregion

		#region Event handlers
		private void quitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChooseNewImage();
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			ChooseNewImage();
		}

		/// <summary>
		/// Uses an OpenFile dialog box to select a new image.
		/// </summary>
		private void ChooseNewImage()
		{
			// The save prompt comes before the Open dialog, so a cancel aborts before any file is
			// chosen.
			bool l_Cancel;
			DoFileSave(out l_Cancel);

			if (l_Cancel == true)
				return;

			DialogResult result = openFileDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				AssignImage(openFileDialog1.FileName);
			}
		}

		/// <summary>
		/// Assigns an image to the app
		/// </summary>
		/// <param name="path">Path to the assigned image</param>
		private void AssignImage(String path)
		{
			Bitmap l_Original = imageControl1.OriginalImage;
			Bitmap l_Corrected = imageControl1.CorrectedImage;

			bool imageLoaded = false;

			try
			{
				// The first plug-in whose AcceptImage returns true is used. An exception during
				// the search ends it with whatever had been found so far.
				bool l_AcceptImage = false;
				IPlugInBase l_pi = null;
				try
				{
					// We need to check each algorithm for the type
					foreach (IPlugInBase algo in imageControl1.PlugIns)
					{
						// Make sure that the object is valid
						if (algo == null)
							continue;

						// Check if the object supports the format
						if (algo.AcceptImage(path) == true)
						{
							l_AcceptImage = true;
							l_pi = algo;
							break;
						}
					}
				}
				catch
				{
				}
				// Validate the file format we have was found

				if (l_AcceptImage == false || l_pi == null)
				{
					// The file name is the caption. Returning leaves the current image untouched,
					// and the settings-form loop at the end is skipped.
					MessageBox.Show(TorvoTo.Properties.Resources.UnexpectedFileFormat, Path.GetFileName(path), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				//Destroy the LANDEZAImage
				DestroyLANDEZAImage();
				//Load the LANDEZA Image
				IntPtr l_Img = l_pi.LoadLANDEZAImageRGB(path);
				Bitmap l_Loaded = l_pi.LANDEZAImageToBitmap(l_Img);
				m_LANDEZAImage = l_Img;
				// The bitmap keeps its source path in Tag.
				l_Loaded.Tag = path;

				imageControl1.OriginalImage = l_Loaded;
				toolStripButtonSaveAs.Enabled = true;
				toolStripStatusLabelImagePath.Text = path;
				currentImagePath = path;
				// Every registered plug-in UI becomes usable once an image exists.
				EnablePlugins();

				//Add 2 parameters - the path of the image
				if (OnImageChanged != null)
				{
					PlugInBase.ImageChangedEventArgs lArgs = new PlugInBase.ImageChangedEventArgs();
					lArgs.ImagePath = path;
					// Size comes from the ImageControl's full-resolution image, not from the file.
					lArgs.Height = imageControl1.FullResImage.Height;
					lArgs.Width = imageControl1.FullResImage.Width;
					OnImageChanged(this, lArgs);
				}
				imageLoaded = true;
				// A freshly loaded image counts as unmodified.
				dirty = false;

				//Set the zoom to auto-fit at the image upon loading
				imageControl1.ZoomToFit = true;
				toolStripComboBoxZoom.SelectedIndex = toolStripComboBoxZoom.Items.Count - 1;
				RectangleF l_Test = imageControl1.ROI;
			}
			catch
			{
				MessageBox.Show(TorvoTo.Properties.Resources.CouldNotLoadImage);
			}
			finally
			{
				// Toolbar controls are enabled only after a complete load; a failed load leaves
				// them as they were.
				if (imageLoaded == true)
				{
					toolStripButtonRotateLeft.Enabled = true;
					toolStripButtonRotateRight.Enabled = true;
					toolStripComboBoxZoom.Enabled = true;
				}
			}

			// Show the settings forms that were closed because the preview had
			// the focus (ex crops)
			foreach (PluginSettingsForm l_PluginSettings in plugins)
			{
				// Runs after success and after a caught failure, re-showing every settings form
				// that was hidden.
				l_PluginSettings.Form.Visible = true;
			}

		}

		/// <summary>
		/// Enable the various plugins so that they can accept user inputs
		/// </summary>
		private void EnablePlugins()
		{
			foreach (PluginSettingsForm l_PluginSettings in plugins)
			{
				// Items in plugins come only from OpenForm, where UserInterface was non-null.
				l_PluginSettings.PlugIn.UserInterface.Enabled = true;
			}
		}

		private void toolStripButtonRotateLeft_Click(object sender, EventArgs e)
		{
			RotateLeft();
		}

		private void RotateLeft()
		{
			// Rotating, then refitting, also raises CorrectROI through DoZoom's Fit case.
			imageControl1.RotateLeft();
			DoZoom(ZoomFactor.Fit);
		}

		private void toolStripButtonRotateRight_Click(object sender, EventArgs e)
		{
			RotateRight();
		}

		private void RotateRight()
		{
			imageControl1.RotateRight();
			DoZoom(ZoomFactor.Fit);
		}

		void toolStripComboBoxZoom_DropDownClosed(object sender, EventArgs e)
		{
			// Relies on the combo items being in the same order as the ZoomFactor values.
			ZoomFactor factor = (ZoomFactor)toolStripComboBoxZoom.SelectedIndex;
			DoZoom(factor);
		}

		public float ZoomScale
		{
			get { return imageControl1.ZoomScale; }
		}

		private void DoZoom(ZoomFactor factor)
		{
			// The default 1.0 stays when custom text cannot be parsed or is not positive; for
			// example "150%" gives 1.5.
			float zoom = 1.0f;
			switch (factor)
			{
				case ZoomFactor.Zoom25:
					zoom = .25f;
					break;
				case ZoomFactor.Zoom50:
					zoom = .5f;
					break;
				case ZoomFactor.Zoom75:
					zoom = .75f;
					break;
				case ZoomFactor.Zoom100:
					zoom = 1.0f;
					break;
				case ZoomFactor.Zoom150:
					zoom = 1.5f;
					break;
				case ZoomFactor.Zoom200:
					zoom = 2f;
					break;
				case ZoomFactor.Fit:
					// With Fit, the ImageControl picks the scale itself, so ZoomScale is not set
					// below.
					imageControl1.ZoomToFit = true;
					break;
				default:
					float l_Percent = 0.0f;
					try
					{
						l_Percent = float.Parse(toolStripComboBoxZoom.Text.Replace("%", ""));
						if (l_Percent > 0f)
							zoom = l_Percent / 100.0f;
					}
					catch
					{
					}
					break;
			}
			if (factor != ZoomFactor.Fit)
				imageControl1.ZoomScale = zoom;

			// If we are zooming from x% to bigger - tell the engine to rescan the region of interest
			if ((lastZoomScale <= 1.0f && zoom >= 1.0f) || factor == ZoomFactor.Fit)
			{
				CorrectROI(this, EventArgs.Empty);
			}
			lastZoomScale = zoom;
		}

		/// <summary>
		/// Event handler for the 'About' menu item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void aboutToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// Modal, so the viewer waits until the box closes.
			AboutBox l_About = new AboutBox();
			l_About.ShowDialog();
		}

		/// <summary>
		/// Set jpeg compression tag
		/// </summary>
		protected void SetJPEGCompressionTag(Bitmap pBitmap,
			out ImageCodecInfo pJPEGCodecInfo, out EncoderParameters pEncoderParameters)
		{
			// Get an ImageCodecInfo object that represents the JPEG codec.
			ImageCodecInfo[] l_Codecs = ImageCodecInfo.GetImageEncoders();
			// Picks the encoder by MIME type; it stays null if GDI+ lists no JPEG encoder.
			pJPEGCodecInfo = null;
			foreach (ImageCodecInfo l_Codec in l_Codecs)
			{
				if (l_Codec.MimeType == "image/jpeg")
				{
					pJPEGCodecInfo = l_Codec;
					break;
				}
			}

			// Create an encoder parameter for image quality
			System.Drawing.Imaging.Encoder l_QualityEncoder = System.Drawing.Imaging.Encoder.Quality;

			// A long selects the EncoderParameter constructor that takes a numeric value for the
			// quality encoder.
			long l_Quality = TorvoTo.Properties.Settings.Default.JPEGQuality;

			// Create an EncoderParameters object.
			// An EncoderParameters object has an array of EncoderParameter
			// objects. In this case, there is only one
			// EncoderParameter object in the array.
			EncoderParameter l_QualityParameter = new EncoderParameter(l_QualityEncoder, l_Quality);
			// The parameter array holds only the quality value from the settings.
			pEncoderParameters = new EncoderParameters(1);
			pEncoderParameters.Param[0] = l_QualityParameter;

			PropertyItem l_PropertyItem = null;
			// Looks for an existing property with id 305 to overwrite.
			foreach (PropertyItem l_I in pBitmap.PropertyItems)
			{
				if (l_I.Id == 305)
				{
					l_PropertyItem = l_I;
					break;
				}
			}

			// PropertyItem cannot be constructed directly, so the first existing item is reused as
			// the object to fill; a bitmap with no properties gets no tag.
			if (l_PropertyItem == null && pBitmap.PropertyItems.Length > 0)
				l_PropertyItem = pBitmap.PropertyItems[0];

			if (l_PropertyItem != null)
			{
				string hostString = TorvoTo.Properties.Resources.HostProductName;
				IntPtr hostPointer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(hostString);
				// The buffer is one byte longer than the text, and only the text length is copied,
				// so the last byte stays zero; for example "Abc" becomes 'A', 'b', 'c', 0.
				l_PropertyItem.Value = new byte[hostString.Length + 1];
				System.Runtime.InteropServices.Marshal.Copy(hostPointer, l_PropertyItem.Value, 0, hostString.Length);
				// Frees the unmanaged copy once its bytes are in the managed array.
				System.Runtime.InteropServices.Marshal.FreeHGlobal(hostPointer);
				l_PropertyItem.Id = 305;
				l_PropertyItem.Len = l_PropertyItem.Value.Length;
				l_PropertyItem.Type = 2;
				pBitmap.SetPropertyItem(l_PropertyItem);
			}
		}

		/// <summary>
		/// Saves the image to a file path that will be provided through a Save File dialog box.
		/// </summary>
		public bool SaveImage()
		{
			// The first non-null plug-in performs every native image operation of the save, as in
			// DestroyLANDEZAImage.
			PlugInBase.IPlugInBase l_Algo = null;
			foreach (IPlugInBase algo in imageControl1.PlugIns)
			{
				if (algo != null)
				{
					l_Algo = algo;
					break;
				}
			}
			// Without a corrected image or a plug-in, this returns false without showing a dialog,
			// which DoFileSave treats as a cancel.
			if (CorrectedImage != null && l_Algo != null)
			{
				FileInfo fileInfo = new FileInfo(currentImagePath);
				// The suggested name keeps the source file name and appends "_LandeZa". The
				// extension comes from the save dialog's filter.
				saveFileDialog1.FileName = string.Format("{0}_LandeZa", Path.GetFileNameWithoutExtension(fileInfo.Name));

				// Dismissing the dialog also returns false.
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					Cursor l_SaveCursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;

					if (m_LANDEZAImage == IntPtr.Zero)
					{
						MessageBox.Show(TorvoTo.Properties.Resources.CouldNotSaveImage);
						return false;
					}

					// Rotate the image
					IntPtr l_rotImg = IntPtr.Zero;
					// A new native image is made even for Rotation.None and destroyed after
					// writing, so m_LANDEZAImage stays unrotated and unprocessed for later saves.
					switch (imageControl1.RotationValue)
					{
						case ImageControl.Rotation.Left:
							l_rotImg = l_Algo.RotateLANDEZAImage(m_LANDEZAImage, PlugInBase.Rotation.Left);
							break;
						case ImageControl.Rotation.None:
							l_rotImg = l_Algo.RotateLANDEZAImage(m_LANDEZAImage, PlugInBase.Rotation.None);
							break;
						case ImageControl.Rotation.Right:
							l_rotImg = l_Algo.RotateLANDEZAImage(m_LANDEZAImage, PlugInBase.Rotation.Right);
							break;
						case ImageControl.Rotation.Twice:
							l_rotImg = l_Algo.RotateLANDEZAImage(m_LANDEZAImage, PlugInBase.Rotation.Twice);
							break;

					}
					// A zero handle means the plug-in could not rotate.
					if (l_rotImg == IntPtr.Zero)
					{
						MessageBox.Show(TorvoTo.Properties.Resources.CouldNotSaveImage);
						return false;
					}

					// Obtains this rotated image sizes
					int l_Width = 0;
					int l_Height = 0;

					// Width and height are read from the rotated copy, so the processing rectangle
					// matches its orientation.
					l_Algo.GetLANDEZAImageSize(l_rotImg, out l_Width, out l_Height);

					// The region to process is the whole image
					Rectangle l_Rectangle = new Rectangle(0, 0, l_Width, l_Height);

					// Process the whole image
					l_Algo.ProcessLANDEZAImage(l_Rectangle, l_rotImg);

					bool l_Saved = false;
					try
					{
						// Preferences are read at save time, so changes apply without reloading
						// the image.
						Int32 l_JPEGQuality = TorvoTo.Properties.Settings.Default.JPEGQuality;
						bool bCompress = TorvoTo.Properties.Settings.Default.TIFFCompress;
						bool b8Bits = TorvoTo.Properties.Settings.Default.TIFFForce8Bits;

						// Add the name of the host
						string l_ProductName = TorvoTo.Properties.Resources.HostProductName;
						// The name tag is written before saving; failure at either step shows the
						// same message and leaves l_Saved false.
						if (!l_Algo.AddSoftwareTag(l_rotImg, l_ProductName))
						{
							MessageBox.Show(TorvoTo.Properties.Resources.CouldNotSaveImage);
						}
						// Save the image
						else if (!l_Algo.SaveLANDEZAImageRGB(l_rotImg, saveFileDialog1.FileName, l_JPEGQuality, bCompress, b8Bits))
						{
							MessageBox.Show(TorvoTo.Properties.Resources.CouldNotSaveImage);
						}
						else
							l_Saved = true;
					}
					catch
					{
						MessageBox.Show(TorvoTo.Properties.Resources.CouldNotSaveImage);
					}

					//destroy the image
					l_Algo.DestroyLANDEZAImage(l_rotImg);

					Cursor.Current = l_SaveCursor;
					// A failed save keeps the image modified, so a pending close or open is cancelled.
					if (!l_Saved)
						return false;
					// currentImagePath keeps the source path; only the status bar shows the new
					// file.
					dirty = false;
					toolStripStatusLabelImagePath.Text = saveFileDialog1.FileName;
					return true;
				}
			}
			return false;
		}

		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveImage();
		}

		/// <summary>
		/// Event handler to launch a preferences dialog box.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void preferencesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// Values are copied in, the dialog is shown, then copied back and saved whatever the
			// dialog returns. Culture takes effect only when a new form is constructed, since the
			// constructor reads it.
			FormPreferences l_Prefs = new FormPreferences();
			l_Prefs.JPEGQuality = TorvoTo.Properties.Settings.Default.JPEGQuality;
			l_Prefs.UseScreenProfile = TorvoTo.Properties.Settings.Default.ApplyScreenProfile;
			l_Prefs.Culture = TorvoTo.Properties.Settings.Default.Culture;
			l_Prefs.Force8Bits = TorvoTo.Properties.Settings.Default.TIFFForce8Bits;
			l_Prefs.CompressTIFF = TorvoTo.Properties.Settings.Default.TIFFCompress;
			l_Prefs.ShowDialog();
			TorvoTo.Properties.Settings.Default.JPEGQuality = l_Prefs.JPEGQuality;
			TorvoTo.Properties.Settings.Default.ApplyScreenProfile = l_Prefs.UseScreenProfile;
			TorvoTo.Properties.Settings.Default.Culture = l_Prefs.Culture;
			TorvoTo.Properties.Settings.Default.TIFFForce8Bits = l_Prefs.Force8Bits;
			TorvoTo.Properties.Settings.Default.TIFFCompress = l_Prefs.CompressTIFF;
			TorvoTo.Properties.Settings.Default.Save();
			// Repaints so a changed screen-profile setting shows at once.
			imageControl1.Invalidate();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion Event Handlers


		/// <summary>
		/// Returns the same list instance that the ImageControl uses, not a copy.
		/// </summary>
		public static List<IPlugInBase> Algos
		{
			get { return algos; }
		}
	}
}
