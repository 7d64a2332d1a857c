/*
 * Checks single rules apart from the wizard's page flow. These are folder-symbol expansion, how a
 * registered version compares with a product, and how a ProductControl row sets itself from that
 * state. They also cover how ProcessResult combines outcomes, how presets select and fill options,
 * and how a NecessaryInstall registry condition keeps or drops a product. Registry cases write
 * keys named with NewCode before Load, and results are read from the package that Load returns.
 */
using System.IO;
using TeldeVik.Objects;
using TeldeVik.Properties;
using TeldeVik.UI;
using TeldeVik.Utilities;
using Xunit;
using static TeldeVik.Tests.TestPackage;

namespace TeldeVik.Tests
{
    /// <summary>
    /// The rules the jobs rest on: folder symbols, installed states, product rows, outcomes,
    /// presets and options, and NecessaryInstall conditions.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void FolderSymbols_LeadingInsideAndUnknown()
        {
            // When [SourceFolder] leads the text, it becomes the app folder and is joined with the
            // rest as a path.
            Assert.Equal(Path.Combine(FileUtils.GetAppPath(), @"Setup\a.msi"), FileUtils.ReplaceFolderSymbol(@"[SourceFolder]\Setup\a.msi"));
            // ReplaceFolderSymbol2 replaces a symbol in the middle of text. The temp path already
            // ends with a separator, so "setup.log" follows it directly.
            Assert.Equal("/log:" + Path.GetTempPath() + "setup.log", FileUtils.ReplaceFolderSymbol2("/log:[TempFolder]setup.log"));
            // An unknown symbol is dropped together with its separator, leaving just "a.msi".
            Assert.Equal("a.msi", FileUtils.ReplaceFolderSymbol(@"[Unknown]\a.msi"));
        }

        /// <summary>
        /// With nothing registered the result is None; 1.0, 2.0 and 2.1 against 2.0 give Older,
        /// Same and Newer. For a patch, 1.5 is missing from the target list "1.0;1.2" and gives
        /// NonTarget, while 1.2 is in the list and gives Older.
        /// </summary>
        [Theory]
        [InlineData(null, "2.0", false, "", ExistingVersion.None)]
        [InlineData("1.0", "2.0", false, "", ExistingVersion.Older)]
        [InlineData("2.0", "2.0", false, "", ExistingVersion.Same)]
        [InlineData("2.1", "2.0", false, "", ExistingVersion.Newer)]
        [InlineData("1.5", "2.0", true, "1.0;1.2", ExistingVersion.NonTarget)]
        [InlineData("1.2", "2.0", true, "1.0;1.2", ExistingVersion.Older)]
        public void GetExistingVersion_RegisteredVersionAgainstTheProduct(string registered, string version, bool isPatch, string targets, ExistingVersion expected)
        {
            string code = NewCode();
            if (registered != null)
            {
                // The key is written only when a version is given, so the null case tests an
                // absent Uninstall key.
                Register(code, registered);
            }
            string inner = "<ProductCode>" + code + "</ProductCode><ProductVersion>" + version + "</ProductVersion>"
                + "<TargetVersions list=\"" + targets + "\" />";

            // isPatch is written as the text of the bool, "True" or "False".
            InstallPackage package = Load(Product("P", inner, "isPatch=\"" + isPatch + "\""));

            Assert.Equal(expected, package.Products.List[0].InstalledVersion);
        }

        /// <summary>
        /// Worked rows: a plain product that is not installed is ticked, can be changed, and
        /// installs. An older version shows Uninstall and installs nothing. A hotfix installs over
        /// the same version but is fixed, and a main hotfix with nothing installed does nothing.
        /// </summary>
        [Theory]
        // state, patch, hotfix, main product: check box ticked, user may change it, Uninstall shown, to install
        [InlineData(ExistingVersion.None, false, false, false, true, true, false, true)]
        [InlineData(ExistingVersion.None, true, false, false, false, false, false, false)]
        [InlineData(ExistingVersion.Older, false, false, false, false, false, true, false)]
        [InlineData(ExistingVersion.Older, true, false, false, true, true, false, true)]
        [InlineData(ExistingVersion.Same, false, false, false, false, false, false, false)]
        [InlineData(ExistingVersion.NonTarget, true, false, false, false, false, false, false)]
        [InlineData(ExistingVersion.Same, false, true, false, true, false, false, true)]
        [InlineData(ExistingVersion.None, false, true, true, false, false, false, false)]
        [InlineData(ExistingVersion.Newer, false, true, false, false, false, false, false)]
        public void ProductControl_StateSetsTheRow(ExistingVersion state, bool isPatch, bool isHotfix, bool main,
            bool ticked, bool canChange, bool uninstallShown, bool toInstall)
        {
            Product product = new Product();
            product.ProductCode = NewCode();
            product.InstalledVersion = state;
            product.IsPatch = isPatch;
            product.IsHotfix = isHotfix;
            product.MainProduct = main;
            // Installed is true only for Same, keeping the two fields in step for the row.
            product.Installed = (state == ExistingVersion.Same);
            // The target list "1.0;2.0" gives the text "1.0 or 2.0", which the label is checked
            // against below.
            product.TargetVersions.AddList("1.0;2.0");

            using (ProductControl row = new ProductControl())
            {
                row.Product = product;
                // SetData fills the row from Product; GetData reports whether the row will
                // install.
                row.SetData();

                Assert.Equal(ticked, row.CheckInstall.Checked);
                Assert.Equal(canChange, row.CanChange);
                Assert.Equal(uninstallShown, Find<System.Windows.Forms.Button>(row, "btnUninstall").Visible);
                Assert.Equal(toInstall, row.GetData());
                // A NonTarget patch, and a hotfix over a newer version, both show the
                // unsupported-version text with the targets joined by "or".
                if (state == ExistingVersion.NonTarget || (isHotfix && state == ExistingVersion.Newer))
                {
                    Assert.Equal(string.Format(Resources.IDS_LBL_DESC_OVERRIDE_VERSION_NOT_SUPPORTED, "1.0 or 2.0"),
                        Find<System.Windows.Forms.Label>(row, "lblDesc").Text);
                }
            }
        }

