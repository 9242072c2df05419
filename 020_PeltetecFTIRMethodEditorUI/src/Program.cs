using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NLog;
using Peltetec.FTIR.MethodEditorUI.Properties;

namespace Peltetec.FTIR.MethodEditorUI
{
    internal static class Program
    {
        [DllImport("User32")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        ///     Brings the thread that created the specified window into the foreground and activates the window. Keyboard input
        ///     is directed to the window, and various visual cues are changed for the user. The system assigns a slightly higher
        ///     priority to the thread that created the foreground window than it does to other threads.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        /// <summary>
        ///     Activates a window. The window must be attached to the calling thread's message queue.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [STAThread]
        static void Main(string[] args)
        {
            var logger = LogManager.GetLogger("MethodEditor");
            try
            {
                // The count includes this process, so a length of 1 means no other copy; a process
                // started under another executable name is not counted.
                var duplicateProcesses = Process.GetProcessesByName("MethodEditor");
                //make sure that only one process of this app is allowed to run
                if (duplicateProcesses.Length <= 1)
                {
                        // Must run before any window is created.
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);

                        // Parse command-line arguments
                        FTIRPresentation.CmdLineParser.Parse(args);

                        // The factory supplies both the scan objects and the current document, so
                        // it must be reached only after the command line has been parsed.
                        var methodService = TalkToResPro.TalkToResProFactory.talkToResPro;

                        //Opens the Method Editor as the active form ready for use.
                        TalkToResPro.ScanResproService scanService;
                        if (FTIRPresentation.CmdLineParser.ImagingMode)
                        {
                            // Imaging mode uses the StingRayScan object; standard mode uses
                            // TheScan. Both share the same current document.
                            scanService = new TalkToResPro.ScanResproImagingService(methodService.StingRayScan, methodService.Get_CurrentDoc_Wrapped());
                        }
                        else
                        {
                            scanService = new TalkToResPro.ScanResproService(methodService.TheScan, methodService.Get_CurrentDoc_Wrapped());
                        }
                        Application.Run(new MethodEditorForm(scanService));
                }
                else
                {
                    // If the Method Editor is already running and the user attempts to open another one, then
                    // just activate the already running Method Editor.
                    var currentId = Process.GetCurrentProcess().Id;
                    // Falls back to the first entry in case no other id is found, e.g. if the
                    // other copy exited between the lookup and this loop.
                    var runningProcess = duplicateProcesses[0];
                    foreach (var process in duplicateProcesses)
                    {
                        if (process.Id != currentId)
                        {
                            runningProcess = process;
                            break;
                        }
                    }
                    // All three calls are made because foreground activation from another process
                    // can be refused; MainWindowHandle is zero when the other copy has no main
                    // window yet, and the calls then have no visible effect.
                    SetForegroundWindow(runningProcess.MainWindowHandle);
                    BringWindowToTop(runningProcess.MainWindowHandle);
                    SetActiveWindow(runningProcess.MainWindowHandle);
                }
            }
            catch (Exception ex)
            {
                // Any startup failure, including argument parsing, ends here; the process then
                // exits with no form shown.
                logger.FatalException("Program.Main(): Unable to start Method Editor", ex);
                MessageBox.Show(Resources.MethodEditor_Error + ex.Message);
            }
        }
    }
}
