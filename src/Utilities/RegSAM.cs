namespace TeldeVik.Utilities
{
    /// <summary>
    /// /// SAM flags for quering and accessing registery keys related to WOW6432Node 
    /// /// please refer to http://msdn2.microsoft.com/en-us/library/ms724878.aspx#64_and_32_bit_Applications
    ///  on MSDN for more info
    /// /// </summary>
    public enum RegSAM
    {
        /// <summary>
        /// Flags combine with OR; OpenRegKeyEx sends QueryValue together with one WOW64 view bit.
        /// </summary>
        QueryValue = 0x00000001,
        SetValue = 0x00000002,
        CreateSubKey = 0x00000004,
        EnumerateSubKeys = 0x00000008,
        Notify = 0x00000010,
        CreateLink = 0x00000020,
        WOW64_32Key = 0x00000200,
        WOW64_64Key = 0x00000100,
        /// <summary>
        /// Both view bits together.
        /// </summary>
        WOW64_Res = 0x00000300,
        Read = 0x00020019,
        Write = 0x00020006,
        /// <summary>
        /// Same value as Read.
        /// </summary>
        Execute = 0x00020019,
        AllAccess = 0x000f003f
    }
}
