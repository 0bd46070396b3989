/*
 * A UserControl that collects a serial number typed as five groups of up to four characters and
 * joins them with dashes. Once the box being typed in reaches four characters, focus moves to the
 * next box; the Enter handler keeps currentEditingBox set to that box. Callers use IsValid to
 * check the groups, GetSerialNumber to read the joined text, and SetSerialNumber to fill the boxes
 * from a dashed string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DAMControls;

namespace DLLInterlokTester
{
    public class SerialNumber : UserControl
    {
        private IContainer components = null;
        private DAMEditBox damEditBox1;
        private DAMEditBox damEditBox2;
        private DAMEditBox damEditBox3;
        private DAMEditBox damEditBox4;
        private DAMEditBox damEditBox5;
        /// <summary>
        /// The box that last received focus; TextChangeInEditBox checks this box's length rather
        /// than the sender's.
        /// </summary>
        private DAMEditBox currentEditingBox = null;

        public SerialNumber()
        {
            InitializeComponent();
            damEditBox1.Focus();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.BackColor = System.Drawing.Color.Transparent;
            // Set before any Enter event fires, so the TextChanged handler never reads a null box.
            currentEditingBox = damEditBox1;
            // Only boxes one to four get these handlers, so filling box five moves focus nowhere.
            damEditBox1.Enter += new EventHandler(EnterEditBox);
            damEditBox1.TextChanged+=new EventHandler(TextChangeInEditBox);
            damEditBox2.Enter += new EventHandler(EnterEditBox);
            damEditBox2.TextChanged += new EventHandler(TextChangeInEditBox);
            damEditBox3.Enter += new EventHandler(EnterEditBox);
            damEditBox3.TextChanged += new EventHandler(TextChangeInEditBox);
            damEditBox4.Enter += new EventHandler(EnterEditBox);
            damEditBox4.TextChanged += new EventHandler(TextChangeInEditBox);
            damEditBox1.Focus();
        }

        private void TextChangeInEditBox(object sender, EventArgs e)
        {
            if (currentEditingBox.Text.Length == 4)
            {
                // Finds the next box from the current box's name: "damEditBox3" yields 3, so focus
                // goes to "damEditBox4". The null check covers a name with no matching control.
                int ix = int.Parse(currentEditingBox.Name.Replace("damEditBox",""));
                ix++;
                string cname = string.Format("damEditBox{0}", ix);
                DAMEditBox box = this.Controls[cname] as DAMEditBox;
                if (box != null)
                {
                    box.Focus();
                    box.SelectAll();
                }
            }
        }

        private void EnterEditBox(object sender, EventArgs e)
        {
            currentEditingBox = sender as DAMEditBox;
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
            this.damEditBox5 = new DAMControls.DAMEditBox();
            this.damEditBox4 = new DAMControls.DAMEditBox();
            this.damEditBox3 = new DAMControls.DAMEditBox();
            this.damEditBox2 = new DAMControls.DAMEditBox();
            this.damEditBox1 = new DAMControls.DAMEditBox();
            this.SuspendLayout();
            // 
            // damEditBox5
            // 
            this.damEditBox5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.damEditBox5.ForeColor = System.Drawing.Color.White;
            this.damEditBox5.Location = new System.Drawing.Point(252, 3);
            this.damEditBox5.MaxLength = 4;
            this.damEditBox5.Name = "damEditBox5";
            this.damEditBox5.Size = new System.Drawing.Size(56, 20);
            this.damEditBox5.TabIndex = 4;
            this.damEditBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.damEditBox5.Validated += new System.EventHandler(this.damEditBox1_Validated);
            this.damEditBox5.Validating += new System.ComponentModel.CancelEventHandler(this.damEditBox1_Validating);
            // 
            // damEditBox4
            // 
            this.damEditBox4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.damEditBox4.ForeColor = System.Drawing.Color.White;
            this.damEditBox4.Location = new System.Drawing.Point(190, 3);
            this.damEditBox4.MaxLength = 4;
            this.damEditBox4.Name = "damEditBox4";
            this.damEditBox4.Size = new System.Drawing.Size(56, 20);
            this.damEditBox4.TabIndex = 3;
            this.damEditBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.damEditBox4.Validated += new System.EventHandler(this.damEditBox1_Validated);
            this.damEditBox4.Validating += new System.ComponentModel.CancelEventHandler(this.damEditBox1_Validating);
            // 
            // damEditBox3
            // 
            this.damEditBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.damEditBox3.ForeColor = System.Drawing.Color.White;
            this.damEditBox3.Location = new System.Drawing.Point(128, 3);
            this.damEditBox3.MaxLength = 4;
            this.damEditBox3.Name = "damEditBox3";
            this.damEditBox3.Size = new System.Drawing.Size(56, 20);
            this.damEditBox3.TabIndex = 2;
            this.damEditBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.damEditBox3.Validated += new System.EventHandler(this.damEditBox1_Validated);
            this.damEditBox3.Validating += new System.ComponentModel.CancelEventHandler(this.damEditBox1_Validating);
            // 
            // damEditBox2
            // 
            this.damEditBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.damEditBox2.ForeColor = System.Drawing.Color.White;
            this.damEditBox2.Location = new System.Drawing.Point(66, 3);
            this.damEditBox2.MaxLength = 4;
            this.damEditBox2.Name = "damEditBox2";
            this.damEditBox2.Size = new System.Drawing.Size(56, 20);
            this.damEditBox2.TabIndex = 1;
            this.damEditBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.damEditBox2.Validated += new System.EventHandler(this.damEditBox1_Validated);
            this.damEditBox2.Validating += new System.ComponentModel.CancelEventHandler(this.damEditBox1_Validating);
            // 
            // damEditBox1
            // 
            this.damEditBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.damEditBox1.ForeColor = System.Drawing.Color.White;
            this.damEditBox1.Location = new System.Drawing.Point(4, 3);
            this.damEditBox1.MaxLength = 4;
            this.damEditBox1.Name = "damEditBox1";
            this.damEditBox1.Size = new System.Drawing.Size(56, 20);
            this.damEditBox1.TabIndex = 0;
            this.damEditBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.damEditBox1.Validated += new System.EventHandler(this.damEditBox1_Validated);
            this.damEditBox1.Validating += new System.ComponentModel.CancelEventHandler(this.damEditBox1_Validating);
            // 
            // SerialNumber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.damEditBox5);
            this.Controls.Add(this.damEditBox4);
            this.Controls.Add(this.damEditBox3);
            this.Controls.Add(this.damEditBox2);
            this.Controls.Add(this.damEditBox1);
            this.Name = "SerialNumber";
            this.Size = new System.Drawing.Size(321, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only the first four boxes must hold exactly four characters; box five may be empty or
        /// shorter.
        /// </summary>
        public bool IsValid()
        {
            bool isValid = false;
            if (damEditBox1.TextLength != 4)
            {
                return (isValid);
            } 
            
            if (damEditBox2.TextLength != 4)
            {
                return (isValid);
            } 
            if (damEditBox3.TextLength != 4)
            {
                return (isValid);
            } 
            if (damEditBox4.TextLength != 4)
            {
                return (isValid);
            }

            return (true);
        }
        public string GetSerialNumber()
        {
            string format = "{0}-{1}-{2}-{3}-{4}";
            string key = string.Format(format, damEditBox1.Text,damEditBox2.Text,damEditBox3.Text,damEditBox4.Text,damEditBox5.Text);
            // With box five empty, the format gives "AAAA-BBBB-CCCC-DDDD-", and dropping the
            // trailing dash leaves four groups.
            if (key.EndsWith("-"))
            {
                int ix = key.LastIndexOf("-");
                key = key.Remove(ix, 1);
            }
            return (key);
        }

        private void damEditBox1_Validated(object sender, EventArgs e)
        {
        }

        private void damEditBox1_Validating(object sender, CancelEventArgs e)
        {
            DAMEditBox box = sender as DAMEditBox;
        }

        internal void SetSerialNumber(string activationCode)
        {
            try
            {
                // Word ix goes to box ix+1, and any word past the fifth finds no box and is
                // skipped. Setting Text raises TextChanged, which can move focus. Any exception,
                // such as from a null argument, is shown in a message box instead of being thrown.
                string[] words = activationCode.Split('-');
                for (int ix = 0; ix < words.Length; ix++)
                {
                    var search = this.Controls.Find(string.Format("damEditBox{0}", ix + 1), true);
                    if (search.Length > 0)
                    {
                        DAMEditBox box = search[0] as DAMEditBox;
                        box.Text = words[ix];
                    }
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
            }

        }
    }
}
