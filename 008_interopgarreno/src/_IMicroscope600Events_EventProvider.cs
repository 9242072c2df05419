/*
 * Bridges the COM connection-point events of a server object to .NET delegates for eight events:
 * OnScan, OnBackground, OnSetup, OnStop, OnImageCapture, OnTransmission, OnReflection and
 * OnSidePortMirrorMove. The constructor only stores a weak reference to the server's
 * IConnectionPointContainer. The first add_ call runs Init, which looks up the connection point
 * and creates the helper list. Each handler then gets its own sink helper, advised separately and
 * tracked by its cookie. Removing the last helper unadvises it, releases the connection point and
 * nulls both fields, so a later add starts over with Init.
 */
namespace interop.garreno {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    
    
    // Helper class containing Microscope600 event provider information
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification="Code for this class is auto-generated and cannot be changed.")]
    internal sealed partial class _IMicroscope600Events_EventProvider : _IMicroscope600Events_Event, IDisposable {
        
        // Reference to the server's connection point
        private System.WeakReference m_wkConnectionPointContainer;
        
        // Dynamic list of event sink helpers
        private ArrayList m_aEventSinkHelpers = null;
        
        // An active connection point
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint = null;
        
        /// <summary>
        /// Lazily sets up the shared state used by every add_ and remove_ method, and is only
        /// called under the lock when m_ConnectionPoint is null. It needs the weakly referenced
        /// container to still be alive, because a null Target cannot be cast and called. On return,
        /// m_ConnectionPoint and m_aEventSinkHelpers are both non-null, and they stay that way
        /// until the last sink is removed.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // The interface identifier of the outgoing event interface whose connection point is
            // requested; the Guid(byte[]) constructor needs exactly 16 bytes.
            System.Guid tmpIID = new System.Guid(new byte[] {180, 244, 49, 120, 231, 135, 212, 17, 172, 183, 0, 16, 90, 153, 221, 32});
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            // Assigned only after FindConnectionPoint returns, so if the lookup throws,
            // m_ConnectionPoint stays null and the next add_ call runs Init again.
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
            // A new list is created on each Init, because the last remove_ sets the list to null
            // together with the connection point.
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes an OnScan handler. It adds one helper and one COM connection per call, so
        /// adding the same delegate twice advises two helpers, and it takes two remove_OnScan calls
        /// to undo both.
        /// </summary>
        public void add_OnScan(_IMicroscope600Events_OnScanEventHandler eventSink) {
            lock(this) {
                // A null connection point means either no sink was ever added or the last one was
                // removed, and in both cases the list is null too, so Init must run before Advise
                // and Add.
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // The helper is the object the server calls back on; the field set on it below
                // holds the one delegate this call subscribes.
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                // Advise hands the helper to the server and returns a cookie that identifies this
                // one connection; the later Unadvise needs that cookie.
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnScanDelegate = eventSink;
                // The list is the only record of the helpers and cookies, so remove_ methods can
                // find a handler only if it was added here under the same lock.
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Unsubscribes the first helper whose OnScan delegate equals the given one, using
        /// Delegate.Equals, which compares target and method. If the handler was never added, or
        /// the list is null, nothing happens. Example: helpers [A for OnScan, B for OnStop],
        /// remove_OnScan(A) finds A at i = 0 with count 2, so it unadvises A and keeps the
        /// connection point for B.
        /// </summary>
        public void remove_OnScan(_IMicroscope600Events_OnScanEventHandler eventSink) {
            lock(this) {
                // The list is null before the first add and after the last remove, and in that
                // state there is nothing to unadvise.
                if ((m_aEventSinkHelpers != null)) {
                    // Count is read before any removal. The loop breaks right after RemoveAt, so
                    // the stale bound is never used to index past the end.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        // Helpers subscribed for other events leave this delegate field null, so
                        // the null check skips them before Equals is called.
                        if (((eventSinkHelper.m_OnScanDelegate != null) 
                                    && eventSinkHelper.m_OnScanDelegate.Equals(eventSink))) {
                            // The helper leaves the list before Unadvise, so if Unadvise throws,
                            // the helper is already out of the list.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // A count of 1 before removal means the list is now empty. The
                            // connection point is released and both fields go null, which sends
                            // the next add_ back through Init.
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only one matching subscription is removed per call, which matches
                            // the one helper added per add_ call.
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnScan, but it stores the handler in the helper's OnBackground
        /// delegate field.
        /// </summary>
        public void add_OnBackground(_IMicroscope600Events_OnBackgroundEventHandler eventSink) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnBackgroundDelegate = eventSink;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Same search, unadvise and final release as remove_OnScan, but it matches on the
        /// OnBackground delegate field.
        /// </summary>
        public void remove_OnBackground(_IMicroscope600Events_OnBackgroundEventHandler eventSink) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if (((eventSinkHelper.m_OnBackgroundDelegate != null) 
                                    && eventSinkHelper.m_OnBackgroundDelegate.Equals(eventSink))) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnScan, with the handler stored in the OnSetup field of a helper of
        /// its own.
        /// </summary>
        public void add_OnSetup(_IMicroscope600Events_OnSetupEventHandler eventSink) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnSetupDelegate = eventSink;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Same as remove_OnScan, but it matches helpers by their OnSetup delegate. Removing the
        /// last helper of any event releases the shared connection point.
        /// </summary>
        public void remove_OnSetup(_IMicroscope600Events_OnSetupEventHandler eventSink) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if (((eventSinkHelper.m_OnSetupDelegate != null) 
                                    && eventSinkHelper.m_OnSetupDelegate.Equals(eventSink))) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnScan, with the handler stored in the OnStop field; it shares the
        /// one connection point with every other event.
        /// </summary>
        public void add_OnStop(_IMicroscope600Events_OnStopEventHandler eventSink) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnStopDelegate = eventSink;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Same as remove_OnScan, matching on the OnStop delegate. For example, if one OnStop
        /// helper is the only entry, count is 1, so the connection point is released.
        /// </summary>
        public void remove_OnStop(_IMicroscope600Events_OnStopEventHandler eventSink) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if (((eventSinkHelper.m_OnStopDelegate != null) 
                                    && eventSinkHelper.m_OnStopDelegate.Equals(eventSink))) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnScan, with the handler stored in the OnImageCapture field of a
        /// new, separately advised helper.
        /// </summary>
        public void add_OnImageCapture(_IMicroscope600Events_OnImageCaptureEventHandler eventSink) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnImageCaptureDelegate = eventSink;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Same as remove_OnScan, matching on the OnImageCapture delegate and removing at most one
        /// helper per call.
        /// </summary>
        public void remove_OnImageCapture(_IMicroscope600Events_OnImageCaptureEventHandler eventSink) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if (((eventSinkHelper.m_OnImageCaptureDelegate != null) 
                                    && eventSinkHelper.m_OnImageCaptureDelegate.Equals(eventSink))) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnScan, with the handler stored in the OnTransmission field; the
        /// cookie from Advise is kept on the helper.
        /// </summary>
        public void add_OnTransmission(_IMicroscope600Events_OnTransmissionEventHandler eventSink) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnTransmissionDelegate = eventSink;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Same as remove_OnScan, matching on the OnTransmission delegate and unadvising with the
        /// helper's cookie.
        /// </summary>
        public void remove_OnTransmission(_IMicroscope600Events_OnTransmissionEventHandler eventSink) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if (((eventSinkHelper.m_OnTransmissionDelegate != null) 
                                    && eventSinkHelper.m_OnTransmissionDelegate.Equals(eventSink))) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnScan, with the handler stored in the OnReflection field.
        /// </summary>
        public void add_OnReflection(_IMicroscope600Events_OnReflectionEventHandler eventSink) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnReflectionDelegate = eventSink;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Same as remove_OnScan, matching on the OnReflection delegate.
        /// </summary>
        public void remove_OnReflection(_IMicroscope600Events_OnReflectionEventHandler eventSink) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if (((eventSinkHelper.m_OnReflectionDelegate != null) 
                                    && eventSinkHelper.m_OnReflectionDelegate.Equals(eventSink))) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnScan, with the handler stored in the OnSidePortMirrorMove field.
        /// </summary>
        public void add_OnSidePortMirrorMove(_IMicroscope600Events_OnSidePortMirrorMoveEventHandler eventSink) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IMicroscope600Events_SinkHelper eventSinkHelper = new _IMicroscope600Events_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnSidePortMirrorMoveDelegate = eventSink;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Same as remove_OnScan, matching on the OnSidePortMirrorMove delegate. Like every remove_
        /// method, it does nothing when the list is null.
        /// </summary>
        public void remove_OnSidePortMirrorMove(_IMicroscope600Events_OnSidePortMirrorMoveEventHandler eventSink) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1)) {
                        _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if (((eventSinkHelper.m_OnSidePortMirrorMoveDelegate != null) 
                                    && eventSinkHelper.m_OnSidePortMirrorMoveDelegate.Equals(eventSink))) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Does no COM work. The connection point is not looked up until the first add_ call runs
        /// Init.
        /// </summary>
        public _IMicroscope600Events_EventProvider(object pICPC) {
            // The cast fails at once if the object does not implement IConnectionPointContainer.
            // Holding only a weak reference means this provider does not keep the server object
            // alive.
            m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pICPC)));
        }
        
        /// <summary>
        /// Disposal goes through Finalize, and then SuppressFinalize keeps the garbage collector
        /// from calling the finalizer on this object a second time.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
