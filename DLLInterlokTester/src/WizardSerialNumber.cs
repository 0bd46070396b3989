/*
 * Collects a serial number on a wizard page and passes it out through the OnValidateSerialNumber
 * delegate; the page itself only checks that the entry is complete, through serialNumber1.IsValid.
 * A Validate click resets the status, then either refuses an incomplete entry locally or copies
 * the serial into ActivationWizard.Product and raises the delegate. The listener answers by
 * setting ActivationStatus first and Invalid second, because the Invalid setter reads the status
 * when it is set to pick the message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAMControls;

using DLLInterlokTester.Properties;

namespace DLLInterlokTester
{
    /// <summary>
    /// Wizard page where the serial number is typed; a complete serial is handed to
    /// OnValidateSerialNumber, and the wizard answers through Invalid and ActivationStatus.
    /// </summary>
    public class WizardSerialNumber : WizardPageBase
    {
        private DAMLabel damLabel1;
        private SerialNumber serialNumber1;
        private DAMLabel damError;
        private DAMButton damButtonValidate;
        private DAMButton damButtonCancel;
        private System.ComponentModel.IContainer components = null;

        private bool invalid = false;
        /// <summary>
        /// Starts as Unknown, so setting Invalid to true before any status arrives falls to the
        /// default branch and shows the InvalidCode text.
        /// </summary>
        private ActivationNumberStatus activationStatus = ActivationNumberStatus.Unknown;

        /// <summary>
        /// Plain delegate fields rather than events; they stay null until the wizard assigns them,
        /// which is why each raise below checks for null first.
        /// </summary>
        public SerialNumberEventHadler OnValidateSerialNumber;
        public EventHandler OnCancel;

        public WizardSerialNumber()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the wizard after a check; true shows why the serial was refused, read from
        /// ActivationStatus, and false hides the message.
        /// </summary>
        public bool Invalid
        {
            get { return invalid; }
            set
            {
                invalid = value;
                if (invalid)
                {
                    // Example: ActivationStatus set to CommunicationError, then Invalid set to
                    // true, shows NoInternetConnection; setting them in the other order would show
                    // the text for whatever status was stored before.
                    switch (activationStatus)
                    {
                        case ActivationNumberStatus.MaximumActivationsReached:
                            damError.Text = Resources.MaxActivationsReached;
                            break;
                        case ActivationNumberStatus.CommunicationError:
                            damError.Text = Resources.NoInternetConnection;
                            break;
                        default:
                            damError.Text = Resources.InvalidCode;
                            break;
                    }
                }
                damError.Visible = invalid;
            }
        }

        /// <summary>
        /// The server's status of the last serial checked online.
        /// </summary>
        public ActivationNumberStatus ActivationStatus
        {
            get { return activationStatus; }
            set { activationStatus = value; }
        }

        //Methods
        private void WizardSerialNumber_Load(object sender, EventArgs e)
        {
            damLabel1.Text = String.Format(Resources.SerialNumberDesc, ActivationWizard.Product.Name);
        }

        private void damButtonCancel_Click(object sender, EventArgs e)
        {
            if (OnCancel != null)
                OnCancel(this, EventArgs.Empty);
        }

        /// <summary>
        /// An incomplete serial is refused here without asking the wizard. A complete one becomes
        /// the product's serial number, which the wizard stores after a successful activation.
        /// </summary>
        private void damButtonValidate_Click(object sender, EventArgs e)
        {
            // A status from an earlier serial must not explain this one.
            activationStatus = ActivationNumberStatus.Unknown;
            // With the status just reset to Unknown, this local refusal always shows the
            // InvalidCode message, never the connection or maximum-activations one.
            if (!serialNumber1.IsValid())
            {
                Invalid = true;
                return;
            }

            SerialNumberEventArgs args = new SerialNumberEventArgs();
            args.SerialNumber = serialNumber1.GetSerialNumber();
            // The product's serial is replaced before the delegate runs, even when no listener is
            // assigned, so the listener can read it from either place.
            ActivationWizard.Product.SerialNumber = args.SerialNumber;

            // Invalid is not cleared on this path, so a message from an earlier attempt stays
            // visible until the listener sets Invalid again.
            if (OnValidateSerialNumber != null)
                OnValidateSerialNumber(this, args);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardSerialNumber));
            this.damLabel1 = new DAMLabel();
            this.serialNumber1 = new DLLInterlokTester.SerialNumber();
            this.damError = new DAMLabel();
            this.damButtonValidate = new DAMButton();
            this.damButtonCancel = new DAMButton();
            this.SuspendLayout();
            // damLabel1
            resources.ApplyResources(this.damLabel1, "damLabel1");
            this.damLabel1.BackColor = Color.Transparent;
            this.damLabel1.ForeColor = Color.White;
            this.damLabel1.Name = "damLabel1";
            // serialNumber1
            resources.ApplyResources(this.serialNumber1, "serialNumber1");
            this.serialNumber1.BackColor = Color.Transparent;
            this.serialNumber1.Name = "serialNumber1";
            // damError
            resources.ApplyResources(this.damError, "damError");
            this.damError.BackColor = Color.Transparent;
            this.damError.ForeColor = Color.Red;
            this.damError.Name = "damError";
            // damButtonValidate
            resources.ApplyResources(this.damButtonValidate, "damButtonValidate");
            this.damButtonValidate.BackColor = Color.Gray;
            this.damButtonValidate.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonValidate.ForeColor = Color.White;
            this.damButtonValidate.Name = "damButtonValidate";
            this.damButtonValidate.UseVisualStyleBackColor = false;
            this.damButtonValidate.Click += new EventHandler(this.damButtonValidate_Click);
            // damButtonCancel
            resources.ApplyResources(this.damButtonCancel, "damButtonCancel");
            this.damButtonCancel.BackColor = Color.Gray;
            this.damButtonCancel.FlatAppearance.BorderColor = Color.DarkGray;
            this.damButtonCancel.ForeColor = Color.White;
            this.damButtonCancel.Name = "damButtonCancel";
            this.damButtonCancel.UseVisualStyleBackColor = false;
            this.damButtonCancel.Click += new EventHandler(this.damButtonCancel_Click);
            // WizardSerialNumber
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.damButtonCancel);
            this.Controls.Add(this.damButtonValidate);
            this.Controls.Add(this.damError);
            this.Controls.Add(this.serialNumber1);
            this.Controls.Add(this.damLabel1);
            this.DesiredSize = new Size(508, 223);
            this.Name = "WizardSerialNumber";
            this.Load += new EventHandler(this.WizardSerialNumber_Load);
            this.ResumeLayout(false);
        }
    }
}
