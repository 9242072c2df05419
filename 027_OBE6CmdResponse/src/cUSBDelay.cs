using System.Runtime.InteropServices;

namespace OBE6_CmdResponse
{   
    /// <summary>
    /// A class to allow these threads to sleep using better resolution.
    /// </summary>
    public class cUSBDelay
    {
        [DllImport("Kernel32.dll")]
        public static extern void Sleep(uint MilliSeconds);

        public void ms(uint MilliSeconds)
        {
            // Calls the Windows Sleep directly, blocking the calling thread for the given
            // milliseconds.
            Sleep(MilliSeconds);
        }
    }
}
