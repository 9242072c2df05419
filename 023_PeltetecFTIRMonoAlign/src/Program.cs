/*
 * Starts the mono alignment tool, setting visual styles and GDI+ text rendering before any window
 * exists, then runs MonoAlignmentForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace Peltetec.FTIR.MonoAlign
{
    static class Program
    {
        /// <summary>
        /// Application main entry point
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MonoAlignmentForm());
        }
    }
}
