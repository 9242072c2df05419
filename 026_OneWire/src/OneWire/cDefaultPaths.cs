using System;

namespace OneWire
{
    public class cDefaultPaths
    {
        //Default path for the application settings directory
        public string PeltetecApplicationSettingsFolder
        {
            get
            {
                //Default path in the common application data folder
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Agilent";
            }

        }
        //Default Saved Resolutions folder path - Unique for all applications 
        public string ResolutionsFolder
        {
            get
            {
                return PeltetecApplicationSettingsFolder + "\\Resolutions";
            }
        }
        //Default Flash Param block storage folder path - Unique for all applications
        public string DefaultFLASHParamBlockStorageFolder
        {
            get
            {
                return PeltetecApplicationSettingsFolder + "\\FTIR Spectrometer";
            }
        }
    }
}
