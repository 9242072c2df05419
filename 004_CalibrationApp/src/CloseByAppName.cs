using NLog;
using System;
using System.Diagnostics;

namespace CalibrationApp
{
    /// <summary>
    /// Shut down a process.
    /// </summary>

    internal class CloseByAppName
    {
        private static readonly Logger logger = LogManager.GetLogger("ImagingEnhancement");
        string[] appsToClose=new string[5]; 

        public CloseByAppName(string AppToClose)
        {
            appsToClose[0] = AppToClose;
            // Constructing this object shuts the named program down, and any failure is thrown
            // from the constructor.
            ShutDownProcessWithUI(appsToClose);
        }

        /// <summary>
        /// Shutdown applications by name, only for applications that have UI.
        /// </summary>
        /// <param name="ProcessNames"> Process names without extension, e.g. "Calm"</param>
        private void ShutDownProcessWithUI(string[] ProcessNames)
        {
            if (ProcessNames == null)
                return;

            foreach (string p in ProcessNames)
            {
                System.Diagnostics.Process[] localProcessName = System.Diagnostics.Process.GetProcessesByName(p);
                foreach (Process process in localProcessName)
                {
                    try
                    {
                        // Running this command might fail if the application is displaying any modal windows, so if this call
                        // fails, the Kill method call might still work!
                        if (!process.CloseMainWindow())
                        {
                            logger.Info("Could not Shutdown " + p + ", a modal dialog is being shown. (maybe)");

                        }
                        else
                        {
                            // CloseMainWindow only posts a close request, so the process gets a
                            // few seconds to finish closing; one still running after that is killed.
                            process.WaitForExit(5000);
                        }
                        if (!process.HasExited)
                        {
                            process.Kill();
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.ErrorException("Could not Shutdown  " + p, ex);
                        // Rethrowing after logging stops the loop, so any later processes and
                        // names are left running.
                        throw;
                    }

                }
            }
        }
        /// <summary>
        /// True when at least one process has this name, given without extension; null gives false.
        /// </summary>
        public bool IsProcessRunning(string ProcessName)
        {
            if (ProcessName != null)
            {
                System.Diagnostics.Process[] localProcessName = System.Diagnostics.Process.GetProcessesByName(ProcessName);
                if (localProcessName.Length > 0)
                {
                    return true;
                }

                else { return false; }
            }
            return false;
        }
    }
}
