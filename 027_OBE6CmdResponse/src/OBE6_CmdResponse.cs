/*
 * Defines numeric codes and plain data structures: response codes, parameter IDs with the
 * ID-and-value pair that carries them, and records for instrument info, diagnostic analog
 * channels, time meters, one-wire channels and self-test selections. None of the types has
 * behaviour, so the numeric values are the contract: casting a member to int yields its number,
 * and renumbering a member changes every value derived from it. Several enums end with a sentinel
 * whose value equals the number of members before it, which makes it usable as an array length or
 * an exclusive loop bound.
 */
namespace OBE6_CmdResponse
{

    //
    // Interface Class that defines all the command ID's
    //
    public enum ResponseLabels : int
    {
        /// <summary>
        /// Values are explicit hex. The first five sit in 0x0001–0x0005 and the rest in the 0x68xx
        /// block, so the set is not one continuous range, and an int cast to this enum needs
        /// Enum.IsDefined to tell known codes from unknown ones.
        /// </summary>
        RSP_ResetInstrument = 0x0001,
        RSP_InstrumentIdentity = 0x0002,
        RSP_UpdateFirmware = 0x0003,
        RSP_UpdateBootFirmware = 0x0004,
        RSP_UpdateDSP = 0x0005,
        RSP_GetInstrumentInfo = 0x6801,
        RSP_GetDebugData = 0x6802,
        RSP_GetInstrumentCapability = 0x6803,
        RSP_SetInstrumentSettings = 0x6804,
        RSP_GetInstrumentSettings = 0x6805,
        RSP_ValidateSettings = 0x6806,
        RSP_StartScan = 0x6807,
        RSP_GetScanData = 0x6808,
        RSP_GetScanStatus = 0x6809,
        RSP_StopScan = 0x680A,
        RSP_AbortScan = 0x680B,
        RSP_GetConfig = 0x680C,
        RSP_StartFringeCounting = 0x680D,
        RSP_GetErrorLog = 0x680E,
        RSP_ManageHWItems = 0x680F,
        RSP_Mono_R_Scan = 0x6810,
        RSP_Mono_A_Scan = 0x6811,
        RSP_Mono_B_Scan = 0x6812,
        RSP_Set_TimeMeters = 0x6813,
        RSP_GetAll_FLASHParams = 0x6814,
        RSP_SetAll_FLASHParams = 0x6815,
        RSP_CopyApplicationImage = 0x6816,
        RSP_ProgramOneWireEEPROM = 0x6817,
        RSP_SetServoForManualAlignment = 0x6818,
        RSP_GetStatusDump = 0x6819,
        /// <summary>
        /// The sequence jumps here from 0x6819 to 0x6820, leaving 0x681A–0x681F without a member,
        /// and again from 0x6827 to 0x6890 below. Walking the range by incrementing would therefore
        /// meet undefined values.
        /// </summary>
        RSP_StoreSerialNumberToFLASH = 0x6820,
        RSP_EnterStepScanMode = 0x6821,
        RSP_ExitStepScanMode = 0x6822,
        RSP_StepScanCalibrate = 0x6823,
        RSP_TestUSBDataRate = 0x6824,
        RSP_GetStepScanData = 0x6825,
        RSP_GetDiagADCLevel = 0x6826,
        RSP_SetInstrumentCapability = 0x6827,
        RSP_DIAGNOSTICS = 0x6890,
        RSP_PerformSelfTest = 0x6891
    };

    //
    // Interface Class that defines all the parameter ID's possible
    // In observer should be no user no user modifiable parameters.
    // When a parameter is added to the service interface the firmware will issue a 
    // debug message indicating so.  Please add the parameter to the observer emulator when 
    // this happens.

    public enum PARAM_ID : int
    {
        // General Parameters
        PARAM_USED_TO_INDICATE_PARAM_NOT_USED = 0,

