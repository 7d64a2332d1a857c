/*
 * NameObject supplies a name and display name, and BaseObject adds a product version and a 64-bit
 * flag.
 */
using System;

namespace TeldeVik.Objects
{
    public abstract class NameObject
    {
        public string Name {get; set; }

        public string DisplayName { get; set; }
    }

    public abstract class BaseObject : NameObject
    {
        public Version ProductVersion { get; set; }

        public bool Is64Bit { get; set; }
    }
}
