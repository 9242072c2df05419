namespace Agilent.Ftir.ConfigurationHelper
{
    /// <summary>
    /// Implementations return folder paths without a trailing separator. The application data and
    /// sample data paths are built from CommonApplicationData and are not checked for existence.
    /// The experiment directory falls back to the user's documents folder.
    /// </summary>
    public interface IDataDirectories
    {
        /// <summary>
        /// Gets the DA Resolutions Installation directory path from the registry.
        /// </summary>
        /// <returns>The path of the DA Resolutions Installation directory</returns>
        string GetResolutionsPathFromRegistry();

        /// <summary>
        /// Gets the DA Resolutions Sampling Experiment Directory
        /// </summary>
        /// <returns>The path to the Resolutions Experiment directory</returns>
        string GetResolutionExperimentDirectory();

        /// <summary>
        /// Gets the DA Resolutions Application Data directory
        /// </summary>
        /// <returns>The path to DA Resolutions Application Data directory</returns>
        string GetResolutionsApplicationDataFolder();

        /// <summary>
        /// Gets the DA Resolutions Sample directory
        /// </summary>
        /// <returns>The path to the Resolutions Sample directory</returns>
        string GetResolutionSampleDataPath();
    }
}
