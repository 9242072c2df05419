/*
 * With "--shutdown" followed by at least one name, it passes those names to ShutDownProcessWithUI
 * and returns. Otherwise it prints the two fixed checks and then one running check for each
 * argument.
 */
using System;
using Peltetec.FTIR.Miscellaneous_Interop;

namespace LibraryExamples
{
    /// <summary>
    /// 022: LibraryExamples processes [name ...] tells which programs run;
    /// LibraryExamples processes --shutdown name ... shuts them down.
    /// </summary>
    static class ProcessesExample
    {
        public static void Run(string[] args)
        {
            IProcessTerminator terminator = new ProcessTerminator();
            // "--shutdown" given alone has Length 1, so it falls through and is itself queried as
            // a process name.
            if (args.Length > 1 && args[0] == "--shutdown")
            {
                string[] names = new string[args.Length - 1];
                // This copies every argument after the flag, keeping their order.
                Array.Copy(args, 1, names, 0, names.Length);
                terminator.ShutDownProcessWithUI(names);
                Console.WriteLine("Shut down: " + string.Join(", ", names));
                return;
            }
            Console.WriteLine("Mono Align running:          " + terminator.IsMonoAlignRunning());
            Console.WriteLine("Service Application running: " + terminator.IsServiceApplicationRunning());
            foreach (string name in args)
                Console.WriteLine(name + " running: " + terminator.IsProcessRunning(name));
        }
    }
}
