namespace TeldeVik.Utilities
{
    /// <summary>
    /// Windows registry access-mask values. OR a WOW64 flag with Read or Write to choose the 32-bit
    /// or 64-bit registry view.
    /// SAM flags for quering and accessing registery keys related to WOW6432Node
    /// please refer to http://msdn2.microsoft.com/en-us/library/ms724878.aspx#64_and_32_bit_Applications
    /// on MSDN for more info
    /// </summary>
    public enum RegSAM
    {
        /// <summary>
        /// Flags combine with OR; OpenRegKeyEx sends QueryValue together with one WOW64 view bit.
        /// </summary>
        QueryValue = 0x0001,
        SetValue = 0x0002,
        CreateSubKey = 0x0004,
        EnumerateSubKeys = 0x0008,
        Notify = 0x0010,
        CreateLink = 0x0020,
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        /// <summary>
        /// Both view bits together.
        /// </summary>
        WOW64_Res = 0x0300,
        Read = 0x00020019,
        Write = 0x00020006,
        /// <summary>
        /// Same value as Read.
        /// </summary>
        Execute = 0x00020019,
        AllAccess = 0x000f003f,
    }
}
