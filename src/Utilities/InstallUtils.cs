/*
 * Installs, uninstalls and inspects products by reading their entries under the Windows Uninstall
 * registry key, launching installer or helper processes and copying folders. InstallProduct
 * chooses one install route from the product's flags and, only when that route succeeds, runs the
 * product's custom and copy actions in order. GetExistingVersion combines the registry
 * DisplayVersion with a hotfix executable's file version and writes the comparison result,
 * installed flag and install location back onto the Product, which InstallProduct's delayed hotfix
 * path then reads. The other registry and file checks return booleans, and the version comparisons
 * return ExistingVersion values.
 */
using Microsoft.Win32;
using TeldeVik.Objects;
using TeldeVik.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TeldeVik.Utilities
{
    /// <summary>
    /// Utilities for Install Process
    /// </summary>
    public static class InstallUtils
    {
        /// <summary>
        /// Root of per-product keys: the product code is appended as a subkey name to find
        /// DisplayVersion and the install-location values.
        /// </summary>
        private const string C_REG_KEY_UNINSATLL = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// A second source of an install directory, read through InstallDir only when both
        /// Uninstall location values are empty.
        /// </summary>
        private const string C_REG_KEY_IC_INSTALL_PRODUCT = @"SOFTWARE\Classes\Component Categories\{6CA5004A-8CD0-454d-88BA-E9700C9789A6}\InstalledProduct";
        private const string C_REG_VALUE_INSTALL_LOCATION = @"InstallLocation";
        private const string C_REG_VALUE_INSTALL_LOCATION_STORE = @"InstallLocation_Store";
        private const string C_REG_VALUE_INSTALL_DIR = "InstallDir";
        private const string C_REG_VALUE_DISPLAY_VERSION = "DisplayVersion";
        private const string C_REG_VALUE_PATH = "Path";

        #region Install/Uninstall

        /// <summary>
        /// Install Product
        /// </summary>
        /// <param name="prod"></param>
        /// <returns></returns>
        public static bool InstallProduct(Product prod)
        {
            // Any exception from starting processes, copying or running actions is caught below,
            // shown to the user and turned into a false result.
            try
            {
                bool result = false;

                // For the hotfix route this value is treated as a source folder rather than an
                // executable.
                string szExe = prod.GetInstallCmd();
                string szArgs = prod.GetInstallArguments();

                // Only the first matching route runs, checked in this order: SupportMsi, then
                // SupportExe, then hotfix; a product with none of these flags returns false
                // without running anything.
                if (prod.SupportMsi)
                {
                    // The package path is quoted so that paths with spaces stay one argument; /i
                    // and /qn come before the product's own arguments, which are appended
                    // unchanged.
                    string cargs = string.Format("/i \"{0}\" /qn {1}", szExe, szArgs);

                    using (Process process = Process.Start(new ProcessStartInfo(Globals.APP_NAME_MSI, cargs)))
                    {
                        // Blocks the caller until the installer ends, so the exit code can be
                        // read; any nonzero code counts as failure.
                        process.WaitForExit(); //wait for exit
                        result = process.ExitCode == 0;
                    }
                }
                else if (prod.SupportExe)
                {
                    using (Process process = Process.Start(new ProcessStartInfo(szExe, szArgs)))
                    {
                        process.WaitForExit(); //wait for exit
                        result = process.ExitCode == 0;
                    }
                }
                else if (prod.IsHotfix && FileUtils.FolderExists(szExe))
                {
                    // If the recorded install folder already exists, the hotfix folder is copied
                    // straight over it with no version check.
                    if (FileUtils.FolderExists(prod.InstallLocation))
                    {
                        result = FileUtils.CopyFolder(szExe, prod.InstallLocation);
                    }
                    else if (prod.DelayCheck)
                    {
                        // This call rewrites InstalledVersion and, when the result is Newer or
                        // Same, also Installed and InstallLocation on prod.
                        GetExistingVersion(prod);
                        // Newer is excluded, so a hotfix is never copied over a newer install;
                        // None and NonTarget leave result false as well.
                        if (prod.InstalledVersion == ExistingVersion.Older || prod.InstalledVersion == ExistingVersion.Same)
                        {
                            // Looked up again because InstallLocation had no existing folder here,
                            // and GetExistingVersion only refreshes it for Newer or Same.
                            prod.InstallLocation = InstallUtils.GetInstallLocation(prod.ProductCode, prod.Is64Bit);
                            result = FileUtils.CopyFolder(szExe, prod.InstallLocation);
                        }
                    }
                }

                // Actions run only after a successful install; their own failures never change the
                // returned value.
                if (result)
                {
                    if (prod.HasActions)
                    {
                        foreach (CustomAction action in prod.Actions.List)
                        {
                            // The first failing custom action shows its message and stops the
                            // remaining custom actions, but the copy actions below still run.
                            if (!InstallUtils.RunCustomAction(action, prod.Is64Bit))
                            {
                                UIUtils.ShowMessage(action.Message);
                                break;
                            }
                        }
                    }

                    if (prod.HasCopyActions)
                    {
                        foreach (CopyAction action in prod.CopyActions.List)
                        {
                            // Same rule as for custom actions: the first failing copy shows its
                            // message and skips the rest of the copy list.
                            if (!InstallUtils.RunCopyAction(action))
                            {
                                UIUtils.ShowMessage(action.Message);
                                break;
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                UIUtils.ShowMessage(string.Format(Resources.IDS_MSG_ERROR_INSTALL_PROCESS, ex.Message));
            }

            return false;
        }

        /// <summary>
        /// Uninstall Product
        /// </summary>
        /// <param name="prodCode"></param>
        /// <returns></returns>
        public static bool UninstallProduct(string prodCode)
        {
            //uninstall
            try
            {
                // The product code is passed where a package path would go; the exit code is not
                // read, so true only means the process was started and waited for.
                string cmd = string.Format("/x \"{0}\" /qn", prodCode);

                using (Process process = Process.Start(new ProcessStartInfo(Globals.APP_NAME_MSI, cmd)))
                {
                    process.WaitForExit(); //wait for exit
                }
                return true;
            }
            catch (Exception ex)
            {
                UIUtils.ShowMessage(string.Format(Resources.IDS_MSG_ERROR_INSTALL_PROCESS, ex.Message));
            }

            return false;
        }

        /// <summary>
        /// Run CustomAction
        /// </summary>
        public static bool RunCustomAction(CustomAction action, bool is64Bit)
        {
            // A null action or empty command is reported as failure without starting anything;
            // exceptions from Process.Start are not caught here.
            if (action != null && StringUtils.StringValid(action.Command))
            {
                // The command goes through ReplaceFolderSymbol, while the arguments go through
                // ReplaceFolderSymbol2, both using the product's bitness.
                string cmd = FileUtils.ReplaceFolderSymbol(action.Command, is64Bit);
                // Stays empty when the action has no arguments, so the process starts with none.
                string args = string.Empty;
                if (StringUtils.StringValid(action.Arguments))
                {
                    args += FileUtils.ReplaceFolderSymbol2(action.Arguments, is64Bit);
                }

                using (Process process = Process.Start(new ProcessStartInfo(cmd, args)))
                {
                    process.WaitForExit(); //wait for exit
                    // Success means exit code zero, e.g. an exit code of 3010 counts as a failure
                    // here.
                    return process.ExitCode == 0;
                }
            }

            return false;
        }

        /// <summary>
        /// Run CopyAction
        /// </summary>
        public static bool RunCopyAction(CopyAction action)
        {
            // Both ends must be non-empty; otherwise the copy is skipped and reported as failed.
            if (action != null && StringUtils.StringValid(action.Source) && StringUtils.StringValid(action.Destination))
            {
                // Bitness comes from the action itself, not from the product that owns it.
                string source = FileUtils.ReplaceFolderSymbol(action.Source, action.Is64Bit);
                string dest = FileUtils.ReplaceFolderSymbol(action.Destination, action.Is64Bit);

                return FileUtils.CopyFolder(source, dest);
            }

            return false;
        }
        #endregion //Install/Uninstall

        #region Version

        /// <summary>
        /// Get version asoociated with product code
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="bit64"></param>
        /// <returns></returns>
        public static Version GetInstalledVersion(string prodCode, bool bit64)
        {
            // Stays null when the product's Uninstall subkey is missing, which callers read as
            // "not installed".
            Version version = null;

            string keyPath = RegistryUtils.CombineRegistryKey(C_REG_KEY_UNINSATLL, prodCode);
            if (RegistryUtils.LMKeyExists(keyPath, bit64))
            {
                // DisplayVersion is read as a string and converted; when conversion yields null
                // the caller sees the product as having no usable version.
                version = ConvertUtils.ToVersion(RegistryUtils.GetLMRegistryValue(keyPath, C_REG_VALUE_DISPLAY_VERSION, bit64));
            }

            return version;
        }

        /// <summary>
        /// Check if product installed
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool ProductExists(ExistCheckData data)
        {
            if (data != null)
            {
                if (StringUtils.StringValid(data.FilePath))
                {
                    // Writes the resolved path back onto data, so the caller's object keeps the
                    // expanded path after the check.
                    data.FilePath = FileUtils.ReplaceFolderSymbol(data.FilePath, data.Is64Bit);
                    //File/Folder based
                    if (FileUtils.FileExists(data.FilePath))
                    {
                        if (data.ProductVersion != null)
                        {
                            // With a minimum version set, the file version must be at least that;
                            // e.g. file 1.5 against a required 2.0 returns false.
                            Version ver = FileUtils.GetFileVersion(data.FilePath);

                            if (ver != null)
                            {
                                // Returns directly, so the registry check below is never reached
                                // once a file version was read.
                                return ver >= data.ProductVersion;
                            }
                        }
                        else
                        {
                            // No version required: the file's presence alone means installed.
                            return true;
                        }
                    }
                }

                // Reached when no file path was given, the file is missing, or its version could
                // not be read.
                if (StringUtils.StringValid(data.RegistryRoot))
                {
                    if (StringUtils.StringValid(data.KeyName))
                    {
                        //Key based
                        Version ver = ConvertUtils.ToVersion(RegistryUtils.GetRegistryValue(data.RegistryRoot, data.RegistryPath, data.KeyName, data.Is64Bit));
                        // A registry value check needs both a parsable value and a required
                        // version; if either is missing the method falls through to false.
                        if (ver != null && data.ProductVersion != null)
                        {
                            return ver >= data.ProductVersion;
                        }
                    }
                    else
                    {
                        // With no value name, the existence of the key itself decides the result.
                        return RegistryUtils.KeyExists(data.RegistryRoot, data.RegistryPath, data.Is64Bit);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Check If Registry Info exists
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool RegistryExists(RegistryData data)
        {
            // A named value is checked either by content (CheckValue) or by existence alone;
            // without a name only the key's existence is tested.
            if (StringUtils.StringValid(data.KeyName))
            {
                if (data.CheckValue)
                {
                    string szInput = RegistryUtils.GetRegistryValue(data.RegistryRoot, data.RegistryPath, data.KeyName, data.Is64Bit);
                    // KeyValue is the expected value and the registry reading is the actual one;
                    // see CompareValues for how empty strings are treated.
                    return InstallUtils.CompareValues(data.KeyValue, szInput, data.KeyType);
                }

                return RegistryUtils.ValueExists(data.RegistryRoot, data.RegistryPath, data.KeyName, data.Is64Bit);
            }

            return RegistryUtils.KeyExists(data.RegistryRoot, data.RegistryPath, data.Is64Bit);
        }

        /// <summary>
        /// Check if product installed
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="version"></param>
        /// <param name="bit64"></param>
        /// <returns></returns>
        public static ExistingVersion ProductExists(string prodCode, Version version, bool bit64)
        {
            // None is returned both when no version is supplied and when the product has no
            // readable installed version.
            if (version != null)
            {
                Version ver = GetInstalledVersion(prodCode, bit64);
                if (ver != null)
                {
                    return CompareVersion(version, ver);
                }
            }

            return ExistingVersion.None;
        }

        /// <summary>
        /// Compare two version
        /// </summary>
        /// <param name="version"></param>
        /// <param name="installedVersion"></param>
        /// <returns></returns>
        public static ExistingVersion CompareVersion(Version version, Version installedVersion)
        {
            // Either side null gives None. The result describes the installed version relative to
            // the wanted one: wanted 2.0 and installed 2.1 gives Newer, installed 1.9 gives Older.
            if (version != null && installedVersion != null)
            {
                if (installedVersion > version)
                {
                    return ExistingVersion.Newer;
                }
                else if (installedVersion < version)
                {
                    return ExistingVersion.Older;
                }
                else
                {
                    return ExistingVersion.Same;
                }
            }

            return ExistingVersion.None;
        }

        /// <summary>
        /// Get existing version information for specified prouct
        /// </summary>
        /// <param name="prod"></param>
        public static void GetExistingVersion(Product prod)
        {
            // Stays None when no version can be found in the registry or in a hotfix executable.
            ExistingVersion ret = ExistingVersion.None;

            Version ver = GetInstalledVersion(prod.ProductCode, prod.Is64Bit);

            // For hotfixes, the executable's file version can raise the version read from the
            // registry. The executable is looked for only where InstallLocation is set.
            if (prod.IsHotfix && StringUtils.StringValid(prod.ExecutablePath) && prod.InstallLocation != null)
            {
                // InstallLocation here is whatever the Product already held; it is refreshed from
                // the registry only further down.
                string path = Path.Combine(prod.InstallLocation, prod.ExecutablePath);
                if (FileUtils.FileExists(path))
                {
                    Version hotfixVer = FileUtils.GetFileVersion(path);
                    // The higher of the two wins; e.g. registry 3.0 and executable 3.0.1 gives
                    // 3.0.1, and a missing registry entry leaves the file version alone.
                    ver = GetNewerVersion(hotfixVer, ver);
                }
            }

            if (ver != null)
            {
                // A version outside the product's target set is marked NonTarget instead of being
                // compared.
                if (prod.IsTarget(ver))
                {
                    ret = CompareVersion(prod.ProductVersion, ver);
                }
                else
                {
                    ret = ExistingVersion.NonTarget;
                }
            }

            // Installed is only ever set to true here, never reset, so a Product reused across
            // checks keeps an earlier true.
            prod.InstalledVersion = ret;
            if (ret == ExistingVersion.Newer || ret == ExistingVersion.Same)
            {
                prod.Installed = true;
                // Only installed products get their location refreshed; for Older, None and
                // NonTarget the existing InstallLocation is kept.
                prod.InstallLocation = InstallUtils.GetInstallLocation(prod.ProductCode, prod.Is64Bit);
            }
        }

        /// <summary>
        /// Get Install Location
        /// </summary>
        /// <param name="prodCode"></param>
        /// <returns></returns>
        public static string GetInstallLocation(string prodCode, bool bit64)
        {
            string keyPath = RegistryUtils.CombineRegistryKey(C_REG_KEY_UNINSATLL, prodCode);
            // Lookup order: InstallLocation_Store, then InstallLocation, then the InstallDir entry
            // from GetInstallLocationFromICSetting; the first non-empty value is returned.
            string path = RegistryUtils.GetLMRegistryValue(keyPath, C_REG_VALUE_INSTALL_LOCATION_STORE, bit64);

            if (!StringUtils.StringValid(path))
            {
                path = RegistryUtils.GetLMRegistryValue(keyPath, C_REG_VALUE_INSTALL_LOCATION, bit64);

                if (!StringUtils.StringValid(path))
                {
                    path = InstallUtils.GetInstallLocationFromICSetting(prodCode, bit64);
                }
            }

            return path;
        }

        /// <summary>
        /// Get Install Location based on CM Registry
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="bit64"></param>
        /// <returns></returns>
        public static string GetInstallLocationFromICSetting(string prodCode, bool bit64)
        {
            string keyPath = RegistryUtils.CombineRegistryKey(C_REG_KEY_IC_INSTALL_PRODUCT, prodCode);
            // Uses the same product code as a subkey name under the second key.
            return RegistryUtils.GetLMRegistryValue(keyPath, C_REG_VALUE_INSTALL_DIR, bit64);
        }

        /// <summary>
        /// Run Target Product
        /// </summary>
        /// <param name="prod"></param>
        /// <returns></returns>
        public static bool RunProduct(Product prod)
        {
            // InstallLocation is only null-checked; an empty location makes Path.Combine return
            // ExecutablePath alone, which is then run as a relative path.
            if (prod != null && StringUtils.StringValid(prod.ExecutablePath) && prod.InstallLocation != null)
            {
                return SystemUtils.RunApplication(Path.Combine(prod.InstallLocation, prod.ExecutablePath), false);
            }

            return false;
        }

        /// <summary>
        /// Run Target Product
        /// </summary>
        /// <param name="prod"></param>
        /// <returns></returns>
        public static bool RunMigration(Product prod)
        {
            if (prod != null && StringUtils.StringValid(prod.MigratablePath) && prod.InstallLocation != null)
            {
                // Same checks as RunProduct, but uses MigratablePath and passes true as the second
                // argument to RunApplication.
                return SystemUtils.RunApplication(Path.Combine(prod.InstallLocation, prod.MigratablePath), true);
            }

            return false;
        }

        #endregion //Version

        /// <summary>
        /// This function is used to compare two registry value based on the type.
        /// </summary>
        /// <param name="szInput"></param>
        /// <param name="szRead"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        static bool CompareValues(string szInput, string szRead, RegistryKeyType type)
        {
            // An empty expected value matches anything, even a missing registry value.
            if (!StringUtils.StringValid(szInput))
            {
                return true;
            }

            // An expected value with nothing read from the registry never matches.
            if (!StringUtils.StringValid(szRead))
            {
                return false;
            }

            // Only Version, Date and Number types are compared; any other type returns false even
            // when the two strings are equal.
            switch (type)
            {
                default:
                    break;
                case RegistryKeyType.Version:
                    return ConvertUtils.CompareVersion(szInput, szRead);
                case RegistryKeyType.Date:
                    return ConvertUtils.CompareDate(szInput, szRead);
                case RegistryKeyType.Number:
                    return ConvertUtils.CompareInt(szInput, szRead);
            }

            return false;
        }

        /// <summary>
        /// Install HotFix Product
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="installFolder"></param>
        /// <returns></returns>
        static ProcessResult InstallHotFix(string sourceFolder, string installFolder)
        {
            ProcessResult result = ProcessResult.NORESULT;

            if (StringUtils.StringValid(sourceFolder))
            {
                if (FileUtils.FolderExists(sourceFolder))
                {
                    if (FileUtils.FolderExists(installFolder))
                    {
                        DirectoryInfo dir = new DirectoryInfo(sourceFolder);
                        foreach (DirectoryInfo di in dir.GetDirectories())
                        {
                        }
                    }
                    else
                    {
                        result.AddResult(false, "", Environment.NewLine);
                    }
                }
                else
                {
                    result.AddResult(false, "", Environment.NewLine);
                }
            }
            else
            {
                result.AddResult(false, "", Environment.NewLine);
            }

            return result;
        }

        /// <summary>
        /// Get newer version of two version
        /// </summary>
        /// <param name="ver1"></param>
        /// <param name="ver2"></param>
        /// <returns></returns>
        static Version GetNewerVersion(Version ver1, Version ver2)
        {
            // Null means unknown, so the other version wins; both null gives null.
            if (ver1 == null)
                return ver2;

            if (ver2 == null)
                return ver1;

            // Equal versions fall through and return ver2.
            if (ver1 > ver2)
            {
                return ver1;
            }

            return ver2;
        }
    }
}
