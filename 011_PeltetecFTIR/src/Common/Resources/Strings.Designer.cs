namespace Peltetec.FTIR.Common.Resources {
    
    /// <summary>
    ///   The messages ResproWinovConfiguration shows (the same texts as the calibration wizard's).
    /// </summary>
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Strings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Peltetec.FTIR.Common.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static string CalWizard_Err_NoCalibrationCameraConfiguration { get { return ResourceManager.GetString("CalWizard_Err_NoCalibrationCameraConfiguration"); } }
        public static string CalWizard_Err_NoResproCameraConfiguration { get { return ResourceManager.GetString("CalWizard_Err_NoResproCameraConfiguration"); } }
        public static string CalWizard_Err_UnableToWriteCameraConfiguration { get { return ResourceManager.GetString("CalWizard_Err_UnableToWriteCameraConfiguration"); } }
        public static string CalWizard_Ex_WinoveRegtypeUnknown { get { return ResourceManager.GetString("CalWizard_Ex_WinoveRegtypeUnknown"); } }
        public static string CalWizard_Info_CameraConfigurationCopyOK { get { return ResourceManager.GetString("CalWizard_Info_CameraConfigurationCopyOK"); } }
        public static string CalWizard_Info_ResproCameraConfigurationReadOK { get { return ResourceManager.GetString("CalWizard_Info_ResproCameraConfigurationReadOK"); } }
        public static string CalWizard_Prompt_NoCameraConfiguration { get { return ResourceManager.GetString("CalWizard_Prompt_NoCameraConfiguration"); } }
        public static string CalWizard_Title { get { return ResourceManager.GetString("CalWizard_Title"); } }
        public static string OneSpace { get { return ResourceManager.GetString("OneSpace"); } }
        public static string Period { get { return ResourceManager.GetString("Period"); } }
    }
}
