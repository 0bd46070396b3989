/*
 * Builds the wizard's first page and turns each button into a call of one public delegate, leaving
 * every navigation step to whoever assigns them. On load it reads ActivationWizard.Product,
 * DemoExpired and Forced to fill both labels, enable exactly one of Launch and DemoExtension, and
 * decide whether to show the opt-out box. The checkbox writes straight to the user settings, and
 * Quit both raises OnQuit and closes the host form.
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
    /// First wizard page: names the product and its trial state, and offers activation, purchase,
    /// a trial extension, the trial itself, or quitting.
    /// </summary>
    public class WizardWelcome : WizardPageBase
    {
        private DAMLabel damLabelWelcome;
        private DAMLabel damLabelDemo;
        private DAMButton damButtonActivate;
        private DAMButton damButtonPurchase;
        private DAMButton damButtonDemoExtension;
        private DAMButton damButtonLaunch;
        private DAMButton damButtonQuit;
        private CheckBox checkBoxDoNotShowAgain;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These stay null until assigned; every click handler checks for null, so a button without
        /// a listener does nothing, except Quit, which still closes the form.
        /// </summary>
        public EventHandler OnActivate;
        public EventHandler OnPurchase;
        public EventHandler OnRequestDemoExtension;
        public EventHandler OnQuit;
        public EventHandler OnLaunch;

        public WizardWelcome()
        {
            InitializeComponent();
        }

        //Methods
        /// <summary>
        /// Texts are set at load time because they need the product, which the wizard sets before
        /// it installs the page.
        /// </summary>
        private void WizardWelcome_Load(object sender, EventArgs e)
        {
            LandeZaSoftwareActivation.LandeZaProduct product = ActivationWizard.Product;

            damLabelWelcome.Text = String.Format(Resources.WelcomeDesc, product.Name);

            // The trial can be launched only while days are left; otherwise an extension is
            // offered instead.
            bool demoAvailable = !ActivationWizard.DemoExpired && product.DemoRemainingDays > 0;
            // Example: DemoExpired false and 5 days left gives the remaining-days text with 5,
            // Launch enabled and DemoExtension disabled; DemoExpired true, or 0 days left, gives
            // the expired text, Launch disabled and DemoExtension enabled.
            if (demoAvailable)
                damLabelDemo.Text = String.Format(Resources.WelcomeDemoRemaining, product.Name, product.DemoRemainingDays);
            else
                damLabelDemo.Text = String.Format(Resources.WelcomeDemoExpired, product.Name);
            damButtonLaunch.Enabled = demoAvailable;
            damButtonDemoExtension.Enabled = !demoAvailable;

            // Program reads DoNotShowAgainFP only for FilmPack and only when the wizard was not
            // forced, so the box is offered in that case only.
            checkBoxDoNotShowAgain.Visible = (product.Family == LandeZaSoftwareActivation.LandeZaProductFamilyType.FilmPack) && !ActivationWizard.Forced;
            // The stored value is loaded even when the box is hidden. If it differs from the box's
            // current state, CheckedChanged fires here, but the handler finds the setting already
            // equal and skips the save.
            checkBoxDoNotShowAgain.Checked = Settings.Default.DoNotShowAgainFP;
        }

        private void damButtonActivate_Click(object sender, EventArgs e)
        {
            if (OnActivate != null)
                OnActivate(this, EventArgs.Empty);
        }

        private void damButtonPurchase_Click(object sender, EventArgs e)
        {
            if (OnPurchase != null)
                OnPurchase(this, EventArgs.Empty);
        }

        private void damButtonDemoExtension_Click(object sender, EventArgs e)
        {
            if (OnRequestDemoExtension != null)
                OnRequestDemoExtension(this, EventArgs.Empty);
        }

        private void damButtonLaunch_Click(object sender, EventArgs e)
        {
            if (OnLaunch != null)
                OnLaunch(this, EventArgs.Empty);
        }

        /// <summary>
        /// OnQuit sets the exit code; the page then closes the wizard.
        /// </summary>
        private void damButtonQuit_Click(object sender, EventArgs e)
        {
            if (OnQuit != null)
                OnQuit(this, EventArgs.Empty);
            // The null check lets OnQuit still run when the page is not inside a form; the close
            // happens only after the listener has run.
            if (ParentForm != null)
                ParentForm.Close();
        }

        private void checkBoxDoNotShowAgain_CheckedChanged(object sender, EventArgs e)
        {
            // Save runs only on a real change, so mirroring the stored value at load time writes
            // nothing.
            if (Settings.Default.DoNotShowAgainFP != checkBoxDoNotShowAgain.Checked)
            {
                Settings.Default.DoNotShowAgainFP = checkBoxDoNotShowAgain.Checked;
                Settings.Default.Save();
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
        /// The resource texts applied here to both labels are overwritten by WizardWelcome_Load,
        /// which runs later when the page is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardWelcome));
            this.damLabelWelcome = new DAMLabel();
            this.damLabelDemo = new DAMLabel();
            this.damButtonActivate = new DAMButton();
            this.damButtonPurchase = new DAMButton();
            this.damButtonDemoExtension = new DAMButton();
            this.damButtonLaunch = new DAMButton();
            this.damButtonQuit = new DAMButton();
            this.checkBoxDoNotShowAgain = new CheckBox();
            this.SuspendLayout();
            // damLabelWelcome
            resources.ApplyResources(this.damLabelWelcome, "damLabelWelcome");
            this.damLabelWelcome.BackColor = Color.Transparent;
            this.damLabelWelcome.ForeColor = Color.White;
            this.damLabelWelcome.Name = "damLabelWelcome";
            // damLabelDemo
            resources.ApplyResources(this.damLabelDemo, "damLabelDemo");
            this.damLabelDemo.BackColor = Color.Transparent;
            this.damLabelDemo.ForeColor = Color.White;
            this.damLabelDemo.Name = "damLabelDemo";
            // damButtonActivate
            resources.ApplyResources(this.damButtonActivate, "damButtonActivate");
            this.damButtonActivate.BackColor = Color.Gray;
            this.damButtonActivate.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonActivate.ForeColor = Color.White;
            this.damButtonActivate.Name = "damButtonActivate";
            this.damButtonActivate.UseVisualStyleBackColor = false;
            this.damButtonActivate.Click += new EventHandler(this.damButtonActivate_Click);
            // damButtonPurchase
            resources.ApplyResources(this.damButtonPurchase, "damButtonPurchase");
            this.damButtonPurchase.BackColor = Color.Gray;
            this.damButtonPurchase.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonPurchase.ForeColor = Color.White;
            this.damButtonPurchase.Name = "damButtonPurchase";
            this.damButtonPurchase.UseVisualStyleBackColor = false;
            this.damButtonPurchase.Click += new EventHandler(this.damButtonPurchase_Click);
            // damButtonDemoExtension
            resources.ApplyResources(this.damButtonDemoExtension, "damButtonDemoExtension");
            this.damButtonDemoExtension.BackColor = Color.Gray;
            this.damButtonDemoExtension.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonDemoExtension.ForeColor = Color.White;
            this.damButtonDemoExtension.Name = "damButtonDemoExtension";
            this.damButtonDemoExtension.UseVisualStyleBackColor = false;
            this.damButtonDemoExtension.Click += new EventHandler(this.damButtonDemoExtension_Click);
            // damButtonLaunch
            resources.ApplyResources(this.damButtonLaunch, "damButtonLaunch");
            this.damButtonLaunch.BackColor = Color.Gray;
            this.damButtonLaunch.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonLaunch.ForeColor = Color.White;
            this.damButtonLaunch.Name = "damButtonLaunch";
            this.damButtonLaunch.UseVisualStyleBackColor = false;
            this.damButtonLaunch.Click += new EventHandler(this.damButtonLaunch_Click);
            // damButtonQuit
            resources.ApplyResources(this.damButtonQuit, "damButtonQuit");
            this.damButtonQuit.BackColor = Color.Gray;
            this.damButtonQuit.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonQuit.ForeColor = Color.White;
            this.damButtonQuit.Name = "damButtonQuit";
            this.damButtonQuit.UseVisualStyleBackColor = false;
            this.damButtonQuit.Click += new EventHandler(this.damButtonQuit_Click);
            // checkBoxDoNotShowAgain
            resources.ApplyResources(this.checkBoxDoNotShowAgain, "checkBoxDoNotShowAgain");
            this.checkBoxDoNotShowAgain.BackColor = Color.Transparent;
            this.checkBoxDoNotShowAgain.ForeColor = Color.White;
            this.checkBoxDoNotShowAgain.Name = "checkBoxDoNotShowAgain";
            this.checkBoxDoNotShowAgain.UseVisualStyleBackColor = false;
            this.checkBoxDoNotShowAgain.CheckedChanged += new EventHandler(this.checkBoxDoNotShowAgain_CheckedChanged);
            // WizardWelcome
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxDoNotShowAgain);
            this.Controls.Add(this.damButtonQuit);
            this.Controls.Add(this.damButtonLaunch);
            this.Controls.Add(this.damButtonDemoExtension);
            this.Controls.Add(this.damButtonPurchase);
            this.Controls.Add(this.damButtonActivate);
            this.Controls.Add(this.damLabelDemo);
            this.Controls.Add(this.damLabelWelcome);
            this.DesiredSize = new Size(508, 223);
            this.Name = "WizardWelcome";
            this.Load += new EventHandler(this.WizardWelcome_Load);
            this.ResumeLayout(false);
        }
    }
}
