using System;
using System.Drawing;
using System.Windows.Forms;

namespace DAMControls
{
    /// <summary>
    /// List box of the wizard pages (light text on a dark list).
    /// </summary>
    public class DAMListBox : ListBox
    {
        public DAMListBox()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DAMListBox
            // 
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ForeColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
