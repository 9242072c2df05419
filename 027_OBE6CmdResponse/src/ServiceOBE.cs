using System;
using System.Collections.Generic;
using System.Text;

namespace OBE6_CmdResponse
{   
    /// <summary>
    /// Common base for formatting OBE command byte arrays.
    /// </summary>
    public class OBECommandCommon
    {
        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        protected byte[] GetSimpleCmdBytesCommon(ushort CmdID) 
        { 
            // Simple packet layout is 6 bytes: a 2-byte command id, then a 4-byte payload length
            // that is always zero here, both little-endian on the usual Windows hosts.
            byte[] retData = new byte[6];
            byte[] cmdBytes = BitConverter.GetBytes(CmdID);
            cmdBytes.CopyTo(retData, 0);

            cmdBytes = BitConverter.GetBytes((uint)0);
            cmdBytes.CopyTo(retData, 2);                

            return retData;
        }

        /// <summary>
        /// Length is written as the header's payload length and Data is appended after the 6-byte
        /// header. Length is not checked against Data.Length, so the two can disagree. Example: 4
        /// data bytes give a 10-byte packet with length field 4.
        /// </summary>
        protected byte[] GetCmdBytesCommon(ushort CmdID, int Length, byte[] Data)
        {
            byte[] retData = new byte[6 + Data.Length];
            byte[] cmdBytes = BitConverter.GetBytes(CmdID);
            cmdBytes.CopyTo(retData, 0);

            // BitConverter.GetBytes on an int yields 4 bytes, which fill header bytes 2 to 5.
            cmdBytes = BitConverter.GetBytes(Length);
            cmdBytes.CopyTo(retData, 2);

            Data.CopyTo(retData, 6);

            return retData;
        }

        public OBECommandCommon(){}
    }

    public class OBE_CMD_InstrumentIdentity : OBECommandCommon
    {
        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        public byte[] GetSimpleCommandBytes()
        {

            return GetSimpleCmdBytesCommon(0x0002);
        }
    }

    public class OBE_CMD_GetInstrumentInfo : OBECommandCommon
    {
        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        public byte[] GetSimpleCommandBytes()
        {

            return GetSimpleCmdBytesCommon(0x6001);
        }
    }

    public class OBE_CMD_GetDebugData : OBECommandCommon
    {
        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        public byte[] GetSimpleCommandBytes()
        {

            return GetSimpleCmdBytesCommon(0x6002);
        }
    }

    public class OBE_CMD_PerformSelfTest : OBECommandCommon
    {
        SelfTestSelection locTestSelection = SelfTestSelection.eTestLinearityOfSignalSensitivity;

        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        public byte[] GetRawCommandBytes()
        {

            // The selection is sent as one 32-bit word. Only its low byte is set, so the value
            // must fit in a byte or Convert.ToByte throws OverflowException.
            byte[] locRawData = new byte[4];

            locRawData[0] = Convert.ToByte((uint)locTestSelection);

            return GetCmdBytesCommon(0x6091, locRawData.Length, locRawData);
        }
        public void SelectTest(SelfTestSelection TestSelection)
        {
            locTestSelection = TestSelection;
        }
    }

    public class OBE_CMD_SetInstrumentCapability : OBECommandCommon
    {
        bool locyStepScanCapable = false;

        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        public byte[] GetRawCommandBytes()
        {

            byte[] locRawData = new byte[4];

            // true becomes 1 and false becomes 0 in the low byte of a 4-byte word.
            locRawData[0] = Convert.ToByte(Convert.ToUInt32(locyStepScanCapable));

            return GetCmdBytesCommon(0x6027, locRawData.Length , locRawData);
        }
        public bool yStepScanCapable
        {
            get { return locyStepScanCapable; }
            set { locyStepScanCapable = value; }
        }
    }

    public class OBE_CMD_ManageHWItems : OBECommandCommon
    {
        CMD_HWItems_Sub_Command_ID locHWAction = CMD_HWItems_Sub_Command_ID.CMD_GetNumberItems;

        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        public byte[] GetRawCommandBytes()
        {

            // Sub-command id goes in the low byte of a 32-bit word. Values above 255 throw
            // OverflowException.
            byte[] locRawData = new byte[4];

            locRawData[0] = Convert.ToByte((uint)locHWAction);

            return GetCmdBytesCommon(0x600F, locRawData.Length, locRawData);
        }
        public void ManageHW_Action(CMD_HWItems_Sub_Command_ID HWAction)
        {
            locHWAction = HWAction;
        }
    }

