/*
 * Polls the Vortex hardware through one HardwareConfigClass COM object and turns the results into
 * display strings and OK flags. RefreshStatus reads the enumerated overall status and posts a
 * window message to the registered respro window only when that status changes. RefreshHardware
 * reloads the installed-hardware list and reads the full instrument status block into mInstStatus.
 * It then sends the beam splitter signal inversion command that matches the installed hardware.
 * The getters only format what the last refresh stored. The hardware-based getters read
 * mCurrentlyInstalledHardware, which stays null until InitCurrentInstalledHardware has assigned
 * it.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using Peltetec.FTIR.AccessoryRecognition;
using Interop.VORTEXHARDWARELib;
using Peltetec.FTIR.VortexDiagnostics.Properties;
using NLog;

namespace Peltetec.FTIR.VortexDiagnostics
{
    internal class SpectrometerStatus
    {
        private static readonly NLog.Logger logger = LogManager.GetLogger("VortexDiagnostics");

        /// <summary>
        /// Created once per instance and reused by every query and command in this class; being
        /// readonly, it is never replaced.
        /// </summary>
        private readonly HardwareConfigClass mSpectrometerConfig = new HardwareConfigClass();
        private CurrentlyInstalledHardware mCurrentlyInstalledHardware;

        // Raw from respro {ENUM_OK, ENUM_WARNING, or ENUM_FAULT}
        private ENUM_STATUS mPreviousOverallStatus;
        private ENUM_STATUS mOverallStatus;

        /// <summary>
        /// Snapshot filled by RefreshHardware; every supply, current, gain and cooler getter reads
        /// this last snapshot rather than querying the hardware itself.
        /// </summary>
        private INSTRUMENT_STATUS mInstStatus;

        private int mResproMainWindowHandle;   // This is the window handle of respro the sends a message when the overall status changes

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(int hhwnd, uint msg, IntPtr wparam, IntPtr lparam);

        /// <summary>
        /// Write-only. While it is 0, NotifyResProThatStatusHasChanged posts nothing, so status
        /// changes are tracked but not reported.
        /// </summary>
        public int ResproMainWindowHandle
        {
            set { mResproMainWindowHandle = value; }
        }

        public void RefreshStatus()
        {
            try
            {
                // Reset before the query, so the previous poll's value is not what gets handed
                // into the ref argument.
                mOverallStatus = ENUM_STATUS.ENUM_OK;
                mSpectrometerConfig.GetEnumeratedStatus(ref mOverallStatus);

                // mPreviousOverallStatus starts at the enum's default value, so the first poll
                // posts only if the hardware reports something else. After that, a message goes
                // out once per transition: readings WARNING, WARNING, OK post on the change to
                // WARNING and on the return to OK, but not on the repeat.
                if (mPreviousOverallStatus != mOverallStatus)
                {
                    mPreviousOverallStatus = mOverallStatus;
                    NotifyResProThatStatusHasChanged(mOverallStatus);
                }
            }
            catch (Exception exception)
            {
                logger.ErrorException("Problem with VortexHardware.GetEnumeratedStatus().", exception);
            }
        }

        private void NotifyResProThatStatusHasChanged(ENUM_STATUS overallStatus)
        {
            // PostMessage queues the message and returns without waiting for respro to handle it;
            // wParam is zero and lParam carries the ENUM_STATUS value cast to int.
            if (mResproMainWindowHandle != 0)
                PostMessage(mResproMainWindowHandle, 1226u, IntPtr.Zero, new IntPtr((int)overallStatus));
        }

        private void InitCurrentInstalledHardware()
        {
            // The first call obtains the object from the static factory; later calls re-read the
            // instrument into that same object, so the reference held here does not change.
            if (mCurrentlyInstalledHardware == null)
                mCurrentlyInstalledHardware = CurrentlyInstalledHardware.GetCurrentlyInstalledHardware();
            else
                mCurrentlyInstalledHardware.GetHardwareFromInstrument();
        }
        
        public void RefreshHardware()
        {
            
            try
            {
                // Runs first because EnableBeamSplitterSignalInversion reads the hardware list it
                // loads; if any step throws, the later steps are skipped and only the log entry
                // records it.
                InitCurrentInstalledHardware();

                // A new INSTRUMENT_STATUS is passed by ref on each refresh, so GetStatus fills a
                // fresh block rather than the previous one.
                mInstStatus = new INSTRUMENT_STATUS();            
                mSpectrometerConfig.GetStatus(ref mInstStatus);
                
                EnableBeamSplitterSignalInversion();
            }
            catch (Exception exception)
            {
                logger.ErrorException("Problem with VortexHardware.GetStatus().", exception);
            }
        }

        private void EnableBeamSplitterSignalInversion()
        {
            try
            {
                if (mCurrentlyInstalledHardware != null && mSpectrometerConfig != null)
                {
                   
                    // One of the two commands is sent on every RefreshHardware, so the inversion
                    // setting always follows the hardware list just read.
                    if (mCurrentlyInstalledHardware.InvertedIGram)
                    {
                        mSpectrometerConfig.VortexHardwareCmd(VORTEXHARDWARECMDS.WCMD_ENABLE_DYNAMIC_BS_SIG_INVERT);
                    }
                    else
                    {
                        mSpectrometerConfig.VortexHardwareCmd(VORTEXHARDWARECMDS.WCMD_DISABLE_DYNAMIC_BS_SIG_INVERT);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.ErrorException("Problem with EnableBeamSplitterSignalInversion() in VortexDiagnostics",ex);
            }
        }
        public bool OverallSpectStatus
        {
            // Only ENUM_OK gives true; a warning and a fault both read as false.
            get { return (mOverallStatus == ENUM_STATUS.ENUM_OK); }
        }

        public string MirCurrent
        {
            get { return mInstStatus.MIR_Current + " " + Resources.Source_Units; }
        }

        public string MirPowerLevel
        {
            get 
            { 
                // Levels 0 to 3 and 5 have display text; 4 and any other value show the error
                // text.
                switch (mInstStatus.MIR_PowerLevel)
                {
                    case 0 : return Resources.MIROff;
                    case 1 : return Resources.MIRLow;
                    case 2 : return Resources.MIRMedium;
                    case 3 : return Resources.MIRHigh;
                    case 5 : return Resources.MIRDefault;
                    default: return Resources.Error;
                }
            }
        }

        public string LaserSupply
        {
            get { return mInstStatus.Pos_12Volts + " " + Resources.Power_Units; }
        }

        public string MirrorSupply
        {
            get { return mInstStatus.Pos_100Volts + " " + Resources.Power_Units; }
        }

        public string AnalogSupplyPlus
        {
            get { return mInstStatus.Pos_15Volts + " " + Resources.Power_Units; }
        }

        public string AnalogSupplyMinus
        {
            get { return mInstStatus.Neg_15Volts + " " + Resources.Power_Units; }
        }

        public string LaserCurrent
        {
            get { return mInstStatus.Laser_MA_SourceCurrent + " " + Resources.Source_Units; }
        }

        public string ALaserGain
        {
            get { return mInstStatus.MonoGainA.ToString(); }
        }

        public string BLaserGain
        {
            get { return mInstStatus.MonoGainB.ToString(); }
        }

        public string RLaserGain
        {
            get { return mInstStatus.MonoGainR.ToString(); }
        }

        public string DTGSCoolerTemp
        {
            get
            {
                // With no cooled detector, the text reads "not installed" instead of whatever the
                // status block holds for the sensor.
                if (mInstStatus.CooledDetectorPresent == 0)
                    return Resources.NotInstalled;

                return mInstStatus.MDEGC_TemperatureSense.ToString();
            }
        }

        public string DTGSCoolerCurrent
        {
            get
            {
                if (mInstStatus.CooledDetectorPresent == 0)
                    return Resources.NotInstalled;

                // "f3" always gives three decimals in the current culture, e.g. 0.5 becomes
                // "0.500".
                return mInstStatus.ThermoElectricCooling.ToString("f3");
            }
        }

        public bool AnalogSupplyPlusOK
        {
            get { return (mInstStatus.Pos_15Volts_OK != 0); }
        }

        public bool AnalogSupplyMinusOK
        {
            get { return (mInstStatus.Neg_15Volts_OK != 0); }
        }

        public bool LaserSupplyOK
        {
            get { return (mInstStatus.Pos_12Volts_OK != 0); }
        }

        public bool MirrorSupplyOK
        {
            get { return (mInstStatus.Pos_100Volts_OK != 0); }
        }

        public bool MirCurrentOK
        {
            get { return (mInstStatus.MIR_Current_Ok != 0); }
        }

        public bool LaserCurrentOK
        {
            get { return (mInstStatus.Laser_MA_SourceCurrent_OK != 0); }
        }

        public bool DTGSCoolerTempOK
        {
            get
            {
                // An absent cooler reports not OK, so both cooler flags are false whenever
                // CooledDetectorPresent is 0.
                if (mInstStatus.CooledDetectorPresent == 0)
                    return false;

                return (mInstStatus.MDEGC_TemperatureSense_OK != 0);
            }
        }

        public bool DTGSCoolerCurrentOK
        {
            get
            {
                if (mInstStatus.CooledDetectorPresent == 0)
                    return false;

                return (mInstStatus.ThermoElectricCooling_OK != 0);
            }
        }

        public bool GasFlowOk
        {
            get { return (mInstStatus.GasFlow_OK != 0); }
        }

        /// <summary>
        /// This and the other hardware-list getters dereference mCurrentlyInstalledHardware, so
        /// InitCurrentInstalledHardware must have assigned it before they are read.
        /// </summary>
        public string DetectorInternal1
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.DetectorInternal1); }
        }

        public string DetectorInternal2
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.DetectorInternal2); }
        }

        public string DetectorExternal1
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.DetectorExternal1); }
        }

        public string DetectorExternal2
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.DetectorExternal2); }
        }

        public string DetectorSAM
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.SampleCompartmentDetector); }
        }

        public string IRSource1
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.SourceRear); }
        }

        public string IRSource2
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.SourceFront); }
        }

        public string IRSource3
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.Source3); }
        }

        public string BeamAttenuatorInstalled
        {
            get { return GetInstalledOrNotInstalled(mCurrentlyInstalledHardware.Attenuator); }
        }

        public string BeamSplitterInstalled
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.BeamSplitter); }
        }

        public string SpectrometerResolution
        {
            // Takes the resolution text from the installed accessory of type Type_BenchResolution.
            get { return mCurrentlyInstalledHardware.GetInstalledAccessoryOfType(AccessoryType.Type_BenchResolution).Resolution; }
        }

        public string SpectrometerSerialNumber
        {
            get
            {
                // Stays empty when the config object is null or when the version query throws.
                string serial = "";
                try
                {
                    if (mSpectrometerConfig != null)
                    {
                        VERSION_NUMBERS vNums = new VERSION_NUMBERS();
                        mSpectrometerConfig.GetVersioNumbers(ref vNums);
                        // Each element becomes one char with the same numeric value, and the
                        // length is kept. For example, elements 83, 78 give "SN", and any zero
                        // elements become '\0' characters inside the string.
                        ushort[] ushortArr = new ushort[vNums.SerialNumberValue.Length];
                        for (int i = 0; i < vNums.SerialNumberValue.Length; i++)
                            ushortArr[i] = (ushort) vNums.SerialNumberValue[i];
                        char[] cArr = new char[vNums.SerialNumberValue.Length];
                        for(int i=0; i < ushortArr.Length; i++)
                            cArr[i] = Convert.ToChar(ushortArr[i]);
                        StringBuilder sb = new StringBuilder();
                        sb.Append(cArr);
                        serial = sb.ToString();
                    }
                }
                catch(Exception ex)
                {
                    logger.ErrorException("There is problem getting serial number from respro: " + ex.Message, ex);
                }
                return serial;
            }
        }

        public string BearingType
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.Bearing); }
        }

        public string DualADC
        {
            get { return GetInstalledOrNotInstalled(mCurrentlyInstalledHardware.DualAdc); }
        }

        public string SampleCompartmentAccy
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.SampleCompartmentAccessory); }
        }

        public string RightBeamFlipper
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.FlipperRight); }
        }

        public string LeftBeamFlipper
        {
            get { return GetNameOrNotInstalled(mCurrentlyInstalledHardware.FlipperLeft); }
        }

        private static string GetNameOrNotInstalled(string name)
        {
            // Only an empty string counts as absent; a null name is returned unchanged.
            if (name == "") name = Resources.NotInstalled;
            return name;
        }

        private static string GetInstalledOrNotInstalled(string name)
        {
            // Reduces any non-empty name, and also null, to the generic "installed" text.
            if (name == "") return Resources.NotInstalled;
            return Resources.Installed;
        }

        public string ApertureWheel1Installed
        {
            get { return GetInstalledOrNotInstalled(mCurrentlyInstalledHardware.ApertureWheel1); }
        }

        public string ApertureWheel2Installed
        {
            get { return GetInstalledOrNotInstalled(mCurrentlyInstalledHardware.ApertureWheel2); }
        }

        public string DetectorFlipperInstalled
        {
            get { return GetInstalledOrNotInstalled(mCurrentlyInstalledHardware.DetectorFlipper); }
        }

        public string SourceFlipperInstalled
        {
            get { return GetInstalledOrNotInstalled(mCurrentlyInstalledHardware.SourceFlipper); }
        }

        public string RamanEmmissionFlipperInstalled
        {
            get { return GetInstalledOrNotInstalled(mCurrentlyInstalledHardware.RamanEmmissionFlipper); }
        }
    }
}
