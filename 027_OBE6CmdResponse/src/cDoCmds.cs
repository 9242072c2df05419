/*
 * Carries out request/response exchanges with the instrument over USB. Each command method builds
 * a command object, turns it into bytes, passes them through InstSendAndReceiveMessage to the one
 * shared hardware object, and parses the reply bytes into a matching response object. That
 * response's CompletionCode, where 0 means success, is returned or handed out. On a non-zero code,
 * text built by GetErrorString is stored in LastErrorDescription, which GetLastErrorString
 * exposes. Successful command calls leave earlier error text in place, while
 * AttemptToConnectToInstrument overwrites it through its out argument.
 */
using System;
using System.Windows.Forms;

namespace OBE6_CmdResponse
{
	/// <summary>
	/// Summary description for cDoCmds.
	/// </summary>
	public class cDoCmds
    {
        public cUSBDelay Delay = new cUSBDelay();
		/// <summary>
		/// The single hardware object through which every send, the connection, closing, the
		/// connection state and firmware update all go.
		/// </summary>
		private cVortexHardwareUsb VortexHardwareUsb = new cVortexHardwareUsb();

		/// <summary>
		/// Text of the most recent failure. It starts empty and is only replaced, never cleared, by
		/// the command methods.
		/// </summary>
		private string LastErrorDescription = "";

		public cDoCmds()
		{
		}

        public string GetLastErrorString
		{
			get{ return LastErrorDescription; }
		}

		/// <summary>
		/// Hands RawSend to the hardware object and returns its reply bytes unchecked. Each caller
		/// parses the reply and inspects CompletionCode itself.
		/// </summary>
		public void InstSendAndReceiveMessage(byte [] RawSend, out byte [] RawReceive)
		{
			RawReceive = VortexHardwareUsb.WriteAndReadVortexHW_Message(RawSend);
		}

		/// <summary>
		/// Appends the enum name and number only for a non-success code. For example, "X" with a
		/// label whose value is 5 gives "X:\nError = (NAME[5])". With ErrorLabels.SUCCESS the
		/// message comes back unchanged, which lets a caller log plain text without a code suffix.
		/// </summary>
		public string GetErrorString(string UserMessage, ErrorLabels Error, bool yWriteToConsole)
		{
			string ErrorReport =  UserMessage;

			if (Error != ErrorLabels.SUCCESS)
			{
				ErrorReport = ErrorReport + ":\nError = (" + Error.ToString() + "[" + (int)Error + "])";
			}
			if (yWriteToConsole) Console.WriteLine(ErrorReport);
			return ErrorReport;
		}

		/// <summary>
		/// This overload always echoes the report to the console.
		/// </summary>
		public string GetErrorString(string UserMessage, ErrorLabels Error)
		{
			return GetErrorString(UserMessage, Error, true);
		}

		/// <summary>
		/// Whatever the outcome, the out argument replaces LastErrorDescription with the hardware
		/// object's description.
		/// </summary>
		public bool AttemptToConnectToInstrument()
		{
			bool ConnectedOK = false;

			Console.WriteLine("Attempting to open device...");

			ConnectedOK = VortexHardwareUsb.VortexHWConnectToInstrument(out LastErrorDescription);
			return ConnectedOK;	
		}

