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
        /// True only for String, Number and Date. Version and None give false.
        /// </summary>
        public bool CheckValue
        {
            get
            {
                switch(this.KeyType)
                {
                    case RegistryKeyType.String:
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
        /// Matches are case-insensitive. Any unknown text sets None. A null argument throws on
        /// ToLower.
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
