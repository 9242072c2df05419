namespace Peltetec.FTIR.MethodBrowser.Properties {
    /// <summary>The method browser's strings (Resources.resx).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Peltetec.FTIR.MethodBrowser.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string DiscardWithoutSaving {
            get { return ResourceManager.GetString("DiscardWithoutSaving"); }
        }

        internal static string DisgardWithoutSavingText {
            get { return ResourceManager.GetString("DisgardWithoutSavingText"); }
        }
    }
}
