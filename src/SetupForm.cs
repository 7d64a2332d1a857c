/*
 * Runs an install wizard on one form. LoadSetup reads the display list and the package config from
 * m_folder, fills the header, the link buttons and one ProductControl row per product and child,
 * and then opens the first page. btnNext_Click moves from page to page: from the products page it
 * goes to the presets page, the options page or straight to Install, depending on flags set during
 * loading and on whether the option product's row is chosen. UpdateNext works out again whether
 * Next is enabled each time the page or a relevant choice changes. Install runs each chosen
 * product and its missing prerequisites on the UI thread, keeping the window responsive with
 * Application.DoEvents, and then lists the outcomes. m_page holds the current page, and the
 * Selecting and FormClosing handlers compare against it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using TeldeVik.Objects;
using TeldeVik.Properties;
using TeldeVik.UI;
using TeldeVik.Utilities;

namespace TeldeVik
{
    /// <summary>
    /// The setup wizard. It reads the package from its folder, then leads through the licence,
    /// products, presets, options, progress and results pages; only Next changes the page.
    /// </summary>
    public partial class SetupForm : Form
    {
        #region Member Variables

        /// <summary>
        /// Folder that every package file path is built from; it is set once by the constructor.
        /// </summary>
        private readonly string m_folder;
        /// <summary>
        /// Stays null until config.xml loads; the code after LoadSetup's null check uses it without
        /// checking, so it relies on loading having succeeded.
        /// </summary>
        private InstallPackage m_package = null;
        /// <summary>
        /// Only ShowPage sets this, and tabWizard_Selecting cancels any switch to a tab other than
        /// this one.
        /// </summary>
        private TabPage m_page = null;
        /// <summary>
        /// Products of the current run in install order, with prerequisites before the rows that
        /// need them; RunInstall fills it and ShowResults reads it.
        /// </summary>
        private List<Product> m_installed = new List<Product>();

        #endregion

        #region Constructor

        /// <summary>
        /// Reads the package from the program's own folder.
        /// </summary>
        public SetupForm()
            : this(FileUtils.GetAppPath())
        {
        }

        /// <summary>
        /// Reads the package from folder instead of the program's folder.
        /// </summary>
        internal SetupForm(string folder)
        {
            m_folder = folder;
            InitializeComponent();
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads UICulture.xml, then config.xml, and fills the header, links and product rows.
        /// Returns the message that stops setup, or null when the wizard can go on.
        /// </summary>
        internal string LoadSetup()
        {
            // Display names are resolved while the package is read, so the list comes first.
            PackageUtils.LoadDisplayList(Path.Combine(m_folder, Globals.APP_FILE_UICULTURE_XML));
            // When config.xml is absent, m_package stays null and the no-package message below
            // stops setup; a null result from LoadPackage has the same effect.
            string configPath = Path.Combine(m_folder, Globals.APP_FILE_CONFIG_XML);
            if (FileUtils.FileExists(configPath))
            {
                m_package = PackageUtils.LoadPackage(configPath);
            }
            if (m_package == null)
            {
                return Resources.IDS_MSG_NO_PACKAGE;
            }

            // The package display name becomes the global message title and the window caption.
            Globals.g_msgTitle = m_package.DisplayName;
            Globals.g_language = m_package.SelectedLanguage;
            Text = m_package.DisplayName;

            // An existing product is checked before a running one; either returns a message, and
            // SetupForm_Load then closes the form.
            if (m_package.ExistProduct != null)
            {
                return string.Format(Resources.IDS_MSG_PRODUCT_INSTALLED, m_package.ExistProduct.DisplayName);
            }
            if (m_package.RunningProduct != null)
            {
                return m_package.RunningProduct.Message;
            }

            // btnNext_Click reads these globals to route from the products page; presets count
            // only when an option item exists.
            Product optionItem = m_package.Products.GetOptionItem();
            Globals.g_hasOption = (optionItem != null);
            Globals.g_hasPreOption = (optionItem != null && optionItem.HasPreOptions);

            lblTitle.Text = m_package.DisplayName;
            lblHeaderVersion.Text = m_package.HeaderVersion;
            // Each UI image is optional, and LoadUIImage returns null for a missing file.
            if (m_package.LoadUIImages)
            {
                pnlHeader.BackgroundImage = LoadUIImage(Globals.APP_FILE_IMAGE_HEADER);
                // Transparent is set true only when a header image was actually found.
                pnlHeader.Transparent = (pnlHeader.BackgroundImage != null);
                pnlFooter.BackgroundImage = LoadUIImage(Globals.APP_FILE_IMAGE_FOOTER);
                // The pages cover the form, so its background goes behind each of them.
                Image background = LoadUIImage(Globals.APP_FILE_IMAGE_BACKGROUND);
                foreach (TabPage page in tabWizard.TabPages)
                {
                    page.BackgroundImage = background;
                    page.BackgroundImageLayout = ImageLayout.Stretch;
                }
                // The options page prefers its own image and otherwise uses the shared background,
                // which may itself be null.
                tpOptions.BackgroundImage = LoadUIImage(Globals.APP_FILE_IMAGE_OPTION_BKG) ?? background;
            }

            // Each footer link button is shown or hidden according to whether the package defines
            // it.
            SetupLinkButton(btnHelp, Globals.BUTTON_NAME_HELP);
            SetupLinkButton(btnSystem, Globals.BUTTON_NAME_SYSTEM);
            SetupLinkButton(btnReadme, Globals.BUTTON_NAME_README);
            SetupLinkButton(btnInfo, Globals.BUTTON_NAME_INFO);

            // Each child row is added right after its parent, so UpdateSpace and RunInstall meet
            // parents and children in that order in flpProducts.
            foreach (Product product in m_package.Products.List)
            {
                ProductControl row = AddProductRow(product, null);
                foreach (Product child in product.Children.List)
                {
                    AddProductRow(child, row);
                }
            }
            // Fills the space label for the initial choices; chkProduct_CheckedChanged refreshes
            // it later.
            UpdateSpace();

            // When the licence is skipped, its file is never loaded and the wizard opens on the
            // products page.
            if (m_package.SKipLicense)
            {
                ShowPage(tpProducts);
            }
            else
            {
                rtbLicense.LoadFile(Path.Combine(m_folder, Globals.APP_FOLDER_SUPPORT, Globals.APP_FILE_LICENSE));
                ShowPage(tpLicense);
            }

            // Null means success; any other value makes SetupForm_Load show it and close.
            return null;
        }

        /// <summary>
        /// Null when the package has no such image. The file is read through a stream, since GDI+
        /// opens a path by itself and misses the folder's backslash off Windows.
        /// </summary>
        private Image LoadUIImage(string fileName)
        {
            // The path is the package folder, then the UI image subfolder, then the file name.
            string path = Path.Combine(m_folder, Globals.APP_FOLDER_SUPPORT_UI_IMAGE, fileName);
            if (FileUtils.FileExists(path))
            {
                return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            }

            return null;
        }

        /// <summary>
        /// Shows the button only when the package names it with a URL, placed by its coordinates
        /// when it has them.
        /// </summary>
        private void SetupLinkButton(Button button, string name)
        {
            // The button stays hidden when the package has no entry with this name or the entry's
            // URL is not valid.
            UrlButton item = m_package.Buttons.GetItemByName(name);
            bool shown = (item != null && item.UrlValid);
            button.Visible = shown;
            if (shown)
            {
                // The name is kept in Tag so that btnLink_Click can look up the URL when the
                // button is clicked.
                button.Tag = name;
                button.Text = item.DisplayName;
                if (item.Coordinates != null && item.Coordinates.HasCoordinate)
                {
                    // X1,Y1 is the top-left corner and X2,Y2 the bottom-right; for example
                    // (12,12,87,37) gives a 75 by 25 button at (12,12).
                    button.Bounds = Rectangle.FromLTRB(item.Coordinates.X1, item.Coordinates.Y1, item.Coordinates.X2, item.Coordinates.Y2);
                }
            }
        }

        /// <summary>
        /// Builds one product row; a child row gets a 30-pixel left margin, and every row's check
        /// box refreshes the space label and Next.
        /// </summary>
        private ProductControl AddProductRow(Product product, ProductControl parent)
        {
            ProductControl row = new ProductControl();
            row.Product = product;
            row.ParentProduct = parent;
            row.SetData();
            // The row's install box can be toggled only when the row allows changes.
            row.CheckInstall.Enabled = row.CanChange;
            row.CheckInstall.CheckedChanged += new EventHandler(this.chkProduct_CheckedChanged);
            if (parent != null)
            {
                row.Margin = new Padding(30, 3, 3, 3);
            }
            flpProducts.Controls.Add(row);
            return row;
        }

        #endregion

        #region Pages

        /// <summary>
        /// m_page must be set before the tab is selected, because selecting raises Selecting, and
        /// tabWizard_Selecting cancels the switch when the new tab differs from m_page.
        /// </summary>
        private void ShowPage(TabPage page)
        {
            m_page = page;
            tabWizard.SelectedTab = page;
            UpdateNext();
        }

        /// <summary>
        /// The licence page needs the accept box ticked, the products page at least one chosen row,
        /// and the presets page a selected preset. Next is disabled on the progress page and
        /// enabled on the options and results pages.
        /// </summary>
        private void UpdateNext()
        {
            if (m_page == tpLicense)
            {
                btnNext.Enabled = chkAccept.Checked;
            }
            else if (m_page == tpProducts)
            {
                btnNext.Enabled = HasChosenRows();
            }
            else if (m_page == tpPreOptions)
            {
                btnNext.Enabled = m_package.HasPreOptionSelected;
            }
            else
            {
                btnNext.Enabled = (m_page != tpProgress);
            }
        }

        private bool HasChosenRows()
        {
            // Stops at the first chosen row; with no rows or no chosen row the result is false.
            foreach (ProductControl row in flpProducts.Controls)
            {
                if (row.GetData())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the product with options is among the rows to install.
        /// </summary>
        private bool IsOptionItemChosen()
        {
            Product optionItem = m_package.Products.GetOptionItem();
            foreach (ProductControl row in flpProducts.Controls)
            {
                if (row.Product == optionItem && row.GetData())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The space the chosen rows need, and the space free on the drive where the main product
        /// goes.
        /// </summary>
        private void UpdateSpace()
        {
            // For example, a chosen child whose parent is not chosen adds its own cost, while a
            // chosen child under a chosen parent adds nothing here.
            float cost = 0;
            foreach (ProductControl row in flpProducts.Controls)
            {
                // A chosen parent's total already holds its children.
                if (row.GetData() && (row.ParentProduct == null || !row.ParentProduct.GetData()))
                {
                    cost += row.Product.GetTotalCost();
                }
            }

            string free = string.Empty;
            Product mainProduct = m_package.Products.GetMainProduct();
            if (mainProduct != null)
            {
                // Free space stays an empty string when there is no main product or when no valid
                // folder comes back.
                string folder = FileUtils.GetLastExistFolder(mainProduct.InstallLocation);
                if (StringUtils.StringValid(folder))
                {
                    free = FileUtils.FormatDiskSpace(FileUtils.GetDiskFreeSpace(folder), false);
                }
            }

            // The label shows the chosen cost and the free space, formatted by FormatDiskSpace
            // with different flags.
            lblSpace.Text = string.Format(Resources.IDS_LBL_SPACE, FileUtils.FormatDiskSpace(cost, true), free);
        }

        /// <summary>
        /// All preset radio buttons share one panel, so they form a single exclusive group.
        /// </summary>
        private void ShowPreOptions()
        {
            PreOptionList preOptions = m_package.Products.GetOptionItem().PreOptions;
            lblPreOptions.Text = preOptions.DisplayName;
            foreach (PreOption preOption in preOptions.List)
            {
                RadioButton rb = new RadioButton();
                rb.AutoSize = true;
                rb.Text = preOption.DisplayName;
                // Checked is set before the handler is attached, so building the page does not
                // call SetPreOption.
                rb.Checked = preOption.Selected;
                rb.Tag = preOption;
                rb.CheckedChanged += new EventHandler(this.rbPreOption_CheckedChanged);
                flpPreOptions.Controls.Add(rb);
            }
            ShowPage(tpPreOptions);
        }

        /// <summary>
        /// A group per option, holding a radio button or a check box per item.
        /// </summary>
        private void ShowOptions()
        {
            // Each group box is its own container, so radio buttons are exclusive within one
            // option only.
            foreach (Option option in m_package.Products.GetOptionItem().Options.List)
            {
                GroupBox group = new GroupBox();
                group.Text = option.DisplayName;
                group.Tag = option;
                // Items start 20 pixels down to clear the group caption and step 24 pixels; three
                // items end with top 92, so the group is 98 high and flpOptions.Width minus 30
                // wide.
                int top = 20;
                foreach (OptionItem item in option.ItemList.List)
                {
                    ButtonBase box;
                    if (option.UIType == OptionUIType.CheckBox)
                    {
                        CheckBox chk = new CheckBox();
                        // State is copied before the handler is attached, so creating the box does
                        // not write back to the item.
                        chk.Checked = item.Selected;
                        chk.CheckedChanged += new EventHandler(this.chkOption_CheckedChanged);
                        box = chk;
                    }
                    else
                    {
                        RadioButton rb = new RadioButton();
                        rb.Checked = item.Selected;
                        rb.CheckedChanged += new EventHandler(this.rbOption_CheckedChanged);
                        box = rb;
                    }
                    box.AutoSize = true;
                    box.Location = new Point(12, top);
                    box.Text = item.GetDisplayName();
                    box.Tag = item;
                    group.Controls.Add(box);
                    top += 24;
                }
                group.Size = new Size(flpOptions.Width - 30, top + 6);
                flpOptions.Controls.Add(group);
            }
            ShowPage(tpOptions);
        }

        /// <summary>
        /// Cancel is disabled first, and DoEvents paints the progress page before RunInstall
        /// occupies the UI thread until it returns.
        /// </summary>
        private void Install()
        {
            btnCancel.Enabled = false;
            ShowPage(tpProgress);
            Application.DoEvents();
            RunInstall();
            ShowResults();
        }

        /// <summary>
        /// Installs each chosen row in order, after those of its prerequisite components that do
        /// not exist and were not installed earlier in this run. Sets the exit code from the
        /// combined outcome.
        /// </summary>
        internal ProcessResult RunInstall()
        {
            // A prerequisite is added only if it is missing and not yet listed; rows A and B that
            // both need a missing C give the order C, A, B.
            m_installed.Clear();
            foreach (ProductControl row in flpProducts.Controls)
            {
                if (row.GetData())
                {
                    foreach (Product component in row.Product.PreRequisites.List)
                    {
                        if (!component.Exists && !m_installed.Contains(component))
                        {
                            m_installed.Add(component);
                        }
                    }
                    m_installed.Add(row.Product);
                }
            }

            // The counter's total is the number of listed products, and UpdateProgressBar advances
            // pbProgress after each one.
            PackageUtils.Counter = new ProgressCounter();
            PackageUtils.Counter.Total = m_installed.Count;
            PackageUtils.Bar = pbProgress;

            // The result starts as NORESULT, and AddResult folds each product's outcome and name
            // into it.
            ProcessResult result = ProcessResult.NORESULT;
            foreach (Product item in m_installed)
            {
                lblInstalling.Text = string.Format(Resources.IDS_LBL_INSTALLING, item.GetInstallDisplay());
                Application.DoEvents();
                if (item.DelayInstall > 0)
                {
                    // DelayInstall is in seconds; a value of 5 blocks the UI thread for 5000 ms
                    // before that product installs.
                    Thread.Sleep(item.DelayInstall * 1000);
                }
                // Success is stored on the product so that the result rows can show it later.
                item.Success = InstallUtils.InstallProduct(item);
                result.AddResult(item.Success, item.GetInstallDisplay(), Environment.NewLine);
                PackageUtils.UpdateProgressBar();
                Application.DoEvents();
            }

            Globals.g_exitCode = (int)result.Result;
            return result;
        }

        /// <summary>
        /// One result row per product of this run, prerequisites included, in install order.
        /// </summary>
        private void ShowResults()
        {
            foreach (Product item in m_installed)
            {
                ResultControl row = new ResultControl();
                row.Product = item;
                row.SetData();
                flpResults.Controls.Add(row);
            }

            Product mainProduct = m_package.Products.GetMainProduct();
            if (mainProduct != null)
            {
                chkRunProduct.Text = string.Format(Resources.IDS_CHK_RUN_PRODUCT, mainProduct.DisplayName);
                // Each run box appears only when the main product allows it; without a main
                // product both boxes stay hidden.
                chkRunProduct.Visible = mainProduct.Executable;
                chkRunMigration.Text = string.Format(Resources.IDS_CHK_RUN_MIGRATION, mainProduct.DisplayName);
                chkRunMigration.Visible = mainProduct.Migratable;
            }
            // On the results page UpdateNext leaves Next enabled, so Finish can close the wizard.
            btnNext.Text = Resources.IDS_BTN_FINISH;
            ShowPage(tpResults);
        }

        #endregion

        #region Control Event Handlers

        private void SetupForm_Load(object sender, EventArgs e)
        {
            // Any message from loading is shown and the form closes before the user sees a page.
            string message = LoadSetup();
            if (message != null)
            {
                UIUtils.ShowMessage(message);
                Close();
            }
        }

        private void SetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The installers run on this thread; the window stays until they have ended.
            e.Cancel = (m_page == tpProgress);
        }

        private void tabWizard_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Where the tab headers show (off Windows), a click on one does not change the page.
            e.Cancel = (e.TabPage != m_page);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (m_page == tpLicense)
            {
                ShowPage(tpProducts);
            }
            else if (m_page == tpProducts)
            {
                // Presets take precedence over options; both need the option product's row to be
                // chosen, and otherwise installation starts at once.
                if (Globals.g_hasPreOption && IsOptionItemChosen())
                {
                    ShowPreOptions();
                }
                else if (Globals.g_hasOption && IsOptionItemChosen())
                {
                    ShowOptions();
                }
                else
                {
                    Install();
                }
            }
            else if (m_page == tpPreOptions)
            {
                Product optionItem = m_package.Products.GetOptionItem();
                // Next is enabled on this page only when the package reports a selected preset,
                // and Find takes the first one that is selected.
                PreOption preset = optionItem.PreOptions.List.Find(item => item.Selected);
                if (preset.IsCustom)
                {
                    ShowOptions();
                }
                else
                {
                    // A preset that is not custom applies its defaults to the options and skips
                    // the options page.
                    optionItem.Options.SetDefaultOption(preset);
                    Install();
                }
            }
            else if (m_page == tpOptions)
            {
                Install();
            }
            else if (m_page == tpResults)
            {
                // The migration runs before the product starts, and each one runs only when its
                // box is ticked.
                Product mainProduct = m_package.Products.GetMainProduct();
                // The migration is waited for, so it ends before the product starts.
                if (chkRunMigration.Checked)
                {
                    InstallUtils.RunMigration(mainProduct);
                }
                if (chkRunProduct.Checked)
                {
                    InstallUtils.RunProduct(mainProduct);
                }
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (UIUtils.ShowQuestion(Resources.IDS_MSG_CANCEL))
            {
                // The cancel exit code is set only when the user confirms.
                Globals.g_exitCode = (int)ResultStatus.E_CANCEL;
                Close();
            }
        }

        private void btnLink_Click(object sender, EventArgs e)
        {
            // The URL is looked up at click time from the name stored in the button's Tag.
            SystemUtils.RunApplication(m_package.Buttons.GetButtonUrl((string)((Button)sender).Tag), false);
        }

        private void chkAccept_CheckedChanged(object sender, EventArgs e)
        {
            UpdateNext();
        }

        private void chkProduct_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSpace();
            UpdateNext();
        }

        private void rbPreOption_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked)
            {
                // Only the newly checked button records a choice; the one being unchecked also
                // raises this event, and for it only UpdateNext runs.
                m_package.SetPreOption(((PreOption)rb.Tag).Name);
            }
            UpdateNext();
        }

        private void rbOption_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // rb.Parent is the group box, whose Tag holds the Option set by ShowOptions, and only
            // the checked button writes its item's value.
            if (rb.Checked)
            {
                ((Option)rb.Parent.Tag).ItemList.SetSlectedItem(((OptionItem)rb.Tag).Value);
            }
        }

        private void chkOption_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike radio buttons, unchecking a box is recorded too, since the item simply
            // follows the box's state.
            CheckBox chk = (CheckBox)sender;
            ((OptionItem)chk.Tag).Selected = chk.Checked;
        }

        #endregion
    }
}
