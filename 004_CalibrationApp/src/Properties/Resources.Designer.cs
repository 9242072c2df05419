namespace CalibrationApp.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class for the wizard's start-up and stage calibration messages.
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("CalibrationApp.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CalibrationInitializationError {
            get { return ResourceManager.GetString("CalibrationInitializationError", resourceCulture); }
        }

        internal static string StageCalibrationError {
            get { return ResourceManager.GetString("StageCalibrationError", resourceCulture); }
        }

        internal static string StageCalibrationFailed {
            get { return ResourceManager.GetString("StageCalibrationFailed", resourceCulture); }
        }

        internal static string XMLParseError {
            get { return ResourceManager.GetString("XMLParseError", resourceCulture); }
        }
    }
}
