/*
 * Final page of the activation wizard: on load it puts the product name from
 * ActivationWizard.Product into its message, and its single button closes the form that hosts the
 * page, which ends the wizard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAMControls;

using DLLInterlokTester.Properties;

namespace DLLInterlokTester
{
    /// <summary>
    /// Last wizard page, shown once the product is activated; Close ends the wizard.
    /// </summary>
    public class WizardSuccess : WizardPageBase
    {
        private DAMLabel damLabel1;
        private DAMButton damButtonClose;
        private System.ComponentModel.IContainer components = null;

        public WizardSuccess()
        {
            InitializeComponent();
        }

        //Methods
        private void WizardSuccess_Load(object sender, EventArgs e)
        {
            damLabel1.Text = String.Format(Resources.SuccessDesc, ActivationWizard.Product.Name);
        }

        private void damButtonClose_Click(object sender, EventArgs e)
        {
            // ParentForm is read at click time, so the page must already sit inside a form when
            // the button is pressed.
            ParentForm.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardSuccess));
            this.damLabel1 = new DAMLabel();
            this.damButtonClose = new DAMButton();
            this.SuspendLayout();
            // damLabel1
            resources.ApplyResources(this.damLabel1, "damLabel1");
            this.damLabel1.BackColor = Color.Transparent;
            this.damLabel1.ForeColor = Color.White;
            this.damLabel1.Name = "damLabel1";
            // damButtonClose
            resources.ApplyResources(this.damButtonClose, "damButtonClose");
            this.damButtonClose.BackColor = Color.Gray;
            this.damButtonClose.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonClose.ForeColor = Color.White;
            this.damButtonClose.Name = "damButtonClose";
            this.damButtonClose.UseVisualStyleBackColor = false;
            this.damButtonClose.Click += new EventHandler(this.damButtonClose_Click);
            // WizardSuccess
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.damButtonClose);
            this.Controls.Add(this.damLabel1);
            this.DesiredSize = new Size(508, 223);
            this.Name = "WizardSuccess";
            this.Load += new EventHandler(this.WizardSuccess_Load);
            this.ResumeLayout(false);
        }
    }
}
