using System;
using System.Reflection;
using System.Windows.Forms;
using ActivationWrapper;
using DLLInterlokTester;
using LandeZaSoftwareActivation;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The activation wizard's start (Program.Main), the licence refusal seen through
    /// LandeZaProduct and the rules Program and ActivationWizard rest on.
    /// </summary>
    public class WizardCoreTests
    {
        static readonly Assembly wizardAssembly = typeof(ActivationWizard).Assembly;

        /// <summary>
        /// Runs Program.Main with args. A timer closes any wizard that Main shows (as the user
        /// closing the window does) and reports the page it had installed.
        /// </summary>
        static int RunMain(string[] args, out string shownPage)
        {
            string page = null;
            Timer t = new Timer();
            t.Interval = 500;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    ActivationWizard w = f as ActivationWizard;
                    if (w == null) continue;
                    t.Stop();
                    object current = typeof(ActivationWizard).GetField("currentPage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
                    page = current == null ? "" : current.GetType().Name;
                    w.Close();
                    return;
                }
            };
            t.Start();
            MethodInfo main = wizardAssembly.GetType("DLLInterlokTester.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            int rc;
            try
            {
                rc = (int)main.Invoke(null, new object[] { args });
            }
            finally
            {
                t.Stop();
                t.Dispose();
            }
            shownPage = page;
            return rc;
        }

        static void SetDoNotShowAgainFP(bool value)
        {
            Type settings = wizardAssembly.GetType("DLLInterlokTester.Properties.Settings");
            object def = settings.GetProperty("Default").GetValue(null, null);
            settings.GetProperty("DoNotShowAgainFP").SetValue(def, value, null);
        }

        [Fact]
        public void MainArgumentsAndExitCodes()
        {
            string page;
            // No action flag, no UID, unknown UID: exit 0 and no window.
            Assert.Equal(0, RunMain(new string[0], out page)); Assert.Null(page);
            Assert.Equal(0, RunMain(new[] { "FP1" }, out page)); Assert.Null(page);
            Assert.Equal(0, RunMain(new[] { "-a" }, out page)); Assert.Null(page);
            Assert.Equal(0, RunMain(new[] { "-a", "XX9" }, out page)); Assert.Null(page);
            // -h: the protection is checked but no wizard is shown.
            Assert.Equal(0, RunMain(new[] { "-a", "FP1", "-h" }, out page)); Assert.Null(page);

            // -a FP1: the welcome page; closing it from FilmPack started by Optics Pro gives 200.
            ActivationWizard.ExitCode = 0;
            Assert.Equal(200, RunMain(new[] { "-a", "FP1" }, out page));
            Assert.Equal("WizardWelcome", page);
            Assert.Equal(InvokedBy.LandeZaOpticsPro, ActivationWizard.InvokedBy);
            // -t FP1: the transfer page, and -t sets Forced.
            Assert.Equal(200, RunMain(new[] { "-t", "FP1" }, out page));
            Assert.Equal("WizardLicenseTransfer", page);
            Assert.True(ActivationWizard.Forced);

            // "Do not show again" for FilmPack: 100 and no window, unless forced by -f.
            SetDoNotShowAgainFP(true);
            try
            {
                ActivationWizard.Forced = false;
                Assert.Equal(100, RunMain(new[] { "-a", "FP1" }, out page)); Assert.Null(page);
                Assert.Equal(200, RunMain(new[] { "-a", "FP1", "-f" }, out page));
                Assert.Equal("WizardWelcome", page);
            }
            finally
            {
                SetDoNotShowAgainFP(false);
            }

            // Optics Pro started by itself quits with 0; the standalone app (/2) with 200.
            System.Globalization.CultureInfo c = System.Threading.Thread.CurrentThread.CurrentCulture, uc = System.Threading.Thread.CurrentThread.CurrentUICulture;
            try
            {
                Assert.Equal(0, RunMain(new[] { "-a", "OP2" }, out page));
                Assert.Equal("WizardWelcome", page);
                Assert.Equal(200, RunMain(new[] { "-a", "OP2", "/2" }, out page));
                Assert.Equal(InvokedBy.StandaloneApp, ActivationWizard.InvokedBy);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = c;
                System.Threading.Thread.CurrentThread.CurrentUICulture = uc;
            }
        }

        [Fact]
        public void LicenceIsRefusedThroughTheProduct()
        {
            // FilmPack is the family the transfer page reads as 1001, reached as Modules too.
            LandeZaProduct fp = ActivationWizard.Catalog.FindProduct("FP1");
            Assert.Equal(1001, (int)fp.Family);
            Assert.Equal(LandeZaProductFamilyType.Modules, fp.Family);
            Assert.Null(ActivationWizard.Catalog.FindProduct("FP2"));

            // A product from a fresh catalog, so no wizard run of another test has attached its
            // online activation handler to it.
            LandeZaProduct p = new LandeZaProductCatalog().FindProduct("OP3");

            Assert.Equal(0, p.OpenProtection());
            try
            {
                Assert.Equal(AuthorizationState.NotAuthorized, p.IsAuthorized());
                Assert.False(p.IsOptionSupported(10));
                Assert.NotEqual("", p.GetChallengeCode());
                Assert.NotEqual("", p.GetMachineID());
                Assert.False(p.ManualActivate("ABCD-EFGH-IJKL-MNOP"));

                // Online activation: the handler is asked and answers a made-up response code,
                // which the licence library refuses, so no success is raised.
                bool asked = false, succeeded = false;
                ActivationEventHandler h = delegate (ActivationEventArgs e)
                {
                    asked = e.Product == p && e.ActivationCode == "0100-1111-2222-3333-4444" && e.ChallengeCode.Length > 0;
                    e.ResponseCode = "ABCD-EFGH-IJKL-MNOP";
                    return true;
                };
                EventHandler s = delegate { succeeded = true; };
                p.OnActivate += h;
                p.OnSuccessfullOnlineActivation += s;
                try
                {
                    Assert.False(p.Activate("0100-1111-2222-3333-4444"));
                }
                finally
                {
                    p.OnActivate -= h;
                    p.OnSuccessfullOnlineActivation -= s;
                }
                Assert.True(asked);
                Assert.False(succeeded);
                Assert.Equal(AuthorizationState.NotAuthorized, p.IsAuthorized());
            }
            finally
            {
                LandeZaProduct.ClosePendingProtections();
            }
            // Closed: the licence library no longer gives a challenge.
            Assert.Equal("", p.GetChallengeCode());
        }

        [Fact]
        public void GetStoredOpticsProLanguage_ReadsTheFirstTwoLetters()
        {
            const string key = @"Software\LandeZa\LandeZa Optics Pro 4\Settings";
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            Assert.Equal(3, ActivationWizard.GetStoredOpticsProLanguage());
            try
            {
                string[] values = { "French", "German", "JAPANESE", "English", "f", "" };
                int[] expected = { 2, 1, 4, 3, 3, 3 };
                for (int i = 0; i < values.Length; i++)
                {
                    using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(key))
                        rk.SetValue("Language", values[i]);
                    Assert.Equal(expected[i], ActivationWizard.GetStoredOpticsProLanguage());
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void MatchingAppLocal_PrefixesAndOldFilmPackRule()
        {
            MethodInfo m = typeof(ActivationWizard).GetMethod("MatchingAppLocal", BindingFlags.NonPublic | BindingFlags.Static);
            Func<string, string, SerialCheckResult> check = delegate (string uid, string serial)
            {
                ActivationWizard.Product = ActivationWizard.Catalog.FindProduct(uid);
                return (SerialCheckResult)m.Invoke(null, new object[] { serial });
            };
            string anKey = ActivationWizard.Catalog.FindProduct("OP1").LicenseRegKey;
            object savedAN = null;
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(anKey))
                if (rk != null) savedAN = rk.GetValue("AN");
            LandeZaProduct savedProduct = ActivationWizard.Product;
            try
            {
                Assert.Equal(SerialCheckResult.Matching, check("OP1", "0001-AAAA-BBBB-CCCC-DDDD"));
                Assert.Equal(SerialCheckResult.Matching, check("OP2", "0002-AAAA-BBBB-CCCC-DDDD"));
                Assert.Equal(SerialCheckResult.Matching, check("OP3", "0003-AAAA-BBBB-CCCC-DDDD"));
                Assert.Equal(SerialCheckResult.Matching, check("OP3", "0010-AAAA-BBBB-CCCC-DDDD"));
                Assert.Equal(SerialCheckResult.NotMatching, check("OP3", "0011-AAAA-BBBB-CCCC-DDDD"));
                Assert.Equal(SerialCheckResult.NotMatching, check("OP3", "0002-AAAA-BBBB-CCCC-DDDD"));
                Assert.Equal(SerialCheckResult.NotMatching, check("FP1", "0003-AAAA-BBBB-CCCC-DDDD"));
                Assert.Equal(SerialCheckResult.Matching, check("FP1", "0200-AAAA-BBBB-CCCC-DDDD"));
                ActivationWizard.HasOldFilmPack = true;
                Assert.Equal(SerialCheckResult.Matching, check("FP1", "0100-AAAA-BBBB-CCCC-DDDD"));
                Assert.False(ActivationWizard.HasOldFilmPack); // a FilmPack serial clears the old FilmPack

                // A serial that could be an old FilmPack key matches when no number is stored for
                // Optics Pro, or when it decodes to the stored one, and not otherwise.
                string oldKey = "9110-ABCD-EFGH-JKMN-PQRS";
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(anKey))
                    rk.DeleteValue("AN", false);
                Assert.Equal(SerialCheckResult.Matching, check("FP1", oldKey));
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(anKey))
                    rk.SetValue("AN", FilmPackKeyGenerator.ActivationCodeFromFilmPackKey(oldKey).ToLower());
                Assert.Equal(SerialCheckResult.Matching, check("FP1", oldKey));
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(anKey))
                    rk.SetValue("AN", "0003-AAAA-BBBB-CCCC-DDDD");
                Assert.Equal(SerialCheckResult.NotMatching, check("FP1", oldKey));
            }
            finally
            {
                ActivationWizard.Product = savedProduct;
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(anKey))
                {
                    if (savedAN != null) rk.SetValue("AN", savedAN);
                    else rk.DeleteValue("AN", false);
                }
            }
        }
    }
}
