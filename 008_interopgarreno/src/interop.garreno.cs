/*
 * Declares a COM interop surface for a microscope component. The IMicroscope600 dual interface
 * carries commands and two properties, and two creatable classes implement it with bodies supplied
 * by the runtime. Calls flow from managed code through the runtime to the COM object. Events flow
 * the other way: the object calls the dispatch-only _IMicroscope600Events interface, and
 * _IMicroscope600Events_SinkHelper forwards each call to whichever delegate field is set. Both
 * classes repeat the DispIds of IMicroscope600 member for member, so the numbers must stay in step
 * whenever a member is added or changed.
 */
namespace interop.garreno {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;


    /// <summary>
    /// Receives _IMicroscope600Events calls and relays each one to the delegate field of the same
    /// name. FHidden hides the type from type-library browsing. ClassInterfaceType.None means no
    /// class interface is generated, so COM sees only the event interface it implements. The
    /// constructor is internal, so only this assembly can create a sink, while the public fields
    /// let callers attach handlers directly.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IMicroscope600Events_SinkHelper : _IMicroscope600Events {
        
        /// <summary>
        /// One delegate per event method, null until assigned. Assigning a field replaces whatever
        /// handler was stored there, unless the caller combines delegates before assigning.
        /// </summary>
        public _IMicroscope600Events_OnScanEventHandler m_OnScanDelegate;
        
        public _IMicroscope600Events_OnBackgroundEventHandler m_OnBackgroundDelegate;
        
        public _IMicroscope600Events_OnSetupEventHandler m_OnSetupDelegate;
        
        public _IMicroscope600Events_OnStopEventHandler m_OnStopDelegate;
        
        public _IMicroscope600Events_OnImageCaptureEventHandler m_OnImageCaptureDelegate;
        
        public _IMicroscope600Events_OnTransmissionEventHandler m_OnTransmissionDelegate;
        
        public _IMicroscope600Events_OnReflectionEventHandler m_OnReflectionDelegate;
        
        public _IMicroscope600Events_OnSidePortMirrorMoveEventHandler m_OnSidePortMirrorMoveDelegate;
        
        public int m_dwCookie;
        
        // Methods
        public void OnScan() {
            // The null check lets the COM object fire OnScan when no handler is attached; the call
            // then returns with no effect instead of throwing NullReferenceException out of the
            // sink.
            if ((m_OnScanDelegate != null)) {
                m_OnScanDelegate();
            }
        }
        
        public void OnBackground() {
            if ((m_OnBackgroundDelegate != null)) {
                m_OnBackgroundDelegate();
            }
        }
        
        public void OnSetup() {
            if ((m_OnSetupDelegate != null)) {
                m_OnSetupDelegate();
            }
        }
        
        public void OnStop() {
            if ((m_OnStopDelegate != null)) {
                m_OnStopDelegate();
            }
        }
        
        /// <summary>
        /// Only signals that the event occurred; no image data passes through this relay, because
        /// the event method takes no parameters.
        /// </summary>
        public void OnImageCapture() {
            if ((m_OnImageCaptureDelegate != null)) {
                m_OnImageCaptureDelegate();
            }
        }
        
        public void OnTransmission() {
            if ((m_OnTransmissionDelegate != null)) {
                m_OnTransmissionDelegate();
            }
        }
        
        public void OnReflection() {
            if ((m_OnReflectionDelegate != null)) {
                m_OnReflectionDelegate();
            }
        }
        
        /// <summary>
        /// Relay for the highest event number, DispId 8 on _IMicroscope600Events, built on the same
        /// null-check pattern as the other seven.
        /// </summary>
        public void OnSidePortMirrorMove() {
            if ((m_OnSidePortMirrorMoveDelegate != null)) {
                m_OnSidePortMirrorMoveDelegate();
            }
        }
        
