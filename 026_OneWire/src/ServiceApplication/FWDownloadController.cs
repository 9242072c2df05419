using System;
using System.Windows.Forms;
using System.Threading;

namespace ServiceApplication
{
    public class FWDownloadController : IFWDownloadController
    {
        private readonly IFWDownloadView view;
        private readonly OBE6_CmdResponse.cDoCmds doCmds;
        private Thread fwUpdateThread;

        public FWDownloadController(IFWDownloadView view, OBE6_CmdResponse.cDoCmds doCmds)
        {
            this.view = view;
            this.doCmds = doCmds;
            // Attach event handlers            
            view.OnFileSelect += new EventHandler(view_OnFileSelect);
            view.OnFwDownload += new EventHandler(view_OnFwDownload);           
        }

        public void ThreadProc()
        {//firmware update info label gosterilsin
            // The form is shown and hidden from the worker thread, so the view must marshal these
            // calls to its UI thread.
            view.ShowFWUpdateForm(true);
            doCmds.DoCmdFirmwareUpdate();
            view.ShowFWUpdateForm(false);
        }

        private void view_OnFwDownload(object sender, EventArgs e)
        {
            // A Thread object can be started only once, so each download request creates a new
            // thread. STA is set before start, as the apartment state cannot change once the thread runs.
            fwUpdateThread = new Thread(new ThreadStart(ThreadProc));
            fwUpdateThread.SetApartmentState(ApartmentState.STA);
            fwUpdateThread.Start();
        }        

        private void view_OnFileSelect(object sender, EventArgs e)
        {
            FolderBrowserDialog fldrDialog = new FolderBrowserDialog();            

            if (fldrDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder becomes the process working directory, so relative firmware
                // paths resolve against it.
                Environment.CurrentDirectory = fldrDialog.SelectedPath;
                view.BtnDownloadEnable = true;
            }                
            else
                view.BtnDownloadEnable = false;
        }
      
    }
}
