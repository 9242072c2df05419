namespace ServiceApplication
{
    /// <summary>
    /// What the firmware download controller offers: the download itself (show the update form,
    /// send the upgrade command, hide the form), which it runs on its own thread.
    /// </summary>
    public interface IFWDownloadController
    {
        void ThreadProc();
    }
}