        /// <summary>
        /// Sends the step-scan flag to the instrument and returns the device's completion code,
        /// with 0 meaning the update was accepted.
        /// </summary>
        private uint SetStepScanCapability(bool CanStepScan)
        {
			byte [] RawRsp = null;

			OBE_CMD_SetInstrumentCapability SetStepScanStatus = new OBE_CMD_SetInstrumentCapability();
			SetStepScanStatus.yStepScanCapable = CanStepScan;
        

			InstSendAndReceiveMessage(SetStepScanStatus.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_SetInstrumentCapability SetAlgorithmStatusResponse = new OBE_RSP_SetInstrumentCapability(RawRsp);
            
			if (SetAlgorithmStatusResponse.CompletionCode == 0)
            {
                Console.WriteLine("Updated Step Capability to Instrument: value = "+CanStepScan.ToString());
            }
			else
            {
                // The raw code is cast to ErrorLabels only to get a name and number for the
                // message. A code with no matching label prints as its number.
                LastErrorDescription = GetErrorString("Error Updating StepScan Capability to Instrument: value = "+CanStepScan.ToString(), (ErrorLabels)SetAlgorithmStatusResponse.CompletionCode);
            }

			return SetAlgorithmStatusResponse.CompletionCode;
            
		}

        /// <summary>
        /// The out flag starts false so it is defined on every failure path. Any non-zero parameter
        /// value in the reply counts as capable.
        /// </summary>
        public uint DoCmdGetStepScanCapability(out bool yStepScanCapable)
        {
			byte [] RawRsp = null;
			uint ErrorReport = 0;
            yStepScanCapable = false;

			OBE_CMD_GetInstrumentSettings GetAlgStatus = new OBE_CMD_GetInstrumentSettings();
			
            GetAlgStatus.AddParameter(PARAM_ID.PARAM_STEP_SCAN_CAPABLE);
			
			InstSendAndReceiveMessage(GetAlgStatus.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_GetInstrumentSettings GetAlgStatusResponse = new OBE_RSP_GetInstrumentSettings(RawRsp);

			ErrorReport = GetAlgStatusResponse.CompletionCode;
			if (ErrorReport == 0)
            {
                Console.WriteLine("Got StepScanStatus Value OK!! ");

                if (GetAlgStatusResponse.DoesParameterExist(PARAM_ID.PARAM_STEP_SCAN_CAPABLE))
                {
                    uint BoolVal = GetAlgStatusResponse.GetValueForId(PARAM_ID.PARAM_STEP_SCAN_CAPABLE);

                    Console.WriteLine(">>>PARAM_STEP_SCAN_CAPABLE Value=" + BoolVal);
                    if(BoolVal != 0)
                        yStepScanCapable = true;
                    else
                        yStepScanCapable = false;
                }
                else
                {
                    // A success code without the requested parameter is turned into a local error.
                    // This keeps the caller from taking the default false as a real answer.
                    ErrorReport = (uint)ErrorLabels.USB_IN_PARAMETERS_DID_NOT_EXIST;
                    LastErrorDescription = GetErrorString(">>>ERROR: PARAM_STEP_SCAN_CAPABLE does not exist-\n even though response gave no error??", ((ErrorLabels)ErrorReport));
                    
                }
            }
			else
            {
                LastErrorDescription = GetErrorString("Error Getting StepScanStatus", (ErrorLabels)ErrorReport);
            }

			return ErrorReport;
            
		}

        public uint DoWriteSerialNumberToFLASH(string SerialNumber)
        {
			byte [] RawRsp = null;

			OBE_CMD_StoreSerialNumberToFLASH SetSerialNumber = new OBE_CMD_StoreSerialNumberToFLASH();

			SetSerialNumber.SerialNumber = SerialNumber;
			
            InstSendAndReceiveMessage(SetSerialNumber.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_StoreSerialNumberToFLASH SetSerialNumberResponse = new OBE_RSP_StoreSerialNumberToFLASH(RawRsp);
            
			if (SetSerialNumberResponse.CompletionCode == 0)
            {
                Console.WriteLine("Updated new serial number to FLASH OK!! Number = "+ SerialNumber);
            }
			else
            {
                LastErrorDescription = GetErrorString("Error Updating Serial Number to Instrument FLASH Memory", (ErrorLabels)SetSerialNumberResponse.CompletionCode);
            }

			return SetSerialNumberResponse.CompletionCode;
		}

		/// <summary>
		/// The version fields are copied from the response whether or not the code is zero. This
		/// lets callers still use the other fields when only servo information is missing, as the
		/// appended note says.
		/// </summary>
		public uint DoCommandGetInstrumentInfo(out sInstrumentInfo InstrumentInfo)
		{
			uint ErrorReport = 0;

			byte [] RawRsp = null;

            OBE_CMD_GetInstrumentInfo GetInfo = new OBE_CMD_GetInstrumentInfo();

			InstSendAndReceiveMessage(GetInfo.GetSimpleCommandBytes(), out RawRsp);

            OBE_RSP_GetInstrumentInfo GetInfoResponse = new OBE_RSP_GetInstrumentInfo(RawRsp);

			if (GetInfoResponse.CompletionCode != 0)
            {
                // False suppresses the console echo here, so the text is printed once below, after
                // the servo note may have been appended.
                LastErrorDescription = GetErrorString("Error Getting Instrument Info", (ErrorLabels)GetInfoResponse.CompletionCode, false);

                // These two codes mean only the servo details are unavailable, so the message is
                // extended to say the rest is valid. The non-zero code is still returned.
                if ((GetInfoResponse.CompletionCode == (int)ErrorLabels.USB_INVALID_DLL_SERVO_CLONE) ||
                    (GetInfoResponse.CompletionCode == (int)ErrorLabels.USB_SERVO_APP_NOT_RUNNING_ON_CLONE))
                {
                    LastErrorDescription += "\nServo version information Not Available. \nHowever, all other version information is available.";
                }

                Console.WriteLine(LastErrorDescription);

                ErrorReport = GetInfoResponse.CompletionCode;
            }

		    // Store This Instruments Info
		    InstrumentInfo.MessageInterfaceVersion	 =  GetInfoResponse.MessageInterfaceVersion	 ;
		    InstrumentInfo.DigitalBoardRevision		 =  GetInfoResponse.DigitalBoardRevision		 ;
		    InstrumentInfo.MainBoardRevision		 =  GetInfoResponse.MainBoardRevision			 ;
		    InstrumentInfo.BootFirmwareVersion		 =  GetInfoResponse.BootFirmwareVersion		 ;
		    InstrumentInfo.MainFirmwareVersion		 =  GetInfoResponse.MainFirmwareVersion		 ;
		    InstrumentInfo.ServoFirmwareVersion		 =  GetInfoResponse.ServoFirmwareVersion		 ;
			InstrumentInfo.FPGAVersion				 =  GetInfoResponse.FPGAVersion				 ;
		    InstrumentInfo.MainFirmwareBuildNumber	 =  GetInfoResponse.MainFirmwareBuildNumber	 ;
		    InstrumentInfo.ServoFirmwareBuildNumber	 =  GetInfoResponse.ServoFirmwareBuildNumber	 ;
		    InstrumentInfo.BootFirmwareDateTime		 =  GetInfoResponse.BootFirmwareDateTime		 ;
		    InstrumentInfo.MainFirmwareDateTime		 =  GetInfoResponse.MainFirmwareDateTime		 ;
		    InstrumentInfo.ServoFirmwareDateTime	 =  GetInfoResponse.ServoFirmwareDateTime		 ;
			InstrumentInfo.FPGADateTime				 =  GetInfoResponse.FPGADateTime				 ;
		    InstrumentInfo.SerialNumber				 =  GetInfoResponse.SerialNumber				 ;

            return ErrorReport;
		}

		public uint DoCmdRawProgramOneWireDevice(eOneWireChannel OWDevice, byte[] RawData)
        {
			byte [] RawRsp = null;

			// The whole RawData array is placed into the command for the chosen channel, and the
			// reply code alone decides success.
			OBE_CMD_ProgramOneWireEEPROM ProgramOneWireDevice = new OBE_CMD_ProgramOneWireEEPROM();

			ProgramOneWireDevice.SelectedOneWireChannel = OWDevice;
			ProgramOneWireDevice.SetRawData(RawData, 0);

			InstSendAndReceiveMessage(ProgramOneWireDevice.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_ProgramOneWireEEPROM ProgramOWDevResponse = new OBE_RSP_ProgramOneWireEEPROM(RawRsp);
            
			if (ProgramOWDevResponse.CompletionCode == 0)
            {
                Console.WriteLine("Written to OneWire Device OK!! Channel = " + OWDevice.ToString());
            }
			else
            {
                LastErrorDescription = GetErrorString("Error Writing to OneWire Device on channel-" + OWDevice.ToString(), (ErrorLabels)ProgramOWDevResponse.CompletionCode);
            }

			return ProgramOWDevResponse.CompletionCode;
		}

		/// <summary>
		/// Value and yChanged are walked in parallel, indexed by the meter type's numeric value
		/// from eInstrument up to Value.Length - 1. yChanged therefore needs at least as many
		/// entries as Value. Only flagged meters are added. For example, Value of length 3 with
		/// yChanged {false, true, false} adds just the meter at index 1.
		/// </summary>
		public uint DoCmdWriteTimeMetersToInstrument(UInt32 [] Value, bool [] yChanged)
		{
			byte [] RawRsp = null;

			OBE_CMD_Set_TimeMeters SetTimeMeterCmd = new OBE_CMD_Set_TimeMeters();

			for(eTIME_METER_TYPE MeterType = eTIME_METER_TYPE.eInstrument;
				MeterType < (eTIME_METER_TYPE)Value.Length; MeterType++)
			{
				if(yChanged[(int)MeterType]) SetTimeMeterCmd.AddTimeMeter(MeterType, Value[(int)MeterType]);
			}

			InstSendAndReceiveMessage(SetTimeMeterCmd.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_SetTimeMeters SetTimeMeterResponse = new OBE_RSP_SetTimeMeters(RawRsp);
            
			if (SetTimeMeterResponse.CompletionCode == 0)
            {
                Console.WriteLine("Written to Time Meters OK!!");
            }
			else
            {
                // GetErrorId is cast to a meter type so the message names which meter the device
                // rejected.
                LastErrorDescription = GetErrorString("Error Writing to Time Meter. Meter="+((eTIME_METER_TYPE)SetTimeMeterResponse.GetErrorId).ToString(), (ErrorLabels)SetTimeMeterResponse.CompletionCode);
            }

			return SetTimeMeterResponse.CompletionCode;
		}

		/// <summary>
		/// On failure NumberDevices is set to 0, so a caller that ignores the return code sees no
		/// items.
		/// </summary>
		public uint DoCmdGetNumberHWItems(out uint NumberDevices)
		{
			byte [] RawRsp = null;

			OBE_CMD_ManageHWItems GetHWItems = new OBE_CMD_ManageHWItems();

			GetHWItems.ManageHW_Action(CMD_HWItems_Sub_Command_ID.CMD_GetNumberItems);

			InstSendAndReceiveMessage(GetHWItems.GetRawCommandBytes(), out RawRsp);

            OBE_RSP_ManageHWItems GetHWItemsRsp = new OBE_RSP_ManageHWItems(RawRsp);
            
			if (GetHWItemsRsp.CompletionCode == 0)
            {
				NumberDevices = GetHWItemsRsp.NumberOfDevices;
                Console.WriteLine("Manage HW Items: Got Number of Devices = "+NumberDevices.ToString());
            }
			else
			{
				NumberDevices = 0;
                LastErrorDescription = GetErrorString("Got Error Reading Number HW Items", (ErrorLabels)GetHWItemsRsp.CompletionCode);
            }

			return GetHWItemsRsp.CompletionCode;
		}

		/// <summary>
		/// Returns the complete raw reply, not a parsed list, and does so even on failure. Callers
		/// must check Error before interpreting the bytes.
		/// </summary>
		public byte [] DoCmdReadRawHWItems(out uint Error)
		{
			byte [] RawRsp = null;

			OBE_CMD_ManageHWItems GetHWItems = new OBE_CMD_ManageHWItems();

			GetHWItems.ManageHW_Action(CMD_HWItems_Sub_Command_ID.CMD_GetHWItems);

			InstSendAndReceiveMessage(GetHWItems.GetRawCommandBytes(), out RawRsp);

            OBE_RSP_ManageHWItems GetHWItemsRsp = new OBE_RSP_ManageHWItems(RawRsp);
			
			Error = GetHWItemsRsp.CompletionCode;
			if (GetHWItemsRsp.CompletionCode != 0)
			{
                LastErrorDescription = GetErrorString("Got Error Reading HW Items list", (ErrorLabels)GetHWItemsRsp.CompletionCode);
			}

			return RawRsp;
		}

		/// <summary>
		/// MeterValue starts at 0 and is only overwritten when the reply both succeeds and contains
		/// the requested parameter.
		/// </summary>
		public uint DoCmdGetATimeMeterFromInstrument(eTIME_METER_TYPE MeterType, out uint MeterValue)
		{
		    byte [] RawRsp = null;
			uint ErrorReport = 0;

			MeterValue = 0;

			OBE_CMD_GetInstrumentSettings GetAlgStatus = new OBE_CMD_GetInstrumentSettings();
			
            // The meter type travels as the parameter's argument, selecting which meter's minute
            // count the instrument reports.
            GetAlgStatus.AddParameter(PARAM_ID.PARAM_TIME_METER_MINUTES, (UInt32)MeterType);
			
			InstSendAndReceiveMessage(GetAlgStatus.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_GetInstrumentSettings GetAlgStatusResponse = new OBE_RSP_GetInstrumentSettings(RawRsp);

			ErrorReport = GetAlgStatusResponse.CompletionCode;
			if (ErrorReport == 0)
			{
                if (GetAlgStatusResponse.DoesParameterExist(PARAM_ID.PARAM_TIME_METER_MINUTES))
				{
					MeterValue = GetAlgStatusResponse.GetValueForId(PARAM_ID.PARAM_TIME_METER_MINUTES);
				}
				else
				{
					// SUCCESS is passed so the message carries no code suffix. The specific
					// failure code is assigned to ErrorReport just after.
					LastErrorDescription = GetErrorString(">>>ERROR: PARAM_TIME_METER_MINUTES does not exist-\n even though response gave no error??TimeMeter ="+((eTIME_METER_TYPE)MeterType).ToString(), ErrorLabels.SUCCESS);
					ErrorReport = (UInt32)ErrorLabels.USB_GET_TIME_METERS_FAILED;
				}
			}
            else
            {
                LastErrorDescription = GetErrorString("Got Error Getting Time Meter - TimeMeter ="+((eTIME_METER_TYPE)MeterType).ToString(), (ErrorLabels)ErrorReport);
            }

			return ErrorReport;
		}

		/// <summary>
		/// RawData stays null unless the completion code is 0, so a null return always comes with a
		/// non-zero Error.
		/// </summary>
		public byte [] DoCmdReadRawDataFromFLASHParameterBlock(out uint Error)
		{
			byte[] RawRsp = null;
			byte[] RawData = null;

            OBE_CMD_GetAll_FLASHParams GetAllFLASHParameters =  new OBE_CMD_GetAll_FLASHParams();

			InstSendAndReceiveMessage(GetAllFLASHParameters.GetSimpleCommandBytes(), out RawRsp);

			OBE_RSP_GetAll_FLASHParams GetAllFLASHParametersResponse = new OBE_RSP_GetAll_FLASHParams(RawRsp);
			
			if (GetAllFLASHParametersResponse.CompletionCode == 0)
				RawData = GetAllFLASHParametersResponse.GetFLASHRawDataBlob();

			Error = GetAllFLASHParametersResponse.CompletionCode;
			if (GetAllFLASHParametersResponse.CompletionCode != 0)
			{
                LastErrorDescription = GetErrorString("Got Error Reading Raw Parameter Data from FLASH", (ErrorLabels)GetAllFLASHParametersResponse.CompletionCode);
			}

			return RawData;
		}

		/// <summary>
		/// Sends rawData as the block to store. Only the completion code of the reply is examined.
		/// </summary>
		public uint DoCmdWriteRawDataToFLASHParameterBlock(byte[] rawData)
		{
			byte[] RawRsp = null;

			OBE_CMD_SetAll_FLASHParams SetAllFLASHParameters =  new OBE_CMD_SetAll_FLASHParams();

			SetAllFLASHParameters.SetFLASHRawDataBlob(rawData);
			InstSendAndReceiveMessage(SetAllFLASHParameters.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_GetAll_FLASHParams SetAllFLASHParametersResponse = new OBE_RSP_GetAll_FLASHParams(RawRsp);
            
			if (SetAllFLASHParametersResponse.CompletionCode != 0)
			{
                LastErrorDescription = GetErrorString("Got Error Writing Raw Parameter Data to FLASH", (ErrorLabels)SetAllFLASHParametersResponse.CompletionCode);
			}

			return SetAllFLASHParametersResponse.CompletionCode;
		}

		/// <summary>
		/// Every field of ADCValue is preset before sending, so the out value is fully defined even
		/// when the exchange fails.
		/// </summary>
		public uint GetADCChannelInfo(teHWDiagAnalogChannel Channel, out sDIAG_ANALOG_CHANNEL ADCValue)
		{
		    byte [] RawRsp = null;
			uint ErrorReport = 0;
		
			OBE_CMD_GetDiagADCLevel GetADCCmd = new OBE_CMD_GetDiagADCLevel();

			GetADCCmd.Channel = Channel;
			ADCValue.Value = 0;
			ADCValue.LowerLimit = 0;
			ADCValue.UpperLimit = 0;
			ADCValue.RangeError = ErrorLabels.SUCCESS;

			InstSendAndReceiveMessage(GetADCCmd.GetRawCommandBytes(), out RawRsp);

			OBE_RSP_GetDiagADCLevel GetDiagADCResponse = new OBE_RSP_GetDiagADCLevel(RawRsp);

			ErrorReport = GetDiagADCResponse.CompletionCode;
			// A zero completion code only means the reading was obtained. Whether it lies between
			// the limits is reported separately in ADCValue.RangeError.
			if (ErrorReport == 0)
			{
				ADCValue.Value			=  GetDiagADCResponse.Value;
				ADCValue.UpperLimit		=  GetDiagADCResponse.UpperLimit;
				ADCValue.LowerLimit		=  GetDiagADCResponse.LowerLimit;
				ADCValue.RangeError		=  GetDiagADCResponse.RangeError;
			}
			else
			{
                LastErrorDescription = GetErrorString("Error Getting ADC Channel Value - Channel ="+Channel.ToString(), (ErrorLabels)ErrorReport);
			}

			return ErrorReport;
            
		}

		/// <summary>
		/// Always returns 0. An exception from the update is caught and shown to the user in a
		/// message box instead of being passed to the caller.
		/// </summary>
		public uint DoCmdFirmwareUpdate()
		{
            try
            {
                VortexHardwareUsb.UpdateFirmwareCmd();
            }
            catch(Exception)
            {
                MessageBox.Show("Failed to update the firmware.", Application.ProductName);
            }
            
			return 0;
		}

        /// <summary>
        /// Reports the hardware object's connection state without contacting the device.
        /// </summary>
        public bool IsConnected
		{
            get { return VortexHardwareUsb.IsConnected; }
		}

		/// <summary>
		/// Closes the connection held by the shared hardware object that all command methods use.
		/// </summary>
		public void CloseUSB()
		{
			VortexHardwareUsb.Close();
		}

	}
}
