/*
 * Drives SetupForm as a user would. Each test builds a package with TestPackage.Create, shows the
 * form, clicks Next, and reads pages, rows and labels by control name. LoadSetup is called
 * directly where only the start-up message matters. The tests cover the start checks (no products,
 * a product already installed, a running app), the licence, product selection, presets and
 * options, and an install with a shared component. They also cover the Finish actions on the
 * results page, and header images and link buttons. Globals.g_exitCode is read after a run and
 * holds the outcome of the whole install.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TeldeVik.Objects;
using TeldeVik.Properties;
using TeldeVik.UI;
using Xunit;
using static TeldeVik.Tests.TestPackage;

namespace TeldeVik.Tests
{
    /// <summary>
    /// The jobs as SetupForm runs them, each page reached through Next.
    /// </summary>
    public class WizardTests
    {
        [Fact]
        public void Start_ShippedPackage_ShowsItsNamesAndWaitsForTheLicence()
        {
            // The parameterless constructor opens the shipped package, whose names and licence
            // text are asserted here.
            using (SetupForm form = new SetupForm())
            {
                form.Show();

                Assert.Equal("TeldeVik Demo", form.Text);
                Assert.Equal("Version 1.0", Find<Label>(form, "lblHeaderVersion").Text);
                Assert.Equal("tpLicense", Page(form));
                Assert.Contains("licence agreement", Find<RichTextBox>(form, "rtbLicense").Text);
                // Next stays disabled until the licence is accepted.
                Assert.False(Find<Button>(form, "btnNext").Enabled);

                Find<CheckBox>(form, "chkAccept").Checked = true;
                Next(form);

                Assert.Equal("tpProducts", Page(form));
                // Rows appear in package order and are compared by display name.
                Assert.Equal(new[] { "TeldeVik Demo", "TeldeVik Demo Samples" }, Rows(form).Select(r => r.Product.DisplayName));
                Assert.True(Find<Button>(form, "btnHelp").Visible);
            }
        }

        [Fact]
        public void Start_PackageWithoutProducts_StopsWithAMessage()
        {
            // A package with an empty product list makes LoadSetup return the no-package message
            // instead of starting.
            using (SetupForm form = new SetupForm(Create("")))
            {
                Assert.Equal(Resources.IDS_MSG_NO_PACKAGE, form.LoadSetup());
            }
        }

        [Fact]
        public void AlreadyInstalled_ProductCheckFoundInRegistry_StopsNamingIt()
        {
            string code = NewCode();
            Register(code, "1.0");
            // ProductCheck names an old product by its code. Because that code is registered,
            // LoadSetup returns a message naming the product's display name.
            string check = "<ProductCheck>" + Product("Old Demo", "<ProductCode>" + code + "</ProductCode>") + "</ProductCheck>";

            using (SetupForm form = new SetupForm(Create(Product("New", ""), "", check)))
            {
                Assert.Equal("Old Demo is already installed.", form.LoadSetup());
            }
        }

        [Fact]
        public void ApplicationRunning_AppOfTheListRuns_StopsWithItsMessage()
        {
            // {0} in the description is filled with the running app's display name. notrunning.exe
            // comes first, so a miss on one entry moves on to the next.
            string running = "<RunningApp><Description>Close {0} before setup.</Description><Apps>"
                + "<App name=\"notrunning.exe\" /><App name=\"sleep.exe\" displayName=\"Sleeper\" /></Apps></RunningApp>";
            // sleep runs for 30 seconds and is killed in finally, so a failed assertion leaves no
            // process behind.
            using (Process sleep = Process.Start("sleep", "30"))
            using (SetupForm form = new SetupForm(Create(Product("New", ""), "", running)))
            {
                try
                {
                    // The ".exe" ending on sleep.exe does not stop the match with the process
                    // started as sleep.
                    Assert.Equal("Close Sleeper before setup.", form.LoadSetup());
                }
                finally
                {
                    sleep.Kill();
                }
            }
        }

        [Fact]
        public void Licence_SkipLicense_StartsOnProducts()
        {
            using (SetupForm form = new SetupForm(Create(Product("A", ""), "skipLicense=\"true\"")))
            {
                form.Show();

                // skipLicense opens the wizard directly on the products page.
                Assert.Equal("tpProducts", Page(form));
            }
        }

        [Fact]
        public void Products_StateFromRegistry_NextOnlyWhileARowIsChosen()
        {
            string code = NewCode();
            Register(code, "1.0");
            // Installed matches its registered 1.0, Free is new with a cost of 100 MB, and Secret
            // is hidden.
            string products = Product("Installed", "<ProductCode>" + code + "</ProductCode><ProductVersion>1.0</ProductVersion>")
                + Product("Free", "<ProductCode>" + NewCode() + "</ProductCode><ProductVersion>1.0</ProductVersion><CostMB>100</CostMB>")
                + Product("Secret", "<ProductCode>" + NewCode() + "</ProductCode>", "hidden=\"true\"");

            using (SetupForm form = new SetupForm(Create(products, "skipLicense=\"true\"")))
            {
                form.Show();
                ProductControl[] rows = Rows(form);

                // Installed is not chosen, while Free and Secret are, even though Secret's row is
                // hidden.
                Assert.Equal(new[] { false, true, true }, rows.Select(r => r.GetData()));
                Assert.False(rows[2].Visible);
                // The space label sums the cost of the chosen rows. Secret has no CostMB, so the
                // total is 100.
                Assert.StartsWith("Space required: 100 MB", Find<Label>(form, "lblSpace").Text);

                // Clearing both chosen rows, the hidden one too, leaves none, which disables Next
                // and drops the space to 0.
                rows[1].CheckInstall.Checked = false;
                rows[2].CheckInstall.Checked = false;

                Assert.False(Find<Button>(form, "btnNext").Enabled);
                Assert.StartsWith("Space required: 0 MB", Find<Label>(form, "lblSpace").Text);
            }
        }

        /// <summary>
        /// ISO is the preset selected at start, and Custom sets nothing. STANDARD is a radio choice
        /// defaulting to ISO; FEATURES is a set of check boxes with Samples ticked.
        /// </summary>
        const string OptionProduct =
            "<PreOptions displayName=\"Standard\">"
            + "<PreOption name=\"ISO\" displayName=\"ISO\" selected=\"true\"><Option name=\"STANDARD\" value=\"iso\" /></PreOption>"
            + "<PreOption name=\"ANSI\" displayName=\"ANSI\"><Option name=\"STANDARD\" value=\"ansi\" /></PreOption>"
            + "<PreOption name=\"Custom\" displayName=\"Custom\" /></PreOptions>"
            + "<Options><Option name=\"STANDARD\" displayName=\"Standard\" uiType=\"RadioButton\">"
            + "<Item name=\"ISO\" displayName=\"ISO\" value=\"iso\" selected=\"true\" /><Item name=\"ANSI\" displayName=\"ANSI\" value=\"ansi\" /></Option>"
            + "<Option name=\"FEATURES\" displayName=\"Features\" uiType=\"CheckBox\">"
            + "<Item name=\"SAMPLES\" displayName=\"Samples\" selected=\"true\" /><Item name=\"TEMPLATES\" displayName=\"Templates\" /></Option></Options>";

        /// <summary>
        /// The wizard on the presets page of a product with presets and options.
        /// </summary>
        static SetupForm OpenAtPresets()
        {
            string products = Product("Main", "<Source>" + NewMsi() + "</Source>" + OptionProduct);
            SetupForm form = new SetupForm(Create(products, "skipLicense=\"true\""));
            form.Show();
            // From products, Next lands on the presets page because this product has presets.
            Next(form);
            Assert.Equal("tpPreOptions", Page(form));
            return form;
        }

        [Fact]
        public void Presets_APresetIsAppliedAndTheOptionsPageIsPassedOver()
        {
            using (SetupForm form = OpenAtPresets())
            {
                // Choosing a preset other than Custom makes Next skip the options page and go
                // straight to results.
                Choice<RadioButton>(form, "flpPreOptions", "ANSI").Checked = true;
                Next(form);

                Assert.Equal("tpResults", Page(form));
                // The preset gives STANDARD=ansi, and FEATURES keeps its defaults: each check-box
                // item gives 1 or 0, while the radio choice gives its item's value.
                Assert.Equal(" STANDARD=ansi SAMPLES=1 TEMPLATES=0", Rows(form)[0].Product.GetInstallArguments());
            }
        }

        [Fact]
        public void Options_CustomLeadsToOptionsAndTheChoicesReachTheCommandLine()
        {
            using (SetupForm form = OpenAtPresets())
            {
                // Choosing Custom leads to the options page instead of past it.
                Choice<RadioButton>(form, "flpPreOptions", "Custom").Checked = true;
                Next(form);
                Assert.Equal("tpOptions", Page(form));

                Choice<RadioButton>(form, "flpOptions", "ANSI").Checked = true;
                Choice<CheckBox>(form, "flpOptions", "Samples").Checked = false;
                Choice<CheckBox>(form, "flpOptions", "Templates").Checked = true;

                // The arguments follow the page's choices at once, before any further Next.
                Assert.Equal(" STANDARD=ansi SAMPLES=0 TEMPLATES=1", Rows(form)[0].Product.GetInstallArguments());
            }
        }

        [Fact]
        public void Install_ComponentOnceBeforeItsProducts_ExitCodeFromTheOutcome()
        {
            string msi = NewMsi();
            // Runtime is a component that both Good and Bad name as a prerequisite. Bad's source
            // file does not exist.
            string products = Product("Runtime", "<Source>" + msi + "</Source>", "component=\"true\"")
                + Product("Good", "<Source>" + msi + "</Source><PreRequisites><PreRequisite name=\"Runtime\" /></PreRequisites>")
                + Product("Bad", "<Source>" + Path.Combine(NewFolder(), "missing.msi") + "</Source><PreRequisites><PreRequisite name=\"Runtime\" /></PreRequisites>");

            using (SetupForm form = new SetupForm(Create(products, "skipLicense=\"true\"")))
            using (Timer closer = new Timer { Interval = 1 })
            {
                form.Show();
                string closedOn = null;
                // The Installing page lets pending events run, a close request among them.
                closer.Tick += (sender, e) => { closer.Stop(); closedOn = Page(form); form.Close(); };
                // A 1 ms timer fires while the install is under way, once Next starts it.
                closer.Start();
                Next(form);

                // The close came on the progress page, yet the form was not disposed and the run
                // went on to results, so a close during the install is held back.
                Assert.Equal("tpProgress", closedOn);
                Assert.False(form.IsDisposed);
                Assert.Equal("tpResults", Page(form));
                Assert.Equal(100, Find<ProgressBar>(form, "pbProgress").Value);
                ResultControl[] results = Find<FlowLayoutPanel>(form, "flpResults").Controls.Cast<ResultControl>().ToArray();
                // Runtime appears once and first, ahead of both products that need it.
                Assert.Equal(new[] { "Runtime", "Good", "Bad" }, results.Select(r => r.Product.Name));
                Assert.Equal(new[] { true, true, false }, results.Select(r => r.Product.Success));
                // Good succeeded and Bad failed, so the exit code is the partial-failure status
                // that combining them gives.
                Assert.Equal((int)ResultStatus.E_PART_FAIL, Globals.g_exitCode);
            }
        }

        [Fact]
        public void Results_MigrationOfTheMainProductRunsOnFinish()
        {
            string location = NewFolder();
            // migrate.sh writes "migrated" beside itself, so its run shows up as a file in the
            // install location.
            File.WriteAllText(Path.Combine(location, "migrate.sh"), "#!/bin/sh\ntouch \"$(dirname \"$0\")/migrated\"\n");
            // The script is made executable, and the chmod is awaited, before the wizard can run
            // it.
            Process.Start("chmod", "+x " + Path.Combine(location, "migrate.sh")).WaitForExit();
            string products = Product("Main", "<Source>" + NewMsi() + "</Source><InstallPath>" + location + "</InstallPath>",
                "mainProd=\"true\" exePath=\"main.sh\" migrationPath=\"migrate.sh\"");

            using (SetupForm form = new SetupForm(Create(products, "skipLicense=\"true\"")))
            {
                form.Show();
                // One Next installs and reaches results, where Run Product shows because the
                // product is the main one.
                Next(form);

                Assert.True(Find<CheckBox>(form, "chkRunProduct").Visible);
                Find<CheckBox>(form, "chkRunMigration").Checked = true;
                // Next on the results page is Finish, which runs the migration script found under
                // InstallPath.
                Next(form);

                Assert.True(File.Exists(Path.Combine(location, "migrated")));
                Assert.Equal(0, Globals.g_exitCode);
            }
        }

        [Fact]
        public void Results_MainProductInstalledWithoutALocation_FinishEnds()
        {
            string code = NewCode();
            Register(code, "1.0");
            // Main is already installed at 1.0 and has no InstallPath, so only Other installs.
            string products = Product("Main", "<ProductCode>" + code + "</ProductCode><ProductVersion>1.0</ProductVersion>",
                    "mainProd=\"true\" exePath=\"main.sh\" migrationPath=\"migrate.sh\"")
                + Product("Other", "<Source>" + NewMsi() + "</Source>");

            using (SetupForm form = new SetupForm(Create(products, "skipLicense=\"true\"")))
            {
                form.Show();
                Next(form);
                Find<CheckBox>(form, "chkRunMigration").Checked = true;
                Find<CheckBox>(form, "chkRunProduct").Checked = true;
                // With no location to run from, Finish closes the form and the exit code stays 0,
                // even though both boxes are ticked.
                Next(form);

                Assert.True(form.IsDisposed);
                Assert.Equal(0, Globals.g_exitCode);
            }
        }

        [Fact]
        public void HeaderAndLinks_ButtonsWithUrlsShowAtTheirCoordinates_ImagesLoad()
        {
            // headerVersion replaces the version text, and loadUIImages reads Header.png and
            // Background.png from Support/UI. Help has a URL and coordinates; Info has neither.
            string folder = Create(Product("A", ""), "skipLicense=\"true\" headerVersion=\"Release 7\" loadUIImages=\"true\"",
                "<UI><Button name=\"Help\" displayName=\"Get help\" url=\"https://example.com/help\" coordinates=\"10,5,90,30\" />"
                + "<Button name=\"Info\" displayName=\"Info\" /></UI>");
            Directory.CreateDirectory(Path.Combine(folder, "Support", "UI"));
            // Each image is one solid colour, so a sampled pixel shows which image it came from.
            void SaveImage(string name, Color color)
            {
                using (Bitmap image = new Bitmap(256, 256))
                {
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        g.Clear(color);
                    }
                    image.Save(Path.Combine(folder, "Support", "UI", name), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            // Renders the control into a bitmap of its own size and reads one pixel.
            Color DrawnAt(Control control, int x, int y)
            {
                using (Bitmap drawn = new Bitmap(control.Width, control.Height))
                {
                    control.DrawToBitmap(drawn, new Rectangle(Point.Empty, drawn.Size));
                    return drawn.GetPixel(x, y);
                }
            }
            SaveImage("Header.png", Color.Red);
            SaveImage("Background.png", Color.Blue);

            using (SetupForm form = new SetupForm(folder))
            {
                form.Show();

                Assert.Equal("Release 7", Find<Label>(form, "lblHeaderVersion").Text);
                GradientPanel header = Find<GradientPanel>(form, "pnlHeader");
                Assert.NotNull(header.BackgroundImage);
                // The gradient turns transparent towards its end, where the picture shows.
                Color end = DrawnAt(header, header.Width - 1, header.Height - 1);
                Assert.True(end.R > 200 && end.G < 60, end.ToString());
                // The page's margin, beside the product rows, shows the background.
                Color margin = DrawnAt(Find<TabControl>(form, "tabWizard").SelectedTab, 4, 4);
                Assert.True(margin.B > 200 && margin.R < 60, margin.ToString());
                Button help = Find<Button>(form, "btnHelp");
                Assert.True(help.Visible);
                Assert.Equal("Get help", help.Text);
                // The coordinates 10,5,90,30 are left, top, right and bottom: width 90-10=80 and
                // height 30-5=25.
                Assert.Equal(new Rectangle(10, 5, 80, 25), help.Bounds);
                // Info has no URL, so its button stays hidden.
                Assert.False(Find<Button>(form, "btnInfo").Visible);
            }
        }
    }
}
