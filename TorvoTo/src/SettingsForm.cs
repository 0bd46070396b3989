using System;
using System.Windows.Forms;

namespace TorvoTo
{
	/// <summary>
	/// Tool window that holds a plug-in's user interface.
	/// </summary>
	public class SettingsForm : System.Windows.Forms.Form
	{
		#region Constructor(s)
		public SettingsForm()
		{
			InitializeComponent();
		}
		#endregion Constructor(s)

		#region Form Methods
		/// <summary>
		/// The close box only hides the window: the host shows the same window again from its
		/// Tools menu. Closing the owner closes it for good.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.UserClosing && !e.Cancel)
			{
				e.Cancel = true;
				Hide();
			}
		}

		protected override void Dispose(bool disposing)
		{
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
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SettingsForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(300, 400);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		#endregion Form Methods
	}
}
