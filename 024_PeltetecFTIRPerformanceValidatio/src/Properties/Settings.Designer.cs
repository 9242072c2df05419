namespace Peltetec.FTIR.PerformanceValidationTest.Properties {
    
    
    /// <summary>
    /// The program's user settings; Measurements reloads them when it is built.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Seconds to wait before each scan of a motorized (microscope) test.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int Microscope_Delay_Before_Scan {
            get {
                return ((int)(this["Microscope_Delay_Before_Scan"]));
            }
            set {
                this["Microscope_Delay_Before_Scan"] = value;
            }
        }
    }
}
