using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ActivationWrapper;

namespace LandeZaSoftwareActivation
{
    /// <summary>
    /// FilmPack and Modules are one family under two names: the module products (FilmPack) are
    /// 1001, the number the licence transfer page and the reseller file name read.
    /// </summary>
    public enum LandeZaProductFamilyType
    {
        OpticsPro = 1000,
        FilmPack = 1001,
        Modules = 1001
    }

    /// <summary>
    /// Handles an online activation request: fills ResponseCode and returns true when the
    /// server gave one.
    /// </summary>
    public delegate bool ActivationEventHandler(ActivationEventArgs e);

    /// <summary>
    /// What an online activation sends and gets back.
    /// </summary>
    public class ActivationEventArgs : EventArgs
    {
        private string activationCode = "";
        private string challengeCode = "";
        private string machineID = "";
        private string responseCode = "";
        private LandeZaProduct product = null;

        public string ActivationCode
        {
            get { return activationCode; }
            set { activationCode = value; }
        }

        public string ChallengeCode
        {
            get { return challengeCode; }
            set { challengeCode = value; }
        }

        public string MachineID
        {
            get { return machineID; }
            set { machineID = value; }
        }

        public string ResponseCode
        {
            get { return responseCode; }
            set { responseCode = value; }
        }

        public LandeZaProduct Product
        {
            get { return product; }
            set { product = value; }
        }
    }

    /// <summary>
    /// The products the wizard knows, found by their UID (trigram).
    /// </summary>
    public class LandeZaProductCatalog : IEnumerable<LandeZaProduct>
    {
        private List<LandeZaProduct> products = new List<LandeZaProduct>();

        public LandeZaProductCatalog()
        {
            products.Add(new LandeZaProduct("OP1", "LandeZa Optics Pro Starter", LandeZaProductFamilyType.OpticsPro, 101,
                "4.5", "Starter", @"Software\RenmeTia\LandeZaOpticsProv4\Activation"));
            products.Add(new LandeZaProduct("OP2", "LandeZa Optics Pro Standard", LandeZaProductFamilyType.OpticsPro, 102,
                "4.5", "Standard", @"Software\RenmeTia\LandeZaOpticsProv4\Activation"));
            products.Add(new LandeZaProduct("OP3", "LandeZa Optics Pro Elite", LandeZaProductFamilyType.OpticsPro, 103,
                "4.5", "Elite", @"Software\RenmeTia\LandeZaOpticsProv4\Activation"));
            products.Add(new LandeZaProduct("FP1", "LandeZa FilmPack", LandeZaProductFamilyType.FilmPack, 201,
                "2.0", "FilmPack", @"Software\RenmeTia\LandeZaFilmPack\Activation"));
        }

        /// <summary>
        /// Returns null for an unknown UID.
        /// </summary>
        public LandeZaProduct FindProduct(string uid)
        {
            foreach (LandeZaProduct p in products)
            {
                if (p.Trigram == uid)
                    return p;
            }
            return null;
        }

        public IEnumerator<LandeZaProduct> GetEnumerator()
        {
            return products.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return products.GetEnumerator();
        }
    }

    /// <summary>
    /// A product and its licence, held by the native licence library through SoftwareProtection.
    /// </summary>
    public class LandeZaProduct
    {
        /// <summary>
        /// Products whose protection is open, closed together by ClosePendingProtections.
        /// </summary>
        private static List<LandeZaProduct> openProducts = new List<LandeZaProduct>();

        private string trigram;
        private string name;
        private LandeZaProductFamilyType family;
        private int productID;
        private string version;
        private string productType;
        private string licenseRegKey;
        private string serialNumber = "";
        private int demoRemainingDays = 0;
        private Image image = null;
        private SoftwareProtection protection = new SoftwareProtection();

        public event ActivationEventHandler OnActivate;
        public event EventHandler OnSuccessfullOnlineActivation;
        public event EventHandler OnLaunch;

        public LandeZaProduct(string trigram, string name, LandeZaProductFamilyType family, int productID,
            string version, string productType, string licenseRegKey)
        {
            this.trigram = trigram;
            this.name = name;
            this.family = family;
            this.productID = productID;
            this.version = version;
            this.productType = productType;
            this.licenseRegKey = licenseRegKey;
        }

