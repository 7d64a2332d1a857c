/*
 * Names an application and builds a message telling the user it is running, using DisplayName in
 * preference to Name.
 */
using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public class RunningApp
    {
        public RunningApp()
        {
        }
        public string Name
        {
            get;
            set;
        }
        public string DisplayName
        {
            get;
            set;
        }
        public string UseName
        {
            get
            {
                if (StringUtils.StringValid(DisplayName))
                {
                    return DisplayName;
                }
                return Name;
            }
        }
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// Description is used as a format string, with UseName as argument {0}. For example, "{0}
        /// is open" gives "Setup is open" when UseName is "Setup". Stray braces in Description make
        /// string.Format throw FormatException.
        /// </summary>
        public string Message
        {
            get
            {
                if (StringUtils.StringValid(Description))
                {
                    return string.Format(Description, UseName);
                }
                return UseName + " is running, please exist the application before running the installer.";
            }
        }
    }
}