        // Constructors
        internal _IMicroscope600Events_SinkHelper() {
            {
                // Sets the cookie to 0 and every delegate to null, the same values the runtime
                // already gives fields, so no event reaches managed code until a field is
                // assigned.
                this.m_dwCookie = 0;
                this.m_OnScanDelegate = null;
                this.m_OnBackgroundDelegate = null;
                this.m_OnSetupDelegate = null;
                this.m_OnStopDelegate = null;
                this.m_OnImageCaptureDelegate = null;
                this.m_OnTransmissionDelegate = null;
                this.m_OnReflectionDelegate = null;
                this.m_OnSidePortMirrorMoveDelegate = null;
            }
        }
    }
    
    /// <summary>
    /// Dual interface. Managed callers bind through the vtable in member declaration order, while
    /// late-bound clients go through IDispatch by DispId. Reordering members would shift vtable
    /// slots and call the wrong native method, and renumbering a DispId would break late-bound
    /// callers. Methods use DispIds 7 to 17, and the two properties use 1 and 2.
    /// </summary>
    [ComImport()]
    [Guid("7831F4B2-87E7-11D4-ACB7-00105A99DD20")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IMicroscope600 {
        
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means there is no managed body; the runtime
        /// marshals the call to the COM object. The short it returns is not interpreted anywhere in
        /// this namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        short Initialize();
        
        /// <summary>
        /// The type argument is passed by value as a 16-bit short; nothing here checks its range,
        /// so accepted values are up to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        void Scan([In()] short type);
        
        /// <summary>
        /// No managed state records whether a scan is running. Calling StopScan twice, or before
        /// Scan, is handled entirely by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        void StopScan();
        
        /// <summary>
        /// Each aperture axis (X, Y, Theta) has a Start method taking a short direction and a
        /// parameterless Stop method; their DispIds pair them as 10/11, 12/13 and 14/15.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        void StartApertureX([In()] short direction);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        void StopApertureX();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        void StartApertureY([In()] short direction);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        void StopApertureY();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        void StartApertureTheta([In()] short direction);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        void StopApertureTheta();
        
        /// <summary>
        /// Save and Restore take no arguments and return nothing, so any saved position stays
        /// inside the COM object and is never handed to managed code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        void SaveAperturePosition();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        void RestoreAperturePosition();

        /// <summary>
        /// Optics mode, a Microscope600Constants value: Transmission or Reflectance.
        /// </summary>
        [DispId(1)]
        short TR_Mode {
            // Each accessor carries its own MethodImpl because each is a separate
            // runtime-implemented method. Under IDispatch, both accessors share DispId 1 and are
            // told apart as property get and property put.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set;
        }

        /// <summary>
        /// IR array zoom, a Microscope600Constants value: LowMagnification or HighMagnification.
        /// </summary>
        [DispId(2)]
        short IRArrayZoom {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set;
        }
    }

    /// <summary>
    /// Because the class is ComImport with this Guid, new Microscope600Class() asks COM to create
    /// the object registered under that CLSID and wraps it in a runtime callable wrapper. Creation
    /// throws COMException if no such class is registered. ComSourceInterfaces names
    /// _IMicroscope600Events as the outgoing interface, and the trailing \0 characters end that
    /// list.
    /// </summary>
    [ComImport()]
    [Guid("7831F4B3-87E7-11D4-ACB7-00105A99DD20")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("interop.garreno._IMicroscope600Events\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class Microscope600Class : IMicroscope600, Microscope600, _IMicroscope600Events_Event {
        
        /// <summary>
        /// Each extern member repeats the DispId of the matching IMicroscope600 member. Keep them
        /// identical so the class and the interface describe the same native member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern short Initialize();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        public virtual extern void Scan([In()] short type);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        public virtual extern void StopScan();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        public virtual extern void StartApertureX([In()] short direction);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        public virtual extern void StopApertureX();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        public virtual extern void StartApertureY([In()] short direction);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        public virtual extern void StopApertureY();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        public virtual extern void StartApertureTheta([In()] short direction);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        public virtual extern void StopApertureTheta();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        public virtual extern void SaveAperturePosition();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        public virtual extern void RestoreAperturePosition();

        [DispId(1)]
        public virtual extern short TR_Mode {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set;
        }

        [DispId(2)]
        public virtual extern short IRArrayZoom {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set;
        }

        /// <summary>
        /// The runtime supplies event add and remove through the source interface named on the
        /// class. Handlers receive no arguments, which matches the parameterless methods of
        /// _IMicroscope600Events.
        /// </summary>
        public virtual extern event _IMicroscope600Events_OnScanEventHandler OnScan;
        public virtual extern event _IMicroscope600Events_OnBackgroundEventHandler OnBackground;
        public virtual extern event _IMicroscope600Events_OnSetupEventHandler OnSetup;
        public virtual extern event _IMicroscope600Events_OnStopEventHandler OnStop;
        public virtual extern event _IMicroscope600Events_OnImageCaptureEventHandler OnImageCapture;
        public virtual extern event _IMicroscope600Events_OnTransmissionEventHandler OnTransmission;
        public virtual extern event _IMicroscope600Events_OnReflectionEventHandler OnReflection;
        public virtual extern event _IMicroscope600Events_OnSidePortMirrorMoveEventHandler OnSidePortMirrorMove;
    }

    /// <summary>
    /// A second creatable class with its own CLSID but the same interface, DispIds and events. Code
    /// written against IMicroscope600 and these events can switch between the two by choosing which
    /// class to construct.
    /// </summary>
    [ComImport()]
    [Guid("2B07D4CD-B7CD-4FA7-95A3-3A81A4B6D232")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("interop.garreno._IMicroscope600Events\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SimulatedMicroscope600Class : IMicroscope600, SimulatedMicroscope600, _IMicroscope600Events_Event {

        /// <summary>
        /// DispIds 7 to 17 and 1 to 2 here match Microscope600Class and IMicroscope600 one for one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern short Initialize();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        public virtual extern void Scan([In()] short type);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        public virtual extern void StopScan();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        public virtual extern void StartApertureX([In()] short direction);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        public virtual extern void StopApertureX();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        public virtual extern void StartApertureY([In()] short direction);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        public virtual extern void StopApertureY();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        public virtual extern void StartApertureTheta([In()] short direction);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        public virtual extern void StopApertureTheta();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        public virtual extern void SaveAperturePosition();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        public virtual extern void RestoreAperturePosition();

        [DispId(1)]
        public virtual extern short TR_Mode {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set;
        }

        [DispId(2)]
        public virtual extern short IRArrayZoom {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set;
        }

        /// <summary>
        /// These are the same eight events, in the same order, as on Microscope600Class, fed by the
        /// same source interface.
        /// </summary>
        public virtual extern event _IMicroscope600Events_OnScanEventHandler OnScan;
        public virtual extern event _IMicroscope600Events_OnBackgroundEventHandler OnBackground;
        public virtual extern event _IMicroscope600Events_OnSetupEventHandler OnSetup;
        public virtual extern event _IMicroscope600Events_OnStopEventHandler OnStop;
        public virtual extern event _IMicroscope600Events_OnImageCaptureEventHandler OnImageCapture;
        public virtual extern event _IMicroscope600Events_OnTransmissionEventHandler OnTransmission;
        public virtual extern event _IMicroscope600Events_OnReflectionEventHandler OnReflection;
        public virtual extern event _IMicroscope600Events_OnSidePortMirrorMoveEventHandler OnSidePortMirrorMove;
    }

    /// <summary>
    /// Dispatch-only, so the COM object raises these events through IDispatch::Invoke with DispIds
    /// 1 to 8, and calls are matched by number, not by method order. This numbering is separate
    /// from IMicroscope600's, where 1, 2, 7 and 8 mean other members.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("7831F4B4-87E7-11D4-ACB7-00105A99DD20")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IMicroscope600Events {

        /// <summary>
        /// No event carries parameters. A handler learns only which event fired and must read state
        /// such as TR_Mode through IMicroscope600 if it needs more.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnScan();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void OnBackground();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void OnSetup();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void OnStop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void OnImageCapture();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        void OnTransmission();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        void OnReflection();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        void OnSidePortMirrorMove();
    }

    /// <summary>
    /// Handler types are parameterless void delegates, matching the event methods.
    /// ComVisible(false) keeps them out of what COM sees, since only the sink interface crosses the
    /// boundary.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IMicroscope600Events_OnBackgroundEventHandler();

    [ComVisible(false)]
    public delegate void _IMicroscope600Events_OnImageCaptureEventHandler();

    [ComVisible(false)]
    public delegate void _IMicroscope600Events_OnReflectionEventHandler();

}
