/*
 * Reads command-line switches to choose an action (activation or licence transfer) and a product
 * UID, then opens that product's protection and checks its authorization state to decide whether
 * to run the ActivationWizard form. The wizard is set up through static ActivationWizard fields
 * (Forced, InvokedBy, OldFilmPack, HasOldFilmPack, Product, DemoExpired, LicenseTransfered), so
 * these must be assigned before Application.Run starts it. Several early returns give the default
 * exit code 0. Otherwise the result is either 100 for a suppressed FilmPack launch, 1 when the
 * demo warning was already shown today, or the wizard's own ExitCode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Management;
using System.Collections.Specialized;
using System.Threading;

namespace DLLInterlokTester
{
    static class Program
    {
        [STAThread]
        static int Main(string[] Args)
        {
            // Stays 0 unless the demo check or the wizard changes it; every early return before
            // that gives 0.
            int exitCode = 0;
            int noDataExitCode = 100;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            StringCollection argsList = new StringCollection();
            argsList.AddRange(Args);

            // List order sets precedence: when both -a and -t are passed, Activation wins because
            // the loop stops at its first match.
            List<RequestAction> actions = new List<RequestAction>();
            actions.Add(new RequestAction(RequestedActionType.Activation, "-a"));
            actions.Add(new RequestAction(RequestedActionType.LicenseTransfer, "-t"));

            RequestedActionType requestedAction = RequestedActionType.None;
            foreach (RequestAction a in actions)
            {
                if (argsList.Contains(a.Action))
                {
                    requestedAction = a.Type;
                    break;
                }
            }
            if (requestedAction == RequestedActionType.None) return exitCode;
            if (argsList.Count < 2) return exitCode;

            // The UID is always the second argument, whichever position the action switch takes;
            // for "-t XYZ" the UID is "XYZ".
            string productUID = argsList[1];

            LandeZaSoftwareActivation.LandeZaProduct product = ActivationWizard.Catalog.FindProduct(productUID);
            if (product == null) return exitCode;

            if (product.Family == LandeZaSoftwareActivation.LandeZaProductFamilyType.OpticsPro)
            {
                string cultureName = "";
                // The stored language is an index into this array, so 1 gives "de-DE" and 4 gives
                // "ja-JP". Indices 0 and 3 give an empty name, which CultureInfo treats as the
                // invariant culture.
                string[] cultureNames = { "", "de-DE", "fr-FR", "", "ja-JP" };
                int language = ActivationWizard.GetStoredOpticsProLanguage();
                try
                {
                    // The catch swallows an out-of-range index, so cultureName keeps its initial value
                    // and startup carries on.
                    cultureName = cultureNames[language];
                }
                catch 
                {                    
                }
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureName);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
            }

            bool autoInvoke = true;

            // Holding Ctrl at launch turns off auto-invoke, which skips both the DoNotShowAgainFP
            // early exit and the setting of ActivationWizard.Forced.
            if (Control.ModifierKeys == Keys.Control)
            {
                autoInvoke = false;
            }

            if (autoInvoke)
            {
                if (!(argsList.Contains("-f") || argsList.Contains("-t")))
                {
                    // Only FilmPack launches without -f or -t can return 100, and they do so
                    // before any protection is opened.
                    if (Properties.Settings.Default.DoNotShowAgainFP && product.Family == LandeZaSoftwareActivation.LandeZaProductFamilyType.FilmPack)
                        return noDataExitCode;
                }
                else
                {
                    ActivationWizard.Forced = true;
                }
            }

            // Filmpack can be invoked by LandeZa, Photoshop or manually
            ActivationWizard.InvokedBy = InvokedBy.LandeZaOpticsPro;
            // When both are present, /1 is checked first and takes precedence over /2.
            if (argsList.Contains("/1"))
            {
                ActivationWizard.InvokedBy = InvokedBy.PhotoshopPlugin;
            }
            else
                if (argsList.Contains("/2"))
                    ActivationWizard.InvokedBy = InvokedBy.StandaloneApp;

            // Check if an old FilmPack is installed
            bool oldFilmPackInstalled = false;            
            if (product.Family == LandeZaSoftwareActivation.LandeZaProductFamilyType.FilmPack)
            {
                // Each OpticsPro product whose protection opens is closed again straight away,
                // whether or not it supports the option. The search stops at the first product
                // that supports it.
                foreach (LandeZaSoftwareActivation.LandeZaProduct p in ActivationWizard.Catalog)
                {
                    if (p.Family == LandeZaSoftwareActivation.LandeZaProductFamilyType.OpticsPro)
                    {
                        if (p.OpenProtection() == 0)
                        {
                            if (p.IsOptionSupported(10)) // FP option
                            {
                                oldFilmPackInstalled = true;
                                ActivationWizard.OldFilmPack = p;
                            }
                            p.CloseProtection(); // close the old film pack                        
                            if (oldFilmPackInstalled) break;
                        }
                    }
                }
            }
            ActivationWizard.HasOldFilmPack = oldFilmPackInstalled;

            bool protectionOpened = false;
            bool showDemoWarning = true;
            bool forced = false;
            bool hideWizard = false;
            if (argsList.Contains("-f")) // -- Forced the pop of the Activation Wizard
            {
                forced = true;
            }
            // This sets hideWizard, which later stops the wizard from running even when -f was
            // given.
            if (argsList.Contains("-h")) // hide demo warning
            {
                hideWizard = true;
            }

            // -- getting protection error to handle activation wizard display mode
            int result = product.OpenProtection();
            // A nonzero result leaves protectionOpened false, so the wizard is never shown and the
            // exit code stays 0.
            if (result == 0)
            {
                protectionOpened = true;

                // -- test of the activation process
                ActivationWrapper.AuthorizationState ret = product.IsAuthorized();
                switch (ret)
                {
                    case ActivationWrapper.AuthorizationState.OEMPreActivated:
                        // Returns before ClosePendingProtections, closing only this product's
                        // protection itself.
                        if (requestedAction == RequestedActionType.Activation)
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resources.AlreadyActivated, product.Name));
                            product.SoftwareProtection.CloseProtection();
                            return exitCode;
                        }
                        break;
                    case ActivationWrapper.AuthorizationState.AuthorizedDemo:
                    case ActivationWrapper.AuthorizationState.DemoExpired:
                        string demoAuthorizationLaunchesCheckedKey;
                        ActivationWrapper.DemoStateStruct d;

                        // Any demo state turns the request into Activation, overriding a -t
                        // transfer request.
                        requestedAction = RequestedActionType.Activation;
                        d = product.SoftwareProtection.CheckDemo();
                        // When the demo is forbidden by machine parameters, DemoRemainingDays
                        // keeps whatever value the product already had.
                        if (d.state != ActivationWrapper.DemoState.ForbiddenByMachineParameters)
                        {
                            product.DemoRemainingDays = d.remainingDays;
                        }

                        if (ret == ActivationWrapper.AuthorizationState.AuthorizedDemo)
                        {
                            // Each product has its own setting, so UID "ABC" reads
                            // "LastDemoDateABC". The cast requires that setting to exist and hold
                            // a DateTime.
                            demoAuthorizationLaunchesCheckedKey = string.Format("LastDemoDate{0}", productUID);
                            DateTime lastDemoDate = (DateTime)Properties.Settings.Default[demoAuthorizationLaunchesCheckedKey];

                            // Shows the demo warning at most once a day. A repeat launch on the
                            // same day sets exit code 1 and shows the wizard only if DemoWarning
                            // is Always or -f was passed.
                            if (lastDemoDate == DateTime.Today)
                            {
                                showDemoWarning = product.SoftwareProtection.DemoWarning == ActivationWrapper.DemoWarningDisplay.Always;
                                exitCode = 1;
                            }
                            else
                            {
                                Properties.Settings.Default[demoAuthorizationLaunchesCheckedKey] = DateTime.Today;
                                Properties.Settings.Default.Save();
                            }                                                        
                        }
                        else
                        {
                            // no demo launches left
                            if (d.remainingLaunches == 0)
                            {
                                ActivationWizard.LicenseTransfered = true;
                            }

                            // determines if the demo has expired
                            ActivationWizard.DemoExpired = (product.DemoRemainingDays <= 0 || (d.state == ActivationWrapper.DemoState.demoStateDemoExpired));
                        }
                        break;
                }
            }

            if (protectionOpened)
            {
                if (!(hideWizard))
                {
                    // The wizard runs when the demo warning is due or -f was passed. With no demo
                    // state, showDemoWarning keeps its initial true.
                    if (showDemoWarning || forced)
                    {
                        ActivationWizard w = new ActivationWizard();
                        w.Request = requestedAction;

                        // Product is static and must be assigned before Run. Run blocks until the
                        // form closes, after which the static ExitCode is read.
                        ActivationWizard.Product = product;                        
                        Application.Run(w);
                        exitCode = ActivationWizard.ExitCode;
                        
                    }
                }
            }

            // Every path past the early returns reaches this call, whether or not the product's
            // protection opened or the wizard ran.
            LandeZaSoftwareActivation.LandeZaProduct.ClosePendingProtections();

            return exitCode;
        }
    }
}
