using System;
using System.Diagnostics;
using NLog;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Peltetec.FTIR.Miscellaneous_Interop
{
    [Guid("213E27FF-C40C-4440-9CBE-2437981552A5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IProcessTerminator))]
    [ComVisible(true)]
    public class ProcessTerminator : IProcessTerminator
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so it is not reachable through the COM interface; .NET callers use it to close
        /// every Respro process through a fresh instance.
        /// </summary>
        public static void TerminateResPro()
        {
            var pt = new ProcessTerminator();
            pt.ShutDownProcessWithUI(new string[] { "Respro" });
        }

        public void ShutDownProcessWithUI(string[] ProcessNames)
        {
            if (ProcessNames == null)
                return;

            foreach (var processName in ProcessNames)
            {

                var proces = Process.GetProcessesByName(processName);
                foreach (var p in proces)
                {
                    try
                    {
                        // CloseMainWindow returns false when the process has no main window or
                        // that window is disabled, for example by a modal dialog. In that case
                        // there is no wait, and the process goes straight to Kill.
                        if (!p.CloseMainWindow())
                        {
                            logger.Info("Could not Shutdown " + processName + ", a modal dialog is being shown. (maybe)");
                        }
                        else
                        {
                            // An accepted close request gets a few seconds before the kill below.
                            p.WaitForExit(5000);
                        }
                        if (!p.HasExited)
                            p.Kill();
                    }
                    catch (Exception e)
                    {

                        // Any failure is logged and rethrown, so processes and names after the
                        // failing one are left running.
                        logger.ErrorException("Could not Shutdown  " + processName, e);
                        throw;
                    }

                }
            }
        }

        public bool IsProcessRunning(string ProcessName)
        {
            if (ProcessName == null)
                return false;

            // Matches the process name without its .exe extension on the local machine; any count
            // above zero means running.
            var p = Process.GetProcessesByName(ProcessName);
            if (p.Length > 0)
                return true;
            return false;

        }

        public bool IsResproRunning()
        {
            return IsProcessRunning("Respro");
        }
        public bool IsMonoAlignRunning()
        {
            return IsProcessRunning("MonoAlign");
        }
        public bool IsServiceApplicationRunning()
        {
            return IsProcessRunning("ServiceApplication");
        }
        [ComVisible(false)]
        public void ShowMessage(string msg,string caption)
        {
            MessageBox.Show(msg, caption);
        }
    }
}
