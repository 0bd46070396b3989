using System;
using System.Drawing;
using System.Windows.Forms;

namespace DAMControls
{
    /// <summary>
    /// Edit box of the wizard pages (light text on a dark field).
    /// </summary>
    public class DAMEditBox : TextBox
    {
        public DAMEditBox()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DAMEditBox
            // 
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ForeColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
