/*
 * Data record for an existence check: a file path, a product version and a registry location.
 * Is64Bit defaults to true.
 */
using System;

namespace TeldeVik.Objects
{
    public class ExistCheckData
    {
        public ExistCheckData()
        {
            this.Is64Bit= true;
        }

        public bool Is64Bit{get;set;}

        public string FilePath{get;set;}

        public Version ProductVersion{get;set;}

        public string RegistryRoot{get;set;}

        public string RegistryPath{get;set;}

        public string KeyName{get;set;}
    }
}
