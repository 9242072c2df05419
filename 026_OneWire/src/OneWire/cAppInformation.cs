using System;
using System.Reflection;
using System.Diagnostics;

namespace OneWire
{

    /// <summary>
    /// Contains static values for appInformation
    /// </summary>
    /// <remarks></remarks>
    public struct cAppInformation
    {
        /// <summary>
        /// Returns an Integer hash of the AdvancedPasswordString
        /// </summary>
        public int AdvancedPasswordHash
        {
            // String.GetHashCode is not guaranteed to stay the same across .NET versions or
            // platforms, so a stored hash may not match later.
            get { return "ADVANCED_PASSWORD_PLACEHOLDER".GetHashCode(); }
        }

        /// <summary>
        /// Returns the File version for this executable application from the FI Options
        /// </summary>
        public string GetThisFileVersion
        {
            get
            {
                Assembly assemb = Assembly.GetExecutingAssembly();
                // Location is empty for assemblies loaded from bytes, and GetVersionInfo would
                // then fail.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assemb.Location);

                return fileVersionInfo.FileVersion;
            }
        }

        /// <summary>
        /// Returns the value in Assembly Version for this executable application
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public string GetAssemblyVersion
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Returns the short product name of the application 
        /// </summary>
        /// <remarks></remarks>
        public string GetName
        {
            get { return "One Wire"; }
        }
    }
}
