using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace OBE6_CmdResponse
{
	/// <summary>
	/// The OBE messages implement IOBEMessage to allow GetBytes() polymorphically
	/// </summary>
	public class OBEMessage : IOBEMessage
    {
        /// <summary>
        /// debug command ids are offset from base id by 256
        /// </summary>
        private const int DebugIdOffset = 256;

        /// <summary>
        /// The command id for the message
        /// </summary>
		protected UInt16 commandId;
        /// <summary>
        /// The command id for the message
        /// </summary>
        public UInt16 CommandId
		{
			get { return commandId;  }
			set { commandId = value; }
        }

		/// <summary>
		/// Returns the base command id for debug messages. Debug messages by convention have a command
		/// id that's offset by 256 from the base message that generates the name
		/// </summary>
		public UInt16 CommandBaseId
		{
			get 
			{ 
				// Keeps only the low 8 bits. Example: 0x0102 gives 0x02, which strips the 256
				// debug offset only for ids below 512.
				UInt16 result = (UInt16)(CommandId & 0x00FF);
				return result; 
			}
		}

		/// <summary>
		/// Returns true if the packet contains a debug response message
		/// </summary>
		public bool IsDebugMsg
		{
			get
			{
				bool result = false;
				// Any id of 256 or more counts as debug, whether or not the offset was ever added.
				if (CommandId >= DebugIdOffset)
				{
					result = true;
				}

				return result;
			}
			
			// Adds or removes 256 only when needed, so repeated sets do not shift the id twice.
			set
			{
				//If you're trying to get and set debug mode, go through this property
				if (value)
				{
					if (CommandId < DebugIdOffset)
					{
						CommandId += DebugIdOffset;
					}
				}
				else
				{
					if (CommandId >= DebugIdOffset)
					{
						CommandId -= DebugIdOffset;
					}
				}
			}
		}

		protected List<byte> payloadByteList = new List<byte>();

		/// <summary>
		/// Gets the size in bytes of the message payload.
		/// </summary>
		public int PayloadLength
		{
			get
			{
				return this.payloadByteList.Count;
			}
		}

		/// <summary>
		/// Gets the buffer containing the message payload.
		/// </summary>
		public byte[] Payload
		{
			get
			{
				// Each read makes a new array copy, so the Extract helpers copy the whole payload
				// on every call.
				return this.payloadByteList.ToArray();
			}
		}

		/// <summary>
		/// Sets the buffer containing the message payload.
		/// </summary>
		/// <param name="data">The payload data</param>
		public void SetPayload(byte[] data)
		{
			Debug.Assert(data != null, "Invalid payload data argument");

            payloadByteList.Clear();
            payloadByteList.AddRange(data);
        }

		/// <summary>
		/// Clears all current payload data
		/// </summary>
		public void ClearPayload()
		{
            payloadByteList.Clear();
        }

        /// <summary>
        /// Simple method for adding a single byte to the end of the payload.
        /// </summary>
        /// <param name="value">Byte to add to the end of the payload.</param>
        public void AddPayloadData(byte value)
		{
            payloadByteList.Add(value);
		}

		/// <summary>
		/// Appends a uint to the payload bytes.
		/// </summary>
		/// <param name="value">The value to add.</param>
		public void AddPayloadData(uint value)
		{
			byte[] bytes = BitConverter.GetBytes(value);
			Debug.Assert(bytes.Length == 4, "Firmware uses a 32bit integer");
			this.payloadByteList.AddRange(bytes);
		}

		/// <summary>
		/// Appends a int to the payload bytes.
		/// </summary>
		/// <param name="value">The value to add.</param>
		public void AddPayloadData(int value)
		{
			byte[] bytes = BitConverter.GetBytes(value);
			Debug.Assert(bytes.Length == 4, "Firmware uses a 32bit integer");
			this.payloadByteList.AddRange(bytes);
		}

		/// <summary>
		/// Appends a bool as a 32bit value to the payload bytes.
		/// </summary>
		/// <param name="boolValue">The value to add.</param>
		public void AddPayloadData(bool boolValue)
		{
			uint localValue = 0;
			if (boolValue)
			{
				localValue = 1u;
			}

			byte[] bytes = BitConverter.GetBytes(localValue);
			Debug.Assert(bytes.Length == 4, "Firmware uses a 32bit integer");
			// The bool is stored as the 4-byte value 0 or 1. The bytes computed above only feed
			// the assert.
			AddPayloadData(localValue);
        }

        /// <summary>
        /// Appends an array of bytes to the existing payload.
        /// </summary>
        /// <param name="data">Array of bytes to append to the payload</param>
        public void AddPayloadData(byte[] data)
		{
			this.payloadByteList.AddRange(data);
		}

		/// <summary>
		/// Appends an array of uint values to the existing payload.
		/// </summary>
		/// <param name="data">Array of values to append to the payload</param>
		public void AddPayloadData(UInt32[] data)
		{
			foreach (UInt32 value in data)
            {
				AddPayloadData(value);
            }
		}

		/// <summary>
		/// Appends an array of int values to the existing payload.
		/// </summary>
		/// <param name="data">Array of values to append to the payload</param>
		public void AddPayloadData(int[] data)
		{
			foreach (int value in data)
			{
				AddPayloadData(value);
			}
		}

		/// <summary>
		/// Appends a string as bytes to the end of the payload.
		/// </summary>
		/// <param name="data">String to append to the payload</param>
		public void AddPayloadData(String data)
        {
			// ASCII encoding turns non-ASCII characters into '?'. A zero byte is appended as a C
			// string terminator.
			AddPayloadData(Encoding.ASCII.GetBytes(data));

			//Include terminating null byte
			byte nullTerminatorByte = 0;
			AddPayloadData(nullTerminatorByte);
        }

		/// <summary>
		/// Converts a series of four single bytes from the payload into a single uint
		/// </summary>
		/// <param name="index">Index in the payload to strat from</param>
		/// <returns>System.UInt32</returns>
		public UInt32 ExtractDataFromPayloadUInt32(int index)
		{
			UInt32 result = BitConverter.ToUInt32(this.Payload, index);
			return result;
		}

		/// <summary>
		/// Converts a series of two single bytes from the payload into a single ushort.
		/// </summary>
		/// <param name="index">Index in the payload to strat from</param>
		/// <returns>System.UInt16</returns>
		public UInt16 ExtractDataFromPayloadUInt16(int index)
		{
			UInt16 result = BitConverter.ToUInt16(this.Payload, index);
			return result;
		}

		/// <summary>
		/// Converts a series of four single bytes from the payload into a single int
		/// </summary>
		/// <param name="index">Index in the payload to strat from</param>
		/// <returns>System.Int32</returns>
		public int ExtractDataFromPayloadInt(int index)
		{
			int result = BitConverter.ToInt32(this.Payload, index);
			return result;
		}

		/// <summary>
		/// Converts a series of four single bytes from the payload into a single Boolean
		/// </summary>
		/// <param name="index">Index in the payload to start from</param>
		/// <returns>System.Boolean</returns>
		public bool ExtractDataFromPayloadBoolean(int index)
		{
			// Any nonzero 32-bit word reads as true.
			Boolean result = true;
			UInt32 intresult = BitConverter.ToUInt32(this.Payload, index);

			if (intresult == 0)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Converts a series of UInt32 values in the payload to an array of UInt32s.
		/// </summary>
		/// <param name="index">index to start extraction from</param>
		/// <returns>array of extracted UInt32 values</returns>
		public UInt32[] ExtractDataFromPayloadUInt32Array(int index)
		{
			// Only whole 4-byte words are read; leftover trailing bytes are ignored. Example: 10
			// bytes from index 0 give 2 values.
			int size = (this.PayloadLength - index) / 4;
			UInt32[] result = new UInt32[size];

			for (int i = 0; i < size; i++)
			{
				result[i] = BitConverter.ToUInt32(this.Payload, index + (4 * i));
			}

			return result;
		}

		/// <summary>
		/// Converts a series of Int values in the payload to an array of Int32s.
		/// </summary>
		/// <param name="index">index to start extraction from</param>
		/// <returns>array of extracted Int32 values</returns>
		public int[] ExtractDataFromPayloadIntArray(int index)
		{
			int size = (this.PayloadLength - index) / 4;
			int[] result = new int[size];

			for (int i = 0; i < size; i++)
			{
				result[i] = BitConverter.ToInt32(this.Payload, index + (4 * i));
			}

			return result;
		}

		/// <summary>
		/// Converts a series of bytes in the payload to an array of bytes.
		/// </summary>
		/// <param name="startIndex">Index to start extraction from</param>
		/// <param name="length">Number of bytes to extract</param>
		/// <returns>array of bytes starting from startIndex</returns>
		public byte[] ExtractDataFromPayloadByteArray(int startIndex, int length)
		{
			byte[] result = new byte[length];

			Array.Copy(this.Payload, startIndex, result, 0, length);

			return result;
		}

		/// <summary>
		/// Converts a series of bytes in the payload to a single ulong value.
		/// </summary>
		/// <param name="index">index to start extraction from</param>
		/// <returns>ulong value</returns>
		public ulong ExtractDataFromPayloadULong(int index)
		{
			ulong result = BitConverter.ToUInt64(this.Payload, index);

			return result;
        }

        /// <summary>
        /// Equality comparison of byte arrays. 
        /// </summary>
        /// <param name="a">first operand</param>
        /// <param name="b">second operand</param>
        /// <returns>true if the arrays are identical; false otherwise</returns>
        public static bool AreByteArraysEqual(byte[] a, byte[] b)
        {
            bool result = true;

            // Two null arrays compare as unequal. Two empty arrays compare as equal.
            if (a != null && b != null)
            {
                if (a.Length == b.Length)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != b[i])
                        {
                            result = false;
                            break;
                        }
                    }
                }
                else
                {
                    result = false;
                }

            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Default empty implementation that should be overriden by each subclass.
        /// </summary>
        /// <returns>Command message as a raw byte array</returns>
        public virtual byte[] GetBytes()
        {
            // Returns null unless a subclass overrides it, so callers must handle null.
            return null;
        }

		/// <summary>
		/// Formats a byte array with 0xXX hex values
		/// </summary>
		/// <param name="blob">The byte array to format</param>
		/// <returns>The formatted string</returns>
		protected static string FormatHexDump(byte[] blob)
		{
			StringBuilder sb = new StringBuilder(String.Format("[{0} bytes] ", blob.Length));
			for (int i = 0; i < blob.Length; i++)
			{
				sb.AppendFormat("{0} ", blob[i].ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Formats a byte array as 32bit hex words
		/// </summary>
		/// <param name="bytes">The byte array to format</param>
		/// <returns>The formatted string</returns>
		protected static string FormatHexDumpUInt32(byte[] bytes)
		{
			// Trailing bytes that do not fill a whole word are not shown.
			int size = bytes.Length / 4;
			StringBuilder sb = new StringBuilder(String.Format("[{0} words] ", size));
			UInt32[] result = new UInt32[size];
			for (int i = 0; i < size; i++)
			{
				sb.AppendFormat("{0} ", BitConverter.ToUInt32(bytes, 4 * i).ToString("X8"));
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// The response to the command to read instrument settings.
	/// </summary>
	public class OBE_RSP_GetInstrumentSettings : OBEResponse
	{
		List<sParameter> locParameter = new List<sParameter>();

		int GetNumberParameters()
		{
			// Payload is read as 8-byte id and value pairs.
			return PayloadLength / (2 * 4);
		}

		/// <summary>
		/// Returns the value stored for the given parameter ID
		/// </summary>
		/// <param name="ID">The parameter ID to look up</param>
		/// <returns>The value following the parameter ID, or 0 if not found</returns>
		public UInt32 GetValueForId(PARAM_ID ID)
		{
			UInt32 localValue = 0;
			PARAM_ID localParamID;

			// Walks only the even pair slots as possible ids, so value words are never matched
			// as ids. Stops one word early so the following value word is
			// always present. Returns 0 if not found, which looks the same as a stored value of 0.
			for (int i = 0; i < (PayloadLength / 4) - 1; i += 2)
			{
				localParamID = (PARAM_ID)ExtractDataFromPayloadUInt32((((i) * 4)));

				if (localParamID == ID)
				{
					localValue = ExtractDataFromPayloadUInt32((((i) * 4) + 4));
					break;
				}
			}

			return localValue;
		}

		public bool DoesParameterExist(PARAM_ID ID)
		{
			PARAM_ID localParamID;
			bool ReturnValue = false;

			// Checks only the even pair slots, so a value that equals ID is not taken for it.
			for (int i = 0; i < PayloadLength / 4; i += 2)
			{
				localParamID = (PARAM_ID)ExtractDataFromPayloadUInt32((((i) * 4)));

				if (localParamID == ID)
				{
					ReturnValue = true;
					break;
				}
			}

			return ReturnValue;
		}

		public OBE_RSP_GetInstrumentSettings(byte[] bytes)
			: base(bytes)
		{
		}
	}

	/// <summary>
	/// The response to the command to write instrument settings.
	/// </summary>
	public class OBE_RSP_SetInstrumentSettings : OBEResponse
	{
		int GetNumberErrorParameters()
		{
			return PayloadLength / (2 * 4);
		}

		/// <summary>
		/// Gets the parameter ID returned at byte offset 4 of the payload of the response to the previous command if it was an error response.
		/// </summary>
		public PARAM_ID GetErrorId
		{
			get
			{
				PARAM_ID returnValue;
				if (GetNumberErrorParameters() > 0)
				{
					// In the error pair, the id is read from byte 4, the second word.
					returnValue = (PARAM_ID)ExtractDataFromPayloadUInt32(4);
				}
				else
				{
					returnValue = PARAM_ID.PARAM_USED_TO_INDICATE_PARAM_NOT_USED;
				}
				return returnValue;
			}
		}

		public OBE_RSP_SetInstrumentSettings(byte[] bytes)
			: base(bytes)
		{
		}
	}

	/// <summary>
	/// The response to the command to write the time meters.
	/// </summary>
	public class OBE_RSP_SetTimeMeters : OBEResponse
	{
		int GetNumberErrorParameters()
		{
			return PayloadLength / (2 * 4);
		}

		/// <summary>
		/// Gets the parameter ID returned at byte offset 4 of the payload of the response to the previous command if it was an error response.
		/// </summary>
		public PARAM_ID GetErrorId 
		{
			get
			{
				PARAM_ID returnValue;
				if (GetNumberErrorParameters() > 0)
				{
					returnValue = (PARAM_ID)ExtractDataFromPayloadUInt32(4);
				}
				else
				{
					returnValue = PARAM_ID.PARAM_USED_TO_INDICATE_PARAM_NOT_USED;
				}
				return returnValue;
			}
		}

		/// <summary>
		/// Gets the value returned at byte offset 4 of the payload of the response to the previous command if it was an error response.
		/// </summary>
		public PARAM_ID GetErrorValue
		{
			get
			{
				PARAM_ID returnValue;
				if (GetNumberErrorParameters() > 0)
				{
					// Reads the same offset as GetErrorId, so both properties return the same
					// word.
					returnValue = (PARAM_ID)ExtractDataFromPayloadUInt32(4);
				}
				else
				{
					returnValue = PARAM_ID.PARAM_USED_TO_INDICATE_PARAM_NOT_USED;
				}
				return returnValue;
			}
		}

		public OBE_RSP_SetTimeMeters(byte[] bytes)
			: base(bytes)
		{
		}
	}

	public class OBE_RSP_ManageHWItems : OBEResponse
	{
		uint locSetCurrentDevice = 0;
		uint locSetTotalNumberDevices = 0;

		/// <summary>
		/// Each device record is 120 bytes. Its fields are read at fixed offsets added to
		/// SetCurrentDevice * 120.
		/// </summary>
		const uint DeviceBlockSize = 120;

		public uint SetCurrentDevice
		{
			//write
			set { locSetCurrentDevice = value; }
			//read
			get { return locSetCurrentDevice; }
		}

		public uint SetTotalNumberDevices
		{
			//write
			set { locSetTotalNumberDevices = value; }
		}

		public uint NumberOfDevices
		{
			get
			{
				return ExtractDataFromPayloadUInt32(4);
			}
		}

		public uint DataLength
		{
			get
			{
				// Reads the same word as NumberOfDevices.
				return ExtractDataFromPayloadUInt32(4);
			}
		}

		public Boolean Present
		{
			get
			{
				// Example: device 1 reads its present flag at byte 128.
				return ExtractDataFromPayloadBoolean((int)(8 + (SetCurrentDevice * DeviceBlockSize)));
			}
		}

		public uint UniqueID
		{
			get
			{
				return ExtractDataFromPayloadUInt32((int)(12 + (SetCurrentDevice * DeviceBlockSize)));
			}
		}

		public HW_DETECTION_MODE HWDetectionMode
		{
			get
			{
				return (HW_DETECTION_MODE)ExtractDataFromPayloadUInt32((int)(16 + (SetCurrentDevice * DeviceBlockSize)));
			}
		}

		public HW_DEVICE_TYPES HWDeviceTypes
		{
			get
			{
				return (HW_DEVICE_TYPES)ExtractDataFromPayloadUInt32((int)(20 + (SetCurrentDevice * DeviceBlockSize)));
			}
		}

		public uint DeviceDataLength
		{
			get
			{
				return ExtractDataFromPayloadUInt32((int)(24 + (SetCurrentDevice * DeviceBlockSize)));
			}
		}

		public byte[] DeviceData
		{
			get
			{
				// The length comes from the device's own length word at offset 24. The payload
				// must hold that many bytes or Array.Copy throws.
				return ExtractDataFromPayloadByteArray( (int)(28+(SetCurrentDevice * DeviceBlockSize)) , (int)ExtractDataFromPayloadInt((int)(24 + (SetCurrentDevice * DeviceBlockSize))));
			}
		}

		public OBE_RSP_ManageHWItems(byte[] bytes)
			: base(bytes)
		{
		}

	}

	public class OBE_RSP_InstrumentIdentity : OBEResponse
	{
		public int InstrumentIdPayloadLength
		{
			get
			{
				return 96;
			}
		}

		public uint StoredCRC
		{
			get
			{
				return ExtractDataFromPayloadUInt32(0);
			}
		}

		public uint BinFileLength
		{
			get
			{
				return ExtractDataFromPayloadUInt32(8);
			}
		}

		public uint FullFileLength
		{
			get
			{
				return ExtractDataFromPayloadUInt32(12);
			}
		}

		public UInt16 device_type
		{
			get
			{
				return ExtractDataFromPayloadUInt16(20);
			}
		}

		public string Valid
		{
			get
			{
				// Text fields are fixed-width and decoded with any zero padding kept in the
				// string.
				return System.Text.Encoding.UTF8.GetString(this.Payload, 24, 2);
			}
		}

		public uint hw_mask
		{
			get
			{
				// Reads a 32-bit word at byte 26, which is not 4-byte aligned; BitConverter allows
				// this.
				return ExtractDataFromPayloadUInt32(26);
			}
		}
		
		public UInt16 sw_ver
		{
			get
			{
				return ExtractDataFromPayloadUInt16(30);
			}
		}

		public string sw_date
		{
			get
			{
				return System.Text.Encoding.UTF8.GetString(this.Payload, 32, 24);
			}
		}

		public string sw_id
		{
			get
			{
				return System.Text.Encoding.UTF8.GetString(this.Payload, 56, 24);
			}
		}

		public UInt16 ext_sw_ver
		{
			get
			{
				return ExtractDataFromPayloadUInt16(80);
			}
		}

		public UInt16 sw_build_no 
		{
			get
			{
				return ExtractDataFromPayloadUInt16(82);
			}
		}

		public string model_no
		{
			get
			{
				return System.Text.Encoding.UTF8.GetString(this.Payload, 84, 4);
			}
		}

		public OBE_RSP_InstrumentIdentity(byte[] bytes)
			: base(bytes)
		{
		}
	}

	public class OBE_RSP_PerformSelfTest : OBEResponse
	{
		public SelfTestSelection SelfTest
		{
			get
			{
				return (SelfTestSelection)ExtractDataFromPayloadUInt32(0);
			}
		}

		public UInt32 AverageValue
		{
			get
			{
				return ExtractDataFromPayloadUInt32(4);
			}
		}

		/// <summary>
		/// Which fields apply depends on the selected test. The average and the 10 V drive value
		/// share byte 4.
		/// </summary>
		public UInt32 MeasuredDrivemVAt10V
		{
			get
			{
				return ExtractDataFromPayloadUInt32(4);
			}
		}

		public UInt32 MeasuredDrivemVAt50V
		{
			get
			{
				return ExtractDataFromPayloadUInt32(8);
			}
		}

		public UInt32 MeasuredDrivemVAt90V
		{
			get
			{
				return ExtractDataFromPayloadUInt32(12);
			}
		}

		public OBE_RSP_PerformSelfTest(byte[] bytes)
			: base(bytes)
		{

		}
	}

	public class OBE_RSP_GetDebugData : OBEResponse
	{
		public string DebugDataText
		{
			get
			{
				return System.Text.Encoding.UTF8.GetString(Payload, 0, PayloadLength);
			}
		}

		public OBE_RSP_GetDebugData(byte[] bytes)
			: base(bytes)
		{
		}
	}

	/// <summary>
	/// The response to the command to program a one-wire EEPROM in the device.
	/// </summary>
	public class OBE_RSP_ProgramOneWireEEPROM : OBEResponse
	{
		public OBE_RSP_ProgramOneWireEEPROM(byte[] bytes)
			: base(bytes)
		{
		}
	}

	/// <summary>
	/// The response to and implementation of the command to programm a serial number into the device.
	/// </summary>
	public class OBE_RSP_StoreSerialNumberToFLASH : OBEResponse
	{
        public OBE_RSP_StoreSerialNumberToFLASH(byte[] bytes)
            : base(bytes)
        {
        }
    }

    public class OBE_RSP_SetInstrumentCapability : OBEResponse
    {
        public OBE_RSP_SetInstrumentCapability(byte[] bytes)
            : base(bytes)
        {
        }
    }

	public class OBE_RSP_GetDiagADCLevel : OBEResponse
	{
		public UInt32 Value
		{
			get
			{
				return ExtractDataFromPayloadUInt32(0);
			}
		}

		public UInt32 UpperLimit
		{
			get
			{
				return ExtractDataFromPayloadUInt32(4);
			}
		}

		public UInt32 LowerLimit
		{
			get
			{
				return ExtractDataFromPayloadUInt32(8);
			}
		}
		public ErrorLabels RangeError
		{
			get
			{
				return (ErrorLabels)ExtractDataFromPayloadUInt32(12);
			}
		}

		public OBE_RSP_GetDiagADCLevel(byte[] bytes)
			: base(bytes)
		{
		}


	}

	public class OBE_RSP_GetInstrumentInfo : OBEResponse
	{
		public UInt32 MessageInterfaceVersion
		{
			get
			{
				return ExtractDataFromPayloadUInt32(4);
			}
		}
		public UInt32 DigitalBoardRevision
		{
			get
			{
				return ExtractDataFromPayloadUInt32(12);
			}
		}
		public UInt32 MainBoardRevision
		{
			get
			{
				return ExtractDataFromPayloadUInt32(20);
			}
		}
		public UInt32 BootFirmwareVersion
		{
			get
			{
				return ExtractDataFromPayloadUInt32(28);
			}
		}
		public UInt32 MainFirmwareVersion
		{
			get
			{
				return ExtractDataFromPayloadUInt32(36);
			}
		}
		public UInt32 ServoFirmwareVersion
		{
			get
			{
				return ExtractDataFromPayloadUInt32(44);
			}
		}
		public UInt32 FPGAVersion
		{
			get
			{
				return ExtractDataFromPayloadUInt32(52);
			}
		}
		public UInt32 MainFirmwareBuildNumber
		{
			get
			{
				return ExtractDataFromPayloadUInt32(60);
			}
		}
		public UInt32 ServoFirmwareBuildNumber
		{
			get
			{
				return ExtractDataFromPayloadUInt32(68);
			}
		}
		public String BootFirmwareDateTime
		{
			get
			{
				// Each date and serial field is 32 bytes with a zero terminator. With no zero
				// byte, IndexOf returns -1 and Substring throws.
				string fullString = System.Text.Encoding.UTF8.GetString(this.Payload, 76, 32);
				return fullString.Substring(0, fullString.IndexOf('\0'));
			}
		}
		public String MainFirmwareDateTime
		{
			get
			{
				string fullString = System.Text.Encoding.UTF8.GetString(this.Payload, 112, 32);
				return fullString.Substring(0, fullString.IndexOf('\0'));
			}
		}
		public String ServoFirmwareDateTime
		{
			get
			{
				string fullString = System.Text.Encoding.UTF8.GetString(this.Payload, 148, 32);
				return fullString.Substring(0, fullString.IndexOf('\0'));
			}
		}
		public String FPGADateTime
		{
			get
			{
				string fullString = System.Text.Encoding.UTF8.GetString(this.Payload, 184, 32);
				return fullString.Substring(0, fullString.IndexOf('\0'));
			}
		}
		public String SerialNumber
		{
			get
			{
				string fullString = System.Text.Encoding.UTF8.GetString(this.Payload, 220, 32);
				return fullString.Substring(0, fullString.IndexOf('\0'));

			}
		}

		public OBE_RSP_GetInstrumentInfo(byte[] bytes)
			: base(bytes)
		{
		}
	}

	public class OBE_RSP_SetAll_FLASHParams : OBEResponse
	{
		public OBE_RSP_SetAll_FLASHParams(byte[] bytes)
			: base(bytes)
		{
		}
	}

	public class OBE_RSP_GetAll_FLASHParams : OBEResponse
	{
		public byte[] GetFLASHRawDataBlob()
		{
			return ExtractDataFromPayloadByteArray(0, (int)PayloadLength);
		}

		public OBE_RSP_GetAll_FLASHParams(byte[] bytes)
			: base(bytes)
		{
		}
	}
}
