/*
 * Starts the performance-validation UI only when at most one process named "PerformanceTests" is
 * running. In that case it sets the text-rendering default, makes the ResPro executable visible
 * through the shared factory instance, and runs Form1 with the command-line arguments. Otherwise
 * it brings the first matching process's main window forward with three User32 calls. Any
 * exception is logged as fatal and shown in a message box before the program exits.
 */
namespace Peltetec.FTIR.PerformanceValidationUI
{
  using System;
  using System.Diagnostics;
  using System.Windows.Forms;

  using NLog;

  using Peltetec.FTIR.TalkToResPro;

  static class Program
  {
    [System.Runtime.InteropServices.DllImport("User32", EntryPoint = "SetForegroundWindow")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [System.Runtime.InteropServices.DllImport("User32.dll")]
    public static extern bool BringWindowToTop(IntPtr hWnd);

    [System.Runtime.InteropServices.DllImport("User32.dll")]
    public static extern IntPtr SetActiveWindow(IntPtr hWnd);

    /// <summary>
    /// Application main entry point
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      Logger logger = LogManager.GetLogger("PerformanceValidation");

      try
      {
        Process[] existingProcess = Process.GetProcessesByName("PerformanceTests");
        // A count of zero or one allows startup, so a single matching process does not block the
        // launch. That process may be this one, if it runs under that name.
        if (existingProcess.Length <= 1)
        {
          Application.SetCompatibleTextRenderingDefault(false);

          TalkToResProFactory.talkToResPro.WirpExe.Visible = (short)1;
          Application.Run(new Form1(args));
        }
        else
        {
          SetForegroundWindow(existingProcess[0].MainWindowHandle);
          BringWindowToTop(existingProcess[0].MainWindowHandle);
          SetActiveWindow(existingProcess[0].MainWindowHandle);
        }
      }
      catch (Exception exc)
      {
        logger.FatalException("Program.Main()Performance tests had experienced an unrecoverable error. Shutting down.", exc);
        MessageBox.Show("Performance tests had experienced an unrecoverable error. Shutting down.\n" + exc.Message, "Performance Tests");
      }
    }
  }
}
