/*
 * Runs one example chosen by the first argument and passes it the remaining arguments. It returns
 * 0 after a run, and prints the usage and returns 1 for a missing or unknown job.
 */
using System;
using System.Linq;

namespace ImagingExamples
{
    /// <summary>
    /// Runs the example of one imaging job: ImagingExamples visir|stage|store [arguments]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // With no arguments, job is empty and falls through to the usage message.
            string job = args.Length > 0 ? args[0] : "";
            string[] rest = args.Skip(1).ToArray();
            switch (job)
            {
                case "visir": VisIrExample.Run(rest); return 0;
                case "stage": StageExample.Run(rest); return 0;
                case "store": StoreExample.Run(rest); return 0;
                default:
                    Console.WriteLine("usage: ImagingExamples visir|stage|store [arguments]");
                    return 1;
            }
        }
    }
}