        #region Properties

        public string Name
        {
            get { return name; }
        }

        public string Trigram
        {
            get { return trigram; }
        }

        public LandeZaProductFamilyType Family
        {
            get { return family; }
        }

        public string Version
        {
            get { return version; }
        }

        public string ProductType
        {
            get { return productType; }
        }

        /// <summary>
        /// Registry key (below HKCU or HKLM) that holds the activation number as the value "AN".
        /// </summary>
        public string LicenseRegKey
        {
            get { return licenseRegKey; }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public int DemoRemainingDays
        {
            get { return demoRemainingDays; }
            set { demoRemainingDays = value; }
        }

        /// <summary>
        /// The product logo: a blank placeholder.
        /// </summary>
        public Image Image
        {
            get
            {
                if (image == null)
                {
                    image = new Bitmap(16, 16);
                }
                return image;
            }
        }

        public SoftwareProtection SoftwareProtection
        {
            get { return protection; }
        }

        #endregion

        #region Protection

        /// <summary>
        /// Returns the licence library's code, 0 when the protection opened.
        /// </summary>
        public int OpenProtection()
        {
            int result = protection.OpenProtection(productID);
            if (result == 0 && !openProducts.Contains(this))
            {
                openProducts.Add(this);
            }
            return result;
        }

        public void CloseProtection()
        {
            protection.CloseProtection();
            openProducts.Remove(this);
        }

        /// <summary>
        /// Closes the protection of every product still open.
        /// </summary>
        public static void ClosePendingProtections()
        {
            foreach (LandeZaProduct p in openProducts.ToArray())
            {
                p.CloseProtection();
            }
        }

        public AuthorizationState IsAuthorized()
        {
            return protection.IsAuthorized();
        }

        public bool IsOptionSupported(int optionID)
        {
            return protection.CheckOption(optionID) == ProtectionError.kErrorNone;
        }

        public string GetMachineID()
        {
            return protection.GetMachineID();
        }

        public string GetChallengeCode()
        {
            return protection.GetChallengeCode();
        }

        #endregion

        #region Activation

        /// <summary>
        /// Online activation with a fresh challenge code.
        /// </summary>
        public bool Activate(string activationCode)
        {
            return Activate(activationCode, GetChallengeCode());
        }

        /// <summary>
        /// Online activation: OnActivate gets the response code for the activation and challenge
        /// codes, the licence library must accept it, and only then OnSuccessfullOnlineActivation
        /// is raised.
        /// </summary>
        public bool Activate(string activationCode, string challengeCode)
        {
            ActivationEventArgs e = new ActivationEventArgs();
            e.ActivationCode = activationCode;
            e.ChallengeCode = challengeCode;
            e.Product = this;

            if (OnActivate == null || !OnActivate(e))
            {
                return false;
            }
            if (!ManualActivate(e.ResponseCode))
            {
                return false;
            }
            if (OnSuccessfullOnlineActivation != null)
            {
                OnSuccessfullOnlineActivation(this, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// Gives a response code to the licence library; true when it authorizes the product.
        /// </summary>
        public bool ManualActivate(string responseCode)
        {
            return protection.Authorize(responseCode) == 0;
        }

        public void Launch()
        {
            if (OnLaunch != null)
            {
                OnLaunch(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Saves what the activation server needs to compute a response code, to a file the user
        /// chooses.
        /// </summary>
        public void SaveLicenseRequest(string filter)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = filter;
            dlg.FileName = string.Format("{0}_LicenseRequest", trigram);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Product={0}", trigram).AppendLine();
                sb.AppendFormat("Version={0}", version).AppendLine();
                sb.AppendFormat("ActivationNumber={0}", serialNumber).AppendLine();
                sb.AppendFormat("ChallengeCode={0}", GetChallengeCode()).AppendLine();
                sb.AppendFormat("MachineID={0}", GetMachineID()).AppendLine();
                File.WriteAllText(dlg.FileName, sb.ToString());
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Reads a response code from a file the user chooses; empty when the dialog is cancelled.
        /// </summary>
        public string ReadResponseFile(string filter)
        {
            string response = "";
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = filter;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                response = File.ReadAllText(dlg.FileName).Trim();
            }
            dlg.Dispose();
            return response;
        }

        #endregion
    }
}
