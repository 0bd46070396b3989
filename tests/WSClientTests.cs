using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml;
using DLLInterlokTester;
using DLLInterlokTester.WebActivationServices;
using LandeZaSoftwareActivation;
using Xunit;
using Xunit.Sdk;

[assembly: Tests.ActivationServiceAddress]

namespace Tests
{
    /// <summary>
    /// Gives DLLInterlokTester's settings the service address of Tests.dll.config before each
    /// test: under the xunit runner Mono's settings provider reads application settings from no
    /// .config of ours, and no test may reach the address compiled into the settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ActivationServiceAddressAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            WSClientTests.Settings[WSClientTests.UrlSetting] = ActivationServerFixture.Url ?? WSClientTests.ConfiguredUrl;
        }
    }

    /// <summary>
    /// Runs the activation server stand-in (stubs/activationserver/server.py) on a free port while
    /// the tests of the "ActivationServer" collection run; they reach it through Url.
    /// </summary>
    public class ActivationServerFixture : IDisposable
    {
        private Process server;
        private int serverPid;

        /// <summary>
        /// The service address of the running stand-in; null when none runs.
        /// </summary>
        public static string Url;

        public ActivationServerFixture()
        {
            int port = WSClientTests.FreePort();
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "..", "stubs", "activationserver", "server.py"));
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + script + "\" --port " + port);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            server = Process.Start(psi);
            server.ErrorDataReceived += delegate { };
            server.BeginErrorReadLine();
            // Once it listens the server prints its address and its own pid, which differs from
            // server.Id when python3 is a launcher script.
            string line = server.StandardOutput.ReadLine();
            int pidAt = line == null ? -1 : line.LastIndexOf("(pid ");
            if (pidAt < 0)
            {
                Dispose();
                throw new InvalidOperationException("activation server stand-in did not start: " + line);
            }
            serverPid = int.Parse(line.Substring(pidAt + 5).TrimEnd(')'));
            UriBuilder url = new UriBuilder(WSClientTests.ConfiguredUrl);
            url.Port = port;
            Url = url.Uri.ToString();
        }

        public void Dispose()
        {
            Url = null;
            if (server == null)
                return;
            if (serverPid > 0)
            {
                try
                {
                    using (Process p = Process.GetProcessById(serverPid))
                    {
                        p.Kill();
                        p.WaitForExit(5000);
                    }
                }
                catch (ArgumentException)
                {
                    // already gone
                }
            }
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit(5000);
            server.Dispose();
            server = null;
        }
    }

    [CollectionDefinition("ActivationServer")]
    public class ActivationServerCollection : ICollectionFixture<ActivationServerFixture>
    {
    }

    /// <summary>
    /// WSClient through the real LandeZaWebService proxy: the stand-in's refusals as the wizard's
    /// pages read them, and the failed exchange when no server listens.
    /// </summary>
    [Collection("ActivationServer")]
    public class WSClientTests
    {
        public const string UrlSetting = "DLLInterlokTester_WebActivationServices_LandeZaWebService";
        const string FilmPackSerial = "0110-2345-6789-ABCD-EFGH";

        /// <summary>
        /// The service address that Tests.dll.config (tests/App.config) sets.
        /// </summary>
        public static string ConfiguredUrl
        {
            get
            {
                XmlDocument config = new XmlDocument();
                config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                return config.SelectSingleNode("/configuration/applicationSettings/DLLInterlokTester.Properties.Settings/setting[@name='"
                    + UrlSetting + "']/value").InnerText;
            }
        }

        public static ApplicationSettingsBase Settings
        {
            get
            {
                Type t = typeof(ActivationWizard).Assembly.GetType("DLLInterlokTester.Properties.Settings");
                return (ApplicationSettingsBase)t.GetProperty("Default").GetValue(null, null);
            }
        }

        public static string ServiceUrl
        {
            get { return (string)Settings[UrlSetting]; }
        }

        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static object CurrentPage(ActivationWizard wizard)
        {
            return typeof(ActivationWizard).GetField("currentPage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
        }

        /// <summary>
        /// Runs test with FP1 (from a fresh catalog, its protection open) as the wizard's product.
        /// </summary>
        static void WithFilmPack(Action<LandeZaProduct> test)
        {
            LandeZaProduct saved = ActivationWizard.Product;
            LandeZaProduct fp = new LandeZaProductCatalog().FindProduct("FP1");
            Assert.Equal(0, fp.OpenProtection());
            ActivationWizard.Product = fp;
            try
            {
                test(fp);
            }
            finally
            {
                ActivationWizard.Product = saved;
                fp.CloseProtection();
            }
        }

        static SerialNumberEventArgs Serial(string serial)
        {
            SerialNumberEventArgs e = new SerialNumberEventArgs();
            e.SerialNumber = serial;
            return e;
        }

        [Fact]
        public void SerialAndOnlineActivationAreRefusedOnTheSerialPage()
        {
            Assert.StartsWith("http://127.0.0.1:", ServiceUrl);
            WithFilmPack(delegate (LandeZaProduct fp)
            {
                using (ActivationWizard wizard = new ActivationWizard())
                {
                    wizard.GotoActivatePage(null, EventArgs.Empty);
                    WizardSerialNumber page = Assert.IsType<WizardSerialNumber>(CurrentPage(wizard));

                    // The serial fits FP1 locally; the server knows it not: Invalid, and the
                    // serial page stays with its message instead of going to manual activation.
                    Assert.Equal(SerialCheckResult.Invalid, ActivationWizard.MatchingApp(FilmPackSerial));
                    wizard.ActivateSoftware(page, Serial(FilmPackSerial));
                    Assert.Same(page, CurrentPage(wizard));
                    Assert.True(page.Invalid);
                    Assert.Equal(ActivationNumberStatus.Invalid, page.ActivationStatus);

                    // Online activation as the product asks the wizard for it: no response code.
                    ActivationEventArgs e = new ActivationEventArgs();
                    e.Product = fp;
                    e.ActivationCode = FilmPackSerial;
                    e.ChallengeCode = fp.GetChallengeCode();
                    Assert.False(wizard.ActivateOnline(e));
                    Assert.Equal("ERROR", e.ResponseCode);
                    Assert.NotEqual("", e.MachineID);
                }
            });
        }

        [Fact]
        public void DemoExtensionTransferAndAccountAreRefused()
        {
            WithFilmPack(delegate (LandeZaProduct fp)
            {
                WSClient c = WSClient.Client;

                // Demo extension: no demo slot, and no response code for ManualActivate.
                DemoExtension rec = c.RequestDemoExtension(fp.GetChallengeCode(), fp.GetMachineID(), fp.Trigram, fp.Version);
                Assert.Equal(DemoExtensionReturnValue.DeniedNoSlotLeft, (DemoExtensionReturnValue)rec.ResponseValue);
                Assert.Equal("", rec.ResponseCode);

                // Licence transfer: not an old FilmPack key (the warning click goes on), no licence
                // to take back, no code that ends the demo.
                Assert.False(c.ActivationNumberIsOldFilmPack(FilmPackSerial));
                Assert.Equal(DeauthReturnValue.DoesNotExist, c.Deauthorize(FilmPackSerial, fp.GetMachineID()));
                Assert.Equal("", c.KillDemo(fp.GetChallengeCode(), fp.Trigram));

                // Serial lookups: no status, no support type, no activation code for a key.
                Assert.Equal(ActivationNumberStatus.Invalid, c.GetActivationStatus(FilmPackSerial));
                Assert.Equal(ActivationNumberStatus.Invalid, c.GetSupportType(FilmPackSerial));
                Assert.Equal("", c.GetA1Code(FilmPackSerial));

                // Account: no account found, none created for an unknown activation number.
                Assert.Equal(AccountVerification.NoAccountFound,
                    c.UpdateCustomerRecordWithSerialNumber("a@example.org", "secret1", FilmPackSerial, fp.Version, fp.ProductType));
                Assert.Equal(DLLInterlokTester.DBOperationStatusCode.InvalidActivationCode,
                    (DLLInterlokTester.DBOperationStatusCode)c.CreateAccount(new string[] { "a@example.org", "Ann & <Bo>" }, FilmPackSerial));
            });
        }

        [Fact]
        public void NoServerListeningIsAFailedExchange()
        {
            int closedPort = FreePort();
            string saved = ServiceUrl;
            Settings[UrlSetting] = "http://127.0.0.1:" + closedPort + "/WS2/Service.asmx";
            try
            {
                Assert.Equal(closedPort, new Uri(ActivationWizard.CreateWSClient().Url).Port);
                WithFilmPack(delegate (LandeZaProduct fp)
                {
                    using (ActivationWizard wizard = new ActivationWizard())
                    {
                        // The serial page falls back to manual activation.
                        wizard.GotoActivatePage(null, EventArgs.Empty);
                        WizardSerialNumber page = Assert.IsType<WizardSerialNumber>(CurrentPage(wizard));
                        Assert.Equal(SerialCheckResult.Error, ActivationWizard.MatchingApp(FilmPackSerial));
                        wizard.ActivateSoftware(page, Serial(FilmPackSerial));
                        Assert.IsType<WizardManualActivation>(CurrentPage(wizard));
                        Assert.False(page.Invalid);

                        ActivationEventArgs e = new ActivationEventArgs();
                        e.Product = fp;
                        e.ActivationCode = FilmPackSerial;
                        e.ChallengeCode = fp.GetChallengeCode();
                        Assert.False(wizard.ActivateOnline(e));
                        Assert.Equal("", e.ResponseCode);
                    }
                });

                WSClient c = WSClient.Client;
                Assert.Equal(ActivationNumberStatus.CommunicationError, c.GetSoftwareVariation(FilmPackSerial));
                Assert.Equal(ActivationNumberStatus.CommunicationError, c.GetActivationStatus(FilmPackSerial));
                Assert.Equal(ActivationNumberStatus.CommunicationError, c.GetSupportType(FilmPackSerial));
                Assert.False(c.ActivationNumberIsOldFilmPack(FilmPackSerial));
                Assert.Equal("", c.GetA1Code(FilmPackSerial));
                // The demo request says Unknown (generic failure message), the transfer page
                // NoInternetConnection, the account page its error.
                Assert.Equal(DemoExtensionReturnValue.Unknown,
                    (DemoExtensionReturnValue)c.RequestDemoExtension("C", "M", "FP1", "1").ResponseValue);
                Assert.Equal(DeauthReturnValue.Unknown, c.Deauthorize(FilmPackSerial, "M"));
                Assert.Equal("", c.KillDemo("C", "FP1"));
                Assert.Equal(AccountVerification.Error,
                    c.UpdateCustomerRecordWithSerialNumber("a@example.org", "secret1", FilmPackSerial, "1", "1"));
                Assert.Equal(DLLInterlokTester.DBOperationStatusCode.Unknown,
                    (DLLInterlokTester.DBOperationStatusCode)c.CreateAccount(new string[] { "a" }, FilmPackSerial));
            }
            finally
            {
                Settings[UrlSetting] = saved;
            }
        }
    }
}
