/*
 * Declares five delegate types, each taking no arguments and returning nothing, so handlers for
 * the named _IMicroscope600Events notifications carry no event data.
 */
namespace interop.garreno
{

    /// <summary>
    /// ComVisible(false) hides each delegate type from COM, so only .NET code sees these
    /// signatures.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMicroscope600Events_OnScanEventHandler();

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMicroscope600Events_OnSetupEventHandler();

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMicroscope600Events_OnSidePortMirrorMoveEventHandler();

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMicroscope600Events_OnStopEventHandler();

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMicroscope600Events_OnTransmissionEventHandler();
}