    public class OBE_CMD_ProgramOneWireEEPROM : OBECommandCommon
    {
        HW_DEVICE_TYPES loc1WChan = HW_DEVICE_TYPES.DevDetector1;
        const int OneWireMemSize = 32;
        /// <summary>
        /// Holds the 32-byte image to program. Every SetRawData overload writes into this fixed
        /// buffer, so writes past byte 31 throw.
        /// </summary>
        byte[] locRawData = new byte[OneWireMemSize];
        const int CmdSize = (8 + OneWireMemSize);

        /// <summary>
        /// Used to select the onewire device to program.
        /// </summary>
        public eOneWireChannel SelectedOneWireChannel
        {
            // The channel is cast between enums with no check, so the numeric values of
            // eOneWireChannel must match HW_DEVICE_TYPES.
            set { loc1WChan = (HW_DEVICE_TYPES)value; }
            get { return (eOneWireChannel)loc1WChan; }
        }
        /// <summary>
        /// returns the allowed memory size for the caller to know how far it can write to a device
        /// </summary>
        public uint MemSize { get { return OneWireMemSize; } }
        /// <summary>
        /// Sets the data to be programmed
        /// </summary>
        /// <param name="Data"></param>
        public void SetRawData(byte[] Data)
        {
            // Data longer than 32 bytes throws ArgumentException. Shorter data leaves the
            // remaining bytes as they were.
            Data.CopyTo(locRawData, 0);
 
        }
        /// <summary>
        /// Writes an array of data to the buffer a given bytes offset
        /// </summary>
        /// <param name="Data"> The data to write.</param>
        /// <param name="StartIndex">The start offset.</param> 
        public void SetRawData(byte[] Data, int StartIndex)
        {
            Data.CopyTo(locRawData, StartIndex);
        }

        /// <summary>
        /// Writes a 32bit word to the data buffer at a given bytes offset.
        /// </summary>
        /// <param name="Data">The data to copy to the buffer.</param>
        /// <param name="StartIndex">The byte offset to start the write.</param>       
        public void SetRawData(uint Data, int StartIndex)
        {
            byte[] TempBytes = new byte[4];

            // The 4 bytes are little-endian, and StartIndex must be at most 28 to fit in the
            // buffer.
            TempBytes = BitConverter.GetBytes(Data);
      
            TempBytes.CopyTo(locRawData, StartIndex);        
        }

        /// <summary>
        /// Writes a single byte to the desired index of the buffer.
        /// </summary>
        /// <param name="DataByte">The byte to write.</param>
        public void SetRawData(byte DataByte, int Index)
        {
            locRawData[Index] = DataByte;
        }

        /// <summary>
        /// Gets the buffer
        /// </summary>
        /// <returns></returns>
        public byte[] GetRawData()
        {
           
            // Returns the live buffer, not a copy, so changes made by the caller reach the next
            // command.
            return locRawData;
        }

        /// <summary>
        /// Returns the 32bit word at the selected index in the buffer.
        /// </summary>
        /// <param name="index">byte offset of the data</param>
        /// <returns>an uint containing the data</returns>
        public uint GetRawData(int index)
        {          
            return BitConverter.ToUInt32(locRawData, index);
        }

        /// <summary>
        /// Returns the byte at the selected byte offset.
        /// </summary>
        /// <param name="index">The byte offset to return.</param>
        /// <returns></returns>
        public byte GetRawDataByte(int index)
        {
            return locRawData[index];
        }

        /// <summary>
        /// Gets the formatted command buffer for the current onewire.
        /// </summary>
        /// <returns>The usb marshalled command buffer.</returns>
        public byte[] GetRawCommandBytes()
        {

            // Payload layout: channel word at byte 0, memory size word at byte 4, then the 32 data
            // bytes, for 40 bytes in all.
            byte[] cmdData = new byte[CmdSize];

            cmdData[0] = Convert.ToByte((uint)loc1WChan);
            cmdData[4] = Convert.ToByte(OneWireMemSize);
            locRawData.CopyTo(cmdData, 8);

            return GetCmdBytesCommon(0x6017, cmdData.Length, cmdData);

        }

    }
    /// <summary>
    /// The response to and implementation of the command to programm a serial number into the device.
    /// </summary>
    public class OBE_CMD_StoreSerialNumberToFLASH : OBECommandCommon
    {