        /// <summary>
        /// Numbering has gaps: 17, 28 and 29 have no member, so a loop up to
        /// ENUM_PARAM_ID_MAX_VALUE meets values that ToString prints as bare numbers instead of
        /// names.
        /// </summary>
        PARAM_IR_SOURCE_SELECT = 1,
        PARAM_DETECTOR_SELECT = 2,
        PARAM_APERTURE1_SELECT = 3,
        OBSOLETE_PARAM_ELECTRONIC_FILTER_SELECT = 4,
        PARAM_BEAM_SELECT = 5,
        PARAM_SPEED = 6,
        PARAM_UDR = 7,
        PARAM_START_POSITION_INIT = 8,
        PARAM_START_POSITION_ALIGN = 9,
        PARAM_START_POSITION_RUN = 10,
        PARAM_NUMBER_OF_SAMPLING_POSITIONS_INIT = 11,
        PARAM_NUMBER_OF_SAMPLING_POSITIONS_ALIGN = 12,
        PARAM_NUMBER_OF_SAMPLING_POSITIONS_RUN = 13,
        PARAM_COLLECT_MODE = 14,
        PARAM_BI_DIRECTIONAL_COLLECT = 15,
        PARAM_NUMBER_OF_SCANS_TO_DO = 16,
        PARAM_SENSITIVITY = 18,
        PARAM_BEAM_ATTENUATOR = 19,
        PARAM_POLYSTYRENE_REFERENCE = 20,
        PARAM_NOT_USED = 21,
        PARAM_TRS_WIDTH = 22,
        PARAM_TRS_RES = 23,
        PARAM_NUMBER_SAMPLES = 24,
        PARAM_PM_FREQ = 25,
        PARAM_PM_AMP = 26,
        PARAM_DEBUG_ID = 27,

