/*
 * Wizard page that releases this machine's license so it can be moved to another machine. On load
 * it reads the stored serial from the registry, preferring the current user over the local
 * machine, and shows it in the serial control. The return button drives a step counter: the first
 * click shows a red warning, and the next click calls Deauthorize. Deauthorize checks the serial,
 * asks the web service to release it, releases the local protection, reactivates from a KillDemo
 * response and deletes the stored serial.
 */
using DAMControls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Services;
using System.Management;
using Microsoft.Win32;
using System.Web;


namespace DLLInterlokTester
{
	public class WizardLicenseTransfer : WizardPageBase
	{
		private DAMLabel damLabel1;
        private DAMButton damButtonReturn;
        private DAMButton damButtonCancel;
        private System.ComponentModel.IContainer components = null;
        private SerialNumber serialNumber1;
        /// <summary>
        /// 0 means the warning has not been shown yet, 1 means it is awaiting confirmation, and 2
        /// means the release is done and the return button is hidden.
        /// </summary>
        private int transferStep = 0;
        public WizardLicenseTransfer() { InitializeComponent();  }
        private void WizardLicenseTransfer_Load(object sender, EventArgs e)
        {
            string sn = "";
            // The current-user key is tried first, and the local-machine key is read only when the
            // current-user key is absent.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(ActivationWizard.Product.LicenseRegKey);
            if (rk == null)
            {
                rk = Registry.LocalMachine.OpenSubKey(ActivationWizard.Product.LicenseRegKey);
            }
			if (rk != null)
            {
                Object oTemp = rk.GetValue("AN");
                if (oTemp != null)
                {
                    sn = (string)oTemp;
                    serialNumber1.SetSerialNumber(sn);
                }
				rk.Close();
            }

            damLabel1.Text = String.Format(Properties.Resources.LicenseTransfertDesc1, ActivationWizard.Product.Name);
            damButtonReturn.Text = String.Format(Properties.Resources.LicenseTransfertDesc2, ActivationWizard.Product.Name);
        }
        private void damButtonCancel_Click(object sender, EventArgs e)
        {
            ParentForm.Close();
        }
        /// <summary>
        /// Returns -1 unless the local protection release ran, in which case it returns that call's
        /// result, where 0 means success. Status text is shown in damLabel1 instead of being
        /// returned.
        /// </summary>
        protected int Deauthorize()
        {
            string sn = serialNumber1.GetSerialNumber();
            int iRet = -1;
            bool bSuccess = false;
            string message = "";
            // The original cursor is restored in finally, so it comes back even when a step
            // throws.
            Cursor saveCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            // Clearing the label lets the catch tell an explained failure, which sets the label
            // before throwing, from an unexpected exception, which leaves it empty and gets the
            // manual activation text.
            damLabel1.Text = "";
            try
            {
                SerialCheckResult sr = ActivationWizard.MatchingApp(sn);
                if (sr != SerialCheckResult.Matching)
                {
                    damLabel1.Text = Properties.Resources.InvalidCode;
                    throw new Exception();
                }
                string strMac = ActivationWizard.Product.GetMachineID();
                // The server must confirm the release before the local protection is touched.
                DeauthReturnValue result = WSClient.Client.Deauthorize(sn, strMac);
                if (result == DeauthReturnValue.OK)
                {
                    iRet = ActivationWizard.Product.SoftwareProtection.DeAuthorize();
                    if (iRet == 0)
                    {
                        DateTime d = DateTime.Today;
                        string strChallenge = ActivationWizard.Product.GetChallengeCode();
                        string strResponse = WSClient.Client.KillDemo(strChallenge, ActivationWizard.Product.Trigram);

                        bool activated = ActivationWizard.Product.ManualActivate(strResponse);

                        // Only the current-user copy of the stored serial is deleted, and passing
                        // false means a missing value does not throw.
                        RegistryKey rk = Registry.CurrentUser.OpenSubKey(ActivationWizard.Product.LicenseRegKey, true);
                        if (rk != null)
                        {
                            rk.DeleteValue("AN", false);
                            rk.Close();
                        }
                        damLabel1.Text = Properties.Resources.TransferSuccess;
                        bSuccess = true;
                    }
                }
                else
                {
                    switch (result)
                    {
                        case DeauthReturnValue.Unknown:
                            message = Properties.Resources.NoInternetConnection;
                            break;
                        case DeauthReturnValue.NoMatch:
                            message = Properties.Resources.MisMatchSerial;
                            break;
                        case DeauthReturnValue.DoesNotExist:
                            message = Properties.Resources.InvalidCode;
                            break;
                    }
                }
                // This also covers a server release followed by a failed local release, and server
                // results outside the switch, where message stays empty and only the failure text
                // shows.
                if (!bSuccess)
                {
                    damLabel1.Text = String.Format("{0}\n{1}",Properties.Resources.TransferFailure, message);
                }
            }
            catch 
            {
                if (damLabel1.Text.Length == 0)
                {
                    damLabel1.Text = String.Format(Properties.Resources.ManualActivationDesc1, ActivationWizard.Product.Name);
                }
            }
            finally
            {
                Cursor = saveCursor;
            }
            return iRet;
        }
        private void damButtonReturn_Click(object sender, EventArgs e)
        {
            string sn = serialNumber1.GetSerialNumber();

            switch(transferStep)
            {
                case 0:
                    // For this product family, an activation number the service reports as an old
                    // film pack stops at an explanation and stays at step 0.
                    if ((int)ActivationWizard.Product.Family == 1001)
                    {
                        if (WSClient.Client.ActivationNumberIsOldFilmPack(sn))
                        {
                            damLabel1.Text = Properties.Resources.FP10NonTransferable;
                            break;
                        }
                    }
                    damLabel1.Text = String.Format(Properties.Resources.LicenseTransfertDesc3, ActivationWizard.Product.Name);
                    damLabel1.ForeColor = Color.Red;
                    damLabel1.Font = new Font(damLabel1.Font, FontStyle.Bold);
                    transferStep = 1;
                    break;
                case 1:
                    // A failed release leaves transferStep at 1, so the next click retries without
                    // showing the warning again.
                    if (Deauthorize() == 0)
                    {
                        // Saved application settings are reset only after a successful release.
                        DLLInterlokTester.Properties.Settings.Default.Reset();                        
                        damButtonReturn.Visible = false;
                        damButtonCancel.Text = Properties.Resources.Quit;
                        transferStep = 2;
                    }
                    break;
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardLicenseTransfer));
            this.damLabel1 = new DAMControls.DAMLabel();
            this.damButtonReturn = new DAMControls.DAMButton();
            this.damButtonCancel = new DAMControls.DAMButton();
            this.serialNumber1 = new DLLInterlokTester.SerialNumber();
            this.SuspendLayout();
            // 
            // damLabel1
            // 
            this.damLabel1.AccessibleDescription = null;
            this.damLabel1.AccessibleName = null;
            resources.ApplyResources(this.damLabel1, "damLabel1");
            this.damLabel1.BackColor = System.Drawing.Color.Transparent;
            this.damLabel1.Font = null;
            this.damLabel1.ForeColor = System.Drawing.Color.White;
            this.damLabel1.Name = "damLabel1";
            // 
            // damButtonReturn
            // 
            this.damButtonReturn.AccessibleDescription = null;
            this.damButtonReturn.AccessibleName = null;
            resources.ApplyResources(this.damButtonReturn, "damButtonReturn");
            this.damButtonReturn.BackColor = System.Drawing.Color.Gray;
            this.damButtonReturn.BackgroundImage = null;
            this.damButtonReturn.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.damButtonReturn.Font = null;
            this.damButtonReturn.ForeColor = System.Drawing.Color.White;
            this.damButtonReturn.Name = "damButtonReturn";
            this.damButtonReturn.UseVisualStyleBackColor = false;
            this.damButtonReturn.Click += new System.EventHandler(this.damButtonReturn_Click);
            // 
            // damButtonCancel
            // 
            this.damButtonCancel.AccessibleDescription = null;
            this.damButtonCancel.AccessibleName = null;
            resources.ApplyResources(this.damButtonCancel, "damButtonCancel");
            this.damButtonCancel.BackColor = System.Drawing.Color.Gray;
            this.damButtonCancel.BackgroundImage = null;
            this.damButtonCancel.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.damButtonCancel.Font = null;
            this.damButtonCancel.ForeColor = System.Drawing.Color.White;
            this.damButtonCancel.Name = "damButtonCancel";
            this.damButtonCancel.UseVisualStyleBackColor = false;
            this.damButtonCancel.Click += new System.EventHandler(this.damButtonCancel_Click);
            // 
            // serialNumber1
            // 
            this.serialNumber1.AccessibleDescription = null;
            this.serialNumber1.AccessibleName = null;
            resources.ApplyResources(this.serialNumber1, "serialNumber1");
            this.serialNumber1.BackColor = System.Drawing.Color.Transparent;
            this.serialNumber1.BackgroundImage = null;
            this.serialNumber1.Font = null;
            this.serialNumber1.Name = "serialNumber1";
            // 
            // WizardLicenseTransfer
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.serialNumber1);
            this.Controls.Add(this.damButtonCancel);
            this.Controls.Add(this.damButtonReturn);
            this.Controls.Add(this.damLabel1);
            this.DesiredSize = new System.Drawing.Size(508, 223);
            this.Font = null;
            this.Name = "WizardLicenseTransfer";
            this.Load += new System.EventHandler(this.WizardLicenseTransfer_Load);
            this.ResumeLayout(false);

        }

		#endregion

	}
}