        private string locSerialNumber = "";
        const int SerialNumberMaxLength = 32;
        const int CmdSize = 32;

        /// <summary>
        /// Gets a formatted array buffer for the current serial number.
        /// </summary>
        /// <returns></returns>
        public byte[] GetRawCommandBytes()
        {
            // The serial number field is fixed at 32 bytes and zero-filled, and the setter keeps
            // at most 31 characters so at least one zero byte can end the string.
            byte[] cmdData = new byte[SerialNumberMaxLength];

            //clear the string bytes array
            Array.Clear(cmdData, 0, SerialNumberMaxLength);

            //utf-8 encode the test serial number to the string bytes array portion of the packet.
            Encoding.UTF8.GetBytes(locSerialNumber).CopyTo(cmdData, 0); 

            //pad the serialn number with 0's 
            byte[] zeroBytes = new byte[SerialNumberMaxLength - locSerialNumber.Length];
            // The padding is sized by character count, not UTF-8 byte count. With multi-byte
            // characters the encoded bytes can run past 32 and throw. Padding a fresh array is a
            // no-op apart from this.
            zeroBytes.CopyTo(cmdData, locSerialNumber.Length);
           
            return GetCmdBytesCommon(0x6020, SerialNumberMaxLength, cmdData);
           
        }
        /// <summary>
        /// The serial number to send to the device
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return locSerialNumber;

            }
            set
            {
                locSerialNumber = value;
                // Longer values are cut to 31 characters. A null value throws here.
                if (locSerialNumber.Length > SerialNumberMaxLength - 1)
                {
                    locSerialNumber = locSerialNumber.Substring(0, SerialNumberMaxLength-1);
                }

            }
        }

    }

    public class OBE_CMD_GetInstrumentSettings : OBECommandCommon
    {
        List<sParameter> locParameter = new List<sParameter>();
        int CmdSize;

        public byte[] GetRawCommandBytes()
        {
            // Each parameter takes 8 bytes: its id in the low byte of one word, then its 32-bit
            // value. An empty list gives a header-only packet with length 0.
            CmdSize = locParameter.Count * 4 * 2;//2 4 byte values C uint

            byte[] retData = new byte[CmdSize];

            int index = 0;
            foreach (sParameter locparam in locParameter)
            {
                // Convert.ToByte on the enum requires ids in the range 0 to 255, otherwise it
                // throws.
                retData[index] = Convert.ToByte(locparam.ParamID);
                BitConverter.GetBytes(locparam.Value).CopyTo(retData, index + 4);
                index += 8;
            }

            return GetCmdBytesCommon(0x6005, retData.Length, retData);
        }
        /// <summary>
        /// Allows to add parameters to the GetInstrumentSettings command
        /// </summary>
        /// <param name="ParamID"></param>
        /// <param name="Value"></param>
        public void AddParameter(PARAM_ID ParamID, uint Value)
        {

            sParameter locParam;

            locParam.ParamID = ParamID;
            locParam.Value = Value;

            locParameter.Add(locParam);

        }
        /// <summary>
        /// Used for a read request: the value word is sent as zero.
        /// </summary>
        public void AddParameter(PARAM_ID ParamID)
        {

            sParameter locParam;

            locParam.ParamID = ParamID;
            locParam.Value = 0;

            locParameter.Add(locParam);

        }
    }

    public class OBE_CMD_SetInstrumentSettings : OBECommandCommon
    {
        List<sParameter> locParameter = new List<sParameter>();
        int CmdSize;

        public byte[] GetRawCommandBytes()
        {
            // Same 8-byte id and value pairs as the get command, under a different command id.
            CmdSize = locParameter.Count * 4 * 2;//2 4 byte values C uint

            byte[] retData = new byte[CmdSize];

            int index = 0;
            foreach (sParameter locparam in locParameter)
            {
                retData[index] = Convert.ToByte(locparam.ParamID);
                BitConverter.GetBytes(locparam.Value).CopyTo(retData, index + 4);
                index += 8;
            }

            return GetCmdBytesCommon(0x6004, retData.Length, retData);
        }
        /// <summary>
        /// Allows to add parameters to the SetInstrumentSettings command
        /// </summary>
        /// <param name="ParamID"></param>
        /// <param name="Value"></param>
        public void AddParameter(PARAM_ID ParamID, uint Value)
        {

            sParameter locParam;

            locParam.ParamID = ParamID;
            locParam.Value = Value;

            locParameter.Add(locParam);

        }
    }

    public class OBE_CMD_Set_TimeMeters : OBECommandCommon
    {
        List<sTimeMeter> locTimeMeter = new List<sTimeMeter>();
        int CmdSize;

        public byte[] GetRawCommandBytes()
        {
            // Each meter takes 8 bytes: its type in the low byte of one word, then minutes as a
            // uint. Label and changed flag are not sent.
            CmdSize = locTimeMeter.Count * 4 * 2;//2 4 byte values C uint

            byte[] retData = new byte[CmdSize];

            int index = 0;
            foreach (sTimeMeter locparam in locTimeMeter)
            {
                retData[index] = Convert.ToByte((uint)locparam.MeterType);
                BitConverter.GetBytes(locparam.TimeValueMinutes).CopyTo(retData, index + 4);
                index += 8;
            }

            return GetCmdBytesCommon(0x6013, retData.Length, retData);
        }
        /// <summary>
        /// Allows to add time meters to the Set_TimeMeters command
        /// </summary>
        /// <param name="MeterType"></param>
        /// <param name="Value"></param>
        public void AddTimeMeter(eTIME_METER_TYPE MeterType, uint Value)
        {

            sTimeMeter locParam;

            // The struct must be fully assigned before it is added, so the unused fields get
            // defaults.
            locParam.MeterLabel = "";
            locParam.yMeterChanged = false;
            locParam.MeterType = MeterType;
            locParam.TimeValueMinutes = Value;

            locTimeMeter.Add(locParam);

        }
    }

    public class OBE_CMD_GetDiagADCLevel : OBECommandCommon
    {
        teHWDiagAnalogChannel locChannel = teHWDiagAnalogChannel.eMIR_NIR_SOURCE_CURRENT; 

        public byte[] GetRawCommandBytes()
        {
            int rawDataLength = 4;
            byte[] locRawData = new byte[rawDataLength];

            locRawData[0] = Convert.ToByte((uint)locChannel);

            return GetCmdBytesCommon(0x6026, rawDataLength, locRawData);
        }

        public teHWDiagAnalogChannel Channel
        {
            // Negative enum values are ignored and the previous channel is kept.
            set { if (value >= 0) locChannel = value; }
            get { return locChannel;}

        }


    }

    public class OBE_CMD_FirmwareUpdate : OBECommandCommon
    {
        private readonly byte[] fwFileContent;

        public OBE_CMD_FirmwareUpdate(byte[] fwFileContent)
        {
            this.fwFileContent = fwFileContent;
        }

        public byte[] GetRawCommandBytes()
        {
            // The whole file goes into one packet, and its length fills the 32-bit length field.
            return GetCmdBytesCommon(0x0003, fwFileContent.Length, fwFileContent);
        }
    }

    public class OBE_CMD_GetAll_FLASHParams : OBECommandCommon
    {
        /// <summary>
        /// Used by all simple OBE message to format the byte array.
        /// </summary>
        /// <returns>Formatted byte array</returns>
        public byte[] GetSimpleCommandBytes()
        {

            return GetSimpleCmdBytesCommon(0x6014);


        }
    }
   
    public class OBE_CMD_SetAll_FLASHParams : OBECommandCommon
    {

        /// <summary>
        /// Stores a copy of the raw FLASH data blob to send.
        /// </summary>
        public void SetFLASHRawDataBlob(byte[] RawData)
        {
            // The blob is cloned so later changes by the caller do not alter what gets sent.
            // GetRawCommandBytes throws if this was never called.
            locFLASHRawDataBlob = (byte[])RawData.Clone();
        }

        public byte[] GetRawCommandBytes()
        {
            return GetCmdBytesCommon(0x6015, locFLASHRawDataBlob.Length,locFLASHRawDataBlob);
        }       

        private byte[] locFLASHRawDataBlob = null;

    }
}
