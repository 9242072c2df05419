using System;
using Microsoft.Win32;
using System.IO;

namespace Agilent.Ftir.ConfigurationHelper
{ 
    /// <summary>
    /// AutoDual generates a dual class interface, so COM clients can call this class through both
    /// early and late binding.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class DataDirectories : IDataDirectories
    {
        #region IDataDirectories Members
        /// <summary>
        /// Gets the installation directory path of DA Resolutions from the registry.
        /// </summary>
        /// <returns>The path of the DA Resolutions installtion directory</returns>
        string IDataDirectories.GetResolutionsPathFromRegistry()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Elviro\Resolutions");
            if (regKey == null)
            {
                return null;
            }
            // The cast gives null when the value is missing and throws if the stored value is not
            // a string.
            string installDir = (string)regKey.GetValue("INSTALL DIRECTORY");
            return installDir;
        }

        /// <summary>
        /// Gets the DA Resolutions Common Application Data directory
        /// </summary>
        /// <returns>The path to DA Resolutions Application Data directory</returns>
        string IDataDirectories.GetResolutionsApplicationDataFolder()
        {
            // The application data directory is where the Sample Data directory is located.
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + @"\Agilent\Resolutions";
        }

        /// <summary>
        /// Gets the DA Resolutions Experiment directory
        /// </summary>
        /// <returns>The path to the Resolutions Experiment directory</returns>
        string IDataDirectories.GetResolutionExperimentDirectory()
        {
            // Use the My Documents directory as the default experiment directory.
            string expDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Then look in the registry to see if the user has changed the
            // experiment directory path.
            RegistryKey currentKey = Registry.CurrentUser.OpenSubKey(@"Software\Elviro\Resolutions");
            // When the user has no key, the documents folder stays the result.
            if (currentKey != null)
            {
                // GetValue returns null for a missing value, and Directory.Exists(null) is false,
                // so a missing, empty or stale setting falls back to the documents folder.
                expDir = (string)currentKey.GetValue("Experiment Directory");
                if (!Directory.Exists(expDir))
                {
                    expDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
            }
            // A registry path is returned only if it exists at the moment of the check; the
            // documents fallback is not checked.
            return expDir;
        }

        /// <summary>
        /// Gets the DA Resolutions Sample Data directory
        /// </summary>
        /// <returns>The path to the Resolutions Sample Data directory</returns>
        string IDataDirectories.GetResolutionSampleDataPath()
        {
            // The sample data directory is located in the same directory as
            // DA Resolutions Application Data directory
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + @"\Agilent\Resolutions\Sample Data";
        }

        #endregion
    }
}
