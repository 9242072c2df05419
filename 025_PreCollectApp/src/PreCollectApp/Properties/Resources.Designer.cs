namespace PreCollectApp.Properties
{
    /// <summary>The stage control's images, read from Resources.resx.</summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("PreCollectApp.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap _112_LeftArrowShort_Grey_24x24_72
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_112_LeftArrowShort_Grey_24x24_72", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _112_RightArrowShort_Grey_24x24_72
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_112_RightArrowShort_Grey_24x24_72", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _112_DownArrowShort_Grey_24x24_72
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_112_DownArrowShort_Grey_24x24_72", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _112_UpArrowShort_Grey_24x24_72
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_112_UpArrowShort_Grey_24x24_72", resourceCulture); }
        }

        internal static System.Drawing.Bitmap wii_chip
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("wii_chip", resourceCulture); }
        }
    }
}
