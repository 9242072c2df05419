using System;
using Agilent.Ftir.ConfigurationHelper;

namespace LibraryExamples
{
    /// <summary>
    /// 012: the data folders through IDataDirectories, as a COM client sees them.
    /// </summary>
    static class DataDirectoriesExample
    {
        public static void Run(string[] args)
        {
            IDataDirectories directories = new DataDirectories();
            Console.WriteLine("Application data: " + directories.GetResolutionsApplicationDataFolder());
            Console.WriteLine("Sample data:      " + directories.GetResolutionSampleDataPath());
            Console.WriteLine("Experiments:      " + directories.GetResolutionExperimentDirectory());
        }
    }
}
