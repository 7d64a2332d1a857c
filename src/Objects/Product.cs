/*
 * Describes one installable package: its install source, target folder, options, properties and
 * actions, plus nested prerequisite and child packages. It turns these into an install command and
 * an argument string. Collection properties create their list on first read, while the matching
 * Has* checks read the backing field, so checking never creates a list. Status values such as
 * Installed, Success and InstalledVersion are plain settable properties, read by Executable,
 * Migratable and IsTarget.
 */
using TeldeVik.Utilities;
using System;

namespace TeldeVik.Objects
{
    /// <summary>
    /// Result of comparing an already installed copy with the version being installed, stored in
    /// InstalledVersion.
    /// </summary>
    public enum ExistingVersion
    {
        None,//no version
        Unknown,
        Older,
        Same,
        Newer,
        NonTarget,//the installing version is not in the Target List.
    }
    public class Product : BaseObject
    {
        /// <summary>
        /// These backing fields stay null until a getter or setter fills them. The Has* properties
        /// test the fields directly.
        /// </summary>
        private ProductList m_children;
        private ProductList m_preRequisites;
        private OptionList m_options;
        private PreOptionList m_preOptions;
        private VersionList m_targetVersions;
        private NameValuePairList m_properties;
        private CustomActionList m_actions;
        private CopyActionList m_copyActions;
        /// <summary>
        /// Is64Bit comes from BaseObject. Defaulting it to true makes GetInstallCmd and
        /// GetInstallArguments pass true to FileUtils.ReplaceFolderSymbol unless it is changed.
        /// </summary>
        public Product()
        {
            Is64Bit = true;
        }
        public string ProductCode
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public bool Installed
        {
            get;
            set;
        }
        public bool Exists
        {
            get;
            set;
        }
        public bool Component
        {
            get;
            set;
        }
        public bool MainProduct
        {
            get;
            set;
        }
        public string ExecutablePath
        {
            get;
            set;
        }
        public string MigratablePath
        {
            get;
            set;
        }
        /// <summary>
        /// Worked out from InstallSource on every read, so changing the source changes the result.
        /// </summary>
        public bool SupportMsi
        {
            get { return FileUtils.IsMsiFile(InstallSource); }
        }
        public bool SupportExe
        {
            get { return FileUtils.IsExeFile(InstallSource); }
        }
        public bool IsVisible
        {
            get;
            set;
        }
        public float CostMB
        {
            get;
            set;
        }
        public bool Current
        {
            get;
            set;
        }
        public string InstallSource
        {
            get;
            set;
        }
        public string InstallArguments
        {
            get;
            set;
        }
        public string InstallLocation
        {
            get;
            set;
        }
        public string LogPath
        {
            get;
            set;
        }
        /// <summary>
        /// The setter accepts null; the next read then creates a fresh empty list.
        /// </summary>
        public ProductList Children
        {
            get
            {
                if (null == m_children)
                {
                    m_children = new ProductList();
                }
                return m_children;
            }
            set { m_children = value; }
        }
        public ProductList PreRequisites
        {
            get
            {
                if (null == m_preRequisites)
                {
                    m_preRequisites = new ProductList();
                }
                return m_preRequisites;
            }
            set { m_preRequisites = value; }
        }
        /// <summary>
        /// Reads the field rather than Options, so checking does not create an empty list.
        /// </summary>
        public bool HasOptions
        {
            get
            {
                if (null == m_options)
                    return false;
                if (m_options.Count <= 0)
                    return false;
                return true;
            }
        }
        public bool OptionShown
        {
            get;
            set;
        }
        /// <summary>
        /// Has no setter; options are added to the list that this getter creates.
        /// </summary>
        public OptionList Options
        {
            get
            {
                if (null == m_options)
                {
                    m_options = new OptionList();
                }
                return m_options;
            }
        }
        public bool HasPreOptions
        {
            get
            {
                if (null == m_preOptions)
                    return false;
                if (m_preOptions.Count <= 0)
                    return false;
                return true;
            }
        }
        public PreOptionList PreOptions
        {
            get
            {
                if (null == m_preOptions)
                {
                    m_preOptions = new PreOptionList();
                }
                return m_preOptions;
            }
        }

