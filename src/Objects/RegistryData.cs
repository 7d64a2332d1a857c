/*
 * Describes a registry value by root, path, key name and bitness, plus a value and its type.
 * SetKeyType maps a text type name onto KeyType, and CheckValue reads KeyType to decide whether
 * the value is compared.
 */
using System;

namespace TeldeVik.Objects
{
    public class RegistryData
    {
        public RegistryData()
        {
        }

        public string RegistryRoot{get; set;}

        public string RegistryPath {get; set;}

        public string KeyName {get; set;}

        public bool Is64Bit {get; set;}

        public string KeyValue {get; set;}

        public RegistryKeyType KeyType{get; set;}

        /// <summary>
        /// True only for Version, Number and Date, the types whose value is compared. String and
        /// None give false: the value only has to exist.
        /// </summary>
        public bool CheckValue
        {
            get
            {
                switch(this.KeyType)
                {
                    case RegistryKeyType.Version:
                        return true;
                    case RegistryKeyType.Number:
                        return true;
                    case RegistryKeyType.Date:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Lowercases the name first, so "Version" and "VERSION" both map to Version. Any
        /// unrecognized name maps to None, and a null name throws a NullReferenceException.
        /// </summary>
        public void SetKeyType( string szKeyType )
        {
            switch( szKeyType.ToLower() )
            {
                case "string":
                    this.KeyType = RegistryKeyType.String;
                    break;
                case "number":
                    this.KeyType = RegistryKeyType.Number;
                    break;
                case "date":
                    this.KeyType = RegistryKeyType.Date;
                    break;
                case "version":
                    this.KeyType = RegistryKeyType.Version;
                    break;
                default:
                    this.KeyType = RegistryKeyType.None;
                    break;
            }
        }
    }
}
