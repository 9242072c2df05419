/*
 * Main service window that raises OnFileSelect and OnFwDownload from its two buttons and offers
 * BtnDownloadEnable and ShowFWUpdateForm to the code driving it, marshalling the latter onto the
 * UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ServiceApplication
{
    /// <summary>
    /// The main window: select the firmware folder, then download it to the instrument.
    /// </summary>
    internal class MainForm : Form, IFWDownloadView
    {
        private readonly Button selectFolderButton = new Button();
        internal readonly Button DownloadButton = new Button();
        internal readonly FwUpdateForm UpdateForm = new FwUpdateForm();

        /// <summary>
        /// Raised only if subscribed; a click with no handler does nothing.
        /// </summary>
        public event EventHandler OnFileSelect;
        public event EventHandler OnFwDownload;

        public MainForm()
        {
            Text = "Service Application";
            ClientSize = new Size(260, 60);
            selectFolderButton.Text = "Select folder...";
            selectFolderButton.SetBounds(10, 15, 115, 30);
            selectFolderButton.Click += delegate(object sender, EventArgs e) { if (OnFileSelect != null) OnFileSelect(this, e); };
            DownloadButton.Text = "Download";
            DownloadButton.SetBounds(135, 15, 115, 30);
            // Stays off until BtnDownloadEnable is set to true.
            DownloadButton.Enabled = false;
            DownloadButton.Click += delegate(object sender, EventArgs e) { if (OnFwDownload != null) OnFwDownload(this, e); };
            Controls.Add(selectFolderButton);
            Controls.Add(DownloadButton);
        }

        public bool BtnDownloadEnable
        {
            set { DownloadButton.Enabled = value; }
        }

        /// <summary>
        /// Called from the download thread; shows or hides the update form on the UI thread.
        /// </summary>
        public void ShowFWUpdateForm(bool show)
        {
            // Invoke blocks the download thread until the UI thread has run this method again with
            // the same value; the return keeps the update form from being touched off the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(ShowFWUpdateForm), show);
                return;
            }
            UpdateForm.ShowFwUpdateForm(show);
        }
    }
}
