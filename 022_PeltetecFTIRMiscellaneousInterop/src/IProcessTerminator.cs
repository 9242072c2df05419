/*
 * COM-visible contract, under a fixed GUID, through which COM clients close processes by name and
 * check whether named processes are running.
 */
using System;
using System.Runtime.InteropServices;

namespace Peltetec.FTIR.Miscellaneous_Interop
{
    [Guid("1E176E45-3BA3-4837-BE62-7166EE47A136")]
    [ComVisible(true)]
    public interface IProcessTerminator
    {
        void ShutDownProcessWithUI(string[] ProcessNames);
        bool IsMonoAlignRunning();
        bool IsServiceApplicationRunning();
        bool IsProcessRunning(string ProcessName);
    }
}