        //
        // Diagnostic Params
        //
        PARAM_FRONT_DETECTOR = 30,
        PARAM_BACK_DETECTOR = 31,
        PARAM_DIAGNOTICS1 = 32,
        PARAM_DIAGNOTICS2 = 33,
        PARAM_NUMBER_OF_SPECTRAL_RECORDS = 34,
        PARAM_SCAN_DATA_LENGTH = 35,
        PARAM_TIME_BETWEEN_POINT_INIT = 36,
        PARAM_STARTUP_TIME_INIT = 37,
        PARAM_TIME_BETWEEN_POINT_ALIGN = 38,
        PARAM_STARTUP_TIME_ALIGN = 39,
        PARAM_AtoD_FULL_SCALE_VOLTAGE = 40,
        PARAM_AtoD_FULL_SCALE_NUMBER_BITS = 41,
        PARAM_ERROR_LOG = 42,
        PARAM_SCAN_TYPE = 43,
        PARAM_SERVO_ERROR = 44,
        PARAM_SERVO_STATUS = 45,
        PARAM_SERVO_SET_MONO_ATTEN_A = 46,
        PARAM_SERVO_SET_MONO_ATTEN_B = 47,
        PARAM_SERVO_SET_MONO_ATTEN_R = 48,
        PARAM_SERVO_SET_MONO_OFFSET_A = 49,
        PARAM_SERVO_SET_MONO_OFFSET_B = 50,
        PARAM_SERVO_SET_MONO_OFFSET_R = 51,
        PARAM_SERVO_SET_PIEZOS_POS_A = 52,
        PARAM_SERVO_SET_PIEZOS_POS_B = 53,
        PARAM_SERVO_SET_PIEZOS_POS_R = 54,
        PARAM_SERVO_MONO_RMS = 55,
        PARAM_SERVO_MONO_MEAN = 56,
        PARAM_SERVO_MONO_MIN = 57,
        PARAM_SERVO_MONO_MAX = 58,
        PARAM_SERVO_SET_MONO_MEAN_A = 59,
        PARAM_SERVO_SET_MONO_MEAN_B = 60,
        PARAM_SERVO_SET_MONO_MEAN_R = 61,
        PARAM_TIME_METER_MINUTES = 62,
        PARAM_ITEM_OPERATING = 63,
        PARAM_SCAN_DATA_MODE = 64,
        PARAM_DIAG_SWITCH_POS = 65,
        PARAM_DYNAMIC_ALIGNMENT = 66,
        /// <summary>
        /// The analog readings 67 and 72–78 list their quantities in the same order as
        /// teHWDiagAnalogChannel 0–7. The status IDs 110–117 use a different order, so no single
        /// offset maps a channel to its status ID.
        /// </summary>
        PARAM_MA_MIR_SOURCE_CURRENT = 67,
        PARAM_MIR_SET_POWER_LEVEL = 68,
        PARAM_NOT_USED2 = 69,
        PARAM_SIGNAL_COUPLING = 70,
        PARAM_APERTURE2_SELECT = 71,
        PARAM_MA_LASER_SOURCE_CURRENT = 72,
        PARAM_MA_THERMOELECTRIC_COOLER_CURRENT = 73,
        PARAM_MDEGC_TEMPERATURE_SENSE = 74,
        PARAM_MV_POS_100V_SENSE = 75,
        PARAM_MV_NEG_15V_SENSE = 76,
        PARAM_MV_POS_15V_SENSE = 77,
        PARAM_MV_POS_12V_SENSE = 78,
        PARAM_SERVO_SET_INIT_MONO_MEAN_A = 79,
        PARAM_SERVO_SET_INIT_MONO_MEAN_B = 80,
        PARAM_SERVO_SET_INIT_MONO_MEAN_R = 81,
        PARAM_SERVO_SET_INIT_MONO_ATTEN_A = 82,
        PARAM_SERVO_SET_INIT_MONO_ATTEN_B = 83,
        PARAM_SERVO_SET_INIT_MONO_ATTEN_R = 84,
        PARAM_SERVO_SET_INIT_PIEZO_SETTING_A = 85,
        PARAM_SERVO_SET_INIT_PIEZO_SETTING_B = 86,
        PARAM_SERVO_SET_INIT_PIEZO_SETTING_R = 87,
        PARAM_SET_DATA_SEGMENT_SIZE = 88,
        PARAM_ENABLE_SERVO_MANUAL_ALIGN = 89,
        PARAM_SERVO_GET_MONO_MAX_A = 90,
        PARAM_SERVO_GET_MONO_MAX_B = 91,
        PARAM_SERVO_GET_MONO_MAX_R = 92,
        PARAM_ARM_VIRTUAL_DIP_SWITCH = 93,
        PARAM_GET_ACTUAL_SENSITIVITY = 94,
        PARAM_GET_STEP_SCAN_CALIBRATION = 95,
        PARAM_NUMBER_OF_OVERRIDE_RAW_POINTS = 96,
        PARAM_OVERRIDE_RAW_POINTS_ENABLE = 97,
        PARAM_SET_MONO_LOW_PASS_FILTER = 98,
        PARAM_SET_DITHER_POT = 99,
        PARAM_SET_REAR_MIRROR = 100,
        PARAM_SET_TRIGGER_SCAN_INDEX = 101,
        PARAM_STEP_SCAN_STEP_SIZE = 102,
        PARAM_TE_COOLED_DETECTOR_PRESENT = 103,
        PARAM_INSTRUMENT_LID_OPEN = 104,
        PARAM_GAS_FLOW_TOO_LOW = 105,
        PARAM_ELWN = 106,
        PARAM_ELWN_TIME = 107,
        PARAM_SCAN_MODE = 108,
        PARAM_STEP_SIZE_CAL_REDUCTN_FACTOR_1000THS = 109,
        PARAM_LASER_SOURCE_CURRENT_STATUS = 110,
        PARAM_POS_100V_SENSE_STATUS = 111,
        PARAM_POS_15V_SENSE_STATUS = 112,
        PARAM_NEG_15V_SENSE_STATUS = 113,
        PARAM_POS_12V_SENSE_STATUS = 114,
        PARAM_TE_COOLER_CURRENT_STATUS = 115,
        PARAM_TEMPERATURE_SENSE_STATUS = 116,
        PARAM_MIR_NIR_SOURCE_CURRENT_STATUS = 117,
        PARAM_SOC_CALIBRATION_OFFSET = 118,
        PARAM_SIGNAL = 119,
        PARAM_DELAY_AFTER_STEP = 120,
        PARAM_S1_GAIN_LO = 121,
        PARAM_S1_GAIN_HI = 122,
        PARAM_A21_GAIN_LO = 123,
        PARAM_A21_GAIN_HI = 124,
        PARAM_HPF_ENABLE = 125,
        PARAM_DYNAMIC_ALIGN_TRACKING = 126,
        PARAM_STEP_SCAN_CAPABLE = 127,

        /// <summary>
        /// Takes the implicit value 128, one more than PARAM_STEP_SCAN_CAPABLE, so it can serve as
        /// an exclusive upper bound or as the length of an array indexed by ID. New IDs must go
        /// before it to keep that true.
        /// </summary>
        ENUM_PARAM_ID_MAX_VALUE
    };

    // Parameter structure providing a Parameter ID and a value
    public struct sParameter
    {
        /// <summary>
        /// A default or newly constructed sParameter has ParamID 0, which is
        /// PARAM_USED_TO_INDICATE_PARAM_NOT_USED, so an unfilled entry reads as the not-used
        /// placeholder rather than as a real parameter.
        /// </summary>
        public PARAM_ID ParamID;
        /// <summary>
        /// Every parameter value is held as an unsigned 32-bit number whatever the quantity, so a
        /// negative or fractional quantity cannot be stored here directly.
        /// </summary>
        public uint Value;
    };

