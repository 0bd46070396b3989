/*
 * Runs a multi-page activation wizard for one licensed product, swapping page controls in and out
 * through InstallPanel in response to the pages' events. A serial number entered on the serial
 * page is first classified locally from its leading digits and then confirmed against the
 * activation web service, with an extra OldFilmPack path that compares codes with the activation
 * number stored in the registry. Online activation, demo extension and customer-profile reporting
 * all go through the web service, and a successful activation writes the serial under the
 * product's registry license key. Product, catalog and flag state is static, Product must be set
 * before the form loads, and ExitCode reports the outcome to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Management;
using System.Security.AccessControl;

using System.Text.RegularExpressions;
using LandeZaSoftwareActivation;
using DLLInterlokTester.WebActivationServices;

namespace DLLInterlokTester
{
    public class ActivationWizard : DAMControls.WizardFormPage
    {
		private static LandeZaProduct product = null; 
		private static LandeZaProduct oldFilmPackProd = null;
		private static LandeZaProductCatalog catalog = null;
		private static InvokedBy invokedBy = InvokedBy.LandeZaOpticsPro;
		/// <summary>
		/// Result for the caller: -1 while a demo launch is closing the form, 0 by default, and
		/// ExitRequired when the user quits without activating from certain callers (see
		/// welcome_OnQuit).
		/// </summary>
		public static int ExitCode = 0;
		/// <summary>
		/// Exit code 200, returned when quitting is meant to stop the calling application.
		/// </summary>
		private static readonly int ExitRequired = 200;
		private static bool hasOldFilmPack = false;
		private static bool licenseTransfered = false;
		private static bool demoExpired = false;
		private static bool forced = false;
		/// <summary>
		/// Trigram of the product matched through the OldFilmPack path, or empty; when non-empty,
		/// ActivateSoftware prefixes the serial and may switch Product.
		/// </summary>
		private static string oldFilmPackVariation = "";

		/// <summary>
		/// Maps product trigrams to display names for the mismatch message; being static, it is
		/// refilled with the same keys by every constructor, so duplicates only overwrite.
		/// </summary>
		private static Dictionary<string, string> myProducts = new Dictionary<string, string>();


		/// <summary>
		/// Form size for pages shown inside panelWiz, captured in Load before the first
		/// InstallPanel call so that it can be restored after a full page.
		/// </summary>
		private Size savedSize;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.Panel panelWiz;
		/// <summary>
		/// Remembered so that InstallPanel can remove a full page, which is added to the form
		/// itself rather than to panelWiz.
		/// </summary>
		private DAMControls.WizardPageBase currentPage = null;	
		private RequestedActionType action = RequestedActionType.None; 	
		private WizardWelcome welcome = new WizardWelcome();
		private WizardSerialNumber serial = new WizardSerialNumber();
		private WizardManualActivation manual = new WizardManualActivation();
		private WizardRegistration registration = new WizardRegistration();
		private WizardPurchase purchase = new WizardPurchase();
		private WizardSuccess success = new WizardSuccess();
		private WizardLicenseTransfer transfer = new WizardLicenseTransfer();
		private WizardAskAccount askAccount = new WizardAskAccount();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor of the form
        /// </summary>
        public ActivationWizard()
        {
            InitializeComponent();

			myProducts["OP1"] = "LandeZa Optics Pro Starter";
			myProducts["OP2"] = "LandeZa Optics Pro Standard";
			myProducts["OP3"] = "LandeZa Optics Pro Elite";
			myProducts["FP1"] = "LandeZa FilmPack";

		}

		/// <summary>
		/// The form is loaded
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ActivationWizard_Load(object sender, System.EventArgs e)
		{
			// Product must be assigned before the form is shown; without it the wizard closes
			// immediately.
			if (Product == null)
			{
				Close();
			}
			else
			{
				pictureBoxLogo.Image = product.Image;
				Text = string.Format(Properties.Resources.WizardWelcomeTitle, Product.Name);

				welcome.OnActivate += new EventHandler(GotoActivatePage);
				welcome.OnPurchase += new EventHandler(PurchaseSoftware);
				welcome.OnRequestDemoExtension += new EventHandler(RequestDemoExtension);
				welcome.OnQuit += new EventHandler(welcome_OnQuit);
				welcome.OnLaunch += new EventHandler(welcome_OnLaunch);

				serial.OnValidateSerialNumber += new SerialNumberEventHadler(ActivateSoftware);
				serial.OnCancel += new EventHandler(ReturnToMain);

				manual.OnCancel += new EventHandler(ReturnToMain);
				manual.OnActivationSuccess += new EventHandler(ActivationSuccess);

				registration.OnCancel += new EventHandler(ReturnToMain);
				registration.OnAccountCreated += new EventHandler(registration_OnAccountCreated);
				purchase.OnCancel += new EventHandler(ReturnToMain);
                Product.OnActivate += new ActivationEventHandler(ActivateOnline);
				// Modules products get the FilmPack handlers, whose bodies are empty, so only
				// other families report a profile and launch after online activation.
				if (Product.Family == LandeZaProductFamilyType.Modules)
				{
					Product.OnSuccessfullOnlineActivation += new EventHandler(FilmPackCustomerProfile);
					Product.OnLaunch += new EventHandler(FilmPackLaunch);
				}
				else
				{
					Product.OnSuccessfullOnlineActivation += new EventHandler(OpticsProCustomerProfile);
					Product.OnLaunch += new EventHandler(OpticsProLaunch);
				}

				askAccount.OnCancel += new EventHandler(askAccount_OnCancel);
				askAccount.OnCreateAccount += new EventHandler(askAccount_OnCreateAccount);
				askAccount.OnSuccessfullVerification += new EventHandler(askAccount_OnSuccessfullVerification);

				savedSize = Size;

				// Any request other than Activation opens the license transfer page.
				if (Request == RequestedActionType.Activation)
					InstallPanel(welcome);
				else
					InstallPanel(transfer);
			}
		}

		private void OpticsProLaunch(object sender, EventArgs e)
		{
			// Reads the install path from HKLM and starts the executable there; nothing happens if
			// the key or the value is missing.
			RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\RenmeTia\LandeZaOpticsProv4", false);
			if (rk != null)
			{
				string strExeFile;
				string installPath = (string)rk.GetValue("InstallPath", "");
				rk.Close();

				if (installPath.Length > 0)
				{
					strExeFile = System.IO.Path.Combine(installPath, "LandeZaOpticsPro.exe");
					System.Diagnostics.Process.Start(strExeFile);
				}
			}
		}

		private void FilmPackLaunch(object sender, EventArgs e)
		{
		}

		private void OpticsProCustomerProfile(object sender, EventArgs e)
		{
			try
			{
				// Any exception from the profile report is swallowed, so a failed WMI query or
				// HTTP request never disturbs the activation flow.
				UpdateCustomerProfile(Product.SerialNumber);
			}
			catch
			{
			}
		}

		private void FilmPackCustomerProfile(object sender, EventArgs e)
		{
		}

		private void welcome_OnLaunch(object sender, EventArgs e)
		{
			// Set before Close so that the FormClosing path through welcome_OnQuit sees -1 and
			// resets the code to 0 instead of ExitRequired.
			ExitCode = -1;
			Product.SoftwareProtection.StartDemo();
			Product.SoftwareProtection.CheckDemo();
			Close();
		}

		private void welcome_OnQuit(object sender, System.EventArgs e)
		{
			// Quitting normally yields ExitRequired for a FilmPack product invoked by the host
			// application, and for standalone or plugin callers; every other combination yields 0.
			if (ExitCode != -1)
			{
				ExitCode = 0;
				if ((InvokedBy == InvokedBy.LandeZaOpticsPro) && (Product.Family == LandeZaProductFamilyType.FilmPack))
				{
					ExitCode = ExitRequired;
				}
				else if (InvokedBy == InvokedBy.StandaloneApp)
				{
					ExitCode = ExitRequired;
				}
				else if (InvokedBy == InvokedBy.PhotoshopPlugin)
				{
					ExitCode = ExitRequired;
				}
			}
			else
			{
				ExitCode = 0;
			}
		}

		private void RequestDemoExtension(object sender, System.EventArgs e)
		{
			Cursor curs = Cursor;
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
			bool okForExit = false;
			DemoExtension rec = null;
			DemoExtensionReturnValue rep = DemoExtensionReturnValue.Unknown;
			// Any exception while contacting the service maps to Unknown, which takes the generic
			// error message; rec is therefore non-null whenever an Accepted case is reached.
			try
			{
				string machineID = Product.GetMachineID();
				rec = WSClient.Client.RequestDemoExtension(Product.GetChallengeCode(), machineID, Product.Trigram, Product.Version);
				rep = (DemoExtensionReturnValue)rec.ResponseValue;
			}
			catch
			{
				rep = DemoExtensionReturnValue.Unknown;
			}
			finally
			{
				Cursor = curs;
				string strMess = "";
				MessageBoxIcon type = MessageBoxIcon.Error;
				switch (rep)
				{
					case DemoExtensionReturnValue.Accepted:
					case DemoExtensionReturnValue.AcceptedRecordCreated:
					case DemoExtensionReturnValue.AcceptedRecordUpdated:
						// The server's response code is applied as a manual activation; only when
						// it is accepted does the wizard launch the product and close.
						if (Product.ManualActivate(rec.ResponseCode))
						{
							strMess = Properties.Resources.ExtDemoOK;
							type = MessageBoxIcon.Information;
							okForExit = true;
						}
						else
						{
							strMess = Properties.Resources.ExtDemoFailedCorrectResponseFromServer;
							type = MessageBoxIcon.Error;
						}
						break;
					case DemoExtensionReturnValue.DeniedNoSlotLeft:
						strMess = string.Format(Properties.Resources.ExtDemoFailedNoMoreSlot, Product.Name);
						break;
					case DemoExtensionReturnValue.DeniedWrongVersion:
						strMess = string.Format(Properties.Resources.ExtDemoFailedBadVersion, Product.Name);
						break;
					default:
						strMess = Properties.Resources.ExtDemoFailedGeneric;
						type = MessageBoxIcon.Error;
						break;
				}
				MessageBox.Show(strMess, Product.Name, MessageBoxButtons.OK, type);
				if (okForExit)
				{
					Product.Launch();
					Close();
				}
			}
		}

		private void askAccount_OnSuccessfullVerification(object sender, EventArgs e)
		{
			TryActivate();
		}
		
		private void askAccount_OnCreateAccount(object sender, EventArgs e)
		{
			InstallPanel(registration);
		}

		private void askAccount_OnCancel(object sender, EventArgs e)
		{
			InstallPanel(welcome);
		}

		private void registration_OnAccountCreated(object sender, EventArgs e)
		{
			TryActivate();
		}

		/// <summary>
		/// Used after account verification or creation: it activates with the stored serial and a
		/// fresh challenge code, and falls back to the manual activation page on failure.
		/// </summary>
		private void TryActivate()
		{
			ActivationEventArgs attribues = new ActivationEventArgs();
			attribues.ActivationCode = Product.SerialNumber;
			attribues.ChallengeCode = Product.GetChallengeCode();
			if (Product.Activate(attribues.ActivationCode, attribues.ChallengeCode))
			{
				ActivationSuccess(this, EventArgs.Empty);
			}
			else
			{
				InstallPanel(manual);
			}
		}

		/// <summary>
		/// Goto the activation page to go until product activation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void GotoActivatePage(object sender, System.EventArgs e)
		{
			InstallPanel(serial);
		}

		/// <summary>
		/// Purchase software
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void PurchaseSoftware(object sender, System.EventArgs e)
		{
			// Owners of an old FilmPack are sent to the upgrade address from resources in the
			// default browser instead of the purchase page.
			if( HasOldFilmPack )
			{
				string strFilmPackUrl = Properties.Resources.UpgradeTest;
				System.Diagnostics.Process.Start(strFilmPackUrl);
			}
			else
				InstallPanel(purchase);
		}

		/// <summary>
		/// Called after an activation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ActivationSuccess(object sender, System.EventArgs e)
		{
			// Opens the per-user license key with write rights, creating it if absent, and stores
			// the serial as "AN"; GetStoredOpticsProActivationNumber later reads this same value
			// for the OP1 product.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(Product.LicenseRegKey,
				RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue);
			if (rk == null)
			{
				// Try a creation of the key
				rk = Registry.CurrentUser.CreateSubKey(Product.LicenseRegKey);
			}
			if (rk != null)
			{
				rk.SetValue("AN", Product.SerialNumber, RegistryValueKind.String);
				rk.Close();
			}

			InstallPanel(success);
		}

		/// <summary>
		/// Returns the "AN" value stored under the OP1 product's license key, or an empty string
		/// when the key or the value is missing.
		/// </summary>
		private static string GetStoredOpticsProActivationNumber()
		{
			string activationNum = "";
			LandeZaProduct prod = Catalog.FindProduct("OP1");
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(prod.LicenseRegKey, false);
			if (rk == null)
			{
				return activationNum;
			}
			activationNum = (string)rk.GetValue("AN", "");
			rk.Close();
			return activationNum;
		}

		/// <summary>
		/// Builds a comma-separated list from the .caf files in the install path's data folder,
		/// taking the part of each name before its first underscore; it returns empty when the
		/// install path is not registered.
		/// </summary>
		private static string GetStoredOpticsProModulesList()
		{
			string cafsList = "";
			RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\RenmeTia\LandeZaOpticsProv4", false);
			if (rk == null)
			{
				return cafsList;
			}

			string installPath = (string)rk.GetValue("InstallPath", "");
			rk.Close();
			if (installPath.Length > 0)
			{
				installPath = System.IO.Path.Combine(installPath, "data");

				System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(installPath);
				System.IO.FileInfo[] files = di.GetFiles("*.caf");
				foreach (System.IO.FileInfo file in files)
				{
					if (cafsList.Length > 0)
						cafsList += ",";

					int i = file.Name.IndexOf('_');
					if (i > 0)
					{
						cafsList += file.Name.Substring(0, i - 1);
					}
				}
			}

			return cafsList;
		}

		/// <summary>
		/// Maps the stored language setting's first two letters to a code, for example "French"
		/// gives "fr" and 2; a missing key, a value shorter than two characters or an unlisted
		/// language such as "en" gives the default 3.
		/// </summary>
		public static int GetStoredOpticsProLanguage()
		{
			string lang = "";
			int langCode = 3;
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\LandeZa\LandeZa Optics Pro 4\Settings", false);
			if (rk == null)
			{
				return langCode;
			}
			lang = (string)rk.GetValue("Language", "");
			rk.Close();
			if (lang.Length < 2)
			{
				return langCode;
			}
			lang = lang.ToLower().Substring(0, 2);
			switch (lang)
			{
				case "fr":
					langCode = 2;
					break;
				case "ge":
					langCode = 1;
					break;
				case "ja":
					langCode = 4;
					break;
			}
			return langCode;
		}

        /// <summary>
        /// ACtivate software online
        /// </summary>
        /// <param name="e"></param>
        public bool ActivateOnline(ActivationEventArgs e)
        {
            e.MachineID = e.Product.GetMachineID();

            Cursor curs = Cursor;
            Cursor = Cursors.WaitCursor;
			string server_an = e.ActivationCode;
			e.ResponseCode = WSClient.Client.Authorize(server_an, e.MachineID, e.ChallengeCode);
            bool status = (e.ResponseCode.Length > 0 && e.ResponseCode != "ERROR");
            Cursor = curs;
            return status;
        }

		/// <summary>
		/// Collects display, processor, OS, memory, language and module details into a query string
		/// and sends it with a single GET whose response is ignored; exceptions propagate to the
		/// caller.
		/// </summary>
		public void UpdateCustomerProfile(string strActivationCode)
		{
			Cursor curs = Cursor;
			Cursor = Cursors.WaitCursor;

			System.Text.StringBuilder sb = new StringBuilder("http://activation.example/WS2/custprofex.aspx?");
			sb.AppendFormat("an={0}", strActivationCode);

			// get display info
			Screen[] screens = Screen.AllScreens;
			int nbr = 0;
			ManagementClass vc = new ManagementClass("Win32_VideoController");
			ManagementObjectCollection vcc = vc.GetInstances();
			// At most two adapter captions are kept; with several screens and a single adapter,
			// the first caption is reported twice.
			string[] v = new String[2];

			foreach (ManagementObject mo in vcc)
			{
				if (nbr == 2) // with more than two adapters, quit
					break;
				v[nbr++] = (string)mo["Caption"];
			}
			if (screens.Length > 1 && v[1] == null) // safety test
			{
				v[1] = v[0]; // no default value for the video adapter, but we report the first
			}
			nbr = 0;
			string dispList = "";
			foreach (Screen scr in screens)
			{
				if (nbr == 2) // with more than two monitors, quit
					break;
				nbr++;
				if (dispList.Length > 0)
					dispList += ";";
				dispList += string.Format("{0}x{1}", scr.Bounds.Width, scr.Bounds.Height);
			}
			// For example, two 1920x1080 screens on one adapter "X" give
			// "&disp=2;1920x1080;1920x1080;X;X".
			sb.AppendFormat("&disp={0};{1};{2};{3}", screens.Length, dispList, v[0], v[1]);

			// get processor info
			sb.AppendFormat("&proc={0}", Environment.ProcessorCount); // nb of procs
			ManagementClass pc = new ManagementClass("Win32_Processor");
			ManagementObjectCollection pcc = pc.GetInstances();
			foreach (ManagementObject mo in pcc)
			{
				string arch = "Unknown";
				// Architecture values follow the Win32_Processor numbering; unlisted values report
				// "Unknown", and only the first processor is appended after the processor count.
				switch ((ushort)mo["Architecture"])
				{
					case 0: arch = "x86"; break;
					case 1: arch = "MIPS"; break;
					case 2: arch = "Alpha"; break;
					case 3: arch = "PowerPC"; break;
					case 6: arch = "Itanium"; break;
					case 9: arch = "x64"; break;
				}
				sb.AppendFormat(";{0};{1}", arch, mo["MaxClockSpeed"]);
				break; // only one processor information
			}

			// get OS info
			int iOs = 0;
			Version osv = Environment.OSVersion.Version;
			// Version 5.0 gives 1, 5.1 and 5.2 give 2, any 6.x gives 3, and every other version
			// gives 0.
			switch (osv.Major)
			{
				case 5:
					switch (osv.Minor)
					{
						case 0 : iOs = 1; break;
						case 1 :
						case 2: iOs = 2; break;
					}
					break;
				case 6:
					iOs = 3; break;
			}
			sb.AppendFormat("&os={0}", iOs);

			// get memory status
			ulong mem = 0;
			ManagementClass osc = new ManagementClass("Win32_OperatingSystem");
			ManagementObjectCollection osoc = osc.GetInstances();
			foreach (ManagementObject mo in osoc)
			{
				// For example, 8388608 kB becomes 8192 MB; only the first operating system
				// instance is read.
				mem = (ulong)mo["TotalVisibleMemorySize"]; // en kB
				mem /= 1024; // en MB
				sb.AppendFormat("&mem={0}", mem);
				break; // un seul ordinateur !
			}

			// get LandeZa language, OS language and region
			sb.AppendFormat("&lang={0};{1}&region={2}&vers=4.5&plt=1&cafs={3}",
				CultureInfo.CurrentCulture.ThreeLetterISOLanguageName,
				GetStoredOpticsProLanguage(),
				RegionInfo.CurrentRegion.DisplayName,
				GetStoredOpticsProModulesList());
			System.Net.WebClient wc = new System.Net.WebClient();
			Uri url = new Uri(sb.ToString());
			wc.DownloadData(url);

			Cursor = curs;
		}

		/// <summary>
		/// Classifies the serial locally first and returns any non-matching local result unchanged;
		/// only a locally matching serial is re-checked with the service, which then decides the
		/// final result.
		/// </summary>
		public static SerialCheckResult MatchingApp(string strSerialNumber)
		{
			SerialCheckResult nResult = MatchingAppLocal(strSerialNumber);
			if (nResult != SerialCheckResult.Matching)
				return nResult;

			nResult = SerialCheckResult.NotMatching;

			ActivationNumberStatus httpResult =
				WSClient.Client.GetSoftwareVariation(strSerialNumber);
			string prodTri = "";
			switch (httpResult)
			{
				case ActivationNumberStatus.Invalid :
					nResult = SerialCheckResult.Invalid;
					break;
				case ActivationNumberStatus.CommunicationError:
					nResult = SerialCheckResult.Error;
					break;
				case ActivationNumberStatus.Elite:
					prodTri = "OP3";
					break;
				case ActivationNumberStatus.Standard:
					prodTri = "OP2";
					break;
				case ActivationNumberStatus.Starter:
					prodTri = "OP1";
					break;
				case ActivationNumberStatus.FilmPack:
					prodTri = "FP1";
					// A serial reported as a current FilmPack clears any old FilmPack product
					// selected earlier.
					OldFilmPack = null;
					HasOldFilmPack = false;
					break;
				case ActivationNumberStatus.OldFilmPack:
					// only few months could make this possible
					prodTri = "FP1";
					break;
			}
			if (Product.Trigram == prodTri)
				nResult = SerialCheckResult.Matching;

			// for this case, we do not have an available software variation
			// we have an old filmpack, must be checked
			// to known if there is no resolution for this serial number
			oldFilmPackVariation = "";
			if (nResult == SerialCheckResult.NotMatching)
			{
				bool isOldFilmPack = false;
				// An old FilmPack serial is accepted when no activation number is stored, when its
				// A1 code equals the stored number, or when both yield the same A1 code.
				if (WSClient.Client.ActivationNumberIsOldFilmPack(strSerialNumber))
				{
					string storedAN = GetStoredOpticsProActivationNumber();
					if (storedAN.Length == 0)
					{
						isOldFilmPack = true;
					}
					else
					{
						string a1 = WSClient.Client.GetA1Code(strSerialNumber);
						if (string.Compare(a1, storedAN, true) == 0)
						{
							isOldFilmPack = true;
						}
						else
						{
							string a2 = WSClient.Client.GetA1Code(storedAN);
							if (string.Compare(a1, a2, true) == 0)
							{
								isOldFilmPack = true;
							}
							else // simple version of FP :-(
							{
								isOldFilmPack = false;
							}
						}
					}
					if (isOldFilmPack)
					{
						nResult = SerialCheckResult.Matching;
						oldFilmPackVariation = prodTri;
					}
				}
				if (!isOldFilmPack)
				{
					string strMess = "";
					try
					{
						// When prodTri is empty or not in the dictionary, the lookup throws and
						// the catch suppresses the message entirely.
						string detProd = myProducts[Product.Trigram];
						string httpProd = myProducts[prodTri];
						strMess =
						    string.Format(Properties.Resources.MisMatchApp, httpProd, detProd);
						MessageBox.Show(strMess, Properties.Resources.Error, MessageBoxButtons.OK,
						    MessageBoxIcon.Error);
					}
					catch
					{
					}
				}
			}

			return nResult;
		}

		/// <summary>
		/// Requires at least four characters: "00" followed by 01 gives Starter, 02 gives Standard
		/// and 03 to 10 gives Elite; a leading "01" gives FilmPack and "02" gives OldFilmPack, and
		/// anything else stays NotMatching.
		/// </summary>
		private static SerialCheckResult MatchingAppLocal(string strSerialNumber)
		{
			SerialCheckResult nResult = SerialCheckResult.NotMatching;
			// For example, "0003..." gives head "00" and tail "03", so c is 3, which maps to Elite
			// and "OP3".
			string head = strSerialNumber.Substring(0, 2);
			string tail = strSerialNumber.Substring(2, 2);
			ActivationNumberStatus nas = ActivationNumberStatus.Unknown;
			if (head == "00")
			{
				int c;
				if (int.TryParse(tail, out c))
				{
					switch (c)
					{
						case 1:
							nas = ActivationNumberStatus.Starter;
							break;
						case 2:
							nas = ActivationNumberStatus.Standard;
							break;
						default:
							if (c >= 3 && c <= 10)
							{
								nas = ActivationNumberStatus.Elite;
							}
							break;
					}
				}
			}
			else
			{
				switch (head)
				{
					case "01":
						nas = ActivationNumberStatus.FilmPack;
						break;
					case "02":
						nas = ActivationNumberStatus.OldFilmPack;
						break;
				}
			}
			string prodTri = "";
			switch (nas)
			{
				case ActivationNumberStatus.Invalid:
					nResult = SerialCheckResult.Invalid;
					break;
				case ActivationNumberStatus.CommunicationError:
					nResult = SerialCheckResult.Error;
					break;
				case ActivationNumberStatus.Elite:
					prodTri = "OP3";
					break;
				case ActivationNumberStatus.Standard:
					prodTri = "OP2";
					break;
				case ActivationNumberStatus.Starter:
					prodTri = "OP1";
					break;
				case ActivationNumberStatus.FilmPack:
					prodTri = "FP1";
					OldFilmPack = null;
					HasOldFilmPack = false;
					break;
				case ActivationNumberStatus.OldFilmPack:
					// only few months could make this possible
					prodTri = "FP1";
					break;
			}
			if (Product.Trigram == prodTri)
				nResult = SerialCheckResult.Matching;

			// for this case, we do not have an available software variation
			// we have an old filmpack, must be checked
			// to known if there is no resolution for this serial number
			oldFilmPackVariation = "";
			if (nResult == SerialCheckResult.NotMatching)
			{
				bool isOldFilmPack = false;
				// Unlike MatchingApp, the mismatch message appears here only when the serial could
				// be a FilmPack key, and the A1 codes are computed locally instead of by the
				// service.
				if (FilmPackKeyGenerator.CouldBeFilmPackKey(strSerialNumber))
				{
					string storedAN = GetStoredOpticsProActivationNumber();
					if (storedAN.Length == 0)
					{
						isOldFilmPack = true;
					}
					else
					{
						string a1 = FilmPackKeyGenerator.ActivationCodeFromFilmPackKey(strSerialNumber);
						if (string.Compare(a1, storedAN, true) == 0)
						{
							isOldFilmPack = true;
						}
						else
						{
							string a2 = FilmPackKeyGenerator.ActivationCodeFromFilmPackKey(storedAN);
							if (string.Compare(a1, a2, true) == 0)
							{
								isOldFilmPack = true;
							}
							else // simple version of FP :-(
							{
								isOldFilmPack = false;
							}
						}
					}
					if (isOldFilmPack)
					{
						nResult = SerialCheckResult.Matching;
						oldFilmPackVariation = prodTri;
					}
					if (!isOldFilmPack)
					{
						string strMess = "";
						try
						{
							string detProd = myProducts[Product.Trigram];
							string httpProd = myProducts[prodTri];
							strMess =
							    string.Format(Properties.Resources.MisMatchApp, httpProd, detProd);
							MessageBox.Show(strMess, Properties.Resources.Error, MessageBoxButtons.OK,
							    MessageBoxIcon.Error);
						}
						catch
						{
						}
					}
				}
			}

			return nResult;
		}

		/// <summary>
		/// Activate the software from a serial number
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ActivateSoftware(object sender, SerialNumberEventArgs e)
		{
			// NotMatching marks the serial page invalid, and a service error sends the user to
			// manual activation; every other result continues to the activation status check.
			SerialCheckResult mSerialMatching = MatchingApp(e.SerialNumber);
			if (mSerialMatching == SerialCheckResult.NotMatching)
			{
				// the software does not correspond to the activation number
				serial.Invalid = true;
				return;
			}
			else if (mSerialMatching == SerialCheckResult.Error)
			{
				serial.Invalid = false;
				InstallPanel(manual);
				return;
			}

			bool mValid = true;
			string strActivationCode = e.SerialNumber;
			// Serials accepted through the OldFilmPack path are sent with the "[LEGACYFP]" prefix,
			// both for the status check and for activation.
			if (oldFilmPackVariation.Length > 0)
			{
				strActivationCode = "[LEGACYFP]" + strActivationCode;
			}
			ActivationNumberStatus status = 
				WSClient.Client.GetActivationStatus(strActivationCode);
			// Only CanActivate keeps the serial valid; every other status, including communication
			// errors, rejects it.
			switch (status)
			{
				case ActivationNumberStatus.Invalid:
				case ActivationNumberStatus.MaximumActivationsReached:
					mValid = false;
					break;
				case ActivationNumberStatus.CanActivate:
					break;
				case ActivationNumberStatus.CommunicationError:
				default:
					mValid = false;
					break;
			}
			serial.ActivationStatus = status;

			if (mValid)
			{
				// The support type is queried with the unprefixed serial, and a Starter result
				// diverts to the account page before any activation.
				status = WSClient.Client.GetSupportType(e.SerialNumber);
			}

			if (status == ActivationNumberStatus.Starter)
			{
				askAccount.SerialNumber = e.SerialNumber;
				InstallPanel(askAccount);
			}
			else if (mValid)
			{
				serial.Invalid = false;
				LandeZaProduct objProduct;
				if (Product.Family == LandeZaProductFamilyType.Modules)
				{
					if (HasOldFilmPack)
					{
						objProduct = OldFilmPack;
					}
					else
					{
						if (oldFilmPackVariation.Length > 0)
						{
							// Switches the static Product to the catalog entry for the matched
							// variation; only OnActivate is rewired, so the new product gets no
							// profile or launch handlers.
							Product.CloseProtection();

							Product = FindProduct(oldFilmPackVariation);
							Product.OpenProtection();
							Product.SerialNumber = e.SerialNumber;
							Product.OnActivate += new ActivationEventHandler(ActivateOnline);


							objProduct = Product;
						}
						else
						{
							objProduct = Product;
						}
					}
				}
				else
				{
					objProduct = Product;
				}

					if (!objProduct.Activate(strActivationCode))
					{
						// A failed activation returns owners of an old FilmPack to the welcome
						// page and everyone else to manual activation.
						if (HasOldFilmPack)
						{
							InstallPanel(welcome);
						}
						else
						{
							InstallPanel(manual);
						}
					}
					else
					{
						ActivationSuccess(this, EventArgs.Empty);
					}
			}
			else
			{
				serial.Invalid = true;
			}
		}

		public static LandeZaProduct FindProduct(string prodTrigram)
		{
			return Catalog.FindProduct(prodTrigram);
		}

		/// <summary>
		/// Creates the catalog lazily on first access and shares it across all wizard instances.
		/// </summary>
		public static LandeZaProductCatalog Catalog
		{
			get
			{
				if (catalog == null)
				{
					catalog = new LandeZaProductCatalog();
				}
				return catalog;
			}
		}

		/// <summary>
		/// Go back to main page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ReturnToMain(object sender, System.EventArgs e)
		{
			InstallPanel(welcome);
		}

		#region Main wizard
		/// <summary>
		/// Install a new page in the interface
		/// </summary>
		/// <param name="thePage"></param>
		public void InstallPanel(DAMControls.WizardPageBase thePage)
		{
			// A full page lives in the form's own Controls, so it must be removed there, while a
			// panel page is dropped by the Clear below.
			if (currentPage != null)
			{
				if (currentPage.FullPage)
				{
					Controls.Remove(currentPage);
				}
			}
			panelWiz.Controls.Clear();

			thePage.Dock = DockStyle.Fill;

			// Panel pages restore the saved size with the logo visible; full pages hide the panel
			// and logo and resize the form to the page's DesiredSize.
			if (!thePage.FullPage)
			{
				panelWiz.Controls.Add(thePage);
				panelWiz.Visible = true;
				pictureBoxLogo.Visible = true;
				Size = savedSize;
			}
			else
			{
				panelWiz.Visible = false;
				pictureBoxLogo.Visible = false;
				Controls.Add(thePage);
				Size = thePage.DesiredSize;
			}
			thePage.Dock = DockStyle.Fill;
			currentPage = thePage;
		}

		public static LandeZaProduct Product
		{
			get { return product; }
			set { product = value; }
		}

		public static LandeZaProduct OldFilmPack
		{
			get { return oldFilmPackProd; }
			set { oldFilmPackProd = value; }
		}

		public static bool HasOldFilmPack
		{
			get { return hasOldFilmPack; }
			set { hasOldFilmPack = value; }
		}

		public static bool DemoExpired
		{
			get { return demoExpired; }
			set { demoExpired = value; }
		}

		public static bool LicenseTransfered
		{
			get { return licenseTransfered; }
			set { licenseTransfered = value; }
		}

		public static bool Forced
		{
			get { return forced; }
			set { forced = value; }
		}

		public static InvokedBy InvokedBy
		{
			get { return invokedBy; }
			set { invokedBy = value; }
		}

		public RequestedActionType Request
		{
			get { return action; }
			set { action = value; }
		}

		/// <summary>
		/// Builds a service client whose authentication header carries the fixed user and password
		/// set here.
		/// </summary>
		public static LandeZaWebService CreateWSClient()
		{
			LandeZaWebService client = new LandeZaWebService();
			client.AuthHeaderValue = new AuthHeader();
			client.AuthHeaderValue.User = "YOUR_SERVICE_USER";
			client.AuthHeaderValue.Password = "YOUR_SERVICE_PASSWORD";
			return client;
		}

		private void ActivationWizard_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				Close();
			}
		}

		private void ActivationWizard_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window, including through Close calls in this class, runs the quit logic
			// to set ExitCode.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				welcome_OnQuit(this, EventArgs.Empty);
			}
		}


		#region Regular expression

		public static bool IsEmail(string Email)
		{
			string sEmailRegEx =
				"^([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
			Regex re = new Regex(sEmailRegEx);
			if (re.IsMatch(Email))
				return (true);
			else
				return (false);
		}

		#endregion

		#region IDispose implementation
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion

#endregion

#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::DLLInterlokTester.ActivationWizard));
            this.pictureBoxLogo = new global::System.Windows.Forms.PictureBox();
            this.panelWiz = new global::System.Windows.Forms.Panel();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            // 
            // panelWiz
            // 
            resources.ApplyResources(this.panelWiz, "panelWiz");
            this.panelWiz.Name = "panelWiz";
            // 
            // ActivationWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelWiz);
            this.Controls.Add(this.pictureBoxLogo);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationWizard";
            this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
            this.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.ActivationWizard_KeyPress);
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.ActivationWizard_FormClosing);
            this.Load += new global::System.EventHandler(this.ActivationWizard_Load);
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
        }
#endregion
    }
}
