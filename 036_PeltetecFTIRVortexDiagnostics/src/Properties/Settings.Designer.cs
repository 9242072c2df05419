namespace Peltetec.FTIR.VortexDiagnostics.Properties
{


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static settings defaultInstance = ((settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new settings())));

        public static settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
