using System;
using System.Drawing;
using System.Windows.Forms;

namespace DAMControls
{
    /// <summary>
    /// Flat button of the wizard pages; the pages set its colours and FlatAppearance.BorderColor.
    /// </summary>
    public class DAMButton : Button
    {
        public DAMButton()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DAMButton
            // 
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BackColor = System.Drawing.Color.Gray;
            this.ForeColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