    //
    // Instrument info structure
    //
    public struct sInstrumentInfo
    {
        /// <summary>
        /// Version and revision fields are raw uint values with no format imposed here. The string
        /// fields are null in a default-constructed struct until something assigns them.
        /// </summary>
        public uint MessageInterfaceVersion;
        public uint DigitalBoardRevision;
        public uint MainBoardRevision;
        public uint BootFirmwareVersion;
        public uint MainFirmwareVersion;
        public uint ServoFirmwareVersion;
        public uint FPGAVersion;
        public uint MainFirmwareBuildNumber;
        public uint ServoFirmwareBuildNumber;
        public string BootFirmwareDateTime;
        public string MainFirmwareDateTime;
        public string ServoFirmwareDateTime;
        public string FPGADateTime;
        public string SerialNumber;
    };


    //
    // enum to index into the diag analog data channels
    //
    public enum teHWDiagAnalogChannel : int
    {
        /// <summary>
        /// Members 0–7 are contiguous and serve as indices into the diag analog data, with
        /// eMAX_ANALOG_CHANNEL_VALUE (8) equal to the channel count.
        /// </summary>
        eMIR_NIR_SOURCE_CURRENT = 0,
        eLASER_SOURCE_CURRENT = 1,
        eTHERMOELECTRIC_COOLER_CURRENT = 2,
        eTEMPERATURE_SENSE = 3,
        ePOS_100V_SENSE = 4,
        eNEG_15V_SENSE = 5,
        ePOS_15V_SENSE = 6,
        ePOS_12V_SENSE = 7,
        eMAX_ANALOG_CHANNEL_VALUE = 8
    };

    // Storage used for holding analog sense values
    public struct sDIAG_ANALOG_CHANNEL
    {
        /// <summary>
        /// Value and both limits are unsigned, so a limit below zero cannot be expressed and any
        /// comparison works within 0 to uint.MaxValue.
        /// </summary>
        public uint Value;			// Itempt value
        public uint UpperLimit;		// Itempt max value
        public uint LowerLimit;		// Itempt min value
        /// <summary>
        /// Holds a specific ErrorLabels member rather than a bool, so each channel carries its own
        /// error label instead of a shared on/off flag.
        /// </summary>
        public ErrorLabels RangeError;	// Flag to indicate to the the firmware to set the error bit for this channel
    };

    //
    // Enums for the time meters
    //
    public enum eTIME_METER_TYPE : int
    {
        /// <summary>
        /// eMaxType (5) equals the number of meter kinds, 0–4, and can bound loops over them or
        /// size an array of sTimeMeter.
        /// </summary>
        eInstrument = 0,
        eMonoLaser = 1,
        eNIRSource = 2,
        eMIRSource = 3,
        eMIRSource_Amp_Minutes = 4,
        eMaxType = 5
    };

    //
    // sTimeMeter: Time meter structure
    //
    public struct sTimeMeter
    {
        public string MeterLabel;		// A text string for the user
        public uint TimeValueMinutes;	    // The time in minutes
        /// <summary>
        /// Nothing ties this flag to TimeValueMinutes: assigning new minutes does not set it, so
        /// code that updates the value has to set the flag itself.
        /// </summary>
        public bool yMeterChanged;		// The boolean to indicate that the time value has changed
        public eTIME_METER_TYPE MeterType;	// The meter type
    };

    //
    // One-wire channel enumerations
    // 
    public enum eOneWireChannel : int
    {
        /// <summary>
        /// Members take implicit values 0–4 in declaration order, and MaxChannelSelection (5) is
        /// the count. Inserting a member shifts every later value, including the count.
        /// </summary>
        InternalFront,		// detector 1
        InternalRear,		// detector 2
        External1,		  // first external detector in the sampling compartment
        External2,		  // second external detector in the sampling compartment
        Sample,		  // Sample detector
        MaxChannelSelection
    };

    //
    // Self Test Results Return Enumerations
    // 
    public enum SelfTestSelection : int
    {
        /// <summary>
        /// Implicit values 0–6 follow declaration order. Unlike the other enums here there is no
        /// trailing max member, so a count has to come from Enum.GetValues.
        /// </summary>
        eTestLinearityOfSignalSensitivity,
        eTestLinearityOfPiezoA_Signal,
        eTestLinearityOfPiezoB_Signal,
        eTestLinearityOfPiezoA_DriveVoltage,
        eTestLinearityOfPiezoB_DriveVoltage,
        eTestLinearityOfPiezoR_DriveVoltage,
        eTestDoShortScanWithAveragedResult
    };


}
