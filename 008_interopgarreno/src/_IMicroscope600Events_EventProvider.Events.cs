/*
 * Connects the event source's managed events to their subscription methods and later tears that
 * connection down. Each event implements _IMicroscope600Events_Event explicitly, so += and -= on
 * that interface call the matching add_ or remove_ method. Those methods keep the sinks in
 * m_aEventSinkHelpers, and Finalize walks that list to unadvise each sink by its cookie.
 */
namespace interop.garreno {
    using System;
    using System.Runtime.InteropServices;

    // The events of _IMicroscope600Events_Event, each joined to its add_/remove_ method, and the
    // finalization cleanup that Dispose runs.
    internal sealed partial class _IMicroscope600Events_EventProvider {

        /// <summary>
        /// Because this is an explicit interface implementation, the event is reachable only
        /// through the interface; the seven events below follow the same pattern.
        /// </summary>
        event _IMicroscope600Events_OnScanEventHandler _IMicroscope600Events_Event.OnScan {
            add { add_OnScan(value); } remove { remove_OnScan(value); }
        }

        event _IMicroscope600Events_OnBackgroundEventHandler _IMicroscope600Events_Event.OnBackground {
            add { add_OnBackground(value); } remove { remove_OnBackground(value); }
        }

        event _IMicroscope600Events_OnSetupEventHandler _IMicroscope600Events_Event.OnSetup {
            add { add_OnSetup(value); } remove { remove_OnSetup(value); }
        }

        event _IMicroscope600Events_OnStopEventHandler _IMicroscope600Events_Event.OnStop {
            add { add_OnStop(value); } remove { remove_OnStop(value); }
        }

        event _IMicroscope600Events_OnImageCaptureEventHandler _IMicroscope600Events_Event.OnImageCapture {
            add { add_OnImageCapture(value); } remove { remove_OnImageCapture(value); }
        }

        event _IMicroscope600Events_OnTransmissionEventHandler _IMicroscope600Events_Event.OnTransmission {
            add { add_OnTransmission(value); } remove { remove_OnTransmission(value); }
        }

        event _IMicroscope600Events_OnReflectionEventHandler _IMicroscope600Events_Event.OnReflection {
            add { add_OnReflection(value); } remove { remove_OnReflection(value); }
        }

        event _IMicroscope600Events_OnSidePortMirrorMoveEventHandler _IMicroscope600Events_Event.OnSidePortMirrorMove {
            add { add_OnSidePortMirrorMove(value); } remove { remove_OnSidePortMirrorMove(value); }
        }

        // The finalization cleanup that Dispose calls: unadvises every sink still attached and
        // releases the connection point.
#pragma warning disable 465
        public void Finalize() {
#pragma warning restore 465
            lock (this) {
                try {
                    if ((m_ConnectionPoint != null)) {
                        // The count is read once, so the loop covers the sinks that are present
                        // when cleanup starts.
                        int count = m_aEventSinkHelpers.Count;
                        for (int i = 0; (i < count); i = (i + 1)) {
                            _IMicroscope600Events_SinkHelper eventSinkHelper = ((_IMicroscope600Events_SinkHelper)(m_aEventSinkHelpers[i]));
                            // The cookie stored for each sink identifies its advise connection, so
                            // unadvising it stops the server from calling that sink.
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        }
                        // ReleaseComObject drops this wrapper's reference to the connection point.
                        // Any exception above is swallowed, so the first Unadvise that fails skips
                        // the remaining ones and this release.
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                }
                catch (Exception) {
                }
            }
        }
    }
}
