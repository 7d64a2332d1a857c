/*
 * Builds an in-memory install package from XML configuration files and resolves localized captions
 * for it. LoadDisplayList first fills a static id-to-name table for the current UI culture.
 * LoadPackage then reads the package file, and every Get...FromXmlNode helper it calls takes its
 * captions from GetDisplayName, which uses that table when an element carries a displayId. Parsing
 * also queries the live machine (installed products, running applications, registry keys) and
 * writes globals, so the result depends on system state at call time. A separate static counter
 * and progress bar pair lets other code advance a progress display.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using TeldeVik.Objects;

namespace TeldeVik.Utilities
{
    public static class PackageUtils
    {
        /// <summary>
        /// Counter and Bar both stay null until a caller assigns them, and UpdateProgressBar does
        /// nothing until both are set.
        /// </summary>
        public static ProgressCounter Counter { get; set; } = null;
        public static ProgressBar Bar { get; set; } = null;

        /// <summary>
        /// Advances the shared counter by one step and copies its Output into the bar. Returns
        /// false without touching either one when one of them is missing. ProgressBar.Value throws
        /// ArgumentOutOfRangeException for a value outside the bar's Minimum..Maximum, so the
        /// counter's output range must fit the bar.
        /// </summary>
        public static bool UpdateProgressBar()
        {
            if (Counter != null && Bar != null)
            {
                Counter.Increment(1);
                Bar.Value = Counter.Output;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Id-to-name table for the current UI culture, filled only by LoadDisplayList. While it is
        /// null every displayId lookup yields an empty string, so LoadDisplayList has to succeed
        /// before LoadPackage for displayId captions to appear.
        /// </summary>
        private static DisplayPairList m_dispalyList = null;

        /// <summary>
        /// Attribute names read from the package and display-list XML; changing a value here
        /// changes the file format the loader accepts.
        /// </summary>
        private const string XML_ATTRIB_NAME_NAME = "name";
        private const string XML_ATTRIB_NAME_DISPLAY_NAME = "displayName";
        private const string XML_ATTRIB_NAME_LOAD_IMAGES = "loadUIImages";
        private const string XML_ATTRIB_NAME_HEADER_VERSION = "headerVersion";
        private const string XML_ATTRIB_NAME_DEBUGGING = "debugging";
        private const string XML_ATTRIB_NAME_DISPLAY_ID = "displayId";
        private const string XML_ATTRIB_NAME_SKIP_LICENSE = "skipLicense";
        private const string XML_ATTRIB_NAME_URL = "url";
        private const string XML_ATTRIB_NAME_COORDINATES = "coordinates"; 
        private const string XML_ATTRIB_NAME_ADD_DISPLAY = "addDisplay";
        private const string XML_ATTRIB_NAME_ID = "id";
        private const string XML_ATTRIB_NAME_UI_CULTURE = "uiCulture";
        private const string XML_ATTRIB_NAME_COMPONENT = "component";
        private const string XML_ATTRIB_NAME_MAIN_PRODUCT = "mainProd";
        private const string XML_ATTRIB_NAME_EXE_PATH = "exePath";
        private const string XML_ATTRIB_NAME_MIGRATION_PATH = "migrationPath";
        private const string XML_ATTRIB_NAME_IS_PATCH = "isPatch";
        private const string XML_ATTRIB_NAME_BIT = "bit";
        private const string XML_ATTRIB_NAME_UI_TYPE = "uiType";
        private const string XML_ATTRIB_NAME_VALUE_TYPE = "valueType";
        private const string XML_ATTRIB_NAME_SELECTED = "selected";
        private const string XML_ATTRIB_NAME_VALUE = "value";
        private const string XML_ATTRIB_NAME_INSTALL_CMD = "installCmd";
        private const string XML_ATTRIB_NAME_UPDATE_CMD = "updateCmd";
        private const string XML_ATTRIB_NAME_PATH = "path";
        private const string XML_ATTRIB_NAME_VERSION = "version";
        private const string XML_ATTRIB_NAME_ROOT = "root";
        private const string XML_ATTRIB_NAME_KEY_NAME = "keyName";
        private const string XML_ATTRIB_NAME_KEY_VALUE = "keyValue";
        private const string XML_ATTRIB_NAME_KEY_TYPE = "keyType";
        private const string XML_ATTRIB_NAME_LIST = "list";
        private const string XML_ATTRIB_NAME_ERROR_MESSAGE = "errMsg";
        private const string XML_ATTRIB_NAME_MUST = "must";
        private const string XML_ATTRIB_NAME_HIDDEN = "hidden";
        private const string XML_ATTRIB_NAME_IS_HOTFIX = "isHotfix";
        private const string XML_ATTRIB_NAME_CMD = "cmd";
        private const string XML_ATTRIB_NAME_ARGS = "args";
        private const string XML_ATTRIB_NAME_COPY_SOURCE = "source";
        private const string XML_ATTRIB_NAME_COPY_DESTINATION = "destination";
        private const string XML_ATTRIB_NAME_DELAY_CHECK = "delayCheck";
        private const string XML_ATTRIB_NAME_DELAY_INSTALL = "delayInstall";

        /// <summary>
        /// Element names of the package XML. Pairs such as Products/Product, UI/Button, Langs/Lang,
        /// PreRequisites/PreRequisite and ChildProducts/Product are joined into two-level XPaths,
        /// and the rest are looked up directly under their parent.
        /// </summary>
        private const string XML_NODE_NAME_EXIST_PRODUCT = "ProductCheck";
        private const string XML_NODE_NAME_RUNNING_PRODUCT = "RunningApp";
        private const string XML_NODE_NAME_APPS = "Apps";
        private const string XML_NODE_NAME_APP = "App";
        private const string XML_NODE_NAME_PRODUCT = "Product";
        private const string XML_NODE_NAME_PRODUCTS = "Products";
        private const string XML_NODE_NAME_UI = "UI";
        private const string XML_NODE_NAME_BUTTON = "Button";
        private const string XML_NODE_NAME_LANG = "Lang";
        private const string XML_NODE_NAME_LANGS = "Langs";
        private const string XML_NODE_NAME_DESC = "Description";
        private const string XML_NODE_NAME_SOURCE = "Source";
        private const string XML_NODE_NAME_INSTALL_PATH = "InstallPath";
        private const string XML_NODE_NAME_PRODUCT_CODE = "ProductCode";
        private const string XML_NODE_NAME_PRODUCT_VERSION = "ProductVersion";
        private const string XML_NODE_NAME_TARGET_VERSIONS = "TargetVersions";
        private const string XML_NODE_NAME_LOG_PATH = "LogPath";
        private const string XML_NODE_NAME_VISIBLE = "Visible";
        private const string XML_NODE_NAME_COSTMB = "CostMB";
        private const string XML_NODE_NAME_COMMANDLINE = "CommandLine";
        private const string XML_NODE_NAME_EXISTS = "Exists";
        private const string XML_NODE_NAME_FILE = "File";
        private const string XML_NODE_NAME_REGISTRY = "Registry";
        private const string XML_NODE_NAME_PREREQUISITES = "PreRequisites";
        private const string XML_NODE_NAME_PREREQUISITE = "PreRequisite";
        private const string XML_NODE_NAME_PREOPION = "PreOption";
        private const string XML_NODE_NAME_PREOPIONS = "PreOptions";
        private const string XML_NODE_NAME_ITEM = "Item";
        private const string XML_NODE_NAME_OPTION = "Option";
        private const string XML_NODE_NAME_OPTIONS = "Options";
        private const string XML_NODE_NAME_CHILD_PRODUCTS = "ChildProducts";
        private const string XML_NODE_NAME_NECESSARY_INSTALL = "NecessaryInstall";
        private const string XML_NODE_NAME_PROPERTY = "Property";
        private const string XML_NODE_NAME_PROPERTIES = "Properties";
        private const string XML_NODE_NAME_ACTION = "Action";
        private const string XML_NODE_NAME_CUSTOM_ACTIONS = "CustomActions";
        private const string XML_NODE_NAME_COPY_ACTIONS = "CopyActions";
        
        /// <summary>
        /// Reads the display-string file and replaces the id-to-name table with the entries under
        /// the element named after the current UI culture. Returns false and keeps any earlier
        /// table when the file is absent, fails to load, has no element for the culture, or that
        /// element has no children.
        /// </summary>
        public static bool LoadDisplayList(string path)
        {
            if (FileUtils.FileExists(path))
            {
                XmlDocument oXmlDoc = XMLUtils.GetXmlDocByPath(path);
                if (oXmlDoc != null)
                {
                    // The culture name is lowercased before lookup, so a UI culture of en-US is
                    // searched for as an element named en-us, and the file must use lowercase
                    // culture element names.
                    string strCurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower();
                    XmlElement langElem = XMLUtils.GetXmlElemet(oXmlDoc.DocumentElement, strCurrentCulture);
                    if (langElem != null)
                    {
                        XmlNodeList nodeList = langElem.ChildNodes;
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            // A fresh table is created on each successful load, so entries from an
                            // earlier culture do not survive.
                            m_dispalyList = new DisplayPairList();
                            // The foreach casts every child to XmlElement, so the culture element
                            // is expected to hold only elements, each with an id and a name
                            // attribute.
                            foreach (XmlElement node in nodeList)
                            {
                                string id = XMLUtils.GetAttributeValue(node, XML_ATTRIB_NAME_ID);
                                string name = XMLUtils.GetAttributeValue(node, XML_ATTRIB_NAME_NAME);
                                m_dispalyList.Add(id, name);
                            }
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the package file at path into an InstallPackage, or returns null when the
        /// document cannot be loaded or lists no Products/Product entry. Two early exits return a
        /// partly filled package: one when a ProductCheck product is already installed, and one
        /// when an app under RunningApp is running. In both cases buttons, languages and products
        /// are never read, and callers tell the cases apart by ExistProduct and RunningProduct.
        /// </summary>
        public static InstallPackage LoadPackage(string path)
        {
            InstallPackage package = null;
            XmlDocument oXmlDoc = XMLUtils.GetXmlDocByPath(path);
            if (oXmlDoc != null)
            { 
                package = new InstallPackage();
                // Root attributes are read before either early exit, so every returned package has
                // its name, display name, version and header flags set.
                XmlElement rootElem = oXmlDoc.DocumentElement;
                package.Name = XMLUtils.GetAttributeValue(rootElem, XML_ATTRIB_NAME_NAME);
                package.DisplayName = GetDisplayName(rootElem);
                package.ProductVersion = ConvertUtils.ToVersion(XMLUtils.GetAttributeValue(rootElem, XML_ATTRIB_NAME_VERSION));
                package.SKipLicense = XMLUtils.GetAttributeBooleanValue(rootElem, XML_ATTRIB_NAME_SKIP_LICENSE);
                package.LoadUIImages = XMLUtils.GetAttributeBooleanValue(rootElem, XML_ATTRIB_NAME_LOAD_IMAGES);
                package.HeaderVersion = XMLUtils.GetAttributeValue(rootElem, XML_ATTRIB_NAME_HEADER_VERSION);
                // Side effect: the global debugging flag is overwritten from this root attribute
                // on every load.
                Globals.g_debugging = XMLUtils.GetAttributeBooleanValue(rootElem, XML_ATTRIB_NAME_DEBUGGING);

                // Each ProductCheck child is parsed as a full product. Parsing ends at the first
                // one whose product code has an installed version for its bitness. A child that
                // fails its NecessaryInstall gate comes back null and is passed over.
                XmlElement existElem = XMLUtils.GetXmlElemet(rootElem, XML_NODE_NAME_EXIST_PRODUCT);
                if (existElem != null)
                {
                    foreach (var node in existElem.ChildNodes)
                    {
                        Product existProduct = GetProductFromXmlNode((XmlElement)node, package);
                        if (existProduct != null && InstallUtils.GetInstalledVersion(existProduct.ProductCode, existProduct.Is64Bit) != null)
                        {
                            package.ExistProduct = existProduct;
                            return package;
                        }
                    }
                }

                // This check runs only when no existing product was found, so an installed product
                // takes precedence over a running app.
                XmlElement runningElem = XMLUtils.GetXmlElemet(rootElem, XML_NODE_NAME_RUNNING_PRODUCT);
                if (runningElem != null)
                {
                    RunningApp runningApp = GetRunningAppFromXmlNode(runningElem);
                    if (runningApp != null)
                    {
                        package.RunningProduct = runningApp;
                        return package;
                    }
                }

                // Buttons and languages are collected in document order.
                string xPath = XMLUtils.GetXPathByNames(new string[] { XML_NODE_NAME_UI, XML_NODE_NAME_BUTTON });
                foreach (XmlElement btnElem in XMLUtils.GetXmlNodeList(rootElem, xPath))
                {
                    package.Buttons.Add(GetButtonFromXmlNode(btnElem));
                }

                xPath = XMLUtils.GetXPathByNames(new string[] { XML_NODE_NAME_LANGS, XML_NODE_NAME_LANG });
                // A Lang element with a uiCulture attribute also switches the UI culture through
                // UIUtils.SetUICulture while it is being read, so with several such elements the
                // calls happen in file order.
                foreach (XmlElement langElem in XMLUtils.GetXmlNodeList(rootElem, xPath))
                {
                    package.Languages.Add(GetLanguageFromXmlNode(langElem));
                }

                xPath = XMLUtils.GetXPathByNames(new string[] { XML_NODE_NAME_PRODUCTS, XML_NODE_NAME_PRODUCT });
                // A package with no products is rejected as a whole, even though its header,
                // buttons and languages have already been read.
                if (XMLUtils.GetTotalNodeCount(rootElem, xPath) == 0)
                {
                    return null;
                }

                // Order matters: a product's prerequisites are resolved by name against
                // package.Components while it is parsed, so components must come before the
                // products that depend on them in the file. Products gated out by NecessaryInstall
                // return null and are skipped.
                foreach (var node in XMLUtils.GetXmlNodeList(rootElem, xPath))
                {
                    Product product = GetProductFromXmlNode((XmlElement)node, package);
                    if (product != null)
                    {
                        if (product.Component)
                        {
                            package.Components.Add(product);
                        }
                        else
                        {
                            // Only non-component products get their installed version looked up
                            // here; components rely on the Exists check made during parsing.
                            InstallUtils.GetExistingVersion(product);
                            package.Products.Add(product);
                        }
                    }
                }
            }

            return package;
        }

        /// <summary>
        /// Builds a URL button from a UI/Button element; returns null only for a null element.
        /// </summary>
        public static UrlButton GetButtonFromXmlNode(XmlElement element)
        {
            if (element != null)
            {
                UrlButton btn = new UrlButton();
                btn.Name = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_NAME);
                btn.DisplayName = GetDisplayName(element);
                btn.ButtonUrl = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_URL);
                string strCoords = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_COORDINATES);
                if (StringUtils.StringValid(strCoords))
                {
                    // Coordinates are a comma-separated list that needs at least four entries, and
                    // only the first four are used. For example 10,20,120,30 becomes
                    // Coordinates(10, 20, 120, 30), while 10,20,120 leaves Coordinates unset.
                    IDList idList = IDList.FromDelimitedString(strCoords, ",");
                    if (idList != null && idList.Count > 3)
                    {
                        btn.Coordinates = new Coordinates(idList.List[0], idList.List[1], idList.List[2], idList.List[3]);
                    }
                }
                return btn;
            }
            return null;
        }

        /// <summary>
        /// Builds a language entry from a Lang element; a null element gives null.
        /// </summary>
        public static Language GetLanguageFromXmlNode(XmlElement element)
        {
            if (element != null)
            {
                Language language = new Language();
                language.Name = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_NAME);
                language.DisplayName = GetDisplayName(element);
                language.ID = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_ID);
                string uiCulture = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_UI_CULTURE);
                // A non-empty uiCulture changes the UI culture as soon as the element is parsed,
                // not when the language is later chosen.
                if (StringUtils.StringValid(uiCulture))
                {
                    UIUtils.SetUICulture(uiCulture);
                }
                return language;
            }
            return null;
        }

        /// <summary>
        /// Returns a RunningApp for the first App under Apps whose name is non-empty and that
        /// SystemUtils.IsApplicationRunning reports as running. Returns null when no app qualifies.
        /// Apps are checked in document order, so a running app listed earlier wins.
        /// </summary>
        public static RunningApp GetRunningAppFromXmlNode(XmlElement element)
        {
            if (element != null)
            {
                XmlElement appsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_APPS);
                if (appsElem != null)
                {
                    foreach (var node in appsElem.ChildNodes)
                    {
                        XmlElement appElem = (XmlElement)node;
                        string strName = XMLUtils.GetAttributeValue(appElem, XML_ATTRIB_NAME_NAME);
                        if(StringUtils.StringValid(strName))
                        {
                            if(SystemUtils.IsApplicationRunning(strName))
                            {
                                RunningApp app = new RunningApp();
                                app.Name = strName;
                                app.DisplayName = XMLUtils.GetAttributeValue(appElem, XML_ATTRIB_NAME_DISPLAY_NAME);
                                // The Description comes from the RunningApp element itself, not
                                // from the App, so every app shares one message. It is taken from
                                // the element's inner text unless the element carries a displayId.
                                XmlElement descElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_DESC);
                                app.Description = GetDisplayName(descElem, true);
                                return app;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a Product from a Product element and recurses into ChildProducts. Returns null
        /// for a null element or an unmet NecessaryInstall gate, and callers skip null results. The
        /// package argument supplies the components parsed so far for prerequisite lookup and is
        /// passed unchanged to child products.
        /// </summary>
        public static Product GetProductFromXmlNode(XmlElement element, InstallPackage package)
        {
            if (element != null)
            {
                // Optional gate: when NecessaryInstall has children, the product is built only if
                // at least one of the registry entries they describe exists. With two keys of
                // which only the second exists, the loop stops at the second and the product is
                // built; with neither present, null is returned. A missing or empty
                // NecessaryInstall imposes no condition.
                XmlElement necessaryElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_NECESSARY_INSTALL);
                if (necessaryElem != null && necessaryElem.ChildNodes.Count > 0)
                {
                    bool necessaryInstall = false;
                    foreach (var node in necessaryElem.ChildNodes)
                    {
                        XmlElement keyElem = (XmlElement)node;
                        RegistryData regData = new RegistryData()
                        {
                            RegistryRoot = XMLUtils.GetAttributeValue(keyElem, XML_ATTRIB_NAME_ROOT),
                            RegistryPath = XMLUtils.GetAttributeValue(keyElem, XML_ATTRIB_NAME_PATH),
                            KeyName = XMLUtils.GetAttributeValue(keyElem, XML_ATTRIB_NAME_KEY_NAME),
                            KeyValue = XMLUtils.GetAttributeValue(keyElem, XML_ATTRIB_NAME_KEY_VALUE),
                        };
                        regData.SetKeyType(XMLUtils.GetAttributeValue(keyElem, XML_ATTRIB_NAME_KEY_TYPE));
                        regData.Is64Bit = ConvertUtils.To64Bit(XMLUtils.GetAttributeValue(keyElem, XML_ATTRIB_NAME_BIT));
                        if (InstallUtils.RegistryExists(regData))
                        {
                            necessaryInstall = true;
                            break;
                        }
                    }
                    if (!necessaryInstall)
                    {
                        return null;
                    }
                }

                Product product = new Product();
                product.Name = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_NAME);
                product.DisplayName = GetDisplayName(element);
                product.Component = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_COMPONENT);
                product.Is64Bit = ConvertUtils.To64Bit(XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_BIT));
                product.MainProduct = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_MAIN_PRODUCT);
                product.ExecutablePath = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_EXE_PATH);
                product.MigratablePath = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_MIGRATION_PATH);
                product.AdditionalDisplay = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_ADD_DISPLAY);
                product.IsPatch = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_IS_PATCH);
                product.InstallSource = XMLUtils.GetXmlElemetValue(element, XML_NODE_NAME_SOURCE);
                product.InstallLocation = XMLUtils.GetXmlElemetValue(element, XML_NODE_NAME_INSTALL_PATH);
                product.ProductCode = XMLUtils.GetXmlElemetValue(element, XML_NODE_NAME_PRODUCT_CODE);
                product.ProductVersion = ConvertUtils.ToVersion(XMLUtils.GetXmlElemetValue(element, XML_NODE_NAME_PRODUCT_VERSION));
                product.MustInstall = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_MUST);
                product.Hidden = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_HIDDEN);
                product.IsHotfix = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_IS_HOTFIX);
                product.DelayCheck = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_DELAY_CHECK);
                product.DelayInstall = XMLUtils.GetAttributeIntValue(element, XML_ATTRIB_NAME_DELAY_INSTALL);
                // Target versions and the mismatch message are read only for patches, so other
                // products keep TargetVersions as constructed.
                if (product.IsPatch)
                {
                    XmlElement targetVersionsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_TARGET_VERSIONS);
                    if(targetVersionsElem != null)
                    {
                        string strList = XMLUtils.GetAttributeValue(targetVersionsElem, XML_ATTRIB_NAME_LIST);
                        if (StringUtils.StringValid(strList))
                        {
                            product.TargetVersions.AddList(strList);
                        }
                        product.WrongVersionMessage = XMLUtils.GetAttributeValue(targetVersionsElem, XML_ATTRIB_NAME_ERROR_MESSAGE);
                    }
                }
                product.LogPath = XMLUtils.GetXmlElemetValue(element, XML_NODE_NAME_LOG_PATH);
                product.IsVisible = XMLUtils.GetXmlElemetBooleanValue(element, XML_NODE_NAME_VISIBLE);
                product.CostMB = XMLUtils.GetXmlElemetFloatValue(element, XML_NODE_NAME_COSTMB);
                XmlElement cmdElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_COMMANDLINE);
                if (cmdElem != null)
                {
                    product.InstallArguments = XMLUtils.GetAttributeValue(cmdElem, XML_ATTRIB_NAME_INSTALL_CMD);
                }
                // A patch with no configured InstallPath falls back to the install location
                // recorded for its product code at the product's bitness.
                if (!StringUtils.StringValid(product.InstallLocation) && product.IsPatch)
                {
                    product.InstallLocation = InstallUtils.GetInstallLocation(product.ProductCode, product.Is64Bit);
                }
                // For the main product, the folder symbol in the path is expanded for the
                // product's bitness and the result becomes the global package path. If several
                // products are marked main, the last one parsed sets it.
                if (product.MainProduct)
                {
                    product.InstallLocation = FileUtils.ReplaceFolderSymbol(product.InstallLocation, product.Is64Bit);
                    Globals.g_packagePath = product.InstallLocation;
                }
                
                // Components carry only an existence check. Description, prerequisites, options,
                // properties, actions and child products are read only for non-components.
                if (product.Component)
                {
                    XmlElement existsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_EXISTS);
                    if (existsElem != null && existsElem.ChildNodes.Count > 0)
                    {
                        ExistCheckData checkData = new ExistCheckData();
                        checkData.Is64Bit = product.Is64Bit;
                        // A File check takes precedence: when Exists has a File element, its path
                        // and version are used and any Registry element is ignored. If neither
                        // element is present, the check data carries only the bitness.
                        XmlElement checkElem = XMLUtils.GetXmlElemet(existsElem, XML_NODE_NAME_FILE);
                        if (checkElem != null)
                        {
                            checkData.FilePath = XMLUtils.GetAttributeValue(checkElem, XML_ATTRIB_NAME_PATH);
                            checkData.ProductVersion = ConvertUtils.ToVersion(XMLUtils.GetAttributeValue(checkElem, XML_ATTRIB_NAME_VERSION));
                        }
                        else
                        {
                            checkElem = XMLUtils.GetXmlElemet(existsElem, XML_NODE_NAME_REGISTRY);
                            if (checkElem != null)
                            {
                                checkData.RegistryRoot = XMLUtils.GetAttributeValue(checkElem, XML_ATTRIB_NAME_ROOT);
                                checkData.RegistryPath = XMLUtils.GetAttributeValue(checkElem, XML_ATTRIB_NAME_PATH);
                                checkData.KeyName = XMLUtils.GetAttributeValue(checkElem, XML_ATTRIB_NAME_KEY_NAME);
                                checkData.ProductVersion = ConvertUtils.ToVersion(XMLUtils.GetAttributeValue(checkElem, XML_ATTRIB_NAME_VERSION));
                            }
                        }
                        product.Exists = InstallUtils.ProductExists(checkData);
                    }
                }
                else
                { 
                    XmlElement descElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_DESC);
                    product.Description = GetDisplayName(descElem, true);

                    string xPath = XMLUtils.GetXPathByNames(new string[] { XML_NODE_NAME_PREREQUISITES, XML_NODE_NAME_PREREQUISITE });
                    // Prerequisite names that match no component already in package.Components are
                    // dropped silently.
                    foreach (var node in XMLUtils.GetXmlNodeList(element, xPath))
                    {
                        string compName = XMLUtils.GetAttributeValue((XmlElement)node, XML_ATTRIB_NAME_NAME);
                        Product prod = package.Components.GetItemByName(compName);
                        if(prod != null)
                        {
                            product.PreRequisites.Add(prod);
                        }
                    }

                    XmlElement preOptionsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_PREOPIONS);
                    if (preOptionsElem != null)
                    {
                        product.PreOptions.DisplayName = XMLUtils.GetAttributeValue(preOptionsElem, XML_ATTRIB_NAME_DISPLAY_NAME);
                        // These loops cast every child to XmlElement, so PreOptions, Options,
                        // Properties, CustomActions and CopyActions are expected to hold only
                        // elements.
                        foreach (var node in preOptionsElem.ChildNodes)
                        {
                            PreOption preOption = GetProductPreOptionFromXmlNode((XmlElement)node);
                            product.PreOptions.Add(preOption);
                        }
                    }

                    XmlElement optionsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_OPTIONS);
                    xPath = XMLUtils.GetXPathByNames(new string[] { XML_NODE_NAME_OPTIONS, XML_NODE_NAME_OPTION });
                    if (optionsElem != null)
                    {
                        product.Options.DisplayName = XMLUtils.GetAttributeValue(optionsElem, XML_ATTRIB_NAME_DISPLAY_NAME);
                        foreach (var node in optionsElem.ChildNodes)
                        {
                            Option opt = GetProductOptionFromXmlNode((XmlElement)node);
                            product.Options.Add(opt);
                        }
                    }

                    // Each Properties child becomes a name/value pair built from its name and
                    // value attributes.
                    XmlElement propsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_PROPERTIES);
                    if (propsElem != null)
                    {
                        foreach (XmlElement elem in propsElem.ChildNodes)
                        {
                            NameValuePair item = new NameValuePair();
                            item.Name = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_NAME);
                            item.Value = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_VALUE);
                            product.Properties.Add(item);
                        }
                    }

                    // Custom actions are kept in file order, with errMsg supplying each action's
                    // message.
                    XmlElement customActionsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_CUSTOM_ACTIONS);
                    if (customActionsElem != null)
                    {
                        foreach (XmlElement elem in customActionsElem.ChildNodes)
                        {
                            CustomAction action = new CustomAction();
                            action.Name = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_NAME);
                            action.Command = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_CMD);
                            action.Arguments = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_ARGS);
                            action.Message = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_ERROR_MESSAGE);
                            product.Actions.Add(action);
                        }
                    }

                    XmlElement copyActionsElem = XMLUtils.GetXmlElemet(element, XML_NODE_NAME_COPY_ACTIONS);
                    if (copyActionsElem != null)
                    {
                        foreach (XmlElement elem in copyActionsElem.ChildNodes)
                        {
                            CopyAction action = new CopyAction();
                            action.Source = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_COPY_SOURCE);
                            action.Destination = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_COPY_DESTINATION);
                            action.Is64Bit = ConvertUtils.To64Bit(XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_BIT));
                            action.Message = XMLUtils.GetAttributeValue(elem, XML_ATTRIB_NAME_ERROR_MESSAGE);
                            product.CopyActions.Add(action);
                        }
                    }

                    // Child products are parsed against the same package, so they can also resolve
                    // prerequisites and be gated by NecessaryInstall. Each child that is kept gets
                    // its installed version looked up before it is attached.
                    xPath = XMLUtils.GetXPathByNames(new string[] { XML_NODE_NAME_CHILD_PRODUCTS, XML_NODE_NAME_PRODUCT });
                    foreach (var node in XMLUtils.GetXmlNodeList(element, xPath))
                    {
                        Product childProduct = GetProductFromXmlNode((XmlElement)node, package);
                        if (childProduct != null)
                        {
                            InstallUtils.GetExistingVersion(childProduct);
                            product.Children.Add(childProduct);
                        }
                    }
                }

                return product;
            }

            return null;
        }

        /// <summary>
        /// Builds a pre-option whose Option children become plain name/value pairs, unlike Options,
        /// where each item also carries a display name and a selection flag.
        /// </summary>
        public static PreOption GetProductPreOptionFromXmlNode(XmlElement element)
        {
            PreOption option = new PreOption();
            option.Name = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_NAME);
            option.DisplayName = GetDisplayName(element);
            option.Selected = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_SELECTED);
            foreach (XmlElement optionElem in XMLUtils.GetXmlNodeList(element, XML_NODE_NAME_OPTION))
            {
                option.ItemList.Add(GetNameValuePairFromXmlNode(optionElem));
            }
            return option;
        }

        /// <summary>
        /// Builds an option whose UI type and value type are converted from text by ConvertUtils,
        /// with each Item child becoming an OptionItem.
        /// </summary>
        public static Option GetProductOptionFromXmlNode(XmlElement element)
        {
            Option option = new Option();
            option.Name = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_NAME);
            option.DisplayName = GetDisplayName(element);
            option.UIType = ConvertUtils.ToUIType(XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_UI_TYPE));
            option.ValType = ConvertUtils.ToValueType(XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_VALUE_TYPE));
            
            foreach (XmlElement optionElem in XMLUtils.GetXmlNodeList(element, XML_NODE_NAME_ITEM))
            {
                option.ItemList.Add(GetOptionItemFromXmlNode(optionElem));
            }
            return option;
        }

        /// <summary>
        /// Reads the name and value attributes into a pair.
        /// </summary>
        public static NameValuePair GetNameValuePairFromXmlNode(XmlElement element)
        {
            NameValuePair pair = new NameValuePair();
            pair.Name = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_NAME);
            pair.Value = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_VALUE);
            return pair;
        }

        /// <summary>
        /// Builds one selectable item of an option, with its caption resolved through
        /// GetDisplayName.
        /// </summary>
        public static OptionItem GetOptionItemFromXmlNode(XmlElement element)
        {
            OptionItem item = new OptionItem();
            item.Name = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_NAME);
            item.DisplayName = GetDisplayName(element);
            item.Value = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_VALUE);
            item.Selected = XMLUtils.GetAttributeBooleanValue(element, XML_ATTRIB_NAME_SELECTED);
            return item;
        }

        /// <summary>
        /// Resolves an element's caption in a fixed order. A non-empty displayId wins and is looked
        /// up in the display table, with no fallback if that lookup is empty. Otherwise the
        /// displayName attribute is used, or the element's inner text when bUseNoteText is true. A
        /// null element yields an empty string. For example,
        /// &lt;Description&gt;Text&lt;/Description&gt; with bUseNoteText true yields Text.
        /// </summary>
        public static string GetDisplayName(XmlElement element, bool bUseNoteText = false)
        {
            string strDisplayName = string.Empty;
            if(element != null)
            {
                string strId = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_DISPLAY_ID);
                if (StringUtils.StringValid(strId))
                {
                    strDisplayName = GetDisplayNameById(strId);
                }
                else if(!bUseNoteText)
                {
                    strDisplayName = XMLUtils.GetAttributeValue(element, XML_ATTRIB_NAME_DISPLAY_NAME);
                }
                else
                {
                    strDisplayName = element.InnerText;
                }
            }
            return strDisplayName;
        }

        /// <summary>
        /// Looks an id up in the loaded table, and returns an empty string while LoadDisplayList
        /// has not succeeded.
        /// </summary>
        public static string GetDisplayNameById(string displayId)
        {
            if (m_dispalyList != null)
            {
                return m_dispalyList.GetNameById(displayId);
            }
            return string.Empty;
        }
    }
}
