using System;
using System.Runtime.InteropServices;

using NLog;

namespace Peltetec.FTIR.AccessoryRecognition
{
    /// <summary>
    /// Public interface of the AccessoryChangeNotifier class that may be 
    /// consumed by other classes of the DLL
    /// </summary>
    public interface IAccessoryChangeNotifier
    {
        /// <summary>
        /// Event that fires when any accessory change must be notified
        /// </summary>
        event AccessoryChangeNotifier.ChangeOccurred OnChanged;

        /// <summary>
        /// Adds the specified listner.
        /// </summary>
        /// <param name="listner">The listner.</param>
        void AddListner(AccessoryChangeNotifier.ChangeOccurred listner);

        /// <summary>
        /// Removes the specified listner.
        /// </summary>
        /// <param name="listner">The listner.</param>
        void RemoveListner(AccessoryChangeNotifier.ChangeOccurred listner);

        /// <summary>
        /// Gets the sample compartment accessory ID.
        /// </summary>
        /// <value>
        /// The sample compartment accessory ID.
        /// </value>
        uint SampleCompartmentAccessoryID { get; }

        /// <summary>
        /// Gets the name of the sample compartment accessory.
        /// </summary>
        /// <value>
        /// The name of the sample compartment accessory.
        /// </value>
        string SampleCompartmentAccessoryName { get; }
        }

    /// <summary>
    /// Public interface of the AccessoryChangeNotifier class that may be 
    /// addressed by legacy COM DLLs that must query for installed accessories
    /// </summary>
    [Guid("3D7DD933-5592-4d3f-A3C7-389F13271E57")]
    [ComVisible(true)]
    public interface ICurrentlyInstalledHardware
    {
        /// <summary>
        /// Returns the name of the installed Interleaved Aperture accessory
        /// </summary>
        string Aperture1 { get; }

        /// <summary>
        /// Returns the name of the installed Scanning Aperture accessory
        /// </summary>
        string Aperture2 { get; }

        /// <summary>
        /// Returns the name of the installed VIR (Variable Intensity Reflector),
        /// </summary>
        /// <value>
        /// The attenuator.
        /// </value>
        string Attenuator { get; }

        /// <summary>
        /// Returns the name of the installed Splitter accessory,
        /// if it is on a fixed flipper, and identified properly
        /// </summary>
        string BeamSplitter { get; }

        /// <summary>
        /// Returns the name of the installed Bearing accessory, of any kind,
        /// Bearing, MIR-DTGS Bearing, NIR-DTGS Bearing
        /// </summary>
        /// <value>
        /// The bearing.
        /// </value>
        string Bearing { get; }

        /// <summary>
        /// Returns the name of the installed Detector accessory in External 1 port
        /// </summary>
        string DetectorExternal1 { get; }

        /// <summary>
        /// Returns the name of the installed Detector accessory in External 2 port
        /// </summary>
        string DetectorExternal2 { get; }

        /// <summary>
        /// Returns the name of the installed Detector accessory in Internal 1 port
        /// </summary>
        string DetectorInternal1 { get; }

        /// <summary>
        /// Returns the name of the installed Detector accessory in Internal 2 port
        /// </summary>
        string DetectorInternal2 { get; }

        /// <summary>
        /// Gets the Name of the Dual ADC Accessory installed
        /// </summary>
        string DualAdc { get; }

        /// <summary>
        /// Gets a value indicating whether a Dual ADC accessory is fitted.
        /// </summary>
        /// <value><c>true</c> if it is installed; otherwise, <c>false</c>.</value>
        bool DualAdcFitted { get; }

        /// <summary>
        /// Returns the name of the installed Left Flipping Mirror accessory
        /// </summary>
        string FlipperLeft { get; }

        /// <summary>
        /// Returns the name of the installed Right Flipping Mirror accessory
        /// </summary>
        string FlipperRight { get; }

        /// <summary>
        /// If it is installed, returns the name of the Sample Compartment accessory,
        /// </summary>
        string SampleCompartmentAccessory { get; }

        /// <summary>
        /// Gets the ID of the SampleCompartmentAccessory.
        /// </summary>
        /// <value>
        /// The sample compartment accessory ID.
        /// </value>
        uint SampleCompartmentAccessoryID { get; }

        /// <summary>
        /// Returns the name of the installed Detector accessory in Sample Compartment
        /// </summary>
        string SampleCompartmentDetector { get; }

        /// <summary>
        /// Returns the name of the installed front Source accessory
        /// </summary>
        string SourceFront { get; }

        /// <summary>
        /// Returns the name of the installed rear Source accessory
        /// </summary>
        string SourceRear { get; }

        /// <summary>
        /// Returns the name of the installed third Source accessory
        /// </summary>
        string Source3 { get; }

        /// <summary>
        /// Verifies the specified accessories match the installed ones or throws
        /// an error if they dont
        /// </summary>
        /// <param name="sampleCompartmentAccessory">Installed Sample Compartment Accessory</param>
        /// <param name="beamAttenuator">Installed Variable Intensity Reflector</param>
        /// <param name="beamSplitter">Installed Splitter</param>
        /// <param name="source">Installed Source</param>
        /// <param name="detector">installed Detector</param>
        void VerifyAllInstalledComponentsMatchScan(string sampleCompartmentAccessory, string beamAttenuator, string beamSplitter, string source, string detector);
    }

  }
