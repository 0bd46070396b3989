/*
 * Drives the activation wizard's pages in-process, the way a user would. Each test builds a wizard
 * for one product through WithWizard, reaches private controls and fields by reflection (Get, Ctl,
 * Type) and runs the designer-wired click handlers directly through Click. Message boxes and file
 * dialogs opened inside a click are handled by Answering, whose timer ticks inside the modal loop,
 * answers them and collects their texts; tests compare those texts with resource strings formatted
 * by Res. The class belongs to the ActivationServer collection, so xunit runs it serially with
 * WSClientTests and its web calls reach the local server started by ActivationServerFixture. The
 * wizard's static state and the registry values under LicenseRegKey are shared across tests, so
 * each test resets or restores them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DAMControls;
using DLLInterlokTester;
using LandeZaSoftwareActivation;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The activation wizard's pages as ActivationWizard installs and joins them; the
    /// user's clicks reach each page's own click handler. The web calls go to the activation
    /// server stand-in, which refuses everything.
    /// </summary>
    [Collection("ActivationServer")]
    public class WizardPagesTests
    {
        /// <summary>
        /// Covers instance and static members of every visibility, so private designer fields and
        /// private click handlers are found by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        const string FilmPackSerial = "0110-2345-6789-ABCD-EFGH";

        /// <summary>
        /// Reads the wizard assembly's own resources by manifest name, so expected texts are
        /// resolved for the current UI culture from the same strings the wizard uses.
        /// </summary>
        static readonly ResourceManager Resources =
            new ResourceManager("DLLInterlokTester.Properties.Resources", typeof(ActivationWizard).Assembly);

        static string Res(string key, params object[] args)
        {
            // Fills the {n} placeholders in order, e.g. Res("WelcomeDesc", fp.Name) puts the
            // product name in {0}; a missing key gives a null format string, and string.Format
            // throws on it.
            return string.Format(Resources.GetString(key), args);
        }

        static object Get(object o, string field)
        {
            // GetField with NonPublic does not return private fields declared on a base class, so
            // the loop climbs BaseType itself; the most derived declaration wins.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Any);
                if (f != null)
                    return f.GetValue(o);
            }
            // Reached only when no type in the chain declares the field, so a renamed designer
            // field fails here by name instead of later as a null.
            throw new MissingFieldException(o.GetType().Name, field);
        }

        static Control Ctl(object page, string name)
        {
            // Throws InvalidCastException when the field holds something other than a Control.
            return (Control)Get(page, name);
        }

        static void Type(object page, string name, string text)
        {
            // Sets Text directly; this raises TextChanged but no key events, so only handlers tied
            // to the text itself run.
            Ctl(page, name).Text = text;
        }

        /// <summary>
        /// A click on a page's control: runs the handler the designer wired to it.
        /// </summary>
        static void Click(object page, string handler)
        {
            // Passes the page itself as sender and runs the handler synchronously; the button's
            // Enabled and Visible states are not consulted, so a test can click a button the user
            // could not.
            page.GetType().GetMethod(handler, Any).Invoke(page, new object[] { page, EventArgs.Empty });
        }

        static object Current(ActivationWizard w)
        {
            return Get(w, "currentPage");
        }

        /// <summary>
        /// Types a serial into the five boxes of a page's SerialNumber control, as the user does.
        /// </summary>
        static void TypeSerial(object page, string serial)
        {
            // The field name is the designer name of the page's SerialNumber control, and the same
            // name is used on every page that has one.
            object sn = Get(page, "serialNumber1");
            // Appending "----" guarantees at least five parts: "0110-2345-67" becomes
            // "0110-2345-67----" and splits into 0110, 2345, 67 and four empty parts, so boxes 4
            // and 5 are cleared rather than left with earlier text.
            string[] parts = (serial + "----").Split('-');
            for (int i = 0; i < 5; i++)
                Type(sn, "damEditBox" + (i + 1), parts[i]);
        }

        /// <summary>
        /// Runs action while a timer steps around the modal dialogs it opens: each MessageBox is
        /// answered with answer (its text is returned), each file dialog gets fileName typed in and
        /// its Save/Open button clicked. Reads Mono's dialog forms.
        /// </summary>
        static List<string> Answering(DialogResult answer, string fileName, Action action)
        {
            // Texts are collected in the order the boxes appear; tests compare them with
            // one-element arrays, so a click that shows two boxes, or none, fails.
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and the message loop of a modal dialog
            // still dispatches its ticks, so the handler runs while action is blocked in
            // ShowDialog.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                // Iterates over a copy, because answering a box or clicking a dialog button closes
                // forms and changes OpenForms during the loop.
                foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    // Mono's message box and file dialog are matched by their internal form type
                    // names; msgbox_text is that form's private field holding the shown text.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)Get(f, "msgbox_text"));
                        // Setting DialogResult on a modal form ends its modal loop, and
                        // MessageBox.Show returns this value to the code under test.
                        f.DialogResult = answer;
                    }
                    else if (f.GetType().Name == "DialogForm" && f.Visible)
                        ClickFileDialog(f, "openSaveButton", fileName);
                }
            };
            // Ticks every 100 ms while action runs; a tick with no dialog open does nothing.
            t.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped in finally so this timer cannot answer dialogs opened by code that runs
                // after action, even when action throws.
                t.Stop();
                t.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// Types fileName (unless null) into Mono's file dialog shown by dialogForm and clicks its button.
        /// The dialog draws thumbnails of the images it lists on a thread that holds a lock while it
        /// waits for the UI thread, and its buttons take that lock on the UI thread: a click at that
        /// moment never returns. So the click is made holding the lock.
        /// </summary>
        internal static void ClickFileDialog(Form dialogForm, string button, string fileName)
        {
            // Mono's dialog form keeps the FileDialog it belongs to in its owner field; the file
            // name box and the buttons are fields of that dialog.
            object dialog = Get(dialogForm, "owner");
            object thumbnails = Get(Get(dialog, "mwfFileView"), "thumbCreator");
            // With no thumbnail creator there is nothing to wait for, so a fresh private object is
            // locked and TryEnter succeeds at once.
            object thumbnailLock = thumbnails == null ? new object() : Get(thumbnails, "lockobject");
            // A blocking Enter would hang exactly as the click does; DoEvents lets the UI thread
            // serve the thumbnail thread's pending request until that thread releases the lock.
            while (!System.Threading.Monitor.TryEnter(thumbnailLock))
                Application.DoEvents();
            try
            {
                // A null fileName leaves whatever the dialog already shows, for dialogs that need
                // only the button.
                if (fileName != null)
                    Ctl(dialog, "fileNameComboBox").Text = fileName;
                ((Button)Get(dialog, button)).PerformClick();
            }
            finally
            {
                // Released in finally, so the thumbnail thread is never left waiting on the lock
                // if PerformClick throws.
                System.Threading.Monitor.Exit(thumbnailLock);
            }
        }

        /// <summary>
        /// Shows the wizard for uid as Program does (product from a fresh catalog with its
        /// protection open, started by Optics Pro), runs test, then disposes it.
        /// </summary>
        static void WithWizard(string uid, RequestedActionType request, Action<ActivationWizard, LandeZaProduct> test, int demoDays = 0)
        {
            // The product in place before the test is restored afterwards, so static state does
            // not leak into other tests.
            LandeZaProduct saved = ActivationWizard.Product;
            // A fresh catalog, so no online activation handler attached by an earlier wizard run
            // is on the product.
            LandeZaProduct p = new LandeZaProductCatalog().FindProduct(uid);
            // OpenProtection answers 0 on success; the pages read the challenge and state from the
            // open protection.
            Assert.Equal(0, p.OpenProtection());
            // Set before the wizard is created, so its welcome page already reflects it: 0 gives
            // the expired text and the extension button, 12 the remaining-days text and the launch
            // button.
            p.DemoRemainingDays = demoDays;
            ActivationWizard.Product = p;
            // Static wizard state left by earlier tests or Program runs is reset to a run started
            // by Optics Pro with no old FilmPack, not forced and not expired.
            ActivationWizard.ExitCode = 0;
            ActivationWizard.InvokedBy = InvokedBy.LandeZaOpticsPro;
            ActivationWizard.HasOldFilmPack = false;
            ActivationWizard.OldFilmPack = null;
            ActivationWizard.Forced = false;
            ActivationWizard.DemoExpired = false;
            ActivationWizard w = new ActivationWizard();
            // Set before Show: LicenseTransfer gives WizardLicenseTransfer as the first page and
            // Activation gives WizardWelcome.
            w.Request = request;
            try
            {
                w.Show();
                // Processes the messages queued by Show before the test looks at the wizard's
                // pages and controls.
                Application.DoEvents();
                test(w, p);
            }
            finally
            {
                // Quit, Launch, Cancel and Close handlers dispose the wizard themselves.
                if (!w.IsDisposed)
                    w.Dispose();
                ActivationWizard.Product = saved;
                // Closed after Product is restored, so the wizard no longer points at a product
                // whose protection is closed.
                p.CloseProtection();
            }
        }

        static void SetAN(string regKey, string an)
        {
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(regKey))
            {
                // A null an removes the value without throwing when it is already absent;
                // CreateSubKey opens the key or creates it.
                if (an == null) rk.DeleteValue("AN", false);
                else rk.SetValue("AN", an);
            }
        }

        [Fact]
        public void WelcomeButtonsLeadWhereTheWizardSendsThem()
        {
            WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
            {
                WizardWelcome welcome = Assert.IsType<WizardWelcome>(Current(w));
                Assert.Equal(Res("WizardWelcomeTitle", fp.Name), w.Text);
                Assert.Equal(Res("WelcomeDesc", fp.Name), Ctl(welcome, "damLabelWelcome").Text);
                // The licence stand-in grants no trial: no launch, an extension is offered.
                Assert.Equal(Res("WelcomeDemoExpired", fp.Name), Ctl(welcome, "damLabelDemo").Text);
                Assert.False(Ctl(welcome, "damButtonLaunch").Enabled);
                Assert.True(Ctl(welcome, "damButtonDemoExtension").Enabled);
                // A layout check: the page panel must not overlap the logo.
                Assert.False(Ctl(w, "panelWiz").Bounds.IntersectsWith(Ctl(w, "pictureBoxLogo").Bounds));

                Click(welcome, "damButtonActivate_Click");
                Assert.IsType<WizardSerialNumber>(Current(w));
                Click(Current(w), "damButtonCancel_Click");
                // Cancel returns to the very welcome instance, so the wizard keeps and reinstalls
                // its pages rather than building new ones.
                Assert.Same(welcome, Current(w));
                Click(welcome, "damButtonPurchase_Click");
                Assert.IsType<WizardPurchase>(Current(w));
                Click(Current(w), "damButtonCancel_Click");
                Assert.Same(welcome, Current(w));

                // The server has no demo slot left: its message, and the wizard stays open.
                List<string> shown = Answering(DialogResult.OK, null, () => Click(welcome, "damButtonDemoExtension_Click"));
                // Exactly one message, the no-slot text naming the product.
                Assert.Equal(new[] { Res("ExtDemoFailedNoMoreSlot", fp.Name) }, shown);
                Assert.Same(welcome, Current(w));
                Assert.True(w.Visible);

                // Quit: FilmPack started by Optics Pro asks its caller to exit (200).
                Click(welcome, "damButtonQuit_Click");
                Assert.True(w.IsDisposed);
                // 200 because FilmPack was started by Optics Pro, the InvokedBy that WithWizard
                // sets.
                Assert.Equal(200, ActivationWizard.ExitCode);
            });

            // Optics Pro started by itself quits with 0, from a Photoshop plug-in with 200.
            WithWizard("OP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct op)
            {
                Click(Current(w), "damButtonQuit_Click");
                Assert.Equal(0, ActivationWizard.ExitCode);
            });
            WithWizard("OP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct op)
            {
                // Changed after the wizard was built and still honoured, so InvokedBy is read when
                // Quit is clicked.
                ActivationWizard.InvokedBy = InvokedBy.PhotoshopPlugin;
                Click(Current(w), "damButtonQuit_Click");
                Assert.Equal(200, ActivationWizard.ExitCode);
            });
        }

        [Fact]
        public void TrialDaysLaunchAndDoNotShowAgain()
        {
            WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
            {
                WizardWelcome welcome = Assert.IsType<WizardWelcome>(Current(w));
                // 12 comes from the demoDays argument of WithWizard, formatted as {1} after the
                // product name.
                Assert.Equal(Res("WelcomeDemoRemaining", fp.Name, 12), Ctl(welcome, "damLabelDemo").Text);
                Assert.True(Ctl(welcome, "damButtonLaunch").Enabled);
                Assert.False(Ctl(welcome, "damButtonDemoExtension").Enabled);

                // FilmPack, not forced: the box stores the setting Program reads.
                CheckBox box = (CheckBox)Ctl(welcome, "checkBoxDoNotShowAgain");
                Assert.True(box.Visible);
                // The settings class is reached by name through reflection, the same object and
                // property that WizardCoreTests sets for Program.
                Type settings = typeof(ActivationWizard).Assembly.GetType("DLLInterlokTester.Properties.Settings");
                object def = settings.GetProperty("Default").GetValue(null, null);
                PropertyInfo dnsa = settings.GetProperty("DoNotShowAgainFP");
                try
                {
                    // Checking the box writes the setting at once, with no button click.
                    box.Checked = true;
                    Assert.True((bool)dnsa.GetValue(def, null));
                }
                finally
                {
                    // Unchecked in finally, because a stored true makes Program return 100 without
                    // showing the wizard for FilmPack.
                    box.Checked = false;
                }
                Assert.False((bool)dnsa.GetValue(def, null));

                // Launching the trial starts it and closes the wizard; the launch path ends with 0.
                Click(welcome, "damButtonLaunch_Click");
                Assert.True(w.IsDisposed);
                // Launching the trial ends with 0, unlike Quit from FilmPack, which gives 200.
                Assert.Equal(0, ActivationWizard.ExitCode);
            }, 12);

            // Optics Pro: no "do not show again" box.
            WithWizard("OP2", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct op)
            {
                Assert.False(Ctl(Current(w), "checkBoxDoNotShowAgain").Visible);
            });
        }

        [Fact]
        public void SerialPageHandsTheTypedSerialToTheWizard()
        {
            WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
            {
                Click(Current(w), "damButtonActivate_Click");
                WizardSerialNumber page = Assert.IsType<WizardSerialNumber>(Current(w));
                Assert.Equal(Res("SerialNumberDesc", fp.Name), Ctl(page, "damLabel1").Text);
                Assert.False(Ctl(page, "damError").Visible);

                // Four boxes must be full: nothing is asked of the wizard.
                TypeSerial(page, "0110-2345-67");
                Click(page, "damButtonValidate_Click");
                Assert.True(page.Invalid);
                Assert.True(Ctl(page, "damError").Visible);
                Assert.Equal(Res("InvalidCode"), Ctl(page, "damError").Text);
                // The product's serial is still empty, which shows the wizard was not reached.
                Assert.Equal("", fp.SerialNumber);

                // A FilmPack serial: local check passes, the server knows it not.
                TypeSerial(page, FilmPackSerial);
                Click(page, "damButtonValidate_Click");
                // The serial reaches the product before the server answers, and the server's
                // refusal leaves it there.
                Assert.Equal(FilmPackSerial, fp.SerialNumber);
                Assert.Same(page, Current(w));
                Assert.Equal(ActivationNumberStatus.Invalid, page.ActivationStatus);
                Assert.True(page.Invalid);
                Assert.Equal(Res("InvalidCode"), Ctl(page, "damError").Text);

                // An Optics Pro serial on FilmPack is refused locally, with the same text.
                TypeSerial(page, "0001-2345-6789-ABCD");
                Click(page, "damButtonValidate_Click");
                // Unknown rather than the Invalid left by the previous try, since no server answer
                // was read for this serial.
                Assert.Equal(ActivationNumberStatus.Unknown, page.ActivationStatus);
                Assert.Equal(Res("InvalidCode"), Ctl(page, "damError").Text);
            });

            // A FilmPack key typed for Optics Pro that is not the stored number: mismatch message.
            WithWizard("OP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct op)
            {
                string saved;
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(op.LicenseRegKey))
                    saved = (string)rk.GetValue("AN");
                // An Optics Pro number stored for OP1, so a FilmPack key that does not decode to
                // it is a mismatch and not an old FilmPack upgrade.
                SetAN(op.LicenseRegKey, "0003-AAAA-BBBB-CCCC-DDDD");
                try
                {
                    // The page is installed directly; the handler ignores a null sender.
                    w.GotoActivatePage(null, EventArgs.Empty);
                    WizardSerialNumber page = (WizardSerialNumber)Current(w);
                    TypeSerial(page, "0210-ABCD-EFGH-JKMN-PQRS");
                    List<string> shown = Answering(DialogResult.OK, null, () => Click(page, "damButtonValidate_Click"));
                    // The message names FilmPack as the serial's product and the wizard's product
                    // as the one asked for.
                    Assert.Equal(new[] { Res("MisMatchApp", "LandeZa FilmPack", op.Name) }, shown);
                    Assert.True(page.Invalid);
                }
                finally
                {
                    // Restores the previous value, or deletes it when there was none, since a null
                    // saved goes through SetAN's delete branch.
                    SetAN(op.LicenseRegKey, saved);
                }
            });
        }

        [Fact]
        public void ManualActivationChallengeRequestFileAndResponse()
        {
            // A unique directory per run, removed recursively in finally with the request and
            // response files in it.
            string dir = Path.Combine(Path.GetTempPath(), "wizpages-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
                {
                    // The wizard's own manual page instance, installed as the serial page does on
                    // a failed exchange.
                    WizardManualActivation manual = (WizardManualActivation)Get(w, "manual");
                    w.InstallPanel(manual);
                    Assert.Same(manual, Current(w));
                    // The manual page takes the whole window, so the panel used by the other pages
                    // is hidden.
                    Assert.False(Ctl(w, "panelWiz").Visible); // a full page
                    Assert.Equal(Res("ManualActivationDesc1", fp.Name), Ctl(manual, "damLabel1").Text);
                    string challenge = Ctl(manual, "damEditBoxChallenge").Text;
                    Assert.NotEqual("", challenge);
                    Assert.Equal(fp.GetChallengeCode(), challenge);

                    // The request goes to the file the user names.
                    string req = Path.Combine(dir, "FP1.req");
                    // Answering types req into the save dialog and clicks its button.
                    Answering(DialogResult.OK, req, () => Click(manual, "damButtonSaveRequest_Click"));
                    Assert.Contains("ChallengeCode=" + challenge, File.ReadAllText(req));

                    // The response is read from a file into the response box.
                    string rsp = Path.Combine(dir, "FP1.rsp");
                    // The trailing newline checks that reading the file trims it: the box gets the
                    // code alone.
                    File.WriteAllText(rsp, "RSP1-2345-6789\n");
                    Answering(DialogResult.OK, rsp, () => Click(manual, "damButtonReadLicenseFile_Click"));
                    Assert.Equal("RSP1-2345-6789", Ctl(manual, "damEditBoxResponse").Text);

                    // The licence library refuses it: OK stays for another try, Cancel goes back.
                    List<string> shown = Answering(DialogResult.OK, null, () => Click(manual, "damButtonValidate_Click"));
                    Assert.Equal(new[] { Res("BadResponseCode") }, shown);
                    Assert.Same(manual, Current(w));
                    Type(manual, "damEditBoxResponse", "TYPED-CODE");
                    // Cancel on the same message leaves the manual page for the welcome page, and
                    // the panel shows again.
                    shown = Answering(DialogResult.Cancel, null, () => Click(manual, "damButtonValidate_Click"));
                    Assert.Equal(new[] { Res("BadResponseCode") }, shown);
                    Assert.IsType<WizardWelcome>(Current(w));
                    Assert.True(Ctl(w, "panelWiz").Visible);
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AskAccountChecksEmailAndPasswordBeforeTheServer()
        {
            Assert.True(ActivationWizard.IsEmail("ann.bo-c_d@mail.example.org"));
            // A bracketed IP address is accepted as the domain.
            Assert.True(ActivationWizard.IsEmail("ann@[192.168.0.1]"));
            Assert.False(ActivationWizard.IsEmail("ann@example"));
            Assert.False(ActivationWizard.IsEmail("ann bo@example.org"));
            // Refused although .org is accepted two lines up, so the check limits what may follow
            // the last dot.
            Assert.False(ActivationWizard.IsEmail("ann@example.photos"));

            WithWizard("OP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct op)
            {
                WizardAskAccount ask = (WizardAskAccount)Get(w, "askAccount");
                // The page is given a serial before it is installed.
                ask.SerialNumber = "0001-2345-6789-ABCD";
                w.InstallPanel(ask);
                Assert.Equal(Res("AccountDesc"), Ctl(ask, "damLabel3").Text);
                Control email = Ctl(ask, "damEditBoxEmail"), pass = Ctl(ask, "damEditBoxPass"), error = Ctl(ask, "damError");
                // Taken before any error, to check that a corrected field goes back from red to
                // this color.
                Color normal = pass.BackColor;

                Type(ask, "damEditBoxEmail", "ann@example");
                Click(ask, "damButtonNext_Click");
                Assert.Equal(Color.Red, email.BackColor);
                Assert.Equal(Res("RegBadEmail"), error.Text);
                Assert.True(error.Visible);

                Type(ask, "damEditBoxEmail", "ann@example.org");
                // A password of spaces counts as empty: its box turns red and the fixed email goes
                // back to normal.
                Type(ask, "damEditBoxPass", "   ");
                Click(ask, "damButtonNext_Click");
                Assert.Equal(normal, email.BackColor);
                Assert.Equal(Color.Red, pass.BackColor);
                Assert.False(error.Visible);

                // Both filled: the server finds no account for them.
                Type(ask, "damEditBoxPass", "secret1");
                // Both fields pass locally, so the server is asked and its refusal shows as the
                // page's error; the page stays.
                Click(ask, "damButtonNext_Click");
                Assert.Equal(normal, pass.BackColor);
                Assert.Equal(Res("AccountVerifError"), error.Text);
                Assert.Same(ask, Current(w));

                ((RadioButton)Ctl(ask, "damRadioButtonCreateAccount")).Checked = true;
                // With the create-account choice, Next goes to the registration page without
                // asking the server.
                Click(ask, "damButtonNext_Click");
                Assert.IsType<WizardRegistration>(Current(w));
                // Reinstalled only to reach its Cancel, which returns to the welcome page.
                w.InstallPanel(ask);
                Click(ask, "damButtonCancel_Click");
                Assert.IsType<WizardWelcome>(Current(w));
            });
        }

        [Fact]
        public void RegistrationFieldsCountriesAndAccountCreation()
        {
            WithWizard("OP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct op)
            {
                op.SerialNumber = "0001-2345-6789-ABCD";
                WizardRegistration reg = (WizardRegistration)Get(w, "registration");
                w.InstallPanel(reg);
                Assert.Equal(Res("RegistrationDesc", op.Name), Ctl(reg, "damLabelWelcome").Text);

                // 239 countries, shown and sent by their English names, in alphabetical order.
                ListBox list = (ListBox)Ctl(reg, "damListBoxCountries");
                List<Country> countries = (List<Country>)list.DataSource;
                Assert.Equal(239, countries.Count);
                Assert.Equal("Afghanistan", countries[0].CountryNameEn);
                Assert.Equal("Zimbabwe", countries[238].CountryNameEn);
                for (int i = 0; i < countries.Count; i++)
                {
                    // Keys are numbered from 001 in list order: i = 0 reads CCOUNTRY_001 and i =
                    // 238 reads CCOUNTRY_239.
                    Assert.Equal(Resources.GetString(string.Format("CCOUNTRY_{0:D3}", i + 1)), countries[i].CountryName);
                    Assert.Equal(countries[i].CountryName, countries[i].CountryNameEn);
                    if (i > 0)
                        Assert.True(string.Compare(countries[i - 1].CountryNameEn, countries[i].CountryNameEn, StringComparison.InvariantCultureIgnoreCase) < 0, countries[i].CountryNameEn);
                }
                list.SelectedIndex = countries.FindIndex(c => c.CountryNameEn == "Japan");
                // SelectedValue is the English name string, the value sent with the account.
                Assert.Equal("Japan", list.SelectedValue);

                // Each call clicks validate once and returns the messages that click showed.
                Func<List<string>> validate = () => Answering(DialogResult.OK, null, () => Click(reg, "damButtonValidate_Click"));

                // Empty mandatory fields turn red, with no message.
                Assert.Empty(validate());
                Assert.Equal(Color.Red, Ctl(reg, "damEditBoxFirstName").BackColor);
                Assert.Equal(Color.Red, Ctl(reg, "damEditBoxResellerName").BackColor);
                Assert.NotEqual(Color.Red, Ctl(reg, "damEditBoxCompanyName").BackColor);

                Type(reg, "damEditBoxFirstName", "Ann");
                Type(reg, "damEditBoxLastName", "Bo");
                Type(reg, "damEditBoxPostCode", "75001");
                Type(reg, "damEditBoxResellerName", "Shop");
                Type(reg, "damEditBoxEMail", "ann@example");
                Type(reg, "damEditBoxEmailPlus", "ann@example");
                Type(reg, "damEditBoxPassword", "secret1");
                Type(reg, "damEditBoxPasswordPlus", "secret2");
                // With all mandatory fields filled, the malformed email is the first fault
                // reported, and first name loses its red.
                Assert.Equal(new[] { Res("RegBadEmail") }, validate());
                Assert.NotEqual(Color.Red, Ctl(reg, "damEditBoxFirstName").BackColor);

                Type(reg, "damEditBoxEMail", "ann@example.org");
                Type(reg, "damEditBoxEmailPlus", "ann@example.com");
                // The email check comes before the email match, and the match before the password
                // match.
                Assert.Equal(new[] { Res("RegMismatchMail") }, validate());

                Type(reg, "damEditBoxEmailPlus", "ann@example.org");
                Assert.Equal(new[] { Res("RegMismatchPass") }, validate());

                // Lengths 5 and 21 are refused while the 20-character password passes below, and
                // each of % & ' \ * is refused.
                foreach (string bad in new[] { "abc12", "abcdefghij0123456789x", "abc%123", "a&bcdef", "ab'cdef", "ab\\cdef", "ab*cdef" })
                {
                    Type(reg, "damEditBoxPassword", bad);
                    Type(reg, "damEditBoxPasswordPlus", bad);
                    Assert.Equal(new[] { Res("RegBadPassword") }, validate());
                    Assert.Equal(Color.Red, Ctl(reg, "damEditBoxPassword").BackColor);
                }

                // Every field right: the server creates no account for an unknown number.
                Type(reg, "damEditBoxPassword", "abcdefghij0123456789");
                Type(reg, "damEditBoxPasswordPlus", "abcdefghij0123456789");
                // Every local check passes, so the server is asked, and it refuses an account for
                // the unknown number; the page stays.
                Assert.Equal(new[] { Res("CreateAccountError") }, validate());
                Assert.Same(reg, Current(w));

                // The designer name of the registration page's back button; it returns to the
                // welcome page.
                Click(reg, "damButton1_Click");
                Assert.IsType<WizardWelcome>(Current(w));
            });
        }

        [Fact]
        public void PurchasePageShowsTheStoreOrTheResellersAddress()
        {
            // OK opens urlStore with Process.Start; Mono 6.8 never hands a URL to xdg-open
            // (mono/mono#19836), so the address OK opens is read from the page.
            string reseller = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Reseller_1001.xml");
            try
            {
                WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
                {
                    Click(Current(w), "damButtonPurchase_Click");
                    WizardPurchase page = Assert.IsType<WizardPurchase>(Current(w));
                    Assert.StartsWith(Res("PurchaseMessageDesc1", fp.Name), Ctl(page, "damLabel1").Text);
                    Assert.Contains(Res("PurchaseMessageDesc2"), Ctl(page, "damLabel1").Text);
                    // With no reseller file, the address is the store page from the resources.
                    Assert.Equal(Res("PurchaseWebPage"), Get(page, "urlStore"));
                    Click(page, "damButtonCancel_Click");
                    Assert.IsType<WizardWelcome>(Current(w));
                });

                // A reseller file for the family (1001) beside the exe gives the address; one that
                // cannot be read keeps the store.
                File.WriteAllText(reseller, "<?xml version=\"1.0\"?><ResellerInfo><Name>Shop</Name><ID>7</ID>" +
                    "<URL>https://shop.example.org/filmpack</URL></ResellerInfo>");
                WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
                {
                    Click(Current(w), "damButtonPurchase_Click");
                    Assert.Equal("https://shop.example.org/filmpack", Get(Current(w), "urlStore"));
                });
                // Truncated XML that cannot be parsed: the page falls back to the store address
                // rather than failing.
                File.WriteAllText(reseller, "<ResellerInfo><URL>");
                WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
                {
                    Click(Current(w), "damButtonPurchase_Click");
                    Assert.Equal(Res("PurchaseWebPage"), Get(Current(w), "urlStore"));
                });
            }
            finally
            {
                // Deleted in finally, so later purchase pages see no reseller file.
                File.Delete(reseller);
            }
        }

        [Fact]
        public void TransferReadsTheSerialWarnsThenAsksTheServer()
        {
            string regKey = new LandeZaProductCatalog().FindProduct("FP1").LicenseRegKey;
            // Stored before the wizard is built, so the transfer page finds this serial and fills
            // its serial control with it.
            SetAN(regKey, FilmPackSerial);
            try
            {
                WithWizard("FP1", RequestedActionType.LicenseTransfer, delegate (ActivationWizard w, LandeZaProduct fp)
                {
                    WizardLicenseTransfer page = Assert.IsType<WizardLicenseTransfer>(Current(w));
                    Control label = Ctl(page, "damLabel1"), release = Ctl(page, "damButtonReturn");
                    Assert.Equal(FilmPackSerial, ((SerialNumber)Get(page, "serialNumber1")).GetSerialNumber());
                    Assert.Equal(Res("LicenseTransfertDesc1", fp.Name), label.Text);
                    Assert.Equal(Res("LicenseTransfertDesc2", fp.Name), release.Text);

                    // First click: only the warning.
                    Click(page, "damButtonReturn_Click");
                    Assert.Equal(Res("LicenseTransfertDesc3", fp.Name), label.Text);
                    Assert.Equal(Color.Red, label.ForeColor);
                    Assert.True(label.Font.Bold);

                    // Second click: the server does not know the serial, nothing is released.
                    Click(page, "damButtonReturn_Click");
                    Assert.Equal(Res("InvalidCode"), label.Text);
                    Assert.True(release.Visible);
                    using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(regKey))
                        Assert.Equal(FilmPackSerial, rk.GetValue("AN"));

                    Click(page, "damButtonCancel_Click");
                    // Cancel on the transfer page closes the whole wizard instead of going back to
                    // another page.
                    Assert.True(w.IsDisposed);
                });
            }
            finally
            {
                // Removes the number this test stored so the FilmPack key is left without one.
                SetAN(regKey, null);
            }
        }

        [Fact]
        public void SuccessStoresTheSerialAndShowsTheSuccessPage()
        {
            string regKey = new LandeZaProductCatalog().FindProduct("FP1").LicenseRegKey;
            try
            {
                WithWizard("FP1", RequestedActionType.Activation, delegate (ActivationWizard w, LandeZaProduct fp)
                {
                    fp.SerialNumber = FilmPackSerial;
                    // Called directly with the wizard as sender, as after a successful online or
                    // manual activation; the product's serial is stored as AN under its licence
                    // key.
                    w.ActivationSuccess(w, EventArgs.Empty);
                    WizardSuccess page = Assert.IsType<WizardSuccess>(Current(w));
                    Assert.Equal(Res("SuccessDesc", fp.Name), Ctl(page, "damLabel1").Text);
                    using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(regKey))
                        Assert.Equal(FilmPackSerial, rk.GetValue("AN"));
                    Click(page, "damButtonClose_Click");
                    Assert.True(w.IsDisposed);
                });
            }
            finally
            {
                // Removes the AN value that ActivationSuccess wrote.
                SetAN(regKey, null);
            }
        }
    }
}
