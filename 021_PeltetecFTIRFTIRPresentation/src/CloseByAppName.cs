using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// Closes any running process with the given name, trying a polite close before killing it.
    /// </summary>
    class CloseByAppName
    {
        private static readonly Logger Logger = LogManager.GetLogger("MethodEditor");

        public CloseByAppName(string appToClose)
        {
            var appToCloseList = new List<string>
            {
                appToClose
            };

            ShutDownProcessWithUI(appToCloseList);
        }


        /// <summary>
        /// This method will Shutdown a list of processes that have a UI
        /// </summary>
        /// <param name="processNames"></param>
        private void ShutDownProcessWithUI(IEnumerable<string> processNames)
        {
            if (processNames == null)
            {
                return;
            }

            foreach (var processName in processNames)
            {
                var processesByName = Process.GetProcessesByName(processName);
                foreach (var process in processesByName)
                {
                    try
                    {
                        // A false result means there was no main window or the close request was
                        // refused. An accepted request gets a few seconds to end the process;
                        // one still alive after that is killed.
                        if (!process.CloseMainWindow())
                        {
                            Logger.Info("Could not Shutdown " + processName);
                        }
                        else
                        {
                            process.WaitForExit(5000);
                        }
                        if (!process.HasExited)
                        {
                            process.Kill();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.ErrorException("Could not Shutdown  " + processName, e);
                    }
                }
            }
        }
    }
}
