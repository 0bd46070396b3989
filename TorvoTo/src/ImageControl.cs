using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using PlugInBase;

namespace TorvoTo
{
	/// <summary>
	/// Image area of the viewer. It paints the corrected image when there is one, else the
	/// original, at the zoom scale or fitted to the view, and scrolls when the image is larger
	/// than the view. ROI is the shown part of the image, in image pixels.
	/// </summary>
	public class ImageControl : System.Windows.Forms.UserControl
	{
		#region Nested types
		/// <summary>
		/// Quarter turns applied to the loaded image, as the save hands them to the plug-in.
		/// </summary>
		public enum Rotation
		{
			None,
			Right,
			Left,
			Twice
		}
		#endregion Nested types

		#region Events
		public event FileDroppedEventHandler OnFileDropped;
		public event EventHandler OnRequestCorrection;
		public event ScaleChangedEventHandler OnScaleChanged;
		#endregion Events

		#region Attributes
		private List<IPlugInBase> m_PlugIns;
		private string m_ScreenProfileName;
		// The loaded image, turned in place by RotateLeft and RotateRight
		private Bitmap m_OriginalImage;
		private Bitmap m_CorrectedImage;
		// The region the corrected image was made for, and the last region a correction was asked for
		private RectangleF m_CorrectedROI;
		private RectangleF m_RequestedROI;
		private bool m_RequestPending;
		// Quarter turns clockwise: 0 None, 1 Right, 2 Twice, 3 Left
		private int m_QuarterTurns;
		private float m_ZoomScale = 1.0f;
		private float m_ReportedScale = 1.0f;
		private bool m_ZoomToFit = true;
		// Copies with the screen profile applied, and the bitmaps they were made from
		private Bitmap m_ProfiledOriginal;
		private Bitmap m_ProfiledOriginalSource;
		private Bitmap m_ProfiledCorrected;
		private Bitmap m_ProfiledCorrectedSource;
		#endregion Attributes

		#region Constructor(s)
		public ImageControl()
		{
			InitializeComponent();
		}
		#endregion Constructor(s)

		#region Designer
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ImageControl
			// 
			this.AllowDrop = true;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleBuffered = true;
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "ImageControl";
			this.ResumeLayout(false);
		}
		#endregion Designer

		#region Properties
		public List<IPlugInBase> PlugIns
		{
			get { return m_PlugIns; }
			set { m_PlugIns = value; }
		}

		public string ScreenProfileName
		{
			get { return m_ScreenProfileName; }
			set { m_ScreenProfileName = value; }
		}

		/// <summary>
		/// The image as loaded, turned as shown. Setting it starts a new image: no rotation, no
		/// correction, fitted to the view.
		/// </summary>
		public Bitmap OriginalImage
		{
			get { return m_OriginalImage; }
			set
			{
				m_OriginalImage = value;
				m_CorrectedImage = null;
				m_QuarterTurns = 0;
				m_ZoomToFit = true;
				m_RequestedROI = RectangleF.Empty;
				ClearProfiledImages();
				UpdateScale();
			}
		}

		/// <summary>
		/// The corrected rendering of the ROI (or of the whole image when it has the image's size).
		/// </summary>
		public Bitmap CorrectedImage
		{
			get { return m_CorrectedImage; }
			set
			{
				m_CorrectedImage = value;
				m_CorrectedROI = ROI;
				m_RequestedROI = m_CorrectedROI;
				Invalidate();
			}
		}

		/// <summary>
		/// The image at full resolution, turned as shown.
		/// </summary>
		public Bitmap FullResImage
		{
			get { return m_OriginalImage; }
		}

		/// <summary>
		/// The shown part of the image, in image pixels (whole pixels, inside the image).
		/// </summary>
		public RectangleF ROI
		{
			get
			{
				if (m_OriginalImage == null)
					return RectangleF.Empty;
				RectangleF l_Image = ImageRectangle();
				RectangleF l_Visible = RectangleF.Intersect(l_Image, new RectangleF(0, 0, ClientSize.Width, ClientSize.Height));
				if (l_Visible.Width <= 0 || l_Visible.Height <= 0)
					return RectangleF.Empty;
				float l_Scale = ZoomScale;
				int l_Left = Math.Max(0, (int)Math.Floor((l_Visible.Left - l_Image.Left) / l_Scale));
				int l_Top = Math.Max(0, (int)Math.Floor((l_Visible.Top - l_Image.Top) / l_Scale));
				int l_Right = Math.Min(m_OriginalImage.Width, (int)Math.Ceiling((l_Visible.Right - l_Image.Left) / l_Scale));
				int l_Bottom = Math.Min(m_OriginalImage.Height, (int)Math.Ceiling((l_Visible.Bottom - l_Image.Top) / l_Scale));
				return new RectangleF(l_Left, l_Top, l_Right - l_Left, l_Bottom - l_Top);
			}
		}

