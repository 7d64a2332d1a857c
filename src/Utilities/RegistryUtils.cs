/*
 * Reads keys and values under the local-machine and current-user hives for a requested registry
 * view. Each public method compares the requested bitness with the current process. When they
 * match, it opens the key through Microsoft.Win32.Registry and disposes it afterward; otherwise it
 * passes the same arguments to RegistryWOW6432. A missing root, key or value gives null or false.
 */
using System.IO;
using Microsoft.Win32;

namespace TeldeVik.Utilities
{
    public static class RegistryUtils
    {
        /// <summary>
        /// True when the process bitness equals the requested one, so the default registry view is
        /// already the wanted view. For example, a 64-bit process asking for a 32-bit key gets
        /// false, and the read goes through RegistryWOW6432.
        /// </summary>
        private static bool UseThisModule(bool bit64)
        {
            return (SystemUtils.Is64BitProcess() == bit64);
        }

        /// <summary>
        /// Accepts either the long or the short RegHive name for local machine and current user.
        /// Any other root yields null, and callers then report the key or value as absent.
        /// </summary>
        private static RegistryKey GetRootKey(string rootName)
        {
            if (StringUtils.StringEqual(rootName, RegHive.C_HKEY_LOCAL_MACHINE) || StringUtils.StringEqual(rootName, RegHive.C_HKLM))
            {
                return Registry.LocalMachine;
            }
            else if (StringUtils.StringEqual(rootName, RegHive.C_HKEY_CURRENT_USER) || StringUtils.StringEqual(rootName, RegHive.C_HKCU))
            {
                return Registry.CurrentUser;
            }
            return null;
        }

        /// <summary>
        /// Joins key paths with Path.Combine, which inserts the platform directory separator (a
        /// backslash on Windows). If key2 is rooted, key1 is discarded.
        /// </summary>
        public static string CombineRegistryKey(string key1, string key2)
        {
            return Path.Combine(key1, key2);
        }

        /// <summary>
        /// Reads a value under the local-machine hive as text, or returns null when the key or
        /// value is missing. Non-string data is converted with ToString, so a DWORD comes back as
        /// its decimal digits.
        /// </summary>
        public static string GetLMRegistryValue(string key, string valueName, bool bit64)
        {
            if (UseThisModule(bit64))
            {
                RegistryKey keyRoot = Registry.LocalMachine;
                if (keyRoot != null)
                {
                    // Each opened key is closed: Mono's registry keeps a key that is still open
                    // as it was, even after another process removes it.
                    using (RegistryKey rKey = keyRoot.OpenSubKey(key))
                    {
                        if (rKey != null)
                        {
                            object rValue = rKey.GetValue(valueName);
                            if (rValue != null)
                            {
                                return rValue.ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                return RegistryWOW6432.GetLMRegistryValue(key, valueName, bit64);
            }
            return null;
        }

        /// <summary>
        /// True only when the key can be opened; the opened key is disposed right away.
        /// </summary>
        public static bool LMKeyExists(string key, bool bit64)
        {
            if (UseThisModule(bit64))
            {
                RegistryKey keyRoot = Registry.LocalMachine;
                if (keyRoot != null)
                {
                    using (RegistryKey rKey = keyRoot.OpenSubKey(key))
                    {
                        return (rKey != null);
                    }
                }
            }
            else
            {
                return RegistryWOW6432.LMRegKeyExists(key, bit64);
            }
            return false;
        }

        /// <summary>
        /// Works like GetLMRegistryValue, but takes the hive by name through GetRootKey.
        /// </summary>
        public static string GetRegistryValue(string root, string key, string valueName, bool bit64)
        {
            if (UseThisModule(bit64))
            {
                RegistryKey keyRoot = GetRootKey(root);
                if (keyRoot != null)
                {
                    using (RegistryKey rKey = keyRoot.OpenSubKey(key))
                    {
                        if (rKey != null)
                        {
                            object rValue = rKey.GetValue(valueName);
                            if (rValue != null)
                            {
                                return rValue.ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                return RegistryWOW6432.GetRegistryValue(root, key, valueName, bit64);
            }

            return null;
        }

        public static bool KeyExists(string root, string key, bool bit64)
        {
            if (UseThisModule(bit64))
            {
                RegistryKey keyRoot = GetRootKey(root);
                if (keyRoot != null)
                {
                    using (RegistryKey rKey = keyRoot.OpenSubKey(key))
                    {
                        return (rKey != null);
                    }
                }
            }
            else
            {
                return RegistryWOW6432.RegKeyExists(root, key, bit64);
            }
            return false;
        }

        /// <summary>
        /// Looks for valueName among the key's value names with StringUtils.StringEqual and returns
        /// on the first match. A key that exists without that value gives false.
        /// </summary>
        public static bool ValueExists(string root, string key, string valueName, bool bit64)
        {
            if (UseThisModule(bit64))
            {
                RegistryKey keyRoot = GetRootKey(root);
                if (keyRoot != null)
                {
                    using (RegistryKey rKey = keyRoot.OpenSubKey(key))
                    {
                        if (rKey != null)
                        {
                            string[] valueNames = rKey.GetValueNames();
                            foreach (string name in valueNames)
                            {
                                if (StringUtils.StringEqual(name, valueName))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return RegistryWOW6432.ValueExists(root, key, valueName, bit64);
            }
            return false;
        }
    }
}
