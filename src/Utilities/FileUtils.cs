/*
 * Filesystem helpers for the setup program: they expand bracketed path and option symbols, find
 * and create folders, copy folder trees, check file types and versions, and report free disk
 * space. Symbol expansion reads shared Globals state (package path, language) and SystemUtils
 * folder lookups, and b64Bit picks between 64-bit and 32-bit program folders. Failures come back
 * mostly as false, null, an empty string or -1 rather than as exceptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace TeldeVik.Utilities
{
    public static class FileUtils
    {
        private const string FILE_EXTENSION_EXE = ".exe";
        private const string FILE_EXTENSION_MSI = ".msi";

        /* Folder */
        public static bool FolderExists(string folderPath)
        {
            return Directory.Exists(folderPath);
        }

        /// <summary>
        /// Returns an empty string at a root such as "C:\", where Parent is null;
        /// GetLastExistFolder relies on this to stop its loop.
        /// </summary>
        public static string GetParentFolder(string path)
        {
            DirectoryInfo dir_info = new DirectoryInfo(path);
            if (dir_info.Parent != null)
                return dir_info.Parent.FullName;

            return String.Empty;
        }

        /// <summary>
        /// Only a symbol at the very start is expanded, so "[X]\App" becomes X's folder combined
        /// with "App". The separator left after "]" must be stripped, because Path.Combine would
        /// treat "\App" as rooted and drop the symbol folder. An unknown symbol maps to an empty
        /// string, which leaves just the remainder.
        /// </summary>
        public static string ReplaceFolderSymbol(string path, bool b64Bit = true)
        {
            if (StringUtils.StringValid(path) && path.StartsWith("[") && path.Contains("]"))
            {
                string symbol_name = StringUtils.GetStringBetween(path, "[", "]");

                string new_path = GetPathBySymbol(symbol_name, b64Bit);

                path = StringUtils.RemoveStringBefore(path, "]", true);
                RemoveStartFileSeparator(ref path);

                path = Path.Combine(new_path, path);
            }

            return path;
        }

        /// <summary>
        /// Expands one bracketed symbol anywhere in the path by plain text replacement, without any
        /// separator handling. Every occurrence of that same expression is replaced, but a
        /// different second symbol is left untouched.
        /// </summary>
        public static string ReplaceFolderSymbol2(string path, bool b64Bit = true)
        {
            if (StringUtils.StringValid(path) && path.Contains("[") && path.Contains("]"))
            {
                // symbol_expression is searched for brackets again on the next line, so the name
                // can only be extracted if the brackets are kept.
                string symbol_expression = StringUtils.GetStringBetween(path, "[", "]", true);

                string symbol_name = StringUtils.GetStringBetween(symbol_expression, "[", "]");

                string symbol_value = GetPathBySymbol(symbol_name, b64Bit);

                path = path.Replace(symbol_expression, symbol_value);
            }

            return path;
        }

        /// <summary>
        /// Walks upward until a folder exists. For "C:\A\B" with only "C:\" present, it tests
        /// "C:\A\B", then "C:\A", then "C:\", and returns "C:\". If not even the root exists, the
        /// parent becomes empty and the result is empty.
        /// </summary>
        public static string GetLastExistFolder(string folderPath)
        {
            if (StringUtils.StringValid(folderPath))
            {
                for (string sub_folder = folderPath; sub_folder.Length > 0; sub_folder = GetParentFolder(sub_folder))
                {
                    if (FolderExists(sub_folder))
                        return sub_folder;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// True if the folder already existed or was created; any exception, such as an invalid
        /// path or denied access, gives false.
        /// </summary>
        public static bool CreateFolder(string folderPath)
        {
            try
            {
                if (!FolderExists(folderPath))
                    Directory.CreateDirectory(folderPath);

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Creates the parent if needed, then returns the existing or newly created subfolder. A
        /// null result means creation failed, and CopyFolderEx turns that into an exception.
        /// </summary>
        public static DirectoryInfo CreateSubFolder(DirectoryInfo parent, string folderName)
        {
            try
            {
                if (!parent.Exists)
                    parent.Create();

                if (parent.Exists)
                {
                    string subPath = Path.Combine(parent.FullName, folderName);
                    if (FolderExists(subPath))
                        return new DirectoryInfo(subPath);
                    else
                        return parent.CreateSubdirectory(folderName);
                }
            }
            catch
            {
            }

            return null;
        }

        public static bool CopyFolder(string sourcePath, string destinationPath)
        {
            DirectoryInfo source_folder = new DirectoryInfo(sourcePath);
            DirectoryInfo destination_folder = new DirectoryInfo(destinationPath);
            return CopyFolder(source_folder, destination_folder);
        }

        /// <summary>
        /// Any exception from the recursive copy becomes false, and files copied before the failure
        /// stay in place.
        /// </summary>
        public static bool CopyFolder(DirectoryInfo source, DirectoryInfo destination)
        {
            try
            {
                CopyFolderEx(source, destination);
                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Overwrites matching files and recurses into subfolders, throwing on failure so that
        /// CopyFolder can report it. Its own return value is not used.
        /// </summary>
        private static bool CopyFolderEx(DirectoryInfo source, DirectoryInfo target)
        {
            if (!Directory.Exists(target.FullName))
                Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fileInfo in source.GetFiles())
            {
                var target_file = Path.Combine(target.ToString(), fileInfo.Name);
                FileInfo destFileInfo = new FileInfo(target_file);
                // Overwriting an existing read-only target would make CopyTo fail, so the flag is
                // cleared first.
                if (destFileInfo.Exists && destFileInfo.IsReadOnly)
                    destFileInfo.IsReadOnly = false;

                fileInfo.CopyTo(target_file, true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo sourceSubFolder in source.GetDirectories())
            {
                DirectoryInfo targetSubFolder = CreateSubFolder(target, sourceSubFolder.Name);
                if (targetSubFolder != null)
                    CopyFolderEx(sourceSubFolder, targetSubFolder);
                else
                    throw new Exception("Failed to create sub folder " + sourceSubFolder.Name);
            }

            return false;
        }

        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Symbols are matched in order against the Globals constants. b64Bit only affects the
        /// program and common program folders, and an unknown symbol yields an empty string.
        /// </summary>
        public static string GetPathBySymbol(string symbol, bool b64Bit)
        {
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_SOURCE_FOLDER))
                return GetAppPath();
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_PROGRAM_FOLDER))
                return SystemUtils.GetProgramFileFolder(b64Bit);
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_COMMON_PROGRAM_FOLDER))
                return SystemUtils.GetCommonProgramFileFolder(b64Bit);
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_OS_DRIVE))
                return SystemUtils.GetOSRootFolder();
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_WINDOWS_FOLDER))
                return SystemUtils.GetWindowsFolder();
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_SYSTEM_FOLDER))
                return SystemUtils.GetWindowsSystemFolder();
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_PACKAGE_FOLDER))
                return Objects.Globals.g_packagePath;
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_PATH_TEMP_FOLDER))
                return SystemUtils.GetUserTempFolder();

            return String.Empty;
        }

        /// <summary>
        /// Unknown symbols give an empty string, so ReplaceOptionSymbol simply deletes them from
        /// the text.
        /// </summary>
        public static string GetOptionBySymbol(string symbol, bool b64Bit)
        {
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_OPTION_LANGUAGE))
                return Objects.Globals.g_language.Name;
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_OPTION_LANGUAGE_ID))
                return Objects.Globals.g_language.ID;
            if (StringUtils.StringEqual(symbol, Objects.Globals.SYMBOL_OPTION_TEMP_FOLDER))
                return SystemUtils.GetUserTempFolder();

            return String.Empty;
        }

        public static bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Removes at most one trailing DirectorySeparatorChar; the alternate separator is not
        /// checked.
        /// </summary>
        public static void RemoveEndFileSeparator(ref string path)
        {
            if (!string.IsNullOrEmpty(path) && path.EndsWith("" + Path.DirectorySeparatorChar))
                path = path.Substring(0, path.Length - 1);
        }

        /// <summary>
        /// Only one leading separator is removed, so a path starting with two keeps one.
        /// </summary>
        public static void RemoveStartFileSeparator(ref string path)
        {
            // Either separator makes a path rooted for Path.Combine ("\App" and "/App" on Windows,
            // and under Mono with MONO_IOMAP set).
            if (!string.IsNullOrEmpty(path) && (path.StartsWith("" + Path.DirectorySeparatorChar) || path.StartsWith("" + Path.AltDirectorySeparatorChar)))
                path = path.Substring(1);
        }

        /// <summary>
        /// Replaces the first bracket expression with its option value and rescans for "[",
        /// stopping when none remain or no "]" is left. For example, "[A]_[B]" is resolved in two
        /// passes.
        /// </summary>
        public static string ReplaceOptionSymbol(string path, bool b64Bit = true)
        {
            int symbol_start = path.IndexOf('[');
            while (symbol_start > -1)
            {
                if (path.Contains("]"))
                {
                    string symbol_expression = StringUtils.GetStringBetween(path, "[", "]", true);

                    string symbol_value = GetOptionBySymbol(symbol_expression, b64Bit);

                    path = path.Replace(symbol_expression, symbol_value);

                    symbol_start = path.IndexOf('[');
                }
                else
                    break;
            }
            return path;
        }

        /// <summary>
        /// The extension is compared through StringUtils.StringEqual; IsExeFile does the same with
        /// ".exe".
        /// </summary>
        public static bool IsMsiFile(string fileName)
        {
            return StringUtils.StringValid(fileName) && StringUtils.StringEqual(Path.GetExtension(fileName), FILE_EXTENSION_MSI);
        }

        public static bool IsExeFile(string fileName)
        {
            return StringUtils.StringValid(fileName) && StringUtils.StringEqual(Path.GetExtension(fileName), FILE_EXTENSION_EXE);
        }

        /// <summary>
        /// Built from the numeric fields of the file's version resource, so a file without one
        /// gives 0.0.0.0.
        /// </summary>
        public static Version GetFileVersion(string filePath)
        {
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(filePath);
            if (fileVersion != null)
                return new Version(fileVersion.FileMajorPart, fileVersion.FileMinorPart, fileVersion.FileBuildPart, fileVersion.FilePrivatePart);
            return null;
        }

        /// <summary>
        /// Returns the bytes available to the current user on the drive that holds path, or -1 when
        /// that drive is not ready, such as an empty removable drive.
        /// </summary>
        public static long GetDiskFreeSpace(string path)
        {
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(path));
            if (drive.IsReady)
                return drive.AvailableFreeSpace;

            return -1;
        }

        /// <summary>
        /// space is in MB when MB is true and in bytes otherwise. Values above 1024 MB switch to
        /// GB; then values above 100 round to whole numbers, values above 10 to one decimal and the
        /// rest to two decimals. So 5368709120 bytes becomes 5120 MB and then "5 GB", 12.345 MB
        /// becomes "12.3 MB", and exactly 1024 MB stays "1024 MB". The number is formatted with the
        /// current culture.
        /// </summary>
        public static string FormatDiskSpace(double space, bool MB)
        {
            double KB = 1024;
            double LargeValue = 100;
            double SmallValue = 10;

            string unit = "MB";

            double new_space;

            /* Value is in byte, need to convert to MB */
            if (MB)
                new_space = space;
            else
                new_space = space / KB / KB;

            /* Reset to GB */
            if (new_space > KB)
            {
                new_space /= KB;
                unit = "GB";
            }

            /* Round the value */
            if (new_space > LargeValue)
                new_space = Math.Round(new_space);
            else
            {
                if (new_space > SmallValue)
                    new_space = Math.Round(new_space, 1);
                else
                    new_space = Math.Round(new_space, 2);
            }

            return String.Format("{0} {1}", new_space, unit);
        }
    }
}