		public bool IsFullImageDisplayed
		{
			get
			{
				if (m_OriginalImage == null)
					return false;
				return ROI.Size == new SizeF(m_OriginalImage.Width, m_OriginalImage.Height);
			}
		}

		/// <summary>
		/// Screen pixels per image pixel. Setting it ends the fit to the view.
		/// </summary>
		public float ZoomScale
		{
			get { return m_ZoomScale; }
			set
			{
				// The image point at the centre of the view stays at the centre
				PointF l_Centre = ViewCentre();
				m_ZoomToFit = false;
				m_ZoomScale = value;
				UpdateScale();
				if (m_OriginalImage != null)
					AutoScrollPosition = new Point((int)(l_Centre.X * m_ZoomScale - ClientSize.Width / 2), (int)(l_Centre.Y * m_ZoomScale - ClientSize.Height / 2));
			}
		}

		public bool ZoomToFit
		{
			get { return m_ZoomToFit; }
			set
			{
				m_ZoomToFit = value;
				UpdateScale();
			}
		}

		public Rotation RotationValue
		{
			get
			{
				switch (m_QuarterTurns)
				{
					case 1:
						return Rotation.Right;
					case 2:
						return Rotation.Twice;
					case 3:
						return Rotation.Left;
				}
				return Rotation.None;
			}
		}
		#endregion Properties

		#region Methods
		public void RotateLeft()
		{
			Turn(3, RotateFlipType.Rotate270FlipNone);
		}

		public void RotateRight()
		{
			Turn(1, RotateFlipType.Rotate90FlipNone);
		}

		/// <summary>
		/// Turns the shown image; the correction made for the former orientation is dropped.
		/// </summary>
		private void Turn(int pQuarterTurns, RotateFlipType pFlip)
		{
			if (m_OriginalImage == null)
				return;
			m_OriginalImage.RotateFlip(pFlip);
			m_QuarterTurns = (m_QuarterTurns + pQuarterTurns) % 4;
			m_CorrectedImage = null;
			m_RequestedROI = RectangleF.Empty;
			ClearProfiledImages();
			UpdateScale();
		}

		/// <summary>
		/// Computes the scale (fitted or set), the scrolling area, reports a new scale and asks
		/// for a correction of the new region.
		/// </summary>
		private void UpdateScale()
		{
			float l_Scale = m_ZoomScale;
			Size l_Canvas = Size.Empty;
			if (m_OriginalImage != null)
			{
				if (m_ZoomToFit)
					l_Scale = Math.Min((float)ClientSize.Width / m_OriginalImage.Width, (float)ClientSize.Height / m_OriginalImage.Height);
				else
					l_Canvas = new Size((int)(m_OriginalImage.Width * l_Scale), (int)(m_OriginalImage.Height * l_Scale));
			}
			if (l_Scale <= 0f)
				l_Scale = m_ZoomScale;
			if (AutoScrollMinSize != l_Canvas)
				AutoScrollMinSize = l_Canvas;
			m_ZoomScale = l_Scale;
			if (l_Scale != m_ReportedScale && m_OriginalImage != null)
			{
				m_ReportedScale = l_Scale;
				if (OnScaleChanged != null)
				{
					ScaleChangedEventArgs l_Args = new ScaleChangedEventArgs();
					l_Args.ZoomScale = l_Scale;
					OnScaleChanged(this, l_Args);
				}
			}
			RegionChanged();
		}

		/// <summary>
		/// Where the image lies on the control: centred when smaller than the view, else scrolled.
		/// </summary>
		private RectangleF ImageRectangle()
		{
			float l_Width = m_OriginalImage.Width * m_ZoomScale;
			float l_Height = m_OriginalImage.Height * m_ZoomScale;
			Point l_Scroll = AutoScrollPosition;
			float l_X = (l_Width < ClientSize.Width) ? (ClientSize.Width - l_Width) / 2 : l_Scroll.X;
			float l_Y = (l_Height < ClientSize.Height) ? (ClientSize.Height - l_Height) / 2 : l_Scroll.Y;
			return new RectangleF(l_X, l_Y, l_Width, l_Height);
		}

		private PointF ViewCentre()
		{
			if (m_OriginalImage == null)
				return PointF.Empty;
			RectangleF l_Image = ImageRectangle();
			return new PointF((ClientSize.Width / 2 - l_Image.X) / m_ZoomScale, (ClientSize.Height / 2 - l_Image.Y) / m_ZoomScale);
		}

		/// <summary>
		/// Repaints, and once the current change is over asks the plug-ins to correct the shown
		/// region if no correction was made or asked for it yet.
		/// </summary>
		private void RegionChanged()
		{
			Invalidate();
			if (m_RequestPending || !IsHandleCreated)
				return;
			m_RequestPending = true;
			BeginInvoke(new MethodInvoker(RequestCorrection));
		}

