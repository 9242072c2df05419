/*
 * Exposes software registration to COM clients. Construction builds a version string from the
 * assembly's file version plus a build number read from a text file under Program Files. Register
 * and Upgrade pass that version to a new SoftwareRegistration, normal or quick-upgrade, and return
 * its result. Register first reads the FIPS algorithm policy from the registry, choosing the key
 * by Windows version, and reports success without registering when the policy is on. Failures are
 * logged and rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using PELRIDEX.Core.Licensing.Interfaces;
using Microsoft.Win32;
using NLog;

namespace Peltetec.FTIR.SoftwareRegistration
{

    /// <summary>
    /// AutoDual generates a class interface for the public members that supports both early and
    /// late binding, and COM creates instances through the public parameterless constructor.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class SoftwareRegCOMWrapper
    {
        /// <summary>
        /// Holds the registration that Register or Upgrade last created; Upgrade clears it once its
        /// call returns, while Register leaves it set.
        /// </summary>
        private SoftwareRegistration mReg;
        private readonly string mFileversion;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public SoftwareRegCOMWrapper()
        {
            // The version is computed once here, so an error reading the build file or the
            // assembly's version info makes construction itself throw.
            mFileversion = GetFileVersion();
        }

        private static string GetFileVersion()
        {
            string retVersion;
            try
            {
                var strBuildnumber = GetCdNumber();
                Assembly ourAssembly = Assembly.GetExecutingAssembly();
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(ourAssembly.Location);
                // Example: file version 5.1 with "1234" on the first line of cdnumber.txt gives
                // "5.1.0.1234"; without that file the build part is empty and the result is
                // "5.1.0.".
                retVersion = versionInfo.FileMajorPart + "." + versionInfo.FileMinorPart + ".0."  + strBuildnumber;
            }
            catch(Exception ex)
            {
                logger.ErrorException("GetFileVersion: Could not find FileVersionInfo for Ftirsoftwarereg.dll", ex);
                throw;
            }
            return retVersion;
        }

        private static string GetCdNumber()
        {
            var strBuildnumber = "";
            var cdnumberfile = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)
                              + @"\Agilent\Resolutions\bin\cdnumber.txt";
            // A missing file is not an error; the build number then stays empty.
            if (File.Exists(cdnumberfile))
            {
                strBuildnumber = GetBuildNumber(cdnumberfile);
            }
            return strBuildnumber;
        }

        private static string GetBuildNumber(string path)
        {
            // An empty file yields no lines, so the index below throws, and GetFileVersion logs
            // and rethrows that exception.
            var contentsOfBuildnumberFile = File.ReadAllLines(path);
            // This information is on the file but MUST be the first line of the file
            return contentsOfBuildnumberFile[0];
        }

        [ComVisible(true)]
        public bool Register()
        {
            // If FIPS is enable, we want to skip all Registrations.

            try
            {
                if(IsFipsEnabled())
                {
                    // The assumption here is that we would successfuly register
                    return true;
                }

                mReg = new SoftwareRegistration("FTIR Resolution Pro", mFileversion);
                var success = mReg.Register();
                return success;
            }
            catch (Exception ex)
            {
                logger.ErrorException("Could not find FileVersionInfo for Ftirsoftwarereg.dll", ex);
                throw;
            }
        }

        private static bool IsFipsEnabled()
        {
            string subkey = "";
            string name = "";
            GetFIPSPath(ref subkey, ref name);
            try
            {
                var key = Registry.LocalMachine.OpenSubKey(subkey);
                if (key != null)
                {
                    // If the key exists but the value is absent or not a DWORD, this cast throws
                    // and the handler logs and rethrows; any value other than 1 counts as
                    // disabled.
                    var value = (int)key.GetValue(name);
                    return (value == 1);
                }
            }
            catch (Exception ex)
            {
                logger.FatalException("There is problem getting local security policy information: " + 
                                        "SoftwareRegCOMWrapper.IsFipsEnabled()." +
                                        "Reason : " + ex.Message, ex);
                throw;
            }
            // A missing key means the policy is treated as off.
            return false;
        }

        private static void GetFIPSPath(ref string subkey, ref string name)
        {
            var os = GetOsInfo();
            // Only the exact string "Windows XP" selects the older location; every other result of
            // GetOsInfo, including the empty one, uses the FipsAlgorithmPolicy subkey and its
            // Enabled value.
            if (os.Equals("Windows XP"))
            {
                subkey = @"SYSTEM\CurrentControlSet\Control\Lsa";
                name = "fipsalgorithmpolicy";
            }
            else
            {
                subkey = @"SYSTEM\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy";
                name = "Enabled";
            }
        }

        private static String GetOsInfo()
        {
            /*Get Operating system information.*/
            var os = Environment.OSVersion;
            /*Get version information about the os.*/
            var vs = os.Version;

            /*Variable to hold our return value*/
            var operatingSystem = "";

            if (os.Platform == PlatformID.Win32NT)
            {
                // Examples: 5.0 gives "2000", 5.1 gives "XP", 6.0 gives "Vista", and 6.1 or any
                // higher 6.x minor gives "7"; other majors or non-NT platforms leave the string
                // empty.
                switch (vs.Major)
                {
                    case 5:
                        if (vs.Minor == 0)
                            operatingSystem = "2000";
                        else 
                            operatingSystem = "XP";
                        break;
                    case 6:
                        if (vs.Minor == 0)
                            operatingSystem = "Vista";
                        else
                            operatingSystem = "7";
                        break;
                    default:
                        break;
                }
            }
            //Make sure we actually got something in our OS check
            if (operatingSystem != "")
            {
                //Got something.  Let's prepend "Windows".
                operatingSystem = "Windows " + operatingSystem;
           }
            //Return the information we've gathered.
            return operatingSystem;
        }


        [ComVisible(true)]
        public bool Upgrade()
        {
            try
            {
                // Same flow as Register, but with update checks off and the quick-upgrade
                // registration type, and with no FIPS check first.
                mReg = new SoftwareRegistration("FTIR Resolution Pro", mFileversion, false, RegistrationType.QuickUpgrade);
                var success = mReg.Register();
                mReg = null;
                return success;
            }
            catch (Exception ex)
            {
                logger.ErrorException("Could not find FileVersionInfo for Ftirsoftwarereg.dll", ex);
                throw;
            }
        }
    }
}