        /// <summary>
        /// A MustInstall child installs when its parent is ticked, even with its own box cleared.
        /// Without MustInstall, or with the parent cleared, its own cleared box decides.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        public void ProductControl_ChildMustInstallWithItsParent(bool parentTicked, bool mustInstall, bool expected)
        {
            using (ProductControl parent = new ProductControl())
            using (ProductControl child = new ProductControl())
            {
                parent.Product = new Product();
                parent.SetData();
                parent.CheckInstall.Checked = parentTicked;
                child.Product = new Product();
                child.Product.MustInstall = mustInstall;
                child.ParentProduct = parent;
                child.SetData();
                // The box is cleared after SetData, so only the parent link can make GetData true.
                child.CheckInstall.Checked = false;

                Assert.Equal(expected, child.GetData());
            }
        }

        /// <summary>
        /// Two successes give S_OK and two failures give E_FAIL. Any mix gives E_PART_FAIL, in
        /// either order.
        /// </summary>
        [Theory]
        [InlineData(new[] { true, true }, ResultStatus.S_OK)]
        [InlineData(new[] { false, false }, ResultStatus.E_FAIL)]
        [InlineData(new[] { true, false }, ResultStatus.E_PART_FAIL)]
        [InlineData(new[] { false, true }, ResultStatus.E_PART_FAIL)]
        public void ProcessResult_CombinesTheOutcomes(bool[] outcomes, ResultStatus expected)
        {
            ProcessResult result = ProcessResult.NORESULT;
            foreach (bool success in outcomes)
            {
                result.AddResult(success, "step", "\n");
            }

            Assert.Equal(expected, result.Result);
            // Each AddResult appends its message after the separator, and no separator comes
            // before the first: two steps give "step\nstep".
            Assert.Equal("step\nstep", result.Message);
        }

        [Fact]
        public void Presets_OneSelectedAtATime_AndAPresetSetsItsOptions()
        {
            // Preset A sets KIND to "a b" and also names NONE, which no option has. Preset B
            // starts selected, and KIND's own default is item Two.
            string inner = "<PreOptions><PreOption name=\"A\"><Option name=\"KIND\" value=\"a b\" /><Option name=\"NONE\" value=\"x\" /></PreOption>"
                + "<PreOption name=\"B\" selected=\"true\" /></PreOptions>"
                + "<Options><Option name=\"KIND\" uiType=\"RadioButton\"><Item name=\"One\" value=\"a b\" /><Item name=\"Two\" value=\"c\" selected=\"true\" /></Option></Options>";
            InstallPackage package = Load(Product("P", inner));
            // The product whose presets and options the rest of the test reads.
            Product product = package.Products.GetOptionItem();

            // Selecting A clears B, so only one preset is selected at a time.
            Assert.True(package.SetPreOption("A"));
            Assert.False(product.PreOptions.GetItemByName("B").Selected);
            // Applying A sets KIND to "a b" and skips NONE. The value holding a space comes out
            // quoted, after a leading space.
            product.Options.SetDefaultOption(product.PreOptions.GetItemByName("A"));
            Assert.Equal(" KIND=\"a b\"", product.Options.GetInstallString());

            // An unknown name selects nothing and leaves no preset selected, not even A.
            Assert.False(package.SetPreOption("Unknown"));
            Assert.False(package.HasPreOptionSelected);
        }

        /// <summary>
        /// With the version type the value is compared numerically: 2.1 meets 2.0 and 1.0 does not.
        /// With the string type, "any" is kept against "other", so the value's presence counts here
        /// rather than a match. A missing value drops the product.
        /// </summary>
        [Theory]
        [InlineData("2.1", "version", "2.0", true)]
        [InlineData("1.0", "version", "2.0", false)]
        [InlineData("any", "string", "other", true)]
        [InlineData(null, "string", "", false)]
        public void NecessaryInstall_ConditionKeepsOrDropsTheProduct(string value, string keyType, string keyValue, bool kept)
        {
            string keyPath = @"SOFTWARE\TeldeVik.Tests\" + NewCode();
            // Other is written so that the key exists even when Version is not.
            SetValue(keyPath, "Other", "1");
            if (value != null)
            {
                SetValue(keyPath, "Version", value);
            }
            string condition = "<NecessaryInstall><Key root=\"HKLM\" path=\"" + keyPath + "\" keyName=\"Version\" keyValue=\""
                + keyValue + "\" keyType=\"" + keyType + "\" /></NecessaryInstall>";

            InstallPackage package = Load(Product("P", condition));

            // Kept means the single product survives loading; dropping it leaves a Count of 0.
            Assert.Equal(kept, package.Products.Count == 1);
        }
    }
}
