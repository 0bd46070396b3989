/*
 * A fixed-size dialog that shows the host product's name, version and logo, with one OK button
 * that serves as both its accept and cancel button.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace TorvoTo
{
	/// <summary>
	/// About box: the product's logo, name and version.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		#region Constructor(s)
		public AboutBox()
		{
			InitializeComponent();
			this.Text = string.Format("About {0}", TorvoTo.Properties.Resources.HostProductName);
			this.labelProductName.Text = TorvoTo.Properties.Resources.HostProductName;
			// The version is that of the assembly this form is compiled into.
			this.labelVersion.Text = string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version);
			this.logoPictureBox.Image = TorvoTo.Properties.Resources.ImageScienceLogo;
		}
		#endregion Constructor(s)

		#region Form Methods
		protected override void Dispose(bool disposing)
		{
			// components stays null unless the designer adds container-held components. When
			// disposing is false, only the base cleanup runs.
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
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.labelProductName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Location = new System.Drawing.Point(12, 12);
			this.logoPictureBox.Name = "logoPictureBox";
			this.logoPictureBox.Size = new System.Drawing.Size(96, 96);
			this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.logoPictureBox.TabIndex = 0;
			this.logoPictureBox.TabStop = false;
			// 
			// labelProductName
			// 
			this.labelProductName.Location = new System.Drawing.Point(124, 20);
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.Size = new System.Drawing.Size(220, 20);
			this.labelProductName.TabIndex = 1;
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(124, 48);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(220, 20);
			this.labelVersion.TabIndex = 2;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(269, 90);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "&OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(356, 125);
			this.Controls.Add(this.logoPictureBox);
			this.Controls.Add(this.labelProductName);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox logoPictureBox;
		private System.Windows.Forms.Label labelProductName;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Button okButton;
		#endregion Form Methods
	}
}
