using System;
using OneWire;
using System.Windows.Forms;

namespace ServiceApplication
{
    /// <summary>
    /// Holds the declarations for the FW File Selection form events, and the hooks for the enabling/visibility of the form
    /// </summary>
    public interface IFWDownloadView
    {
        /// <summary>
        /// OnFileSelect and OnFwDownload are raised by the view. BtnDownloadEnable can only be set,
        /// so the presenter keeps track of its state itself.
        /// </summary>
        event EventHandler OnFileSelect;
        event EventHandler OnFwDownload;
        void ShowFWUpdateForm(bool show);

        bool BtnDownloadEnable { set; }
    }


    /// <summary>
    /// Holds the declarations for the FW File Downloader form visibility
    /// </summary>
    public interface IFwUpdateForm
    {
        /// <summary>
        /// A separate interface, so the downloader form can be shown or hidden without depending on
        /// IFWDownloadView.
        /// </summary>
        void ShowFwUpdateForm(bool show);
    }

}
