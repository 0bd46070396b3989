using System;
using System.Drawing;
using System.Windows.Forms;

namespace DAMControls
{
    /// <summary>
    /// Label of the wizard pages (light text on the dark page).
    /// </summary>
    public class DAMLabel : Label
    {
        public DAMLabel()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DAMLabel
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.ForeColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
