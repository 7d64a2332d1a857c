/*
 * Process-wide constants and mutable static state shared by the installer code. The constants
 * cover the msiexec name, the INSTALLDIR option, path and option symbols, folder and file names,
 * and button names. The static fields carry runtime settings that any code can read or change,
 * such as language, package path, debug flag, bitness and exit code. Platform and PathValid
 * compute their results from this shared state on each call, so they reflect whatever values were
 * assigned last.
 */
namespace TeldeVik.Objects
{
    public class Globals
    {
        public const string APP_NAME_MSI = "msiexec.exe";
        public const string INSTALL_OPTION_INSTALL_DIR = "INSTALLDIR";
        public const string SYMBOL_PATH_SOURCE_FOLDER = "SourceFolder";
        public const string SYMBOL_PATH_PROGRAM_FOLDER = "ProgramFolder";
        public const string SYMBOL_PATH_COMMON_PROGRAM_FOLDER = "CommonProgramFolder";
        public const string SYMBOL_PATH_OS_DRIVE = "OSDrive";
        public const string SYMBOL_PATH_WINDOWS_FOLDER = "WindowsFolder";
        public const string SYMBOL_PATH_SYSTEM_FOLDER = "SystemFolder";
        public const string SYMBOL_PATH_PACKAGE_FOLDER = "PackageFolder";
        public const string SYMBOL_PATH_TEMP_FOLDER = "TempFolder";
        public const string SYMBOL_OPTION_LANGUAGE = "[ProductLang]";
        public const string SYMBOL_OPTION_TEMP_FOLDER = "[TempFolder]";
        public const string SYMBOL_OPTION_LANGUAGE_ID = "[ProductLangID]";
        public const string APP_FOLDER_X64  =  "x64";
        public const string APP_FOLDER_W32 = "x86";
        public const string APP_FOLDER_COMMON = "Common";
        public const string APP_FOLDER_SUPPORT = "Support";
        public const string APP_FOLDER_SUPPORT_IMAGE = "Support\\Images";
        public const string APP_FOLDER_SUPPORT_UI_IMAGE = "Support\\UI";
        public const string APP_FOLDER_SUPPORT_VIDEO = "Support\\Video";

        public const string APP_FILE_CONFIG_XML = "config.xml";
        public const string APP_FILE_UICULTURE_XML = "UICulture.xml";
        public const string APP_FILE_LICENSE = "EULA.rtf";
        public const string APP_FILE_AMINATION = "BackgroundMovie.mp4";
        public const string APP_FILE_HTML_AMINATION = "BackgroundMovie.html";
        public const string APP_FILE_IMAGE_HEADER = "Header.png";
        public const string APP_FILE_IMAGE_FOOTER = "Footer.png";
        public const string APP_FILE_IMAGE_BACKGROUND = "Background.png";
        public const string APP_FILE_IMAGE_OPTION_BKG = "OptionBkg.png";
        public const string BUTTON_NAME_HELP = "Help";
        public const string BUTTON_NAME_SYSTEM = "System";
        public const string BUTTON_NAME_README = "Readme";
        public const string BUTTON_NAME_INFO = "Info";
        public static string g_msgTitle;
        public static Language g_language;
        public static bool g_hasOption;
        public static bool g_hasPreOption;
        public static string g_packagePath;
        public static bool g_debugging;

        /// <summary>
        /// Recomputed from g_64Bit on every read. True gives the "x64" folder name and false gives
        /// "x86", so with the default of true it returns "x64".
        /// </summary>
        public static string Platform
        {
            get
            {
                if (g_64Bit)
                {
                    return APP_FOLDER_X64;
                }
                else
                {
                    return APP_FOLDER_W32;
                }
            }
        }

        /// <summary>
        /// Returns false only when StringValid rejects g_packagePath and StringContains finds the
        /// PackageFolder symbol in the path. Every other case returns true, including any path at
        /// all once a package path is set.
        /// </summary>
        public static bool PathValid(string path)
        {
            if(Utilities.StringUtils.StringValid( g_packagePath ) == false )
            {
                if(Utilities.StringUtils.StringContains(path, SYMBOL_PATH_PACKAGE_FOLDER))
                {
                    return false; 
                }
            }

            return true;            
        }

        /// <summary>
        /// Initialized to true, so Platform reports x64 until some caller sets this to false.
        /// </summary>
        public static bool g_64Bit = true;

        /// <summary>
        /// Starts at 1 rather than 0 and keeps the last value assigned by any caller.
        /// </summary>
        public static int g_exitCode = 1;
    }
}
