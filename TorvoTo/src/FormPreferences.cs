/*
 * Lets the user edit five viewer preferences and hands them back to the caller. The caller sets
 * each property, which stores the value in its field and copies it into its control, then shows
 * the dialog and reads the properties back. Only the OK button's Click handler copies the controls
 * into the fields, so Cancel or the close box leaves the values the caller set. The constructor
 * runs InitializeComponent first because every setter writes to a control.
 */
using System;
using System.Windows.Forms;

namespace TorvoTo
{
	/// <summary>
	/// Preferences dialog: JPEG quality, screen profile, culture and TIFF options. The values
	/// change only when the dialog is closed with OK.
	/// </summary>
	public class FormPreferences : System.Windows.Forms.Form
	{
		#region Attributes
		/// <summary>
		/// The getters return these fields, while the controls hold the user's pending edits until
		/// OK.
		/// </summary>
		private int m_JPEGQuality;
		private bool m_UseScreenProfile;
		private string m_Culture = "";
		private bool m_Force8Bits;
		private bool m_CompressTIFF;
		#endregion Attributes

		#region Constructor(s)
		public FormPreferences()
		{
			InitializeComponent();
		}
		#endregion Constructor(s)

		#region Properties
		/// <summary>
		/// JPEG quality, 0 to 100.
		/// </summary>
		public int JPEGQuality
		{
			get { return m_JPEGQuality; }
			set
			{
				m_JPEGQuality = value;
				// NumericUpDown.Value throws for a number outside Minimum..Maximum, which keep
				// their defaults of 0 and 100 here, so the control gets a clamped copy: setting
				// 120 shows 100, and the getter returns 120 until OK reads the control.
				numericUpDownJPEGQuality.Value = Math.Max(numericUpDownJPEGQuality.Minimum, Math.Min(numericUpDownJPEGQuality.Maximum, value));
			}
		}

		public bool UseScreenProfile
		{
			get { return m_UseScreenProfile; }
			set
			{
				m_UseScreenProfile = value;
				checkBoxScreenProfile.Checked = value;
			}
		}

		/// <summary>
		/// Culture name of the user interface, used from the next start.
		/// </summary>
		public string Culture
		{
			get { return m_Culture; }
			set
			{
				m_Culture = value;
				// A DropDownList combo can select only an entry of Items, so a name missing from
				// the designer list is added first, and Contains stops a repeated set from adding
				// it twice.
				if (!comboBoxCulture.Items.Contains(value))
					comboBoxCulture.Items.Add(value);
				comboBoxCulture.SelectedItem = value;
			}
		}

		public bool Force8Bits
		{
			get { return m_Force8Bits; }
			set
			{
				m_Force8Bits = value;
				checkBoxForce8Bits.Checked = value;
			}
		}

		public bool CompressTIFF
		{
			get { return m_CompressTIFF; }
			set
			{
				m_CompressTIFF = value;
				checkBoxCompressTIFF.Checked = value;
			}
		}
		#endregion Properties

		#region Event Handlers
		private void buttonOK_Click(object sender, EventArgs e)
		{
			m_JPEGQuality = (int)numericUpDownJPEGQuality.Value;
			m_UseScreenProfile = checkBoxScreenProfile.Checked;
			// SelectedItem is null when nothing was ever selected, and the field then keeps its
			// earlier value.
			if (comboBoxCulture.SelectedItem != null)
				m_Culture = (string)comboBoxCulture.SelectedItem;
			m_Force8Bits = checkBoxForce8Bits.Checked;
			m_CompressTIFF = checkBoxCompressTIFF.Checked;
		}
		#endregion Event Handlers

