/*
 * Sets up the wizard's main window: a dark form centred on screen, with the same background as
 * WizardPageBase.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DAMControls
{
    /// <summary>
    /// The wizard's window: a dark form that holds the wizard pages.
    /// </summary>
    public class WizardFormPage : Form
    {
        public WizardFormPage()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// ResumeLayout(false) ends the suspended block without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WizardFormPage
            // 
            this.BackColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "WizardFormPage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
