using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Peltetec.FTIR.Common.CommonLib
{
    /// <summary>
    /// Window helpers: another program's main window, and this program's main form (the first
    /// open form).
    /// </summary>
    public static class ShellApi
    {
        private const int SwRestore = 9;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Restores and activates the main window of the first process of that name; false when
        /// no such process has a main window.
        /// </summary>
        public static bool BringProcessToFront(string processName)
        {
            var process = Process.GetProcessesByName(processName).FirstOrDefault(p => p.MainWindowHandle != IntPtr.Zero);
            if (process == null) return false;
            ShowWindow(process.MainWindowHandle, SwRestore);
            return SetForegroundWindow(process.MainWindowHandle);
        }

        public static void MinimizeMainForm()
        {
            if (MainForm != null) MainForm.WindowState = FormWindowState.Minimized;
        }

        public static void RestoreMainForm()
        {
            if (MainForm != null) MainForm.WindowState = FormWindowState.Normal;
        }

        public static FormWindowState GetMainFormWindowState()
        {
            return MainForm != null ? MainForm.WindowState : FormWindowState.Normal;
        }

        private static Form MainForm
        {
            get { return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null; }
        }
    }
}