		private void RequestCorrection()
		{
			m_RequestPending = false;
			if (m_OriginalImage == null)
				return;
			RectangleF l_ROI = ROI;
			if (l_ROI == m_RequestedROI)
				return;
			m_RequestedROI = l_ROI;
			if (OnRequestCorrection != null)
				OnRequestCorrection(this, EventArgs.Empty);
		}
		#endregion Methods

		#region Screen profile
		private void ClearProfiledImages()
		{
			m_ProfiledOriginal = null;
			m_ProfiledOriginalSource = null;
			m_ProfiledCorrected = null;
			m_ProfiledCorrectedSource = null;
		}

		/// <summary>
		/// The bitmap to paint: with the ApplyScreenProfile setting, a copy that the first plug-in
		/// converted to the screen profile, made once per bitmap.
		/// </summary>
		private Bitmap Displayed(Bitmap pSource, ref Bitmap pCacheSource, ref Bitmap pCache)
		{
			if (!TorvoTo.Properties.Settings.Default.ApplyScreenProfile)
				return pSource;
			if (pCacheSource != pSource)
			{
				pCache = ApplyScreenProfile(pSource);
				pCacheSource = pSource;
			}
			return pCache;
		}

		private Bitmap ApplyScreenProfile(Bitmap pSource)
		{
			IPlugInBase l_PlugIn = null;
			if (m_PlugIns != null)
			{
				foreach (IPlugInBase l_Algo in m_PlugIns)
				{
					if (l_Algo != null)
					{
						l_PlugIn = l_Algo;
						break;
					}
				}
			}
			if (l_PlugIn == null)
				return pSource;

			Bitmap l_Copy = pSource.Clone(new Rectangle(0, 0, pSource.Width, pSource.Height), PixelFormat.Format32bppArgb);
			// The path of the loaded file is in the original's Tag; its EXIF data tells the
			// image's own profile
			string l_Path = m_OriginalImage.Tag as string;
			IntPtr l_Exif = (l_Path != null) ? l_PlugIn.LoadExifFromFile(l_Path) : IntPtr.Zero;
			Graphics l_Graphics = CreateGraphics();
			IntPtr l_Hdc = l_Graphics.GetHdc();
			try
			{
				l_PlugIn.ApplyScreenProfileToBGRA32Or64Bits(l_Exif, m_ScreenProfileName, l_Hdc, l_Copy);
			}
			finally
			{
				l_Graphics.ReleaseHdc(l_Hdc);
				l_Graphics.Dispose();
				if (l_Exif != IntPtr.Zero)
					l_PlugIn.FreeExif(l_Exif);
			}
			return l_Copy;
		}
		#endregion Screen profile

		#region Event handlers
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_OriginalImage == null)
			{
				StringFormat l_Format = new StringFormat();
				l_Format.Alignment = StringAlignment.Center;
				l_Format.LineAlignment = StringAlignment.Center;
				using (Brush l_Brush = new SolidBrush(ForeColor))
				{
					e.Graphics.DrawString(TorvoTo.Properties.Resources.DragDropInfo, Font, l_Brush, ClientRectangle, l_Format);
				}
				return;
			}

			e.Graphics.InterpolationMode = (m_ZoomScale < 1.0f) ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
			RectangleF l_Image = ImageRectangle();
			RectangleF l_Visible = RectangleF.Intersect(l_Image, ClientRectangle);
			RectangleF l_Corrected = RectangleF.Empty;
			if (m_CorrectedImage != null)
			{
				if (m_CorrectedImage.Size == m_OriginalImage.Size)
					l_Corrected = l_Image;
				else
					l_Corrected = new RectangleF(l_Image.X + m_CorrectedROI.X * m_ZoomScale, l_Image.Y + m_CorrectedROI.Y * m_ZoomScale,
						m_CorrectedROI.Width * m_ZoomScale, m_CorrectedROI.Height * m_ZoomScale);
			}
			// The original shows where the correction does not reach (yet)
			if (!l_Corrected.Contains(l_Visible))
				e.Graphics.DrawImage(Displayed(m_OriginalImage, ref m_ProfiledOriginalSource, ref m_ProfiledOriginal), l_Image);
			if (m_CorrectedImage != null)
				e.Graphics.DrawImage(Displayed(m_CorrectedImage, ref m_ProfiledCorrectedSource, ref m_ProfiledCorrected), l_Corrected);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateScale();
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			RegionChanged();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			RegionChanged();
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
				drgevent.Effect = DragDropEffects.Copy;
			else
				drgevent.Effect = DragDropEffects.None;
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			string[] l_Files = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
			if (l_Files == null || l_Files.Length == 0 || OnFileDropped == null)
				return;
			FileDroppedEventArgs l_Args = new FileDroppedEventArgs();
			l_Args.FileName = l_Files[0];
			OnFileDropped(this, l_Args);
		}
		#endregion Event handlers
	}
}
