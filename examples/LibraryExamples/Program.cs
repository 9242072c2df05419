/*
 * Treats the first argument as the example's name and hands the remaining arguments to that
 * example's Run, returning 0. A missing or unknown name prints the usage line and returns 1.
 */
using System;
using System.Linq;

namespace LibraryExamples
{
    /// <summary>
    /// Runs the example of one library: LibraryExamples folders|filters|ftirmath|datadirectories|processes|arithmetic|dalrivio [arguments]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // With no arguments, part is "", which reaches the default case.
            string part = args.Length > 0 ? args[0] : "";
            // Skip(1) on an empty or one-item array gives an empty array, so Run always receives a
            // non-null array.
            string[] rest = args.Skip(1).ToArray();
            switch (part)
            {
                case "folders": FoldersExample.Run(rest); return 0;
                case "filters": FiltersExample.Run(rest); return 0;
                case "ftirmath": FtirMathExample.Run(rest); return 0;
                case "datadirectories": DataDirectoriesExample.Run(rest); return 0;
                case "processes": ProcessesExample.Run(rest); return 0;
                case "arithmetic": ArithmeticExample.Run(rest); return 0;
                case "dalrivio": DalriVioExample.Run(rest); return 0;
                default:
                    Console.WriteLine("usage: LibraryExamples folders|filters|ftirmath|datadirectories|processes|arithmetic|dalrivio [arguments]");
                    return 1;
            }
        }
    }
}