        public ExistingVersion InstalledVersion
        {
            get;
            set;
        }
        public bool Success
        {
            get;
            set;
        }
        public string AdditionalDisplay
        {
            get;
            set;
        }
        /// <summary>
        /// True only when Installed or Success is set and StringUtils.StringValid accepts
        /// ExecutablePath.
        /// </summary>
        public bool Executable
        {
            get
            {
                if(Installed || Success)
                {
                    if (StringUtils.StringValid(ExecutablePath))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Same rule as Executable, but using MigratablePath.
        /// </summary>
        public bool Migratable
        {
            get
            {
                if (Installed || Success)
                {
                    if (StringUtils.StringValid(MigratablePath))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public bool IsPatch
        {
            get;
            set;
        }
        /// <summary>
        /// Delegates to Globals.PathValid. GetInstallArguments adds the install folder only when
        /// this is true.
        /// </summary>
        public bool InstallLocationValid
        {
            get
            {
                return Globals.PathValid(InstallLocation);
            }
        }
        public VersionList TargetVersions
        {
            get
            {
                if (null == m_targetVersions)
                {
                    m_targetVersions = new VersionList();
                }
                return m_targetVersions;
            }
            set { m_targetVersions = value; }
        }
        public bool HasTargetList
        {
            get
            {
                if (null != m_targetVersions
                    && m_targetVersions.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        public string WrongVersionMessage
        {
            get;
            set;
        }
        public bool MustInstall
        {
            get;
            set;
        }
        public bool Hidden
        {
            get;
            set;
        }
        public bool IsHotfix
        {
            get;
            set;
        }
        public bool DelayCheck
        {
            get;
            set;
        }
        public int DelayInstall
        {
            get;
            set;
        }

        public NameValuePairList Properties
        {
            get
            {
                if (null == m_properties)
                {
                    m_properties = new NameValuePairList();
                }
                return m_properties;
            }
        }
        public bool HasProperties
        {
            get
            {
                return (null != m_properties && m_properties.Count > 0);
            }
        }

        public CustomActionList Actions
        {
            get
            {
                if (null == m_actions)
                {
                    m_actions = new CustomActionList();
                }
                return m_actions;
            }
            set { m_actions = value; }
        }
        public bool HasActions
        {
            get
            {
                return (null != m_actions && m_actions.Count > 0);
            }
        }
        public CopyActionList CopyActions
        {
            get
            {
                if (null == m_copyActions)
                {
                    m_copyActions = new CopyActionList();
                }
                return m_copyActions;
            }
            set { m_copyActions = value; }
        }
        public bool HasCopyActions
        {
            get
            {
                return (null != m_copyActions && m_copyActions.Count > 0);
            }
        }

        /// <summary>
        /// Returns InstallSource with its folder symbols resolved for the Is64Bit setting.
        /// </summary>
        public string GetInstallCmd()
        {
            return FileUtils.ReplaceFolderSymbol(InstallSource, Is64Bit);
        }
        /// <summary>
        /// Appends segments in a fixed order: log switch, install folder, option strings, property
        /// strings, then extra arguments. The log and folder segments start with a space; the rest
        /// is appended as produced. Example: with LogPath set, a valid InstallLocation and nothing
        /// else, the result is " /L*v" plus the quoted log path, followed by " " plus the
        /// install-dir option name, "=" and the location with its spaces escaped. Patches never get
        /// the folder segment.
        /// </summary>
        public string GetInstallArguments()
        {
            string argStr = string.Empty;
            if (StringUtils.StringValid(LogPath))
            {
                string log = FileUtils.ReplaceFolderSymbol(LogPath, Is64Bit);
                // The /L*v switch requests verbose msiexec logging. The log path is double-quoted
                // so that spaces in it survive.
                argStr += String.Format(" /L*v {0}",
                    StringUtils.DoubleQuoteString(log)
                    );
            }
            if (StringUtils.StringValid(InstallLocation)
                && !IsPatch 
                && InstallLocationValid
                )
            {
                string loc = FileUtils.ReplaceFolderSymbol(InstallLocation, Is64Bit);
                // Unlike the log path, the location is not quoted; EscapeSpace escapes its spaces
                // instead.
                loc = StringUtils.EscapeSpace(loc);
                argStr += String.Format(" {0}={1}",
                    Globals.INSTALL_OPTION_INSTALL_DIR,
                    loc
                    );
            }
            if (HasOptions)
            {
                argStr += Options.GetInstallString();
            }
            if(HasProperties)
            {
                argStr += Properties.ToInstallString();
            }
            if (StringUtils.StringValid(InstallArguments))
            {
                // Extra arguments go last, after their option symbols have been replaced.
                argStr += FileUtils.ReplaceOptionSymbol(InstallArguments, true);
            }
            return argStr;
        }
        /// <summary>
        /// Adds the product's own CostMB to the summed CostMB of its direct prerequisites and
        /// children. ProductList.CostMB sums each item's own CostMB, not its total, so
        /// grandchildren are not counted. Example: 10, plus prerequisites of 5 and 3, plus one
        /// child of 2, gives 20.
        /// </summary>
        public float GetTotalCost()
        {
            float totalCost = CostMB;
            if (null != m_preRequisites && m_preRequisites.Count > 0)
            {
                totalCost += m_preRequisites.CostMB;
            }
            if (null != m_children && m_children.Count > 0)
            {
                totalCost += m_children.CostMB;
            }
            return totalCost;
        }
        /// <summary>
        /// Example: DisplayName "Suite" with AdditionalDisplay "(x64)" gives "Suite (x64)". If
        /// AdditionalDisplay is not valid, DisplayName is returned alone.
        /// </summary>
        public string GetInstallDisplay()
        {
            if (StringUtils.StringValid(AdditionalDisplay))
            {
                return DisplayName + " " + AdditionalDisplay;
            }
            return DisplayName;
        }
        /// <summary>
        /// Only patches are restricted. A non-patch, or a patch whose target list is empty or was
        /// never created, accepts any version. Otherwise the version must be in TargetVersions.
        /// </summary>
        public bool IsTarget(Version version)
        {
            if (!IsPatch)
                return true;
            if (!HasTargetList)
                return true;
            return m_targetVersions.Contains(version);
        }
    }
}
