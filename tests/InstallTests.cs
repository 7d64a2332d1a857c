/*
 * Tests for InstallUtils.InstallProduct, the Uninstall button on a product row, and reading
 * product and condition keys through the 32-bit registry view. Each test builds a package in a
 * fresh temp folder with TestPackage and registers product codes under the Uninstall key. It then
 * loads the package with Load, so whatever the registry holds before loading decides each
 * product's InstalledVersion. Actions write into the test's own folder, so each effect is checked
 * by whether a file exists.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TeldeVik.Objects;
using TeldeVik.Utilities;
using Xunit;
using static TeldeVik.Tests.TestPackage;

namespace TeldeVik.Tests
{
    /// <summary>
    /// The jobs that run through Windows Installer and the 32-bit registry view, here on their
    /// stand-ins in stubs/.
    /// </summary>
    public class InstallTests
    {
        /// <summary>
        /// A product installed from source, with a custom action that leaves a file and a copy
        /// action, loaded as the wizard loads it.
        /// </summary>
        static Product LoadWithActions(string source, string folder)
        {
            // The copy action's source folder holds one file, and its text is compared after the
            // install to show that the copy ran.
            Directory.CreateDirectory(Path.Combine(folder, "files"));
            File.WriteAllText(Path.Combine(folder, "files", "readme.txt"), "copied");
            // The custom action runs touch with the marker path as its argument, so the marker's
            // existence shows that the action ran. The copy goes from files to copy under the same
            // folder.
            string actions = "<CustomActions><Action name=\"mark\" cmd=\"touch\" args=\"" + Path.Combine(folder, "custom.done") + "\" /></CustomActions>"
                + "<CopyActions><Action source=\"" + Path.Combine(folder, "files") + "\" destination=\"" + Path.Combine(folder, "copy") + "\" /></CopyActions>";
            // The package holds one product, so it is the first entry of the list.
            return Load(Product("P", "<Source>" + source + "</Source>" + actions)).Products.List[0];
        }

        [Fact]
        public void InstallProduct_MsiPresent_SucceedsAndRunsItsActions()
        {
            string folder = NewFolder();
            Product product = LoadWithActions(NewMsi(), folder);

            // Success and both action effects are checked together: the marker from the custom
            // action and the copied readme.
            Assert.True(InstallUtils.InstallProduct(product));
            Assert.True(File.Exists(Path.Combine(folder, "custom.done")));
            Assert.Equal("copied", File.ReadAllText(Path.Combine(folder, "copy", "readme.txt")));
        }

        [Fact]
        public void InstallProduct_MsiMissing_FailsAndRunsNoAction()
        {
            string folder = NewFolder();
            // The source names a file that is never written, so the install has nothing to run.
            Product product = LoadWithActions(Path.Combine(folder, "missing.msi"), folder);

            Assert.False(InstallUtils.InstallProduct(product));
            // No marker means the actions after a failed install are not run.
            Assert.False(File.Exists(Path.Combine(folder, "custom.done")));
        }

        [Fact]
        public void InstallProduct_DelayCheckedHotfix_CopiesToTheLocationRegisteredSinceLoading()
        {
            string code = NewCode();
            // Version 1.0 is registered before loading and matches ProductVersion, so the hotfix
            // finds its product installed.
            Register(code, "1.0");
            string fix = NewFolder();
            File.WriteAllText(Path.Combine(fix, "fix.txt"), "fixed");
            Product product = Load(Product("Fix", "<Source>" + fix + "</Source><ProductCode>" + code + "</ProductCode><ProductVersion>1.0</ProductVersion>",
                "isHotfix=\"true\" delayCheck=\"true\" exePath=\"app.exe\"")).Products.List[0];
            string location = NewFolder();
            // InstallLocation is written only after Load, so the copy target must be read at
            // install time, not at load time.
            SetValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code, "InstallLocation", location);

            using (Timer closer = new Timer { Interval = 1000 })
            {
                // A failed install shows its error in a message box; closing it lets the test end.
                closer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
                // The timer is started before InstallProduct because that call blocks. A timer
                // still ticks while a message box runs its own message loop.
                closer.Start();
                Assert.True(InstallUtils.InstallProduct(product));
            }
            // The fix file from the source folder lands in the location that was registered after
            // loading.
            Assert.Equal("fixed", File.ReadAllText(Path.Combine(location, "fix.txt")));
        }

        [Fact]
        public void UninstallButton_OlderVersionRemoved_RowReadsNotInstalled()
        {
            string code = NewCode();
            // Version 1.0 is registered against product version 2.0, which makes the row Older:
            // Uninstall is shown and the check box is locked.
            Register(code, "1.0");
            string products = Product("P", "<ProductCode>" + code + "</ProductCode><ProductVersion>2.0</ProductVersion>");

            using (SetupForm form = new SetupForm(Create(products, "skipLicense=\"true\"")))
            {
                form.Show();
                Button uninstall = Find<Button>(form, "btnUninstall");
                Assert.True(uninstall.Visible);
                Assert.False(Rows(form)[0].CheckInstall.Enabled);

                // After the uninstall, the row reads None and acts like a fresh install: Uninstall
                // is hidden and the box is ticked.
                uninstall.PerformClick();

                Assert.Equal(ExistingVersion.None, Rows(form)[0].Product.InstalledVersion);
                Assert.False(uninstall.Visible);
                Assert.True(Rows(form)[0].CheckInstall.Checked);
            }
        }

        [Fact]
        public void X86_ProductAndConditionReadThroughRegistryWow6432()
        {
            string code = NewCode();
            Register(code, "2.0");
            // A unique key under the test's own subtree, so separate runs never see each other's
            // values.
            string conditionKey = @"SOFTWARE\TeldeVik.Tests\" + NewCode();
            SetValue(conditionKey, "Edition", "Pro");
            // The condition tests only that the key exists, read through the x86 view. {0} is
            // filled in per product.
            string condition = "<NecessaryInstall><Key root=\"HKEY_LOCAL_MACHINE\" path=\"{0}\" bit=\"x86\" /></NecessaryInstall>";
            // Kept names the existing key and Dropped names a subkey that was never made. NoValue
            // names the existing key plus a value name, Missing, which the format argument adds by
            // closing the path attribute early.
            string products = Product("Kept", "<ProductCode>" + code + "</ProductCode><ProductVersion>2.0</ProductVersion>"
                    + string.Format(condition, conditionKey), "bit=\"x86\"")
                + Product("Dropped", string.Format(condition, conditionKey + "\\missing"), "bit=\"x86\"")
                + Product("NoValue", string.Format(condition, conditionKey + "\" keyName=\"Missing"), "bit=\"x86\"");

            InstallPackage package = Load(products);

            // Only Kept survives loading, so a missing key and a missing value both drop a
            // product.
            Assert.Equal(new[] { "Kept" }, package.Products.List.ConvertAll(p => p.Name));
            Assert.Equal(ExistingVersion.Same, package.Products.List[0].InstalledVersion);
        }
    }
}
