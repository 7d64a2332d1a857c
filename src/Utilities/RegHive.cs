/*
 * Maps hive names to the predefined Windows registry root handles used when opening keys through
 * the native API.
 */
using System;

namespace TeldeVik.Utilities
{
    public static class RegHive
    {
        #region Constants

        public const string C_HKEY_LOCAL_MACHINE = "HKEY_LOCAL_MACHINE";
        public const string C_HKEY_CURRENT_USER = "HKEY_CURRENT_USER";
        public const string C_HKLM = "HKLM";
        public const string C_HKCU = "HKCU";

        #endregion

        #region Reg Hive Defintions

        public static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)0x80000002;
        public static UIntPtr HKEY_CURRENT_USER = (UIntPtr)0x80000001;

        /// <summary>
        /// Matching is exact and case-sensitive: "HKLM" gives the local-machine root, but "hklm" or
        /// null gives UIntPtr.Zero, which callers treat as an unknown hive.
        /// </summary>
        public static UIntPtr GetRegHiveFromString(string inString)
        {
            if (inString == C_HKEY_LOCAL_MACHINE || inString == C_HKLM)
            {
                return HKEY_LOCAL_MACHINE;
            }

            else if (inString == C_HKEY_CURRENT_USER || inString == C_HKCU)
            {
                return HKEY_CURRENT_USER;
            }

            return UIntPtr.Zero;
        }

        #endregion
    }
}
