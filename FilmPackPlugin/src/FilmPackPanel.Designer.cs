namespace FilmPackPlugin
{
    partial class FilmPackPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxActivated = new System.Windows.Forms.CheckBox();
            this.groupBoxParameters = new System.Windows.Forms.GroupBox();
            this.comboBoxRendition = new System.Windows.Forms.ComboBox();
            this.comboBoxFilm = new System.Windows.Forms.ComboBox();
            this.comboBoxContrast = new System.Windows.Forms.ComboBox();
            this.comboBoxSaturation = new System.Windows.Forms.ComboBox();
            this.comboBoxToning = new System.Windows.Forms.ComboBox();
            this.comboBoxGrainFilm = new System.Windows.Forms.ComboBox();
            this.trackBarGrainIntensity = new System.Windows.Forms.TrackBar();
            this.comboBoxGrainFormat = new System.Windows.Forms.ComboBox();
            this.numericUpDownGrainSize = new System.Windows.Forms.NumericUpDown();
            this.groupBoxParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGrainIntensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGrainSize)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxActivated
            // 
            this.checkBoxActivated.AutoSize = true;
            this.checkBoxActivated.Checked = true;
            this.checkBoxActivated.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxActivated.Location = new System.Drawing.Point(12, 8);
            this.checkBoxActivated.Name = "checkBoxActivated";
            this.checkBoxActivated.Size = new System.Drawing.Size(80, 17);
            this.checkBoxActivated.TabIndex = 0;
            this.checkBoxActivated.UseVisualStyleBackColor = true;
            this.checkBoxActivated.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // groupBoxParameters
            // 
            this.groupBoxParameters.Controls.Add(this.comboBoxRendition);
            this.groupBoxParameters.Controls.Add(this.comboBoxFilm);
            this.groupBoxParameters.Controls.Add(this.comboBoxContrast);
            this.groupBoxParameters.Controls.Add(this.comboBoxSaturation);
            this.groupBoxParameters.Controls.Add(this.comboBoxToning);
            this.groupBoxParameters.Controls.Add(this.comboBoxGrainFilm);
            this.groupBoxParameters.Controls.Add(this.trackBarGrainIntensity);
            this.groupBoxParameters.Controls.Add(this.comboBoxGrainFormat);
            this.groupBoxParameters.Controls.Add(this.numericUpDownGrainSize);
            this.groupBoxParameters.Location = new System.Drawing.Point(6, 32);
            this.groupBoxParameters.Name = "groupBoxParameters";
            this.groupBoxParameters.Size = new System.Drawing.Size(248, 304);
            this.groupBoxParameters.TabIndex = 1;
            this.groupBoxParameters.TabStop = false;
            // 
            // comboBoxRendition
            // 
            this.comboBoxRendition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRendition.Location = new System.Drawing.Point(10, 22);
            this.comboBoxRendition.Name = "comboBoxRendition";
            this.comboBoxRendition.Size = new System.Drawing.Size(228, 21);
            this.comboBoxRendition.TabIndex = 0;
            this.comboBoxRendition.SelectedIndexChanged += new System.EventHandler(this.comboBoxRendition_SelectedIndexChanged);
            // 
            // comboBoxFilm
            // 
            this.comboBoxFilm.DisplayMember = "FilmName";
            this.comboBoxFilm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilm.Location = new System.Drawing.Point(10, 50);
            this.comboBoxFilm.Name = "comboBoxFilm";
            this.comboBoxFilm.Size = new System.Drawing.Size(228, 21);
            this.comboBoxFilm.TabIndex = 1;
            this.comboBoxFilm.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // comboBoxContrast
            // 
            this.comboBoxContrast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContrast.Location = new System.Drawing.Point(10, 78);
            this.comboBoxContrast.Name = "comboBoxContrast";
            this.comboBoxContrast.Size = new System.Drawing.Size(228, 21);
            this.comboBoxContrast.TabIndex = 2;
            this.comboBoxContrast.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // comboBoxSaturation
            // 
            this.comboBoxSaturation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSaturation.Location = new System.Drawing.Point(10, 106);
            this.comboBoxSaturation.Name = "comboBoxSaturation";
            this.comboBoxSaturation.Size = new System.Drawing.Size(228, 21);
            this.comboBoxSaturation.TabIndex = 3;
            this.comboBoxSaturation.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // comboBoxToning
            // 
            this.comboBoxToning.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxToning.Location = new System.Drawing.Point(10, 134);
            this.comboBoxToning.Name = "comboBoxToning";
            this.comboBoxToning.Size = new System.Drawing.Size(228, 21);
            this.comboBoxToning.TabIndex = 4;
            this.comboBoxToning.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // comboBoxGrainFilm
            // 
            this.comboBoxGrainFilm.DisplayMember = "FilmName";
            this.comboBoxGrainFilm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGrainFilm.Location = new System.Drawing.Point(10, 162);
            this.comboBoxGrainFilm.Name = "comboBoxGrainFilm";
            this.comboBoxGrainFilm.Size = new System.Drawing.Size(228, 21);
            this.comboBoxGrainFilm.TabIndex = 5;
            this.comboBoxGrainFilm.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // trackBarGrainIntensity
            // 
            this.trackBarGrainIntensity.Location = new System.Drawing.Point(10, 190);
            this.trackBarGrainIntensity.Maximum = 100;
            this.trackBarGrainIntensity.Name = "trackBarGrainIntensity";
            this.trackBarGrainIntensity.Size = new System.Drawing.Size(228, 45);
            this.trackBarGrainIntensity.TabIndex = 6;
            this.trackBarGrainIntensity.TickFrequency = 10;
            this.trackBarGrainIntensity.Value = 50;
            this.trackBarGrainIntensity.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // comboBoxGrainFormat
            // 
            this.comboBoxGrainFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGrainFormat.Location = new System.Drawing.Point(10, 240);
            this.comboBoxGrainFormat.Name = "comboBoxGrainFormat";
            this.comboBoxGrainFormat.Size = new System.Drawing.Size(228, 21);
            this.comboBoxGrainFormat.TabIndex = 7;
            this.comboBoxGrainFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxGrainFormat_SelectedIndexChanged);
            // 
            // numericUpDownGrainSize
            // 
            this.numericUpDownGrainSize.Enabled = false;
            this.numericUpDownGrainSize.Location = new System.Drawing.Point(10, 268);
            this.numericUpDownGrainSize.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownGrainSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGrainSize.Name = "numericUpDownGrainSize";
            this.numericUpDownGrainSize.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownGrainSize.TabIndex = 8;
            this.numericUpDownGrainSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGrainSize.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // FilmPackPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxActivated);
            this.Controls.Add(this.groupBoxParameters);
            this.Name = "FilmPackPanel";
            this.Size = new System.Drawing.Size(262, 376);
            this.groupBoxParameters.ResumeLayout(false);
            this.groupBoxParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGrainIntensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGrainSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxActivated;
        private System.Windows.Forms.GroupBox groupBoxParameters;
        private System.Windows.Forms.ComboBox comboBoxRendition;
        private System.Windows.Forms.ComboBox comboBoxFilm;
        private System.Windows.Forms.ComboBox comboBoxContrast;
        private System.Windows.Forms.ComboBox comboBoxSaturation;
        private System.Windows.Forms.ComboBox comboBoxToning;
        private System.Windows.Forms.ComboBox comboBoxGrainFilm;
        private System.Windows.Forms.TrackBar trackBarGrainIntensity;
        private System.Windows.Forms.ComboBox comboBoxGrainFormat;
        private System.Windows.Forms.NumericUpDown numericUpDownGrainSize;
    }
}
