// Stand-in for the instrument electronics' COM library (VORTEXHARDWARELib): the types its callers
// use, as plain managed enums and structs. Only the members the suite reads or writes are here.
namespace Interop.VORTEXHARDWARELib
{
    public enum SpectrometerHardwareType
    {
        SpectroHardware_Aperture,
        SpectroHardware_Attenuator,
        SpectroHardware_BeamSplitter,
        SpectroHardware_Bearing,
        SpectroHardware_Detector,
        SpectroHardware_DualAdc,
        SpectroHardware_Flipper,
        SpectroHardware_Accessory,
        SpectroHardware_MIRSource,
        SpectroHardware_NIRSource
    }

    public enum WireLocation
    {
        HIS_WIRE_APT1,
        HIS_WIRE_APT2,
        HIS_WIRE_ATTEN,
        HIS_WIRE_EXT_DET1,
        HIS_WIRE_EXT_DET2,
        HIS_WIRE_INT_DET1,
        HIS_WIRE_INT_DET2,
        HIS_WIRE_FLIPPERLEFT,
        HIS_WIRE_FLIPPERRIGHT,
        HIS_WIRE_SAMP_COMP,
        HIS_WIRE_SRC_FRT,
        HIS_WIRE_SRC_REAR,
        VORTEX_WIRE_SRC3,
        VORTEX_WIRE_DET_FLIPPER,
        VORTEX_WIRE_SRC_FLIPPER,
        VORTEX_WIRE_EMISSION_FLIPPER
    }

    /// <summary>
    /// One identified part: what it is, where it is wired, and the ID its One-Wire chip reports.
    /// </summary>
    public struct HardwareItem
    {
        public SpectrometerHardwareType Type;
        public WireLocation HardwareLocation;
        public uint UniqueId;
    }

    public enum ENUM_STATUS
    {
        ENUM_OK,
        ENUM_WARNING,
        ENUM_FAULT
    }

    /// <summary>
    /// Readings of the instrument; each _OK flag is nonzero while its reading is in range.
    /// </summary>
    public struct INSTRUMENT_STATUS
    {
        public double MIR_Current;
        public int MIR_PowerLevel;
        public double Pos_12Volts;
        public double Pos_100Volts;
        public double Pos_15Volts;
        public double Neg_15Volts;
        public double Laser_MA_SourceCurrent;
        public int MonoGainA;
        public int MonoGainB;
        public int MonoGainR;
        public int CooledDetectorPresent;
        public double MDEGC_TemperatureSense;
        public double ThermoElectricCooling;
        public int Pos_15Volts_OK;
        public int Neg_15Volts_OK;
        public int Pos_12Volts_OK;
        public int Pos_100Volts_OK;
        public int MIR_Current_Ok;
        public int Laser_MA_SourceCurrent_OK;
        public int MDEGC_TemperatureSense_OK;
        public int ThermoElectricCooling_OK;
        public int GasFlow_OK;
        /// <summary>
        /// Nonzero while the dynamic alignment servo (the high power loop) runs.
        /// </summary>
        public int DynamicAlignmentEnabled;
        public int PiezoA;
        public int PiezoB;
        public int PiezoR;
        public double PiezoAVoltage;
        public double PiezoBVoltage;
        public double PiezoRVoltage;
        public double MonoActualGainA;
        public double MonoActualGainB;
        public double MonoActualGainR;
        public int FlashMonoGainA;
        public int FlashMonoGainB;
        public int FlashMonoGainR;
        public int FlashPiezoA;
        public int FlashPiezoB;
        public int FlashPiezoR;
        public double PhaseAngle_A;
        public double PhaseAngle_B;
    }

    public struct VERSION_NUMBERS
    {
        /// <summary>
        /// The serial number, one character code per element.
        /// </summary>
        public short[] SerialNumberValue;
    }

    public enum VORTEXHARDWARECMDS
    {
        WCMD_ENABLE_DYNAMIC_BS_SIG_INVERT,
        WCMD_DISABLE_DYNAMIC_BS_SIG_INVERT,
        VORTEXHARDWARE_CMD_SoftwareUpgrade,
        VHC_SAVEMONOGAINSTOFLASH,
        VHC_RECALLMONOGAINSFROMFLASH,
        VHC_SAVEPIEZOSTOFLASH,
        VHC_RECALLPIEZOSFROMFLASH,
        VORTEXHARDWARECMDS_POWER_OFF,
        VORTEXHARDWARECMDS_ENABLE_HIGH_POWERLOOP
    }

    /// <summary>
    /// What an auto align aligns: IR and laser in full, IR alone (quick), or laser alone.
    /// </summary>
    public enum ALIGNMODE
    {
        ALIGNMODE_FULL_AUTO,
        ALIGNMODE_IR,
        ALIGNMODE_LASER
    }

    /// <summary>
    /// One reading of the three monochromator signals.
    /// </summary>
    public struct MONO_SCANS
    {
        public double MonoA;
        public double MonoB;
        public double MonoR;
    }

    /// <summary>
    /// Progress of one step of an auto align: step Index of Limit.
    /// </summary>
    public delegate void AutoAlignEventHandler(string Index, string Limit);

    public enum SCANNING_MODE
    {
        SCANNING_MODE_INTERFEROGRAM_COLLECTION
    }

    public struct Filter
    {
        public string FilterDescription;
    }

    public struct DataItem
    {
        public ushort Data;
    }
}
