using System;
using System.Threading;
using Peltetec.FTIR.VortexDiagnostics;

namespace VortexDiagnosticsHost
{
    /// <summary>
    /// Does the host application's part: it creates VortexDiagnostics (over COM in the host), starts
    /// it and shows it. No host window exists here, so the handle is 0 and no status change is posted.
    /// Arguments: how many seconds to run (else until Enter) and the tab to show (0 diagnostics, 1 configuration).
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            IVortexDiagnostics diagnostics = new VortexDiagnostics();
            diagnostics.Start(0);
            diagnostics.Show(true);
            if (args.Length > 1)
            {
                diagnostics.TabPage(int.Parse(args[1]));
            }
            if (args.Length > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(int.Parse(args[0])));
            }
            else
            {
                Console.WriteLine("Vortex diagnostics is running; press Enter to close it.");
                Console.ReadLine();
            }
            diagnostics.Stop();
            diagnostics.Close();
            // The diagnostics window runs on a foreground thread of its own, which the host's end of process stops.
            Environment.Exit(0);
        }
    }
}
