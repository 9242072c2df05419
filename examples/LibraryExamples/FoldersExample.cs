/*
 * Prints the folder paths exposed as static members of RunDirectories and DataDirectories, then
 * asks for the host's install folder and version. Only those last two calls sit inside a try, so
 * any exception they throw becomes a printed message, while an exception from the six earlier
 * lines still ends Run.
 */
using System;
using Peltetec.FTIR.ApplicationDirectories;

namespace LibraryExamples
{
    /// <summary>
    /// 003: the suite's application and data folders; with the host installed, its folder and version.
    /// </summary>
    static class FoldersExample
    {
        public static void Run(string[] args)
        {
            Console.WriteLine("Application folder:      " + RunDirectories.ApplicationFolder);
            Console.WriteLine("Validation methods:      " + RunDirectories.ValidationMethodsFolder);
            Console.WriteLine("Imaging enhancement:     " + DataDirectories.ImagingEnhancementFolder);
            Console.WriteLine("Method editor data:      " + DataDirectories.MethodEditorFolder);
            Console.WriteLine("ASTM validation:         " + DataDirectories.ASTMValidationFolder);
            Console.WriteLine("Experiment folder:       " + DataDirectories.GetResolutionExperimentDirectory());
            // The registry path is printed before the version is read, so if only the version call
            // throws, the install folder still appears above the message.
            try
            {
                Console.WriteLine("Host install folder:     " + RunDirectories.GetResolutionsPathFromRegistry());
                Console.WriteLine("Host version:            " + ResolutionVersionNumber.GetVersionNumber());
            }
            catch (Exception ex)
            {
                Console.WriteLine("Host application not installed here: " + ex.Message);
            }
        }
    }
}
