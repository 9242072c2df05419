using System;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// This class is used to parse command line parameters in main Method Editor window
    /// </summary>
    public class CmdLineParser
    {
        /// <summary>
        /// Imaging mode parameter long format 
        /// </summary>
        private const string ImagingModeParameterLong = "--imaging";

        /// <summary>
        /// Imaging mode parameter short format 
        /// </summary>
        private const string ImagingModeParameterShort = "-i";

        /// <summary>
        /// Debug mode parameter long format 
        /// </summary>
        private const string DebugModeParameterLong = "--debug";

        /// <summary>
        /// Debug mode parameter short format 
        /// </summary>
        private const string DebugModeParameterShort = "-d";

        /// <summary>
        /// Parse the command line parameters given by reference this is normally called from the static method Main()
        /// </summary>
        /// <param name="args">Arguments given to the main program</param>
        public static void Parse(string[] args)
        {
            // Parse only ever sets flags to true; calling it again can add modes but never clear
            // them.
            if (args.Length > 0)
            {
                // Matching is exact and case-sensitive after trimming, so "--Imaging" or "-i=1" is
                // ignored; repeated or unknown switches are harmless.
                foreach (string param in args)
                {
                    //Check if the parameter is imaging mode
                    if (param.Trim().Equals(ImagingModeParameterLong) || param.Trim().Equals(ImagingModeParameterShort))
                        ImagingMode = true;
                    //Check if the parameter is debug mode
                    if (param.Trim().Equals(DebugModeParameterLong) || param.Trim().Equals(DebugModeParameterShort))
                        DebugMode = true;
                }
            }
        }
        
        /// <summary>
        /// Weather the Imaging mode is on
        /// </summary>
        public static bool ImagingMode { get; private set; }
        
        /// <summary>
        /// Weather the Debug mode is on
        /// </summary>
        public static bool DebugMode { get; private set; }
    }
}
