/*
 * A wizard page for manual license activation. When it loads, it fills its labels with text that
 * includes the product name. It also shows the challenge code from ActivationWizard.Product in a
 * read-only box. The user can save a request to a file, load a response file into the response
 * box, or type the response directly. Validate passes that text to ManualActivate. Success raises
 * OnActivationSuccess. Failure shows an error box whose Cancel button raises OnCancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAMControls;

using DLLInterlokTester.Properties;

namespace DLLInterlokTester
{
    public class WizardManualActivation : WizardPageBase
    {
        private DAMLabel damLabel1;
        private DAMLabel damLabel2;
        private DAMLabel damLabel3;
        private DAMLabel damLabel4;
        private DAMLabel damLabel5;
        private DAMEditBox damEditBoxChallenge;
        private DAMButton damButtonSaveRequest;
        private DAMButton damButtonReadLicenseFile;
        private DAMEditBox damEditBoxResponse;
        private DAMLabel damLabel6;
        private DAMButton damButtonCancel;
        private DAMButton damButtonValidate;

        /// <summary>
        /// These are public delegate fields, not events, and the owner assigns them. A null field
        /// means nobody is notified, so each call site checks for null first.
        /// </summary>
        public EventHandler OnCancel;
        public EventHandler OnActivationSuccess;
        private System.ComponentModel.IContainer components = null;

        public WizardManualActivation()
        {
            InitializeComponent();
        }


        //Working methods
        private void WizardManualActivation_Load(object sender, EventArgs e)
        {
            // Labels 1 and 2 use format strings with the product name as {0}. Labels 3 and 4 are
            // fixed text. Labels 5 and 6 keep the text applied from the form resources.
            damLabel1.Text = String.Format(Resources.ManualActivationDesc1, ActivationWizard.Product.Name);
            damLabel2.Text = String.Format(Resources.ManualActivationDesc2, ActivationWizard.Product.Name);
            damLabel3.Text = Resources.ManualActivationDesc3;
            damLabel4.Text = Resources.ManualActivationDesc4;

            // This is read at load time rather than in the constructor, so
            // ActivationWizard.Product must be set before the page is shown.
            damEditBoxChallenge.Text = ActivationWizard.Product.GetChallengeCode();

            damButtonReadLicenseFile.Text = Resources.ReadToFile;
            damButtonSaveRequest.Text = Resources.SaveToFile;
        }

        private void damButtonSaveRequest_Click(object sender, EventArgs e)
        {
            // The argument is a file filter string from resources; this page ignores any outcome
            // of the save.
            ActivationWizard.Product.SaveLicenseRequest(Resources.FilterLicenseRequest);
        }

        private void damButtonReadLicenseFile_Click(object sender, EventArgs e)
        {
            // Overwrites anything the user has typed with the text the product returns for the
            // chosen file.
            damEditBoxResponse.Text = ActivationWizard.Product.ReadResponseFile(Resources.FilterResponseCode);
        }

        private void damButtonCancel_Click(Object sender, EventArgs e)
        {
            if (OnCancel != null)
                OnCancel(this, EventArgs.Empty);
        }

        private void damButtonValidate_Click(Object sender, EventArgs e)
        {
            // Validation uses whatever the box holds now, whether it was loaded from a file or
            // typed.
            if (ActivationWizard.Product.ManualActivate(damEditBoxResponse.Text) == true)
            {
                if (OnActivationSuccess != null)
                    OnActivationSuccess(this, EventArgs.Empty);
            }
            else
            {
                // OK only closes the box and leaves the page open for another attempt; Cancel
                // takes the same path as the Cancel button.
                DialogResult err = MessageBox.Show(Resources.BadResponseCode, Resources.Error,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Hand);

                if (err == DialogResult.Cancel)
                {
                    if (OnCancel != null)
                        OnCancel(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // This runs after InitializeComponent, so 508x510 replaces the 508x478 set there;
            // change the size here.
            this.DesiredSize = new Size(508, 510);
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
        /// Applies per-control layout from the form's resource file and wires the click handlers
        /// and Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardManualActivation));
            this.damLabel1 = new DAMLabel();
            this.damLabel2 = new DAMLabel();
            this.damLabel3 = new DAMLabel();
            this.damLabel4 = new DAMLabel();
            this.damLabel5 = new DAMLabel();
            this.damEditBoxChallenge = new DAMEditBox();
            this.damButtonSaveRequest = new DAMButton();
            this.damButtonReadLicenseFile = new DAMButton();
            this.damEditBoxResponse = new DAMEditBox();
            this.damLabel6 = new DAMLabel();
            this.damButtonCancel = new DAMButton();
            this.damButtonValidate = new DAMButton();
            this.SuspendLayout();
            // damLabel1
            this.damLabel1.AccessibleDescription = null;
            this.damLabel1.AccessibleName = null;
            resources.ApplyResources(this.damLabel1, "damLabel1");
            this.damLabel1.BackColor = Color.Transparent;
            this.damLabel1.Font = null;
            this.damLabel1.ForeColor = Color.White;
            this.damLabel1.Name = "damLabel1";
            // damLabel2
            this.damLabel2.AccessibleDescription = null;
            this.damLabel2.AccessibleName = null;
            resources.ApplyResources(this.damLabel2, "damLabel2");
            this.damLabel2.BackColor = Color.Transparent;
            this.damLabel2.Font = null;
            this.damLabel2.ForeColor = Color.White;
            this.damLabel2.Name = "damLabel2";
            // damLabel3
            this.damLabel3.AccessibleDescription = null;
            this.damLabel3.AccessibleName = null;
            resources.ApplyResources(this.damLabel3, "damLabel3");
            this.damLabel3.BackColor = Color.Transparent;
            this.damLabel3.Font = null;
            this.damLabel3.ForeColor = Color.White;
            this.damLabel3.Name = "damLabel3";
            // damLabel4
            this.damLabel4.AccessibleDescription = null;
            this.damLabel4.AccessibleName = null;
            resources.ApplyResources(this.damLabel4, "damLabel4");
            this.damLabel4.BackColor = Color.Transparent;
            this.damLabel4.Font = null;
            this.damLabel4.ForeColor = Color.White;
            this.damLabel4.Name = "damLabel4";
            // damLabel5
            this.damLabel5.AccessibleDescription = null;
            this.damLabel5.AccessibleName = null;
            resources.ApplyResources(this.damLabel5, "damLabel5");
            this.damLabel5.BackColor = Color.Transparent;
            this.damLabel5.Font = null;
            this.damLabel5.ForeColor = Color.White;
            this.damLabel5.Name = "damLabel5";
            // damEditBoxChallenge
            this.damEditBoxChallenge.AccessibleDescription = null;
            this.damEditBoxChallenge.AccessibleName = null;
            resources.ApplyResources(this.damEditBoxChallenge, "damEditBoxChallenge");
            this.damEditBoxChallenge.BackColor = Color.FromArgb(64, 64, 64);
            this.damEditBoxChallenge.BackgroundImage = null;
            this.damEditBoxChallenge.Font = null;
            this.damEditBoxChallenge.ForeColor = Color.White;
            this.damEditBoxChallenge.Name = "damEditBoxChallenge";
            this.damEditBoxChallenge.ReadOnly = true;
            // damButtonSaveRequest
            this.damButtonSaveRequest.AccessibleDescription = null;
            this.damButtonSaveRequest.AccessibleName = null;
            resources.ApplyResources(this.damButtonSaveRequest, "damButtonSaveRequest");
            this.damButtonSaveRequest.BackColor = Color.Gray;
            this.damButtonSaveRequest.BackgroundImage = null;
            this.damButtonSaveRequest.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonSaveRequest.Font = null;
            this.damButtonSaveRequest.ForeColor = Color.White;
            this.damButtonSaveRequest.Name = "damButtonSaveRequest";
            this.damButtonSaveRequest.UseVisualStyleBackColor = false;
            this.damButtonSaveRequest.Click += new EventHandler(this.damButtonSaveRequest_Click);
            // damButtonReadLicenseFile
            this.damButtonReadLicenseFile.AccessibleDescription = null;
            this.damButtonReadLicenseFile.AccessibleName = null;
            resources.ApplyResources(this.damButtonReadLicenseFile, "damButtonReadLicenseFile");
            this.damButtonReadLicenseFile.BackColor = Color.Gray;
            this.damButtonReadLicenseFile.BackgroundImage = null;
            this.damButtonReadLicenseFile.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonReadLicenseFile.Font = null;
            this.damButtonReadLicenseFile.ForeColor = Color.White;
            this.damButtonReadLicenseFile.Name = "damButtonReadLicenseFile";
            this.damButtonReadLicenseFile.UseVisualStyleBackColor = false;
            this.damButtonReadLicenseFile.Click += new EventHandler(this.damButtonReadLicenseFile_Click);
            // damEditBoxResponse
            this.damEditBoxResponse.AccessibleDescription = null;
            this.damEditBoxResponse.AccessibleName = null;
            resources.ApplyResources(this.damEditBoxResponse, "damEditBoxResponse");
            this.damEditBoxResponse.BackColor = Color.FromArgb(64, 64, 64);
            this.damEditBoxResponse.BackgroundImage = null;
            this.damEditBoxResponse.Font = null;
            this.damEditBoxResponse.ForeColor = Color.White;
            this.damEditBoxResponse.Name = "damEditBoxResponse";
            // damLabel6
            this.damLabel6.AccessibleDescription = null;
            this.damLabel6.AccessibleName = null;
            resources.ApplyResources(this.damLabel6, "damLabel6");
            this.damLabel6.BackColor = Color.Transparent;
            this.damLabel6.Font = null;
            this.damLabel6.ForeColor = Color.White;
            this.damLabel6.Name = "damLabel6";
            // damButtonCancel
            this.damButtonCancel.AccessibleDescription = null;
            this.damButtonCancel.AccessibleName = null;
            resources.ApplyResources(this.damButtonCancel, "damButtonCancel");
            this.damButtonCancel.BackColor = Color.Gray;
            this.damButtonCancel.BackgroundImage = null;
            this.damButtonCancel.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonCancel.Font = null;
            this.damButtonCancel.ForeColor = Color.White;
            this.damButtonCancel.Name = "damButtonCancel";
            this.damButtonCancel.UseVisualStyleBackColor = false;
            this.damButtonCancel.Click += new EventHandler(this.damButtonCancel_Click);
            // damButtonValidate
            this.damButtonValidate.AccessibleDescription = null;
            this.damButtonValidate.AccessibleName = null;
            resources.ApplyResources(this.damButtonValidate, "damButtonValidate");
            this.damButtonValidate.BackColor = Color.Gray;
            this.damButtonValidate.BackgroundImage = null;
            this.damButtonValidate.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonValidate.Font = null;
            this.damButtonValidate.ForeColor = Color.White;
            this.damButtonValidate.Name = "damButtonValidate";
            this.damButtonValidate.UseVisualStyleBackColor = false;
            this.damButtonValidate.Click += new EventHandler(this.damButtonValidate_Click);
            // WizardManualActivation
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.damButtonValidate);
            this.Controls.Add(this.damButtonCancel);
            this.Controls.Add(this.damButtonReadLicenseFile);
            this.Controls.Add(this.damEditBoxResponse);
            this.Controls.Add(this.damLabel6);
            this.Controls.Add(this.damButtonSaveRequest);
            this.Controls.Add(this.damEditBoxChallenge);
            this.Controls.Add(this.damLabel5);
            this.Controls.Add(this.damLabel4);
            this.Controls.Add(this.damLabel3);
            this.Controls.Add(this.damLabel2);
            this.Controls.Add(this.damLabel1);
            this.DesiredSize = new Size(508, 478);
            this.Font = null;
            this.FullPage = true;
            this.Name = "WizardManualActivation";
            this.Load += new EventHandler(this.WizardManualActivation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