		#region Form Methods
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
			this.labelJPEGQuality = new System.Windows.Forms.Label();
			this.numericUpDownJPEGQuality = new System.Windows.Forms.NumericUpDown();
			this.checkBoxScreenProfile = new System.Windows.Forms.CheckBox();
			this.labelCulture = new System.Windows.Forms.Label();
			this.comboBoxCulture = new System.Windows.Forms.ComboBox();
			this.groupBoxTIFF = new System.Windows.Forms.GroupBox();
			this.checkBoxCompressTIFF = new System.Windows.Forms.CheckBox();
			this.checkBoxForce8Bits = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownJPEGQuality)).BeginInit();
			this.groupBoxTIFF.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelJPEGQuality
			// 
			this.labelJPEGQuality.Location = new System.Drawing.Point(12, 16);
			this.labelJPEGQuality.Name = "labelJPEGQuality";
			this.labelJPEGQuality.Size = new System.Drawing.Size(150, 20);
			this.labelJPEGQuality.TabIndex = 0;
			this.labelJPEGQuality.Text = "&JPEG quality (0-100):";
			// 
			// numericUpDownJPEGQuality
			// 
			this.numericUpDownJPEGQuality.Location = new System.Drawing.Point(170, 14);
			this.numericUpDownJPEGQuality.Name = "numericUpDownJPEGQuality";
			this.numericUpDownJPEGQuality.Size = new System.Drawing.Size(70, 20);
			this.numericUpDownJPEGQuality.TabIndex = 1;
			// 
			// checkBoxScreenProfile
			// 
			this.checkBoxScreenProfile.Location = new System.Drawing.Point(12, 44);
			this.checkBoxScreenProfile.Name = "checkBoxScreenProfile";
			this.checkBoxScreenProfile.Size = new System.Drawing.Size(280, 20);
			this.checkBoxScreenProfile.TabIndex = 2;
			this.checkBoxScreenProfile.Text = "Apply the &screen colour profile";
			// 
			// labelCulture
			// 
			this.labelCulture.Location = new System.Drawing.Point(12, 76);
			this.labelCulture.Name = "labelCulture";
			this.labelCulture.Size = new System.Drawing.Size(150, 20);
			this.labelCulture.TabIndex = 3;
			this.labelCulture.Text = "&Language (next start):";
			// 
			// comboBoxCulture
			// 
			this.comboBoxCulture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCulture.Items.AddRange(new object[] {
            "en-US",
            "fr-FR",
            "de-DE",
            "it-IT",
            "es-ES",
            "ja-JP"});
			this.comboBoxCulture.Location = new System.Drawing.Point(170, 73);
			this.comboBoxCulture.Name = "comboBoxCulture";
			this.comboBoxCulture.Size = new System.Drawing.Size(120, 21);
			this.comboBoxCulture.TabIndex = 4;
			// 
			// groupBoxTIFF
			// 
			this.groupBoxTIFF.Controls.Add(this.checkBoxCompressTIFF);
			this.groupBoxTIFF.Controls.Add(this.checkBoxForce8Bits);
			this.groupBoxTIFF.Location = new System.Drawing.Point(12, 106);
			this.groupBoxTIFF.Name = "groupBoxTIFF";
			this.groupBoxTIFF.Size = new System.Drawing.Size(280, 72);
			this.groupBoxTIFF.TabIndex = 5;
			this.groupBoxTIFF.TabStop = false;
			this.groupBoxTIFF.Text = "TIFF";
			// 
			// checkBoxCompressTIFF
			// 
			this.checkBoxCompressTIFF.Location = new System.Drawing.Point(12, 20);
			this.checkBoxCompressTIFF.Name = "checkBoxCompressTIFF";
			this.checkBoxCompressTIFF.Size = new System.Drawing.Size(260, 20);
			this.checkBoxCompressTIFF.TabIndex = 0;
			this.checkBoxCompressTIFF.Text = "&Compress";
			// 
			// checkBoxForce8Bits
			// 
			this.checkBoxForce8Bits.Location = new System.Drawing.Point(12, 44);
			this.checkBoxForce8Bits.Name = "checkBoxForce8Bits";
			this.checkBoxForce8Bits.Size = new System.Drawing.Size(260, 20);
			this.checkBoxForce8Bits.TabIndex = 1;
			this.checkBoxForce8Bits.Text = "Save in &8 bits per channel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(136, 190);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(217, 190);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormPreferences
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(304, 225);
			this.Controls.Add(this.labelJPEGQuality);
			this.Controls.Add(this.numericUpDownJPEGQuality);
			this.Controls.Add(this.checkBoxScreenProfile);
			this.Controls.Add(this.labelCulture);
			this.Controls.Add(this.comboBoxCulture);
			this.Controls.Add(this.groupBoxTIFF);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPreferences";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownJPEGQuality)).EndInit();
			this.groupBoxTIFF.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelJPEGQuality;
		private System.Windows.Forms.NumericUpDown numericUpDownJPEGQuality;
		private System.Windows.Forms.CheckBox checkBoxScreenProfile;
		private System.Windows.Forms.Label labelCulture;
		private System.Windows.Forms.ComboBox comboBoxCulture;
		private System.Windows.Forms.GroupBox groupBoxTIFF;
		private System.Windows.Forms.CheckBox checkBoxCompressTIFF;
		private System.Windows.Forms.CheckBox checkBoxForce8Bits;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		#endregion Form Methods
	}
}
