/*
 * Removes an application's all-users shortcuts and one file, named by three command-line
 * arguments. Main strips leading slashes from the arguments. DeleteFileAndShortcuts then checks
 * the count and uses GetOsInfo to choose the XP path layout or the later one. Each layout method
 * builds three shortcut paths plus the first argument and passes the list to DeleteFiles. Any
 * exception ends the run with a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DeleteFile
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                //delete the files
                DeleteFileAndShortcuts(ParseCommandLine(args));
            }
            catch (Exception ex)
            {
                // The catch wraps the whole run, so a failure on one path stops deletion of every
                // path after it in the list.
                MessageBox.Show("Setup could not delete shortcuts: reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes every leading '/' from each argument, so "/MyApp" and "//MyApp" both become
        /// "MyApp"; inner and trailing slashes stay, and the argument order is kept.
        /// </summary>
        static string[] ParseCommandLine(string[] args)
        {
            List<string> RetVal = new List<string>();
            char[] trimmer = { '/' };

            foreach(string s in args)
            {
                RetVal.Add(s.TrimStart(trimmer));
            }
            return RetVal.ToArray();
        }

        /// <summary>
        /// Delete the listed file(s) and shortcut(s)
        /// </summary>
        static void DeleteFileAndShortcuts(string[] commandlines)
        {
            // The arguments must be the install path, the Start Menu folder name and the shortcut
            // base name, in that order; any other count silently does nothing.
            if (commandlines.Length != 3)
                return;

            string strVersion = GetOsInfo();

            // Only an exact "Windows XP" takes the XP layout; 2000, Vista, unrecognised versions
            // and the empty string all use the %PUBLIC%/%ProgramData% layout.
            if (strVersion.Equals("Windows XP"))
            {
                DeleteXPFileAndShortcuts(commandlines);
            }
            else // Windows 7
            {
                DeleteWin7Shortcut(commandlines);
            }
        }

        /// <summary>
        /// Delete the listed file and shortcut(s) in Windows 7
        /// </summary>
        static void DeleteWin7Shortcut(string[] commandlines)
        {
            List<string> filestodelete = new List<string>();          

            string installDir = commandlines[0];
            string startmenudirname = commandlines[1];
            string shortcutbasename = commandlines[2];

            //create the desktop shortcut path
            string pubdesktop = Environment.ExpandEnvironmentVariables("%PUBLIC%\\Desktop");
            // With base name "MyApp" this is %PUBLIC%\Desktop\MyApp.lnk after expansion.
            string desktopshortcut = System.IO.Path.Combine(pubdesktop, shortcutbasename + ".lnk");
            filestodelete.Add(desktopshortcut);

            //create Start Menu path
            string dirStartMenu = Environment.ExpandEnvironmentVariables("%ProgramData%\\Microsoft\\Windows\\Start Menu");
            string dirShortcutMenu = System.IO.Path.Combine(dirStartMenu, startmenudirname);
            // This is the shortcut directly in the Start Menu subfolder, e.g. ...\Start
            // Menu\MyApp\MyApp.lnk, separate from the Programs one below.
            string startmenushortcut = System.IO.Path.Combine(dirShortcutMenu, shortcutbasename + ".lnk");
            filestodelete.Add(startmenushortcut);

            //create Programs Menu shortcut path
            string dirPrograms = Environment.ExpandEnvironmentVariables("%ProgramData%\\Microsoft\\Windows\\Start Menu\\Programs");
            string dirProgramsMenu = System.IO.Path.Combine(dirPrograms, startmenudirname);
            string programsmenushortcut = System.IO.Path.Combine(dirProgramsMenu, shortcutbasename + ".lnk");
            filestodelete.Add(programsmenushortcut);

            // File.Exists is false for a directory, so this entry is removed only when it names a
            // file.
            filestodelete.Add(installDir);
            DeleteFiles(filestodelete);
        }

        /// <summary>
        /// Paths that do not exist are skipped silently. File.Delete throws on failure, for example
        /// on a read-only file, and that exception reaches Main.
        /// </summary>
        static void DeleteFiles(List<string> filestodelete)
        {
            foreach (string s in filestodelete)
            {
                if (System.IO.File.Exists(s))
                {
                    System.IO.File.Delete(s);
                }
            }

        }

        /// <summary>
        /// Delete the listed file(s) and shortcut(s) on Windows XP
        /// </summary>
        static void DeleteXPFileAndShortcuts(string[] commandlines)
        {            
            List<string> filestodelete = new List<string>();            

            string installDir = commandlines[0];
            string startmenudirname = commandlines[1];
            string shortcutbasename = commandlines[2];

            //create the desktop shortcut path
            string pubdesktop = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%\\Desktop");
            // These are the same three shortcut locations as the later-Windows method, but rooted
            // at %ALLUSERSPROFILE%, where XP keeps the all-users Desktop and Start Menu.
            string desktopshortcut = System.IO.Path.Combine(pubdesktop, shortcutbasename + ".lnk");            
            filestodelete.Add(desktopshortcut);

            //create Start Menu path
            string dirStartMenu = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%\\Start Menu");
            string dirShortcutMenu = System.IO.Path.Combine(dirStartMenu, startmenudirname);
            string startmenushortcut = System.IO.Path.Combine(dirShortcutMenu, shortcutbasename + ".lnk");
            filestodelete.Add(startmenushortcut);

            //create Programs Menu shortcut path
            string dirPrograms = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%\\Start Menu\\Programs");
            string dirProgramsMenu = System.IO.Path.Combine(dirPrograms, startmenudirname);
            string programsmenushortcut = System.IO.Path.Combine(dirProgramsMenu, shortcutbasename + ".lnk");
            filestodelete.Add(programsmenushortcut);

            filestodelete.Add(installDir);
            DeleteFiles(filestodelete);
        }

        static void ChangeFileAttribute(string s)
        {
            if (System.IO.File.Exists(s))
            {
                System.IO.File.SetAttributes(s, System.IO.FileAttributes.Normal);
            }
        }


        /// <summary>
        /// Maps the Win32NT major.minor version to a name: 5.0 is "Windows 2000", 5.1 and 5.2 are
        /// "Windows XP", 6.0 is "Windows Vista", and any other 6.x is "Windows 7". Other platforms
        /// or major versions give "".
        /// </summary>
        static string GetOsInfo()
        {
            OperatingSystem osInfo = Environment.OSVersion;
            Version osVersion = osInfo.Version;
            string retVal = "";
            if (osInfo.Platform == PlatformID.Win32NT)
            {
                switch (osVersion.Major)
                {
                    case 5:
                        retVal = (osVersion.Minor == 0) ? "2000" : "XP";
                        break;
                    case 6:
                        retVal = (osVersion.Minor == 0) ? "Vista" : "7";
                        break;
                }
            }

            // The prefix is added only when a name was found, so unknown versions return the empty
            // string.
            if (!retVal.Equals(""))
                retVal = "Windows " + retVal;

            return retVal;
        }

    }
}
