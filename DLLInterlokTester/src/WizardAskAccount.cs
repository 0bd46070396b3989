/*
 * A wizard page where the user either chooses to create an account or enters an email and
 * password. Next checks both fields locally. It then sends them, the serial number and the product
 * version and type to UpdateCustomerRecordWithSerialNumber. OnSuccessfullVerification is raised
 * only on Success. Cancel and the create-account choice only raise events for the hosting wizard,
 * and SerialNumber must be set before Next is clicked, since it is sent exactly as stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DAMControls;
using System.Management;
using DLLInterlokTester.WebActivationServices;

namespace DLLInterlokTester {
    public class WizardAskAccount : WizardPageBase {

        /// <summary>
        /// Copied from the password box's back colour on Load and used to clear the red highlight
        /// on both edit boxes; it stays Transparent until then.
        /// </summary>
        Color originalBackColor = Color.Transparent;
        /// <summary>
        /// Starts empty, and an empty value is sent as-is if nothing sets it before Next.
        /// </summary>
        String serialNumber = "";

        public WizardAskAccount() {
            InitializeComponent();
        }

        public string SerialNumber {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        /// <summary>
        /// Each event is raised with EventArgs.Empty and only after a null check, since no handler
        /// may be attached.
        /// </summary>
        public event EventHandler OnCancel;
        public event EventHandler OnSuccessfullVerification;
        public event EventHandler OnCreateAccount;

        private void damButtonCancel_Click(object sender, EventArgs e) {
            if (OnCancel != null) {
                OnCancel(this, EventArgs.Empty);
            }
        }

        private void damButtonNext_Click(object sender, EventArgs e) {
            // Choosing to create an account skips every field check and the service call.
            if(damRadioButtonCreateAccount.Checked) {
                if(OnCreateAccount != null) {
                    OnCreateAccount(this, EventArgs.Empty);
                }
                return;
            }

            // On a bad email the box turns red and the label gets text, which damError_TextChanged
            // then makes visible.
            if(!ActivationWizard.IsEmail(damEditBoxEmail.Text)) {
                damEditBoxEmail.BackColor = Color.Red;
                damEditBoxEmail.Focus();
                damError.Text = DLLInterlokTester.Properties.Resources.RegBadEmail;
                return;
            }
            // Setting the text to empty hides the label through damError_TextChanged.
            damError.Text = "";
            damEditBoxEmail.BackColor = originalBackColor;

            // A password of only spaces counts as empty, yet the untrimmed text is what is sent;
            // this check sets no message, only the red highlight.
            if (damEditBoxPass.Text.Trim().Length == 0) {
                damEditBoxPass.BackColor = Color.Red;
                damEditBoxPass.Focus();
                return;
            }
            damEditBoxPass.BackColor = originalBackColor;

            // The result comes back directly, so the page waits for the service inside the click
            // handler.
            AccountVerification av = WSClient.Client.UpdateCustomerRecordWithSerialNumber(damEditBoxEmail.Text, damEditBoxPass.Text, serialNumber, ActivationWizard.Product.Version, ActivationWizard.Product.ProductType);

            // Error and NoAccountFound show the same message; any other value returns without a
            // message or an event.
            switch(av) {
                case AccountVerification.Error:
                    damError.Text = DLLInterlokTester.Properties.Resources.AccountVerifError;
                    return;

                case AccountVerification.NoAccountFound:
                    damError.Text = DLLInterlokTester.Properties.Resources.AccountVerifError;
                    return;

                case AccountVerification.Success:
                    break;

                default:
                    return;
            }
            // Reached only on Success.
            damError.Text = "";

            if(OnSuccessfullVerification != null) {
                OnSuccessfullVerification(this, EventArgs.Empty);
            }
        }

        private void WizardAskAccount_Load(object sender, EventArgs e) {
            originalBackColor = damEditBoxPass.BackColor;

            // The handler is attached here, so text set before Load does not change the label's
            // visibility.
            damError.TextChanged += new EventHandler(damError_TextChanged);
            damLabel3.Text = DLLInterlokTester.Properties.Resources.AccountDesc;
        }

        /// <summary>
        /// Visibility follows whether the label has text, and both branches set the colour to red.
        /// </summary>
        private void damError_TextChanged(object sender, EventArgs e) {
            //-----------------------------------------------
            // error message set to visible/invisible
            
            if (damError.Text.Length > 0) {
                damError.Visible = true;
                damError.ForeColor = Color.Red;
            } else {
                damError.Visible = false;
                damError.ForeColor = Color.Red;
            }
        }

        // ------------------------------------------------
        //        Component Designer Code
        // ------------------------------------------------



        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed, else false</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardAskAccount));
            this.damRadioButtonOwnAccount = new DAMControls.DAMRadioButton();
            this.damLabel1 = new DAMControls.DAMLabel();
            this.damLabel2 = new DAMControls.DAMLabel();
            this.damEditBoxEmail = new DAMControls.DAMEditBox();
            this.damEditBoxPass = new DAMControls.DAMEditBox();
            this.damRadioButtonCreateAccount = new DAMControls.DAMRadioButton();
            this.damButtonNext = new DAMControls.DAMButton();
            this.damButtonCancel = new DAMControls.DAMButton();
            this.damLabel3 = new DAMControls.DAMLabel();
            this.damError = new DAMControls.DAMLabel();
            this.SuspendLayout();
            // 
            // damRadioButtonOwnAccount
            // 
            resources.ApplyResources(this.damRadioButtonOwnAccount, "damRadioButtonOwnAccount");
            this.damRadioButtonOwnAccount.Checked = true;
            this.damRadioButtonOwnAccount.ForeColor = System.Drawing.Color.White;
            this.damRadioButtonOwnAccount.Name = "damRadioButtonOwnAccount";
            this.damRadioButtonOwnAccount.TabStop = true;
            this.damRadioButtonOwnAccount.UseVisualStyleBackColor = true;
            // 
            // damLabel1
            // 
            resources.ApplyResources(this.damLabel1, "damLabel1");
            this.damLabel1.BackColor = System.Drawing.Color.Transparent;
            this.damLabel1.ForeColor = System.Drawing.Color.White;
            this.damLabel1.Name = "damLabel1";
            // 
            // damLabel2
            // 
            resources.ApplyResources(this.damLabel2, "damLabel2");
            this.damLabel2.BackColor = System.Drawing.Color.Transparent;
            this.damLabel2.ForeColor = System.Drawing.Color.White;
            this.damLabel2.Name = "damLabel2";
            // 
            // damEditBoxEmail
            // 
            resources.ApplyResources(this.damEditBoxEmail, "damEditBoxEmail");
            this.damEditBoxEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.damEditBoxEmail.ForeColor = System.Drawing.Color.White;
            this.damEditBoxEmail.Name = "damEditBoxEmail";
            // 
            // damEditBoxPass
            // 
            resources.ApplyResources(this.damEditBoxPass, "damEditBoxPass");
            this.damEditBoxPass.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.damEditBoxPass.ForeColor = System.Drawing.Color.White;
            this.damEditBoxPass.Name = "damEditBoxPass";
            this.damEditBoxPass.UseSystemPasswordChar = true;
            // 
            // damRadioButtonCreateAccount
            // 
            resources.ApplyResources(this.damRadioButtonCreateAccount, "damRadioButtonCreateAccount");
            this.damRadioButtonCreateAccount.ForeColor = System.Drawing.Color.White;
            this.damRadioButtonCreateAccount.Name = "damRadioButtonCreateAccount";
            this.damRadioButtonCreateAccount.UseVisualStyleBackColor = true;
            // 
            // damButtonNext
            // 
            resources.ApplyResources(this.damButtonNext, "damButtonNext");
            this.damButtonNext.BackColor = System.Drawing.Color.Gray;
            this.damButtonNext.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.damButtonNext.ForeColor = System.Drawing.Color.White;
            this.damButtonNext.Name = "damButtonNext";
            this.damButtonNext.UseVisualStyleBackColor = false;
            this.damButtonNext.Click += new System.EventHandler(this.damButtonNext_Click);
            // 
            // damButtonCancel
            // 
            resources.ApplyResources(this.damButtonCancel, "damButtonCancel");
            this.damButtonCancel.BackColor = System.Drawing.Color.Gray;
            this.damButtonCancel.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.damButtonCancel.ForeColor = System.Drawing.Color.White;
            this.damButtonCancel.Name = "damButtonCancel";
            this.damButtonCancel.UseVisualStyleBackColor = false;
            this.damButtonCancel.Click += new System.EventHandler(this.damButtonCancel_Click);
            // 
            // damLabel3
            // 
            resources.ApplyResources(this.damLabel3, "damLabel3");
            this.damLabel3.BackColor = System.Drawing.Color.Transparent;
            this.damLabel3.ForeColor = System.Drawing.Color.White;
            this.damLabel3.Name = "damLabel3";
            // 
            // damError
            // 
            resources.ApplyResources(this.damError, "damError");
            this.damError.BackColor = System.Drawing.Color.Transparent;
            this.damError.ForeColor = System.Drawing.Color.White;
            this.damError.Name = "damError";
            // 
            // WizardAskAccount
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.damError);
            this.Controls.Add(this.damLabel3);
            this.Controls.Add(this.damButtonCancel);
            this.Controls.Add(this.damButtonNext);
            this.Controls.Add(this.damRadioButtonCreateAccount);
            this.Controls.Add(this.damEditBoxPass);
            this.Controls.Add(this.damEditBoxEmail);
            this.Controls.Add(this.damLabel2);
            this.Controls.Add(this.damLabel1);
            this.Controls.Add(this.damRadioButtonOwnAccount);
            this.DesiredSize = new System.Drawing.Size(508, 223);
            this.Name = "WizardAskAccount";
            this.Load += new System.EventHandler(this.WizardAskAccount_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DAMControls.DAMRadioButton damRadioButtonOwnAccount;
        private DAMControls.DAMLabel damLabel1;
        private DAMControls.DAMLabel damLabel2;
        private DAMControls.DAMEditBox damEditBoxEmail;
        private DAMControls.DAMEditBox damEditBoxPass;
        private DAMControls.DAMRadioButton damRadioButtonCreateAccount;
        private DAMControls.DAMButton damButtonNext;
        private DAMControls.DAMButton damButtonCancel;
        private DAMControls.DAMLabel damLabel3;
        private DAMControls.DAMLabel damError;
    }
}
