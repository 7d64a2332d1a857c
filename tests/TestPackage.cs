using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldeVik.Objects;
using TeldeVik.UI;
using TeldeVik.Utilities;
using Xunit;

// The program keeps its state in statics (Globals, PackageUtils), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeldeVik.Tests
{
    /// <summary>
    /// Package folders and registry keys for the tests, and the wizard's controls by name.
    /// </summary>
    static class TestPackage
    {
        /// <summary>
        /// A new folder with config.xml holding the products, UICulture.xml and the licence of the
        /// shipped package.
        /// </summary>
        public static string Create(string productsXml, string rootAttributes = "", string beforeProducts = "")
        {
            string folder = NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "Support"));
            File.Copy(Path.Combine(FileUtils.GetAppPath(), "UICulture.xml"), Path.Combine(folder, "UICulture.xml"));
            File.Copy(Path.Combine(FileUtils.GetAppPath(), "Support", "EULA.rtf"), Path.Combine(folder, "Support", "EULA.rtf"));
            File.WriteAllText(Path.Combine(folder, "config.xml"),
                "<Package name=\"Test\" displayName=\"Test Setup\" " + rootAttributes + ">" + beforeProducts
                + "<Langs><Lang name=\"English\" id=\"1033\" /></Langs><Products>" + productsXml + "</Products></Package>");
            return folder;
        }

        public static InstallPackage Load(string productsXml)
        {
            PackageUtils.LoadDisplayList(Path.Combine(FileUtils.GetAppPath(), "UICulture.xml"));
            return PackageUtils.LoadPackage(Path.Combine(Create(productsXml), "config.xml"));
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TeldeVik.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// An installer package that exists, for the msiexec stand-in.
        /// </summary>
        public static string NewMsi()
        {
            string path = Path.Combine(NewFolder(), "setup.msi");
            File.WriteAllText(path, "msi");
            return path;
        }

        public static string NewCode()
        {
            return "{" + Guid.NewGuid().ToString().ToUpper() + "}";
        }

        public static void SetValue(string keyPath, string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Registers a product as installed, as Windows Installer does.
        /// </summary>
        public static void Register(string productCode, string version)
        {
            SetValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + productCode, "DisplayVersion", version);
        }

        public static string Product(string name, string inner, string attributes = "")
        {
            return "<Product name=\"" + name + "\" displayName=\"" + name + "\" " + attributes + ">" + inner + "</Product>";
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        public static string Page(SetupForm form)
        {
            return Find<TabControl>(form, "tabWizard").SelectedTab.Name;
        }

        public static void Next(SetupForm form)
        {
            Find<Button>(form, "btnNext").PerformClick();
        }

        public static ProductControl[] Rows(SetupForm form)
        {
            return Find<FlowLayoutPanel>(form, "flpProducts").Controls.Cast<ProductControl>().ToArray();
        }

        /// <summary>
        /// The radio button or check box with that text, at any depth under the panel.
        /// </summary>
        public static T Choice<T>(SetupForm form, string panel, string text) where T : ButtonBase
        {
            return Descendants(Find<Control>(form, panel)).OfType<T>().First(c => c.Text == text);
        }

        static IEnumerable<Control> Descendants(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
