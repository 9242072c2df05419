namespace OneWire
{
    /// <summary>
    /// Contains static Delay methods
    /// </summary>
    /// <remarks></remarks>
        public class cDelay
    {

        /// <summary>
        /// Calls the Win32 Sleep function directly, which blocks the calling thread for the whole
        /// interval.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
        public extern static void Sleep(uint MilliSeconds);

        /// <summary>
        /// Uses windows kernel sleep to pause the thread execution... but this does not work for main UI thread operations
        /// because it currently blocks all other events for the UI and the windows CE machine does not cope.
        /// So don't use this to implement delays in the main UI thread, only in background threads.
        /// </summary>
        /// <param name="MilliSeconds"></param>
        /// <remarks></remarks>
        public void ms(uint MilliSeconds)
        {
            // Blocks the current thread. Calling this on the UI thread stops the form from
            // handling messages until it returns.
            Sleep(MilliSeconds);
        }

    }


}
