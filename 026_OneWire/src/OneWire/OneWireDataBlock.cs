using System;

namespace OneWire
{

    /// <summary>
    /// Major char class for processing the data blocks stored on the OneWire ROMs
    /// </summary>
    internal class OneWireDataBlock : OneWireCRC
    {
        /// <summary>
        /// Size of one ROM data block. Byte 0 holds the CRC, the Unique ID takes bytes 27 to 30 and
        /// the version is in byte 31.
        /// </summary>
        public const uint OneWireMemorySize = 32;
        private const int UniqueIDOffset = 27;
        private const int VersionNumberOffset = 31;
        private const int NumberOfChannels = 5;


        /// <summary>
        /// byte level control of the swapping of nibbles (4 bits) for a byte
        /// </summary>
        /// <param name="InByte"></param>
        /// <remarks></remarks>
        private Byte SWAPNibbles(Byte InByte)
        {
            Byte RuByte;

            // Example: 0x3A becomes 0xA3.
            RuByte = (Byte)((InByte & 0xF0) >> 4);
            RuByte |= (Byte)((InByte & 0x0F) << 4);

            return RuByte;
        }


        /// <summary>
        /// takes a UINT32 and swaps each Nibble for each byte
        /// </summary>
        /// <param name="UIn"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private uint SWAPNibblesOfUINT32(uint UIn)
        {
            Byte[] ByArray;
            uint idx;
            uint ROut;

            ROut = UIn;
            // GetBytes uses the platform's byte order, but each byte's nibbles are swapped in
            // place, so the bytes keep their order. Example: 0x12345678 becomes 0x21436587.
            ByArray = BitConverter.GetBytes(UIn);

            for (idx = 0; idx <= 3; idx++)
            {
                ByArray[idx] = SWAPNibbles(ByArray[idx]);
            }

            ROut = BitConverter.ToUInt32(ByArray, 0);
            return ROut;
        }

        /// <summary>
        /// Converts UINT32 value as decimal into the size that the respective raw Data Field should have when stored on ROM
        /// </summary>
        /// <param name="Decml"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private uint ConvertToBCD(uint Decml)
        {
            uint tmpVal;
            uint RVal;
            int Cnt;

            Cnt = 0;
            tmpVal = Decml;
            RVal = 0;
            // Allows at most 8 decimal digits. Higher digits of a larger value are dropped.
            // Example: 1234 becomes 0x1234.
            while (tmpVal != 0 && Cnt <= 28)  // limit the shifting so (Bit Pointer) + NibbleSize bits later is within the size of a UINT32 variable
            {
                RVal |= (UInt32)((tmpVal % 10) << Cnt);
                tmpVal = tmpVal / 10;
                Cnt = Cnt + 4;  // add a nibble size
            }

            return RVal;
        }

        /// <summary>
        /// Converts a UINT32 number treated as a BCD value, into a UINT32 of the decimal value it represents
        /// </summary>
        /// <param name="BCD"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private uint ConvertBCD_UINT32ToUINT32(uint BCD)
        {
            uint accum;
            uint tmpVal;

            accum = 0;
            tmpVal = BCD;
            for (int CntVar = 0; CntVar < 8; CntVar++)
            {
                accum *= 10;
                // Reads nibbles from the highest one down and builds the decimal value. Example:
                // 0x00001234 gives 1234. A nibble above 9 is added as is, so it gives a value that
                // is not a decimal reading.
                accum += (tmpVal & ((uint)0xF << 28)) >> 28;
                tmpVal <<= 4;
            }

            return accum;
        }

        /// <summary>
        /// Converts the Unique ID from its decimal value to the raw ROM value
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private uint ConvertToRawUniqueID(UInt32 uniqueID)
        {
            uint RUid;

            RUid = ConvertToBCD(uniqueID);
            // On the ROM each byte stores its low decimal digit in the high nibble. Example: 1234
            // becomes BCD 0x1234, which is stored as 0x2143.
            RUid = SWAPNibblesOfUINT32(RUid);

            return RUid;
        }

        /// <summary>
        /// Converts the raw Unique ID from raw ROM value to its decimal value
        /// </summary>
        /// <param name="rawID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private uint ConvertFromRawUniqueID(uint rawID)
        {
            uint RUid;

            RUid = SWAPNibblesOfUINT32(rawID);
            RUid = ConvertBCD_UINT32ToUINT32(RUid);

            return RUid;
        }

