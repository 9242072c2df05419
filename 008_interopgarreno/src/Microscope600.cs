namespace interop.garreno {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the real device: <c>new Microscope600()</c> creates Microscope600Class.
    /// </summary>
    [ComImport()]
    [Guid("7831F4B2-87E7-11D4-ACB7-00105A99DD20")]
    [CoClass(typeof(Microscope600Class))]
    public interface Microscope600 : IMicroscope600, _IMicroscope600Events_Event {
    }

    /// <summary>
    /// Coclass interface of the simulated device.
    /// </summary>
    [ComImport()]
    [Guid("7831F4B2-87E7-11D4-ACB7-00105A99DD20")]
    [CoClass(typeof(SimulatedMicroscope600Class))]
    public interface SimulatedMicroscope600 : IMicroscope600, _IMicroscope600Events_Event {
    }

    /// <summary>
    /// Managed view of the event source: adding a handler advises a sink on the server's
    /// connection point through _IMicroscope600Events_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IMicroscope600Events), typeof(_IMicroscope600Events_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IMicroscope600Events_Event {
        event _IMicroscope600Events_OnScanEventHandler OnScan;
        event _IMicroscope600Events_OnBackgroundEventHandler OnBackground;
        event _IMicroscope600Events_OnSetupEventHandler OnSetup;
        event _IMicroscope600Events_OnStopEventHandler OnStop;
        event _IMicroscope600Events_OnImageCaptureEventHandler OnImageCapture;
        event _IMicroscope600Events_OnTransmissionEventHandler OnTransmission;
        event _IMicroscope600Events_OnReflectionEventHandler OnReflection;
        event _IMicroscope600Events_OnSidePortMirrorMoveEventHandler OnSidePortMirrorMove;
    }

    /// <summary>
    /// Values of TR_Mode (Transmission, Reflectance) and IRArrayZoom (Low/HighMagnification).
    /// </summary>
    public enum Microscope600Constants {
        Transmission = 0,
        Reflectance = 1,
        LowMagnification = 0,
        HighMagnification = 1
    }
}
