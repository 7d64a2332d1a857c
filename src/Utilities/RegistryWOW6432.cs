/*
 * Reads the Windows registry through native Advapi32 calls, so a caller can choose the 32-bit or
 * 64-bit registry view whatever the process's own bitness. Public wrappers turn a hive name into a
 * root handle with RegHive and pick the view flag from a bool. They then pass it to one of two
 * private workers: one only tests whether a key opens, and the other also reads a value as text.
 * Each worker opens the key for query access and closes the handle in a finally block before
 * returning.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TeldeVik.Utilities
{
    public static class RegistryWOW6432
    {
        [DllImport("Advapi32.dll")]
        static extern uint RegOpenKeyEx(
           UIntPtr hKey,
           string lpSubKey,
           uint ulOptions,
           int samDesired,
           out int phkResult);

        [DllImport("Advapi32.dll")]
        static extern uint RegCloseKey(int hKey);

        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx")]
        public static extern int RegQueryValueEx(
                 int hKey, string lpValueName, int lpReserved,
                 ref uint lpType, StringBuilder lpData, ref uint lpcbData);


        /// <summary>
        /// Success means the key exists in the chosen view and can be opened for querying; for the
        /// 64-bit view the access mask passed is 0x0001 | 0x0100 = 0x0101.
        /// </summary>
        static bool OpenRegKeyEx(UIntPtr inHive, string inKeyName, RegSAM in32or64key)
        {
            int hkResult = 0;

            try
            {
                uint lResult = RegOpenKeyEx(inHive, inKeyName, 0, (int)(RegSAM.QueryValue | in32or64key), out hkResult);

                // RegOpenKeyEx returns 0 on success; any other code, such as for a missing key,
                // gives false.
                if (lResult != 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            finally
            {
                // hkResult stays 0 when the open fails, so only a handle that was actually opened
                // is closed.
                if (hkResult != 0)
                {
                    RegCloseKey(hkResult);
                }
            }
        }

        /// <summary>
        /// Returns null when the key cannot be opened or the value cannot be read; the handle is
        /// closed on every path.
        /// </summary>
        static string GetRegKeyEx(UIntPtr inHive, string inKeyName, RegSAM in32or64key, string inPropertyName)
        {
            int hkResult = 0;
            try
            {
                uint lResult = RegOpenKeyEx(inHive, inKeyName, 0, (int)(RegSAM.QueryValue | in32or64key), out hkResult);

                if (lResult != 0)
                {
                    return null;
                }

                uint lpType = 0;
                // lpcbData is a size in bytes and is updated by the call; a value that does not
                // fit the buffer makes the query return non-zero, giving null.
                uint lpcbData = 1024;
                StringBuilder dataBuffer = new StringBuilder(1024);
                if (RegQueryValueEx(hkResult, inPropertyName, 0, ref lpType, dataBuffer, ref lpcbData) != 0)
                {
                    return null;
                }

                return dataBuffer.ToString();
            }
            finally
            {
                if (hkResult != 0)
                {
                    RegCloseKey(hkResult);
                }
            }
        }
        public static string GetRegKey64(UIntPtr inHive, string inKeyName, string inPropertyName)
        {
            return GetRegKeyEx(inHive, inKeyName, RegSAM.WOW64_64Key, inPropertyName);
        }

        public static string GetRegKey32(UIntPtr inHive, string inKeyName, string inPropertyName)
        {
            return GetRegKeyEx(inHive, inKeyName, RegSAM.WOW64_32Key, inPropertyName);
        }

        /// <summary>
        /// Open registry key in the 64 bit section
        /// </summary>
        /// <param name="inHive"></param>
        /// <param name="inKeyName"></param>
        /// <returns></returns>
        public static bool OpenRegKey64(UIntPtr inHive, string inKeyName)
        {
            return OpenRegKeyEx(inHive, inKeyName, RegSAM.WOW64_64Key);
        }

        /// <summary>
        /// Open registry key in the 32 bit section
        /// </summary>
        /// <param name="inHive"></param>
        /// <param name="inKeyName"></param>
        /// <returns></returns>
        public static bool OpenRegKey32(UIntPtr inHive, string inKeyName)
        {
            return OpenRegKeyEx(inHive, inKeyName, RegSAM.WOW64_32Key);
        }

        #region Hive Abstractions

        /// <summary>
        /// Returns null for an unrecognised root and when the key or the value cannot be read.
        /// </summary>
        public static string GetRegistryValue(string root, string keyPath, string valueName, bool bit64)
        {
            string outValue = null;

            // An unknown root yields UIntPtr.Zero, and the method returns null without touching
            // the registry.
            UIntPtr hive = RegHive.GetRegHiveFromString(root);
            if (hive != UIntPtr.Zero)
            {
                if (bit64)
                {
                    outValue = GetRegKey64(hive, keyPath, valueName);
                }
                else
                {
                    outValue = GetRegKey32(hive, keyPath, valueName);
                }
            }

            return outValue;
        }

        /// <summary>
        /// Returns false for an unknown root as well as for a key that does not exist in the
        /// selected view.
        /// </summary>
        public static bool RegKeyExists(string root, string keyPath, bool bit64)
        {
            bool retVal = false;
            UIntPtr hive = RegHive.GetRegHiveFromString(root);

            if (hive != UIntPtr.Zero)
            {
                if (bit64)
                {
                    retVal = OpenRegKey64(hive, keyPath);
                }
                else
                {
                    retVal = OpenRegKey32(hive, keyPath);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Any value that reads successfully counts, including one whose text is empty; only a null
        /// result means missing.
        /// </summary>
        public static bool ValueExists(string root, string keyPath, string valueName, bool bit64)
        {
            string value = GetRegistryValue(root, keyPath, valueName, bit64);
            return (value != null);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Both helpers fix the root to HKEY_LOCAL_MACHINE, spelled in full so it matches RegHive's
        /// long-name constant.
        /// </summary>
        public static string GetLMRegistryValue(string keyPath, string valueName, bool bit64)
        {
            return GetRegistryValue(RegHive.C_HKEY_LOCAL_MACHINE, keyPath, valueName, bit64);
        }

        public static bool LMRegKeyExists(string keyPath, bool bit64)
        {
            return RegKeyExists(RegHive.C_HKEY_LOCAL_MACHINE, keyPath, bit64);
        }
        #endregion

    }
}