        /// <summary>
        /// converts a version number from it's Decimal value to a raw ROM Field value
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private Byte ConvertToRawVersionNumber(uint Version)
        {
            Version = ConvertToBCD(Version);
            Version = SWAPNibblesOfUINT32(Version);
            // Only the low byte is kept, so versions from 0 to 99 fit. Example: 23 becomes BCD
            // 0x23, which is stored as 0x32.
            return (Byte)(Version & 0xFF);
        }

        /// <summary>
        /// Converts a raw ROM Field value into it's version number decimal value
        /// </summary>
        /// <param name="rawVersion"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private uint ConvertFromRawVersionNumber(Byte rawVersion)
        {
            uint RUVer;

            RUVer = SWAPNibblesOfUINT32(rawVersion);
            RUVer = ConvertBCD_UINT32ToUINT32(RUVer);

            return RUVer;
        }

        private OBE6_CmdResponse.eOneWireChannel locCurrentChannel = OBE6_CmdResponse.eOneWireChannel.InternalFront;

        /// <summary>
        /// a structure containing all the data fields from the ROMs
        /// </summary>
        /// <remarks></remarks>
        private struct sOneWireInformation
        {
            public OBE6_CmdResponse.eOneWireChannel OneWireChannel;
            public bool present;
            public int ComboIndex;
            public string EnglishName;
            public string szUniqueID;
            public uint rawUniqueID;
            public uint UniqueID;
            public Byte rawVersion;
            public uint MajorVersionNumber;
            public uint MinorVersionNumber;
            public Byte[] rawData;
        }

        /// <summary>
        /// One data block per channel, indexed by the numeric value of eOneWireChannel. rawData is
        /// null until Initialise is called, and the setters that write to it throw before then.
        /// </summary>
        private sOneWireInformation[] OneWireInformation = new sOneWireInformation[NumberOfChannels];

        /// <summary>
        /// Writes the Unique ID into the raw data block
        /// </summary>
        /// <param name="UniqueID"></param>
        private void PutRawUniqueIDinArray(UInt32 UniqueID)
        {
            byte[] rawBytes = new byte[4];

            rawBytes = BitConverter.GetBytes(UniqueID);
            // Copies 4 bytes to offsets 27 to 30 in the platform's byte order.
            rawBytes.CopyTo(OneWireInformation[(int)locCurrentChannel].rawData, UniqueIDOffset);
        }


        /// <summary>
        /// creates a new CRC based on the data block, and inputs the new value
        /// </summary>
        /// <remarks></remarks>
        private void DoCRC()
        {
            Byte CRCval;

            // The CRC is taken over all 32 bytes, including byte 0, which still holds the old CRC,
            // and then written into byte 0. Any field setter must call this after it changes
            // rawData.
            CRCval = GenerateOneWireCRC(OneWireInformation[(int)locCurrentChannel].rawData, OneWireMemorySize);
            OneWireInformation[(int)locCurrentChannel].rawData[0] = CRCval;
        }

