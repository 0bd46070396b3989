using System;
using System.Drawing;
using System.Windows.Forms;

namespace DAMControls
{
    /// <summary>
    /// Radio button of the wizard pages (light text on the dark page).
    /// </summary>
    public class DAMRadioButton : RadioButton
    {
        public DAMRadioButton()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DAMRadioButton
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.ForeColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
