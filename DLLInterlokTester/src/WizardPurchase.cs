/*
 * A wizard page that asks the user to buy the product and opens a store web page. When it loads,
 * it builds the message from two resource strings and the product name. It then tries to replace
 * the resource store address with one read from a reseller XML file beside the executable. OK
 * opens the address and then runs the cancel path, so the owner learns about it only through
 * OnCancel. ResellerInfo is the XML shape of that reseller file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using DAMControls;

using DLLInterlokTester.Properties;

namespace DLLInterlokTester
{
    public class WizardPurchase : WizardPageBase
    {
        private DAMLabel damLabel1;
        private DAMButton damButtonCancel;
        private DAMButton damButtonOK;
        /// <summary>
        /// This is the default address; LoadResellerInfo overwrites it when a reseller file
        /// deserializes.
        /// </summary>
        private String urlStore = Resources.PurchaseWebPage;
        private System.ComponentModel.IContainer components = null;

        public EventHandler OnCancel;

        public WizardPurchase()
        {
            InitializeComponent();
        }

        //Methods
        private void damButtonCancel_Click(Object sender, EventArgs e)
        {
            if (OnCancel != null)
                OnCancel(this, EventArgs.Empty);
        }

        private void WizardPurchase_Load(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            // The result is desc1 with the name, an empty line, then desc2 with a trailing line
            // break.
            sb.AppendFormat(Resources.PurchaseMessageDesc1, ActivationWizard.Product.Name);
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine(Resources.PurchaseMessageDesc2);

            damLabel1.Text = sb.ToString();

            LoadResellerInfo();
        }
        private void damButtonOK_Click(Object sender, EventArgs e)
        {
            // Reuses the cancel handler afterwards, so OnCancel fires once the page is opened.
            Process.Start(urlStore);
            damButtonCancel_Click(this, EventArgs.Empty);
        }

        private void LoadResellerInfo()
        {
            // Any failure, such as a missing file or malformed XML, is swallowed, and the current
            // address stays.
            try
            {
                String sFolder = Path.GetDirectoryName(Application.ExecutablePath);
                // The family is cast to its number; for example, a family value of 2 reads
                // Reseller_2.xml from the executable's folder.
                String sResellerPath = Path.Combine(sFolder, String.Format("Reseller_{0}.xml", (int)ActivationWizard.Product.Family));

                using (FileStream s = new FileStream(sResellerPath, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ResellerInfo));

                    ResellerInfo info = (ResellerInfo)serializer.Deserialize(s);

                    // A file with no URL element leaves the property at its empty default, and
                    // that empty string still replaces the address.
                    urlStore = info.URL;
                }


            }
            catch
            { }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardPurchase));
            this.damLabel1 = new DAMLabel();
            this.damButtonCancel = new DAMButton();
            this.damButtonOK = new DAMButton();
            this.SuspendLayout();
            // damLabel1
            this.damLabel1.AccessibleDescription = null;
            this.damLabel1.AccessibleName = null;
            resources.ApplyResources(this.damLabel1, "damLabel1");
            this.damLabel1.BackColor = Color.Transparent;
            this.damLabel1.Font = null;
            this.damLabel1.ForeColor = Color.White;
            this.damLabel1.Name = "damLabel1";
            // damButtonCancel
            this.damButtonCancel.AccessibleDescription = null;
            this.damButtonCancel.AccessibleName = null;
            resources.ApplyResources(this.damButtonCancel, "damButtonCancel");
            this.damButtonCancel.BackColor = Color.Gray;
            this.damButtonCancel.BackgroundImage = null;
            this.damButtonCancel.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonCancel.Font = null;
            this.damButtonCancel.ForeColor = Color.White;
            this.damButtonCancel.Name = "damButtonCancel";
            this.damButtonCancel.UseVisualStyleBackColor = false;
            this.damButtonCancel.Click += new EventHandler(this.damButtonCancel_Click);
            // damButtonOK
            this.damButtonOK.AccessibleDescription = null;
            this.damButtonOK.AccessibleName = null;
            resources.ApplyResources(this.damButtonOK, "damButtonOK");
            this.damButtonOK.BackColor = Color.Gray;
            this.damButtonOK.BackgroundImage = null;
            this.damButtonOK.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonOK.Font = null;
            this.damButtonOK.ForeColor = Color.White;
            this.damButtonOK.Name = "damButtonOK";
            this.damButtonOK.UseVisualStyleBackColor = false;
            this.damButtonOK.Click += new EventHandler(this.damButtonOK_Click);
            // WizardPurchase
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.damButtonOK);
            this.Controls.Add(this.damButtonCancel);
            this.Controls.Add(this.damLabel1);
            this.DesiredSize = new Size(508, 223);
            this.Font = null;
            this.Name = "WizardPurchase";
            this.Load += new EventHandler(this.WizardPurchase_Load);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// XmlSerializer maps the three public read/write properties to elements named Name, ID and
    /// URL. Fields start as empty strings, so missing elements read back as empty.
    /// </summary>
    [Serializable]
    public class ResellerInfo
    {
        private String resellerName = "";
        private String resellerID = "";
        private String resellerURL = "";

        public String Name
        {
            get { return resellerName; }
            set { resellerName = value; }
        }

        public String ID
        {
            get { return resellerID; }
            set { resellerID = value; }
        }

        public String URL
        {
            get { return resellerURL; }
            set { resellerURL = value; }
        }
    }
}
