/*
 * COM-visible entry point that runs the diagnostics MainForm on its own thread with its own
 * message loop, and forwards start, stop, show, tab and close requests to that form.
 */
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Peltetec.FTIR.VortexDiagnostics
{
    /// <summary>
    /// The fixed GUIDs identify the class and interface to COM clients. With
    /// ClassInterfaceType.None, clients reach the class only through IVortexDiagnostics.
    /// </summary>
    [Guid("DE937787-AB3E-4e2a-A485-DC0B905F299B")]
    [ComDefaultInterface(typeof(IVortexDiagnostics))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VortexDiagnostics : IVortexDiagnostics
    {
        /// <summary>
        /// volatile because it is written on the form thread and read by callers on other threads.
        /// </summary>
        private volatile MainForm mainForm;
        /// <summary>
        /// Set by go once mainForm is assigned. The constructor blocks on it so that no interface
        /// call can see a null form.
        /// </summary>
        private readonly AutoResetEvent mainFormCreatedEvent = new AutoResetEvent(false);
        
        public VortexDiagnostics()
        {
            // A foreground thread whose Application.Run keeps it alive until the form's message
            // loop ends.
            Thread thr = new Thread(go);
            thr.Start();
            

            mainFormCreatedEvent.WaitOne();
        }

        private void go()
        {
            mainForm = new MainForm();
            mainFormCreatedEvent.Set();
            Application.Run(mainForm);
        }

        public void Start(int resproMainWindowHandle)
        {
            mainForm.ResproMainWindowHandle = resproMainWindowHandle;
            mainForm.Running = true;
        }

        public void Stop()
        {
            mainForm.Running = false;
        }

        public void Close()
        {
            mainForm.Shutdown();
        }

        public void Show(bool show)
        {
            mainForm.Show(show);
        }

        public void TabPage(int TabPage)
        {
            mainForm.TabPageDisplayed(TabPage);
        }
        
        public bool Running
        {
            get
            {
                return mainForm.Running;
            }
        }
    }

    [ComVisible(true)]
    [Guid("5A667925-60C5-4cd9-9B10-D03C81E94790")]
    public interface IVortexDiagnostics
    {
        void Start(int ResproMainWindowHandle);
        void Stop();
        void Close();
        void Show(bool Show);
        void TabPage(int TabPage); // For testing
        bool Running
        {
            get;
        }
    }
}
