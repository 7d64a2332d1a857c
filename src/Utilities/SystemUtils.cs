using System;
using System.Diagnostics;
using System.IO;

namespace TeldeVik.Utilities
{
    /// <summary>
    /// Facts about the running system (bitness, special folders, processes), each answered by the
    /// framework.
    /// </summary>
    public static class SystemUtils
    {
        #region Platform

        public static bool Is64BitProcess()
        {
            return Environment.Is64BitProcess;
        }

        #endregion

        #region Folders

        /// <summary>
        /// The 64-bit Program Files folder, or the x86 one when b64Bit is false.
        /// </summary>
        public static string GetProgramFileFolder(bool b64Bit)
        {
            return Environment.GetFolderPath(b64Bit ? Environment.SpecialFolder.ProgramFiles : Environment.SpecialFolder.ProgramFilesX86);
        }

        public static string GetCommonProgramFileFolder(bool b64Bit)
        {
            return Environment.GetFolderPath(b64Bit ? Environment.SpecialFolder.CommonProgramFiles : Environment.SpecialFolder.CommonProgramFilesX86);
        }

        /// <summary>
        /// The root of the drive that holds the system folder, for example "C:\". The separator
        /// added at the end keeps the path non-empty where there is no system folder (Mono gives
        /// empty text), so the root of "/" is given there.
        /// </summary>
        public static string GetOSRootFolder()
        {
            return Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);
        }

        public static string GetWindowsFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        }

        public static string GetWindowsSystemFolder()
        {
            return Environment.SystemDirectory;
        }

        public static string GetUserTempFolder()
        {
            return Path.GetTempPath();
        }

        #endregion

        #region Processes

        /// <summary>
        /// Starts a program, document or URL through the shell. With wait set, blocks until the
        /// started process exits. False when it cannot be started.
        /// </summary>
        public static bool RunApplication(string path, bool wait)
        {
            try
            {
                using (Process process = Process.Start(path))
                {
                    // Start gives null when the shell handed the path to a process already running.
                    if (wait && process != null)
                    {
                        process.WaitForExit();
                    }
                }
                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The name is matched with or without its ".exe" ending.
        /// </summary>
        public static bool IsApplicationRunning(string name)
        {
            if (FileUtils.IsExeFile(name))
            {
                name = Path.ChangeExtension(name, null);
            }
            return Process.GetProcessesByName(name).Length > 0;
        }

        #endregion
    }
}
