namespace Peltetec.FTIR.MethodBrowser
{
    /// <summary>
    /// The Tag of a top-level node of the method browser: one folder of methods. The static filter
    /// members decide which methods the browser lists; the method editor sets them.
    /// </summary>
    public class MethodBrowser_Folders
    {
        public enum FolderType { Normal, Supplied }

        /// <summary>Set by the Basic page: whether the user asked for the method list to be filtered.</summary>
        public static IMethodFilterPredicate FilterPredicate;

        /// <summary>Set by the method editor: checks a method against the installed hardware.</summary>
        public static IMethodFilterHandler FilterHandler;

        public MethodBrowser_Folders(string path, FolderType type)
        {
            Path = path;
            Type = type;
        }

        public string Path { get; private set; }
        public FolderType Type { get; private set; }
        public bool IsExpanded { get; set; }

        /// <summary>
        /// True when the method at this path is to be listed: always, unless filtering is on and
        /// the installed hardware does not match it.
        /// </summary>
        public static bool ShowMethod(string methodPath)
        {
            if (FilterPredicate == null || !FilterPredicate.EnableMethodFilter || FilterHandler == null)
                return true;
            return FilterHandler.HardwareMatchesMethod(methodPath);
        }
    }
}
