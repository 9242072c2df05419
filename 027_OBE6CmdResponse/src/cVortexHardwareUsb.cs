/*
 * Connects this program's byte-framed command messages to a COM hardware library that talks to a
 * USB-connected instrument. A caller first runs VortexHWConnectToInstrument to create and open the
 * COM object. It then passes each framed command to WriteAndReadVortexHW_Message, which unpacks a
 * 6-byte header and its payload into COM data items, waits for the reply and repacks it behind a
 * 10-byte header holding the response id, reply length and completion code. COM failures are
 * reduced to a 16-bit code and looked up in ErrorLabels only to name them in a console message.
 * The remaining enums give fixed numeric codes for commands, sub-commands, hardware devices and
 * detection modes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;				// for file IO
using System.Runtime.InteropServices;	// for device interface
using VORTEXHARDWARELib = Interop.VORTEXHARDWARELib;

namespace OBE6_CmdResponse
{

    /// <summary>
    /// Sub-command values for the hardware-items command, numbered from zero.
    /// </summary>
    public enum CMD_HWItems_Sub_Command_ID
	{
		CMD_GetNumberItems	= 0x0000,	
		CMD_GetHWItems		= 0x0001
	};

    /// <summary>
    /// Numbering is implicit from zero. DevDetector1 to DevDetector8 are 0 to 7, DevBeamSplitter is
    /// 8 and DevAttenuator is 19.
    /// </summary>
    public enum HW_DEVICE_TYPES
	{
		DevDetector1 = 0,	
		DevDetector2,
		DevDetector3,
		DevDetector4,
		DevDetector5,
		DevDetector6,
		DevDetector7,
		DevDetector8,
		DevBeamSplitter,
		DevNIRSource,
		DevMIRSource,
		DevAperture1,
		DevAperture2,
		DevDetectorFlipper,
		DevSourceFlipper,
		DevRightFlipper,
		DevLeftFlipper,
		DevRearFlipper,
		DevInterferometerBearing,
		DevAttenuator,
		/// <summary>
		/// Not a device: it lands on 20, one past DevAttenuator, so it equals the number of device
		/// entries and can bound a loop or size a per-device array.
		/// </summary>
		MAX_HW_DEVICE_TYPES
	};

    /// <summary>
    /// Explicit values 0 to 3, so inserting a member does not shift the others.
    /// </summary>
    public enum HW_DETECTION_MODE
	{
		OneWireDetection    = 0,
		I2CDetection        = 1,
		OthersDetection     = 2,
		ManualDetection     = 3
	};

    /// <summary>
    /// WriteAndReadVortexHW_Message casts the low 16 bits of a COM error code to this enum only to
    /// print its name. Every member fits in 16 bits, the largest being 14006. A code with no
    /// member, such as 5051, prints as the bare number instead of a name.
    /// </summary>
    public enum ErrorLabels
    {
		/// <summary>
		/// Zero is also the completion code a reply carries when no COMException was caught.
		/// </summary>
		SUCCESS						= 0x0000,

		///<USB_DLL_ERROR_DEFINES>		Range = 4000 - 4999

		USB_IN_PARAMETERS_DID_NOT_EXIST						= 4000,
		USB_INVALID_DLL_SERVO_CLONE							= 4001,
		USB_SERVO_APP_NOT_RUNNING_ON_CLONE					= 4002,
		USB_GET_TIME_METERS_FAILED							= 4003,

		///<PARAMETER_OUT_OF_RANGE_ERROR_DEFINES>		Range = 5000 - 5999

		ERROR_UNKNOWN_COMMAND								= 5000,
		ERROR_MESSAGE_LENGTH								= 5001,
		ERROR_UNIMPLEMENTED_COMMAND							= 5002,
		ERROR_UNKNOWN_PARAMETER								= 5003,
		ERROR_PARAMETER_OUT_OF_RANGE						= 5004,
		ERROR_INVALID_NUMBER_OF_PARAMETERS					= 5005,
		ERROR_MEMPOOL_ALLOCATE_FAILED						= 5006,
		ERROR_GET_MEMPOOL_FAILED							= 5007,
		ERROR_GET_MAILPOOL_FAILED							= 5008,
		ERROR_SEND_MAIL_FAILED								= 5009,
		ERROR_POST_MAIL_FAILED								= 5010,
		ERROR_GET_TIMED_MAIL_FAILED							= 5011,
		ERROR_TASK_STACK_MALLOC_FAILED						= 5012,
		ERROR_TASK_CREATE_HANDLE_FAILED						= 5013,
		ERROR_MAIL_GET_MBOX_ALLOC_FAILED					= 5014,
		ERROR_MAIL_GET_MBOX_DATA_ALLOC_FAILED				= 5015,
		ERROR_SEND_TIMED_MAIL_FAILED						= 5016,
		ERROR_SERVO_COMMS_RX_TIMEOUT						= 5017,
		ERROR_SET_PARAMETER_UNDERRANGE						= 5018,
		ERROR_SET_PARAMETER_OVERRANGE						= 5019,
		ERROR_INTERNAL_RANGE_CHECK_MIN_GT_MAX				= 5020,
		ERROR_UNKNOWN_SERVO_COMMAND_ID						= 5021,
		ERROR_UNKNOWN_SERVO_RESPONSE_ID						= 5022,
		ERROR_SCAN_DATA_BUFFER_FULL							= 5023,
		ERROR_ERROR_LOG_FULL								= 5024,
		ERROR_INVALID_SCAN_TYPE								= 5025,
		ERROR_REQUESTED_TOO_MANY_PARAMETERS					= 5026,
		ERROR_DEBUG_LOG_BUFFER_OVERRUN						= 5027,
		ERROR_DEBUG_LOG_FULL								= 5028,
		ERROR_WRONG_SERVO_RESPONSE_ID						= 5029,
		ERROR_SERVO_RESPONSE_FAILED							= 5030,
		ERROR_SERVO_BUSY_TIMEOUT							= 5031,
		ERROR_SEND_RECEIVE_RESPONSE_FAILED					= 5032,
		ERROR_UNKNOWN_MAIL_MESSAGE							= 5033,
		ERROR_MONO_COLLECT_TIMEOUT							= 5034,
		ERROR_SERVO_UNKNOWN_COMMAND_MESSAGE					= 5035,
		ERROR_SOURCE_SELECTION_OUT_OF_RANGE					= 5036,
		ERROR_MIR_SOURCE_IS_OFF_SHOULD_BE_ON				= 5037,
		ERROR_NIR_SOURCE_STUCK_OFF							= 5038,
		ERROR_MIR_SOURCE_STUCK_ON							= 5039,
		ERROR_NIR_SOURCE_STUCK_ON							= 5040,
		ERROR_MIR_POWER_I_ERROR_TOO_BIG						= 5041,
		ERROR_MIR_BAD_POWER_LEVEL_REQ						= 5042,
		ERROR_I2C_TRANSFER_TIMEOUT							= 5043,
		ERROR_I2C_ADDRESS_OUT_OF_RANGE						= 5044,
		ERROR_I2C_INTRNL_FLIPPER_OUT_OF_RANGE				= 5045,
		ERROR_UNKNOWN_DETECTOR_SELECTION					= 5046,
		ERROR_I2C_NACK_FROM_SLAVE							= 5047,
		ERROR_ONEWIRE_TIMEOUT								= 5048,
		ERROR_ONEWIRE_BAD_CRC								= 5049,
		ERROR_NO_ACTION										= 5050,
		ERROR_NOT_A_ONEWIRE_DEVICE							= 5052,
		ERROR_ONEWIRE_WRONG_DATASIZE_FOR_DEVICE				= 5053,
		ERROR_ONEWIRE_DEVICE_NOT_PRESENT					= 5054,
		ERROR_ONEWIRE_VERIFY_FAILED							= 5055,
		ERROR_UNKNOWN_ADC_CHANNEL_SELECTED					= 5056,
		ERROR_BAD_DEVICE_SELECTION							= 5057,
		ERROR_UNKNOWN_FLIPPER_SET_SELECTION					= 5058,
		ERROR_BAD_BEARING_TYPE								= 5059,
		ERROR_NO_BEARING_TYPE_FOUND							= 5060,
		ERROR_MIR_SOURCE_NOT_SELECTED						= 5061,
		ERROR_CANNOT_XLATE_MAIL_MSG_TO_SERVO_CMD			= 5062,
		ERROR_INTERNAL_MSG_TASK_BUFFER_OVERRUN				= 5063,
		ERROR_INTERNAL_DIAG_TASK_BUFFER_OVERRUN				= 5064,
		ERROR_TEST_PEEK_MEMORY_BUFFER_MALLOC_FAILED			= 5065,
		ERROR_COPY_APPLICATION_IMAGE_MALLOC_FAILED			= 5066,
		ERROR_DIP_SWITCH_POSITION_INVALID					= 5067,
		ERROR_DETECTOR_THERMISTOR_NOT_INSTALLED				= 5068,
		ERROR_SELECTED_INVALID_DUAL_LED_STATE				= 5069,
		ERROR_SELECTED_INVALID_BLUE_LED_STATE				= 5070,
		ERROR_TIMEOUT_WAITING_FOR_SERVO_RAPID_SCAN			= 5071,
		ERROR_TIMEOUT_WAITING_FOR_SERVO_IDLE_POLL			= 5072,
		ERROR_UNKNOWN_ONE_WIRE_FAMILY						= 5073,
		ERROR_NO_RESPONSE_FROM_SERVO						= 5074,
		ERROR_CANNOT_GET_ADC_VALUES_WHEN_SCANNING			= 5075,
		ERROR_MIR_POWER_SET_LOOP_INTERNAL_FAILURE			= 5076,
		ERROR_FAILED_TO_ENTER_DYNAMIC_ALIGNMENT				= 5077,
		ERROR_MIR_SOURCE_POWER_OFF_CURRENT_TOO_HIGH			= 5078,
		ERROR_MIR_SOURCE_POWER_SUPPLY_FAILED				= 5079,
		ERROR_MIR_SOURCE_ELEMENT_FAILED						= 5080,
		ERROR_SERVO_NOT_INITIALIZED							= 5081,
		ERROR_TIMEOUT_WAITING_FOR_SERVO_INITIALISED			= 5082,
		ERROR_NO_FIR_LAMP_DETECTED							= 5083,
		ERROR_I2C_EXTERNAL_FLIPPER_OUT_OF_RANGE				= 5084,
		ERROR_2ND_ADC_BOARD_NOT_FITTED						= 5085,

		///<VALIDATION_ERROR_DEFINES>		Range = 6000 - 6999

		ERROR_VAL_FAILED_ERROR								= 6000,
		ERROR_VAL_NOT_USED1									= 6001,
		ERROR_VAL_CAN_ONLY_STEP_SCAN_FOR_UDR_VALUE			= 6002,
		ERROR_VAL_INVALID_SPEED_FOR_UDR						= 6003,
		ERROR_VAL_SPEED_VALID_IN_KINETICS_MODE_ONLY			= 6004,
		ERROR_VAL_INVALID_RESOLUTION_FOR_UDR				= 6005,
		ERROR_VAL_INVALID_NUMBER_INIT_SAMPLE_POINTS			= 6006,
		ERROR_VAL_INVALID_NUMBER_ALIGN_SAMPLE_POINTS		= 6007,
		ERROR_VAL_INVALID_SPEED								= 6008,
		ERROR_VAL_INVALID_UDR								= 6009,
		ERROR_VAL_STEP_RATE_TOO_HIGH_FOR_PM_FREQ			= 6010,
		ERROR_VAL_PM_AMPLITUDE_TOO_HIGH_FOR_PM_FREQ			= 6011,
		ERROR_VAL_STEP_RATE_TOO_HIGH_FOR_PM_AND_UDR			= 6012,
		ERROR_VAL_STEP_RATE_TOO_HIGH_FOR_UDR_PM_OFF			= 6013,
		ERROR_VAL_STEP_RATE_INVALID_FOR_STEP_SCAN			= 6014,
		ERROR_VAL_UDR_INVALID_FOR_STEP_SCAN					= 6015,
		ERROR_VAL_150K_SPEED_INVALID_ON_MECH_BEARING		= 6016,
		ERROR_VAL_2ND_SA_ADC_CAN_ONLY_USE_UDR2				= 6017,

		///<FLASH_BOOT_LOADER_ERROR_DEFINES>		Range = 7000 - 8999

		ERR_UNKNOWN_FLASH_TYPE								= 7000,
		ERR_INVALID_FLASH_SIZE								= 7001,
		ERR_FLASH_PROTECTED									= 7002,
		ERR_FLASH_WRITE_TIMOUT								= 7003,
		ERR_FLASH_PROG_ERROR								= 7004,
		ERR_FLASH_BUSY										= 7005,
		ERR_FLASH_ERROR										= 7006,
		ERR_FLASH_MEMORY_OVERFLOW							= 7007,
		ERR_FLASH_BAD_COMMAND								= 7008,
		ERR_FLASH_BAD_ADDRESS								= 7009,
		ERR_FLASH_WRITE_FAILED								= 7010,
		ERR_FLASH_INVALID_TIME_METER_SLOT					= 7011,
		ERR_FLASH_INVALID_TIME_METER_ADDRESS				= 7012,
		ERR_FLASH_METER_STRUCT_GT_PAGE_SIZE					= 7013,
		ERR_FLASH_ACCESS_TIMEOUT							= 7014,
		ERROR_BAD_CRC_WRITE_FLASH_PARAMETERS				= 7015,
		ERROR_BAD_CRC_WRITE_FLASH_MAIN_PARAMETERS			= 7016,
		ERROR_BAD_CRC_WRITE_FLASH_BACKUP_PARAMETERS			= 7017,
		ERROR_BAD_CRC_WRITE_FLASH_BOTH_PARAMETERS			= 7018,
		ERROR_BAD_CRC_READ_FLASH_PARAMETERS					= 7019,
		ERROR_BAD_CRC_READ_FLASH_MAIN_PARAMETERS			= 7020,
		ERROR_BAD_CRC_READ_FLASH_BACKUP_PARAMETERS			= 7021,
		ERROR_CANNOT_READ_BOTH_FLASH_PARAM_SECTIONS			= 7022,
		ERROR_TEST_ERASE_FLASH_ADDRESS_OUT_OF_RANGE			= 7023,
		ERROR_TEST_ERASE_FLASH_SIZE_TOO_BIG					= 7024,
		ERROR_TEST_ERASE_FLASH_MALLOC_FAILED				= 7025,
		ERROR_BAD_CRC_IN_DOWNLOADED_FIRMWARE_IMAGE			= 7026,
		ERROR_BAD_CRC_MAIN_FIRMWARE_FLASH_IMAGE				= 7027,
		ERROR_BAD_CRC_BACKUP_FIRMWARE_FLASH_IMAGE			= 7028,
		ERROR_TIMEOUT_WAITING_FOR_FLASH_OPERATION			= 7029,

		/// <summary>
		/// This 9000 group has no range comment of its own and lies outside the 7000 to 8999 range
		/// stated above.
		/// </summary>
		ERR_AUTOBAUD_RATE_SETUP								= 9000,
		ERR_SERVO_FLASH_DOWNLOAD							= 9001,
		ERROR_SERVO_FLASH_DOWNLOAD_BAD_ECHO_CHAR			= 9002,
		ERROR_SERVO_FLASH_DOWNLOAD_BAD_FILE_LENGTH			= 9003,


		///<FUNCTIONAL_ERROR_DEFINES>		Range = 10000 - 10999

		ERR_ADC_OVERRANGE									= 10000,
		ERR_SCAN_DATA_NOT_ON_32Bit_BOUNDRY					= 10001,
		ERR_MONO_SCAN_SEMAPHORE_TIMEOUT						= 10002,
		ERR_NO_SCAN_DATA_AVAILABLE							= 10003,
		ERR_SCAN_DATA_FILLING_FLAG_SET						= 10004,
		ERROR_SCAN_DATA_BUFFER_NOT_AVAILABLE				= 10005,
		ERR_SCAN_SERVO_VELOCITY_ERROR						= 10006,
		ERROR_SERVO_SCAN_READY_TIMEOUT						= 10007,
		ERROR_STEP_SCAN_DATA_BUFFER_FULL					= 10008,
		ERROR_SCAN_START_RESOURCE_TIMEOUT					= 10009,

		///<HARDWARE_ERROR_DEFINES>		Range = 11000 - 11999

		ERROR_APERTURE_WHEEL1_OPTO_NOT_FOUND				= 11000,
		ERROR_APERTURE_WHEEL2_OPTO_NOT_FOUND				= 11001,
		ERROR_ATTENUATOR_WHEEL_OPTO_NOT_FOUND				= 11002,
		ERROR_APERTURE_WHEEL1_NOT_FOUND						= 11003,
		ERROR_APERTURE_WHEEL2_NOT_FOUND						= 11004,
		ERROR_ATTENUATOR_WHEEL_NOT_FOUND					= 11005,
		ERROR_APERTURE_WHEEL1_DID_NOT_FIND_OPTO				= 11006,
		ERROR_APERTURE_WHEEL2_DID_NOT_FIND_OPTO				= 11007,
		ERROR_ATTENUATOR_WHEEL_DID_NOT_FIND_OPTO			= 11008,
		ERROR_ATTENUATOR_WHEEL_POSITION_LOCK_FAILED			= 11009,
		ERROR_ATTENUATOR_WHEEL_MOVEMENT_TIMEOUT				= 11010,
		ERROR_APERTURE_WHEEL1_MOVEMENT_TIMEOUT				= 11011,
		ERROR_APERTURE_WHEEL2_MOVEMENT_TIMEOUT				= 11012,

		///<FAIL_SAFE_ERROR_DEFINES>		Range = 12000 - 12999

		ERROR_STATUS_MIR_NIR_CURRENT_TOO_LOW				= 12000,
		ERROR_STATUS_MIR_NIR_CURRENT_TOO_HIGH				= 12001,
		ERROR_STATUS_LASER_CURRENT_TOO_LOW					= 12002,
		ERROR_STATUS_LASER_CURRENT_TOO_HIGH					= 12003,
		ERROR_STATUS_COOLER_CURRENT_TOO_LOW					= 12004,
		ERROR_STATUS_COOLER_CURRENT_TOO_HIGH				= 12005,
		ERROR_STATUS_TEMPERATURE_TOO_LOW					= 12006,
		ERROR_STATUS_TEMPERATURE_TOO_HIGH					= 12007,
		ERROR_STATUS_100V_VOLTAGE_TOO_LOW					= 12008,
		ERROR_STATUS_100V_VOLTAGE_TOO_HIGH					= 12009,
		ERROR_STATUS_NEG_15V_VOLTAGE_TOO_LOW				= 12010,
		ERROR_STATUS_NEG_15V_VOLTAGE_TOO_HIGH				= 12011,
		ERROR_STATUS_POS_15V_VOLTAGE_TOO_LOW				= 12012,
		ERROR_STATUS_POS_15V_VOLTAGE_TOO_HIGH				= 12013,
		ERROR_STATUS_POS_12V_VOLTAGE_TOO_LOW				= 12014,
		ERROR_STATUS_POS_12V_VOLTAGE_TOO_HIGH				= 12015,
		ERROR_STATUS_LID_OPEN								= 12016,
		ERROR_STATUS_GAS_FLOW_TOO_LOW						= 12017,

		///<SCAN_ERROR_DEFINES>		Range = 13000 - 13999

		ERROR_BEARING_PARKING_TIMEOUT						= 13000,
		ERROR_BEARING_PARKED_TIMEOUT						= 13001,
		ERROR_STEP_SCAN_CAL_MIN_MAX_INVALID					= 13002,
		ERROR_STEP_SCAN_CALIBRATION_TIMEOUT					= 13003,
		ERROR_STEP_SCAN_CALIBRATION_OUT_OF_RANGE			= 13004,
		ERROR_STEP_SCAN_END_POS_LT_START_POS				= 13005,
		ERROR_STEP_SCAN_INVALID_STEP_RATE					= 13006,
		ERROR_STEP_SCAN_INVALID_UDR							= 13007,
		ERROR_STEP_SCAN_INVALID_PM_AMP						= 13008,
		ERROR_STEP_SCAN_INVALID_PM_RATE						= 13009,
		ERROR_STEP_SCAN_STARTEND_POS_DIFF_TOO_SMALL			= 13010,
		ERROR_STEP_SCAN_START_POS_NOT_EVEN					= 13011,
		ERROR_STEP_SCAN_END_POS_NOT_EVEN					= 13012,
		ERROR_STEP_SCAN_INVALID_STEP_SIZE					= 13013,
		ERROR_STEP_SCAN_TIMEOUT_WAITING_FOR_OPTO			= 13014,
		ERROR_RAPID_SCAN_DATA_IN_STEP_SCAN_MODE				= 13015,
		ERROR_STEP_SCAN_DATA_IN_RAPID_SCAN_MODE				= 13016,
		ERROR_STEP_SCAN_CALIBRATE_IN_RAPID_SCAN_MODE		= 13017,
		ERROR_STEP_SCAN_ABORT_TIMEOUT						= 13018,
		ERROR_STEP_CAL_INSUFFICIENT_VALID_DATA_POINTS		= 13019,
		ERROR_STEP_CAL_GT_20PCT_DIFF_THAN_LASTVAL			= 13020,
		ERROR_STEP_SOC_CAL_COLLECT_SEMAPHORE_TIMEOUT		= 13021,
		ERROR_STEP_SOC_CALIBRATION_OFFSET_OUTSIDE_LIMITS	= 13022,
		ERROR_STEP_SOC_CALIBRATION_INCREASING				= 13023,
		ERROR_STEP_SOC_CALIBRATION_DECREASING				= 13024,

		ERROR_STEP_SCAN_INVALID_DELAY_AFTER_STEP			= 13025,
		ERROR_UNKNOWN_STEP_SCAN_SETUP_STATE					= 13026,
		ERROR_STEP_SCAN_FRONT_STRAIGHT_TIMEOUT				= 13027,
		ERROR_STEP_SCAN_BACK_STRAIGHT_TIMEOUT				= 13028,
		ERROR_STEP_SOC_CALIBRATION_OUTSIDE_LIMITS			= 13029,
		ERROR_STEP_DITHER_CALIB_OUTSIDE_LIMITS				= 13030,

		///<SELF_TEST_ERRORS
		ERROR_TEST_SCAN_IR_PATH_DATA_TIMEOUT				= 14001,
		ERROR_UNKNOWN_SCAN_BASED_SELF_TEST_SELECTED			= 14002,
		ERROR_SIG_SENSITIVITY_LINEARITY_TEST_FAILED			= 14003,
		ERROR_PIEZO_R_NOT_SUPPORTED_IN_THIS_TEST			= 14004,
		ERROR_UNKNOWN_SELF_TEST_SELECTED					= 14005,
		ERROR_PIEZO_DRIVE_LINEARITY_TEST_FAILED				= 14006

    };

    /// <summary>
    /// Values fit in the 16-bit command index read from the first two bytes of a raw message. Apart
    /// from 1 to 5, ids are hexadecimal from 0x6001, so 0x6019 is followed by 0x6020, leaving
    /// 0x601A to 0x601F unassigned, and the last two jump to 0x6090.
    /// </summary>
    public enum CommandLabels
    {
        CMD_ResetInstrument                 = 1,
        CMD_InstrumentIdentity              = 2,
        CMD_UpdateFirmware                  = 3,
        CMD_UpdateBootFirmware              = 4,
        CMD_UpdateDSP                       = 5,
        CMD_GetInstrumentInfo               = 0x6001,
        CMD_GetDebugData                    = 0x6002,
        CMD_GetInstrumentCapability         = 0x6003,
        CMD_SetInstrumentSettings           = 0x6004,
        CMD_GetInstrumentSettings           = 0x6005,
        CMD_ValidateSettings                = 0x6006,
        CMD_StartScan                       = 0x6007,
        CMD_GetScanData                     = 0x6008,
        CMD_GetScanStatus                   = 0x6009,
        CMD_StopScan                        = 0x600A,
        CMD_AbortScan                       = 0x600B,
        CMD_GetConfig                       = 0x600C,
        CMD_StartFringeCounting             = 0x600D,
        CMD_GetErrorLog                     = 0x600E,

        CMD_ManageHWItems                   = 0x600F,
        CMD_Mono_R_Scan                     = 0x6010,
        CMD_Mono_A_Scan                     = 0x6011,
        CMD_Mono_B_Scan                     = 0x6012,
        CMD_Set_TimeMeters                  = 0x6013,
        CMD_GetAll_FLASHParams              = 0x6014,
        CMD_SetAll_FLASHParams              = 0x6015,

        CMD_CopyApplicationImage            = 0x6016,
        CMD_ProgramOneWireEEPROM            = 0x6017,
		CMD_SetServoForManualAlignment		= 0x6018,
		CMD_GetStatusDump					= 0x6019,

		CMD_StoreSerialNumberToFLASH		= 0x6020,
		
		CMD_EnterStepScanMode				= 0x6021,
		CMD_ExitStepScanMode				= 0x6022,
		CMD_StepScanCalibrate				= 0x6023,
		CMD_TestUSBDataRate					= 0x6024,
		CMD_GetStepScanData					= 0x6025,
		CMD_GetDiagADCLevel					= 0x6026,
		CMD_SetInstrumentCapability			= 0x6027,
		CMD_DIAGNOSTICS						= 0x6090,
		CMD_PerformSelfTest					= 0x6091
    };

   /// <summary>
   /// Wraps a single COM hardware object. WriteAndReadVortexHW_Message and UpdateFirmwareCmd use
   /// that object without a null check, so VortexHWConnectToInstrument must succeed before either
   /// is called.
   /// </summary>
   public class cVortexHardwareUsb
    {
        /// <summary>
        /// Stays null until construction succeeds in VortexHWConnectToInstrument; Close leaves the
        /// object in place.
        /// </summary>
        private VORTEXHARDWARELib.HardwareConfigClass mSpectrometer;  // VB COM DLL
        /// <summary>
        /// Set only after DeviceOpen returns without throwing, and cleared only by Close;
        /// IsConnected reports it.
        /// </summary>
        private bool yInstrumentConnected = false;

        /// <summary>
        /// The send layout, read with BitConverter in the machine's byte order, is: bytes 0 to 1
        /// command index, bytes 2 to 5 payload length, payload from byte 6. The reply layout is:
        /// bytes 0 to 1 the index plus 2048, bytes 2 to 5 the reply byte count, bytes 6 to 9 the
        /// completion code, reply data from byte 10. For example, a message starting 01 60 04 00 00
        /// 00 sends four payload bytes under 0x6001, and the reply begins 01 68, which is 0x6801.
        /// </summary>
        public byte[] WriteAndReadVortexHW_Message(byte[] RawSend)
        {
            uint IndexToData = 0;
            uint dataSize = 0;
            int i;
            byte[] ResponseMessageToReturn = null;
            // Scratch area where the header and reply data are assembled. Only the used prefix is
            // copied out at the end.
            byte[] TempResponseMessageToReturn = new byte[1000000];

            IndexToData = BitConverter.ToUInt16(RawSend, 0);
            dataSize = BitConverter.ToUInt32(RawSend, 2);
            UInt32 actualBytesReturned = 0;
			UInt32 Error_Code = 0;
            VORTEXHARDWARELib.DataItem[] dataItemsToSend = null;

			// The send array holds at least 10000 items, or exactly dataSize items for larger
			// payloads. The copy loop reads RawSend[6] up to RawSend[dataSize + 5], so RawSend
			// must hold at least dataSize + 6 bytes.
			if (dataSize > 10000)
			{
				dataItemsToSend = new VORTEXHARDWARELib.DataItem[dataSize];
			}
			else
			{
				dataItemsToSend = new VORTEXHARDWARELib.DataItem[10000];
			}

			// Its size matches the 10000 passed as the maximum reply count in the call below.
			VORTEXHARDWARELib.DataItem[] responseDataItemsReceived = new VORTEXHARDWARELib.DataItem[10000];

            for (i = 0; i < dataSize; i++)
            {
                // Each payload byte is placed in its own data item.
                dataItemsToSend[i].Data = RawSend[i + 6];
            }

            try
            {
                // Sends dataSize items under the command index, fills responseDataItemsReceived
                // and writes the count of returned items into actualBytesReturned. The final
                // argument, 200000, is passed through unchanged.
                mSpectrometer.Write_CMD_And_Read_Result((UInt16)IndexToData, dataItemsToSend, dataSize, responseDataItemsReceived, 10000, ref actualBytesReturned, 200000);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// Only the low 16 bits of the COM error code are kept. For example, 0x80041388
				// becomes 0x1388, which is 5000, ERROR_UNKNOWN_COMMAND. Exceptions other than
				// COMException are not caught; they leave the method after the finally block runs.
				Error_Code = (UInt32)e.ErrorCode;
				Error_Code = Error_Code & 0x0000FFFF;
				ErrorLabels errLabel = (ErrorLabels)Error_Code;
				System.Console.WriteLine("USB Read/Write Error = " + errLabel.ToString() + ": ( Exception = " + e.ToString() + ")");
			}
			finally
			{
				// The finally block runs whether or not the call threw, so a failed call still
				// produces a reply. If actualBytesReturned is still 0, the reply is just the
				// 10-byte header, with the error code at bytes 6 to 9.
				ResponseMessageToReturn = new byte[actualBytesReturned + 10];

				for (i = 0; i < actualBytesReturned; i++)
				{
					TempResponseMessageToReturn[i + 10] = (byte)responseDataItemsReceived[i].Data;
				}

				// GetBytes on a uint writes four bytes at positions 0 to 3. The next line then
				// overwrites bytes 2 to 3 with the length, so only the low two bytes of the id
				// survive. This order matters: swapping the two lines would corrupt the length
				// field. For example, 0x6001 + 2048 (0x800) gives 0x6801.
				BitConverter.GetBytes(IndexToData + 2048).CopyTo(TempResponseMessageToReturn, 0);
				BitConverter.GetBytes(actualBytesReturned).CopyTo(TempResponseMessageToReturn, 2);
				// Remains zero unless a COMException was caught.
				BitConverter.GetBytes(Error_Code).CopyTo(TempResponseMessageToReturn, 6);
				ResponseMessageToReturn = new byte[actualBytesReturned + 10];
				// Copies the header plus actualBytesReturned data bytes into the exactly sized
				// array that is returned.
				Array.Copy(TempResponseMessageToReturn, 0, ResponseMessageToReturn, 0, actualBytesReturned + 10);
			}
			return ResponseMessageToReturn;
		}

		/// <summary>
		/// Creates the COM object, then opens the device. Returns true only when both steps
		/// succeed, leaving ErrorString empty. On failure, ErrorString holds a message that is also
		/// written to the console.
		/// </summary>
		public bool VortexHWConnectToInstrument(out string ErrorString)
        {
            bool returnValue = false;
            ErrorString = "";
            try
            {
                // Only FileLoadException is caught below; any other exception from construction
                // propagates to the caller.
                mSpectrometer = new VORTEXHARDWARELib.HardwareConfigClass();
            }
            catch (FileLoadException e)
            {
                // Uses \r as the line separator inside the message.
                String ErrStr = "Unable to load " + e.FileName + " \rPlease ensure that another application is not currently connected to the instrument.\rClose both applications and restart";
                ErrorString = ErrStr;
                System.Console.WriteLine(ErrStr);
            }
 
            // if the spectrometer is still null at this point it is because a FileLoadException was thrown
            // Open it here
            if (mSpectrometer != null)
            {
				try
				{
					mSpectrometer.DeviceOpen();
					returnValue = true;
					yInstrumentConnected = true;
				}
				catch
				{
					// Any exception from DeviceOpen ends up here. The method then returns false,
					// and the connected flag is left as it was.
					ErrorString = "Spectrometer failed to open";
                    System.Console.WriteLine(ErrorString);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Does nothing if no COM object was ever created. Otherwise it closes the device and
        /// clears the connected flag but keeps the object, which the next connect call replaces.
        /// </summary>
        public void Close()
        {
            if (mSpectrometer != null)
            {
                mSpectrometer.DeviceClose();
                yInstrumentConnected = false;
            }
        }

        /// <summary>
        /// Reflects only the local flag; it does not query the device.
        /// </summary>
        public bool IsConnected
        {
            get { return yInstrumentConnected; }
        }

        /// <summary>
        /// Sends the software-upgrade command through the COM object. No result or error code is
        /// returned to the caller, and a successful connect must come first because mSpectrometer
        /// is used directly.
        /// </summary>
        public void UpdateFirmwareCmd()
        {
            mSpectrometer.VortexHardwareCmd(VORTEXHARDWARELib.VORTEXHARDWARECMDS.VORTEXHARDWARE_CMD_SoftwareUpgrade);
        }
    }
}