        /// <summary>
        /// Getter/Setter for the combo index of the selected OneWire channel
        /// </summary>
        public int ComboIndexValue
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].ComboIndex;
            }
            set
            {
                OneWireInformation[(int)locCurrentChannel].ComboIndex = value;
            }
        }

        // --------------------------------

        /// <summary>
        /// Getter/Setter for the OneWire channel currently selected
        /// </summary>
        public OBE6_CmdResponse.eOneWireChannel CurrentChannel
        {
            get
            {
                return locCurrentChannel;
            }
            set
            {
                locCurrentChannel = value;
            }
        }

        /// <summary>
        /// Getter for the OneWire channel present flag
        /// </summary>
        public bool Present
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].present;
            }
            set
            {
                OneWireInformation[(int)locCurrentChannel].present = value;
            }
        }

        /// <summary>
        /// Getter for the OneWire English Name as a string
        /// </summary>
        public string EnglishName
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].EnglishName;
            }
            set
            {
                OneWireInformation[(int)locCurrentChannel].EnglishName = value;
            }
        }

        /// <summary>
        /// Getter/Setter for the OneWire Unique ID as a string
        /// </summary>
        public string szUniqueID
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].szUniqueID;
            }
            set
            {
                OneWireInformation[(int)locCurrentChannel].szUniqueID = value;
                // Convert.ToUInt32 throws on text that is not a number or is out of range, and at
                // that point szUniqueID has already been changed.
                OneWireInformation[(int)locCurrentChannel].UniqueID = Convert.ToUInt32(value);
                OneWireInformation[(int)locCurrentChannel].rawUniqueID = ConvertToRawUniqueID(OneWireInformation[(int)locCurrentChannel].UniqueID);
                PutRawUniqueIDinArray(OneWireInformation[(int)locCurrentChannel].rawUniqueID);
                DoCRC();
            }
        }

        /// <summary>
        /// Getter/Setter for the OneWire raw Unique ID, unconverted
        /// </summary>
        public UInt32 rawUniqueID
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].rawUniqueID;
            }
            set
            {
                OneWireInformation[(int)locCurrentChannel].rawUniqueID = value;
                // Updating the raw value also keeps the decimal and string forms in step, so all
                // three always describe the same ID.
                OneWireInformation[(int)locCurrentChannel].UniqueID = ConvertFromRawUniqueID(value);
                OneWireInformation[(int)locCurrentChannel].szUniqueID = OneWireInformation[(int)locCurrentChannel].UniqueID.ToString();
                PutRawUniqueIDinArray(OneWireInformation[(int)locCurrentChannel].rawUniqueID);
                DoCRC();
            }
        }

        /// <summary>
        /// getter/setter for the OneWire Unique ID as the initial UINT32
        /// </summary>
        public UInt32 UniqueID
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].UniqueID;
            }
            set
            {
                OneWireInformation[(int)locCurrentChannel].szUniqueID = value.ToString();
                OneWireInformation[(int)locCurrentChannel].UniqueID = value;
                OneWireInformation[(int)locCurrentChannel].rawUniqueID = ConvertToRawUniqueID(value);
                PutRawUniqueIDinArray(OneWireInformation[(int)locCurrentChannel].rawUniqueID);
                DoCRC();
            }
        }

        /// <summary>
        /// Getter/Setter for the OneWire Major Version number, Converted from Raw ROM value
        /// </summary>
        public uint MajorVersion
        {
            get { return OneWireInformation[(int)locCurrentChannel].MajorVersionNumber; }
            set
            {
                Byte VersionNumberDec;

                // assigns this major version, and calculates the raw
                OneWireInformation[(int)locCurrentChannel].MajorVersionNumber = value;
                // Major and minor are packed as major*10+minor and cut to a byte. Example: 2 and 3
                // give 23. A minor of 10 or more carries into major.
                VersionNumberDec = (Byte)(OneWireInformation[(int)locCurrentChannel].MajorVersionNumber * 10 + OneWireInformation[(int)locCurrentChannel].MinorVersionNumber);
                OneWireInformation[(int)locCurrentChannel].rawVersion = ConvertToRawVersionNumber(VersionNumberDec);

                // assigns to the raw Version the new value and re-does the CRC
                OneWireInformation[(int)locCurrentChannel].rawData[VersionNumberOffset] = OneWireInformation[(int)locCurrentChannel].rawVersion;
                DoCRC();
            }
        }

        /// <summary>
        /// Getter/Setter for the OneWire Minor Version number, Converted from Raw ROM value
        /// </summary>
        public uint MinorVersion
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].MinorVersionNumber;
            }
            set
            {
                Byte VersionNumberDec;

                // assigns this minor version, and calculates the raw
                OneWireInformation[(int)locCurrentChannel].MinorVersionNumber = value;
                VersionNumberDec = (Byte)(OneWireInformation[(int)locCurrentChannel].MajorVersionNumber * 10 + OneWireInformation[(int)locCurrentChannel].MinorVersionNumber);
                OneWireInformation[(int)locCurrentChannel].rawVersion = ConvertToRawVersionNumber(VersionNumberDec);

                // assigns to the raw Version the new value and re-does the CRC
                OneWireInformation[(int)locCurrentChannel].rawData[VersionNumberOffset] = OneWireInformation[(int)locCurrentChannel].rawVersion;
                DoCRC();
            }
        }

        /// <summary>
        /// Getter/Setter for the OneWire version number from the raw data (Byte level Bit shifted)
        /// </summary>
        public Byte rawVersion
        {
            get
            {
                return OneWireInformation[(int)locCurrentChannel].rawVersion;
            }
            set
            {
                uint VersionNumberDec;

                OneWireInformation[(int)locCurrentChannel].rawVersion = value;

                // by using the raw ROM version, we can recalculate the normal numeric versions
                VersionNumberDec = ConvertFromRawVersionNumber(value);

                OneWireInformation[(int)locCurrentChannel].MajorVersionNumber = VersionNumberDec / 10;
                OneWireInformation[(int)locCurrentChannel].MinorVersionNumber = VersionNumberDec % 10;

                // assigns to the raw Version the new value and re-does the CRC
                OneWireInformation[(int)locCurrentChannel].rawData[VersionNumberOffset] = OneWireInformation[(int)locCurrentChannel].rawVersion;
                DoCRC();
            }
        }

        /// <summary>
        /// Diagnostic command - dumps the current data fields to the console
        /// </summary>
        public void DumpChannelInfo()
        {

            Console.WriteLine("=== Current Channel Info for channel: " + CurrentChannel);
            Console.WriteLine("  Present:       " + OneWireInformation[(int)locCurrentChannel].present);
            Console.WriteLine("  szUniqueID:    " + OneWireInformation[(int)locCurrentChannel].szUniqueID);
            Console.WriteLine("  UniqueID:      " + OneWireInformation[(int)locCurrentChannel].UniqueID);
            Console.WriteLine("  rawUniqueID:   " + OneWireInformation[(int)locCurrentChannel].rawUniqueID);
            Console.WriteLine("  EnglishName:   " + OneWireInformation[(int)locCurrentChannel].EnglishName);
            Console.WriteLine("  ComboIndex:    " + OneWireInformation[(int)locCurrentChannel].ComboIndex);
            Console.WriteLine("  Major Version: " + OneWireInformation[(int)locCurrentChannel].MajorVersionNumber);
            Console.WriteLine("  Minor Version: " + OneWireInformation[(int)locCurrentChannel].MinorVersionNumber);
            Console.WriteLine("  raw Version: " + OneWireInformation[(int)locCurrentChannel].rawVersion);

        }

        /// <summary>
        /// Diagnostic command - dumps the current One Wire array to the console as hex
        /// </summary>
        public void DumpChannelArray()
        {
            // Prints 32 bytes in hex, 16 to a row.
            for (int CntVar = 0; CntVar < 32; CntVar++)
            {
                if (CntVar % 16 == 0)
                    Console.WriteLine();
                Console.Write("{0,2:X}-", OneWireInformation[(int)locCurrentChannel].rawData[CntVar]);
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Returns the raw data for a One Wire data block on the OneWire bus.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public Byte[] GetRawData()
        {
            return OneWireInformation[(int)locCurrentChannel].rawData;
        }

        /// <summary>
        /// initialises all the One Wire data fields that should always be known on class creation
        /// </summary>
        /// <remarks></remarks>
        public void Initialise()
        {
            // Must run before any field setter. Every byte is set to 0xFF, and the CRC byte is
            // only written once a field is set.
            for (OBE6_CmdResponse.eOneWireChannel CntVar = OBE6_CmdResponse.eOneWireChannel.InternalFront; (int)CntVar < NumberOfChannels; CntVar++)
            {
                OneWireInformation[(int)CntVar].ComboIndex = -1;
                OneWireInformation[(int)CntVar].present = false;
                OneWireInformation[(int)CntVar].OneWireChannel = CntVar;
                OneWireInformation[(int)CntVar].szUniqueID = "";
                OneWireInformation[(int)CntVar].rawUniqueID = 0;
                OneWireInformation[(int)CntVar].EnglishName = "";
                OneWireInformation[(int)CntVar].rawVersion = 0;
                OneWireInformation[(int)CntVar].MajorVersionNumber = 0;
                OneWireInformation[(int)CntVar].MinorVersionNumber = 0;
                OneWireInformation[(int)CntVar].rawData = new byte[OneWireMemorySize];
                for (int CntVar2 = 0; CntVar2 < 32; CntVar2++)
                {
                    OneWireInformation[(int)CntVar].rawData[CntVar2] = (byte)0xFF;
                }
            }
        }
    }
}
