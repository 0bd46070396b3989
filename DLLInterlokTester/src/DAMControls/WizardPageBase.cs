using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DAMControls
{
    /// <summary>
    /// A page of the wizard. ActivationWizard.InstallPanel puts a page into its page panel, or,
    /// when FullPage is set, onto the whole form and resizes the form to DesiredSize.
    /// </summary>
    public class WizardPageBase : UserControl
    {
        private bool fullPage = false;
        private Size desiredSize = new Size(508, 223);

        public WizardPageBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when the page replaces the logo and the page panel and fills the form.
        /// </summary>
        [DefaultValue(false)]
        public bool FullPage
        {
            get { return fullPage; }
            set { fullPage = value; }
        }

        /// <summary>
        /// The size the form takes while this page is installed as a full page.
        /// </summary>
        public Size DesiredSize
        {
            get { return desiredSize; }
            set { desiredSize = value; }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WizardPageBase
            // 
            this.BackColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.Name = "WizardPageBase";
            this.Size = new System.Drawing.Size(508, 223);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
