// Stand-in for the instrument electronics' COM library (VORTEXHARDWARELib): its OBE6 command
// channel, Write_CMD_And_Read_Result, which OBE6_CmdResponse (027) talks through, and the firmware
// upgrade command. A command arrives as its id and its payload bytes, one byte per DataItem; the
// answer is the reply payload only (the caller frames it with id + 0x800, length and completion
// code 0). A refused command throws a COMException whose HRESULT carries the instrument's error
// number in its low 16 bits, as the COM server does. What is written (time meters, FLASH parameter
// block, One-Wire images, serial number, firmware) is kept by this object, i.e. for one connection;
// the hardware items, the readings and the serial number start from the settings file
// (HardwareConfig.cs), `StepScanCapable = 1` there makes the instrument step-scan capable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Interop.VORTEXHARDWARELib
{
    public partial class HardwareConfigClass
    {
        // The instrument's error numbers that the answers use.
        private const int UnknownCommand = 5000, MessageLength = 5001, UnknownParameter = 5003,
            UnknownAdcChannel = 5056, BadDeviceSelection = 5057, FlashError = 7006,
            InvalidTimeMeterSlot = 7011, RangeErrorBase = 12000;
        // Parameter ids of the settings command.
        private const int TimeMeterMinutes = 62, StepScanCapable = 127;
        private const int TimeMeterCount = 5, OneWireChannels = 5, TextSize = 32, ItemDataSize = 100, NoDeviceType = 20;

        private readonly uint[] timeMeters = new uint[TimeMeterCount];
        private readonly byte[][] oneWireImages = new byte[OneWireChannels][];
        private byte[] flashParameters = ErasedFlash();
        private string storedSerialNumber;
        private string mainFirmwareDate = "";

        /// <summary>
        /// Answers one OBE6 command: fills response with the reply payload and sets responseSize.
        /// </summary>
        public void Write_CMD_And_Read_Result(ushort commandId, DataItem[] command, uint commandSize,
            DataItem[] response, uint responseCapacity, ref uint responseSize, uint timeoutMilliseconds)
        {
            byte[] request = new byte[commandSize];
            for (int i = 0; i < request.Length; i++)
            {
                request[i] = (byte)command[i].Data;
            }
            byte[] answer = Answer(commandId, request);
            if (answer.Length > responseCapacity)
            {
                throw Refusal(MessageLength);
            }
            for (int i = 0; i < answer.Length; i++)
            {
                response[i].Data = answer[i];
            }
            responseSize = (uint)answer.Length;
        }

        private byte[] Answer(ushort commandId, byte[] request)
        {
            var reply = new List<byte>();
            switch (commandId)
            {
                case 0x6001: // instrument information
                    InstrumentInformation(reply);
                    break;
                case 0x6005: // read settings: (parameter id, argument) pairs, answered as (id, value)
                    for (int i = 0; i < request.Length; i += 8)
                    {
                        int id = Word(request, i);
                        Add(reply, id);
                        Add(reply, Setting(id, Word(request, i + 4)));
                    }
                    break;
                case 0x600F: // hardware items: number, or number and list
                    HardwareItems(Word(request, 0), reply);
                    break;
                case 0x6013: // write time meters: (meter, minutes) pairs
                    for (int i = 0; i < request.Length; i += 8)
                    {
                        timeMeters[MeterSlot(Word(request, i))] = (uint)Word(request, i + 4);
                    }
                    break;
                case 0x6014: // read the FLASH parameter block
                    reply.AddRange(flashParameters);
                    break;
                case 0x6015: // write the FLASH parameter block
                    flashParameters = request;
                    break;
                case 0x6017: // program a One-Wire EEPROM: channel, memory size, image
                    int channel = Word(request, 0);
                    if (channel < 0 || channel >= OneWireChannels)
                    {
                        throw Refusal(BadDeviceSelection);
                    }
                    int size = Word(request, 4);
                    if (8 + size > request.Length)
                    {
                        throw Refusal(MessageLength);
                    }
                    oneWireImages[channel] = new byte[size];
                    Array.Copy(request, 8, oneWireImages[channel], 0, size);
                    break;
                case 0x6020: // store the serial number, zero-terminated
                    string text = Encoding.UTF8.GetString(request);
                    storedSerialNumber = text.Substring(0, (text + "\0").IndexOf('\0'));
                    break;
                case 0x6026: // one ADC channel: value, upper and lower limit, range error
                    AdcChannel(Word(request, 0), reply);
                    break;
                default:
                    throw Refusal(UnknownCommand);
            }
            return reply.ToArray();
        }

        private uint Setting(int id, int argument)
        {
            switch (id)
            {
                case TimeMeterMinutes:
                    return timeMeters[MeterSlot(argument)];
                case StepScanCapable:
                    return uint.Parse(Value("StepScanCapable", "0"), CultureInfo.InvariantCulture);
                default:
                    throw Refusal(UnknownParameter);
            }
        }

        private static int MeterSlot(int meter)
        {
            if (meter < 0 || meter >= TimeMeterCount)
            {
                throw Refusal(InvalidTimeMeterSlot);
            }
            return meter;
        }

        /// <summary>
        /// Nine (index, number) pairs, then five texts of 32 bytes, each after its length word.
        /// </summary>
        private void InstrumentInformation(List<byte> reply)
        {
            // Message interface, digital board, main board, boot, main, servo, FPGA versions, main and servo builds.
            uint[] numbers = { 6, 1, 1, 1, 1, 1, 1, 0, 0 };
            for (int i = 0; i < numbers.Length; i++)
            {
                Add(reply, i);
                Add(reply, numbers[i]);
            }
            string serialNumber = storedSerialNumber ?? Value("SerialNumber", "VORTEX0001");
            foreach (string text in new[] { "", mainFirmwareDate, "", "", serialNumber })
            {
                Add(reply, TextSize);
                byte[] field = new byte[TextSize];
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                Array.Copy(bytes, field, Math.Min(bytes.Length, TextSize - 1));
                reply.AddRange(field);
            }
        }

        /// <summary>
        /// Sub-command and number of items, then (sub-command 1) one 120-byte record per item:
        /// present, unique ID, detection mode (One-Wire), device type, data length, 100 data bytes.
        /// A detector's data is the image last programmed into its One-Wire channel.
        /// </summary>
        private void HardwareItems(int subCommand, List<byte> reply)
        {
            int count = 0;
            GetNumberOfHardwareItems(ref count);
            var items = new HardwareItem[count];
            GetHardwareItems(items, ref count);
            Add(reply, subCommand);
            Add(reply, count);
            if (subCommand == 0)
            {
                return;
            }
            if (subCommand != 1)
            {
                throw Refusal(UnknownParameter);
            }
            foreach (HardwareItem item in items)
            {
                int device = DeviceType(item);
                byte[] data = device < OneWireChannels && oneWireImages[device] != null ? oneWireImages[device] : new byte[0];
                Add(reply, 1);
                Add(reply, item.UniqueId);
                Add(reply, 0);
                Add(reply, device);
                Add(reply, data.Length);
                reply.AddRange(data);
                reply.AddRange(new byte[ItemDataSize - data.Length]);
            }
        }

        /// <summary>
        /// The OBE6 device type: detectors 1-8 (0-7; the One-Wire channels are the first five),
        /// beam splitter 8, NIR 9 and MIR 10 source, apertures 11-12, detector, source, right, left
        /// and rear flipper 13-17, bearing 18, attenuator 19.
        /// </summary>
        private static int DeviceType(HardwareItem item)
        {
            switch (item.Type)
            {
                case SpectrometerHardwareType.SpectroHardware_BeamSplitter: return 8;
                case SpectrometerHardwareType.SpectroHardware_NIRSource: return 9;
                case SpectrometerHardwareType.SpectroHardware_MIRSource: return 10;
                case SpectrometerHardwareType.SpectroHardware_Aperture: return item.HardwareLocation == WireLocation.HIS_WIRE_APT2 ? 12 : 11;
                case SpectrometerHardwareType.SpectroHardware_Bearing: return 18;
                case SpectrometerHardwareType.SpectroHardware_Attenuator: return 19;
            }
            switch (item.HardwareLocation)
            {
                case WireLocation.HIS_WIRE_INT_DET1: return 0;
                case WireLocation.HIS_WIRE_INT_DET2: return 1;
                case WireLocation.HIS_WIRE_EXT_DET1: return 2;
                case WireLocation.HIS_WIRE_EXT_DET2: return 3;
                case WireLocation.HIS_WIRE_SAMP_COMP: return 4;
                case WireLocation.VORTEX_WIRE_DET_FLIPPER: return 13;
                case WireLocation.VORTEX_WIRE_SRC_FLIPPER: return 14;
                case WireLocation.HIS_WIRE_FLIPPERRIGHT: return 15;
                case WireLocation.HIS_WIRE_FLIPPERLEFT: return 16;
                case WireLocation.VORTEX_WIRE_EMISSION_FLIPPER: return 17;
                default: return NoDeviceType;
            }
        }

        /// <summary>
        /// The reading in milli-units (mA, m°C, mV), limits 10 % either side of nominal, and the
        /// channel's too-low or too-high error (12000 + 2 x channel, + 1 when high) when outside.
        /// </summary>
        private void AdcChannel(int channel, List<byte> reply)
        {
            if (channel < 0 || channel >= 8)
            {
                throw Refusal(UnknownAdcChannel);
            }
            var status = new INSTRUMENT_STATUS();
            GetStatus(ref status);
            double[] readings =
            {
                status.MIR_Current * 1000, status.Laser_MA_SourceCurrent, status.ThermoElectricCooling * 1000,
                status.MDEGC_TemperatureSense * 1000, status.Pos_100Volts * 1000, -status.Neg_15Volts * 1000,
                status.Pos_15Volts * 1000, status.Pos_12Volts * 1000
            };
            double[] nominal = { 1500, 20, 500, 25000, 100000, 15000, 15000, 12000 };
            uint value = (uint)Math.Max(0, Math.Round(readings[channel]));
            uint upper = (uint)(nominal[channel] * 1.1);
            uint lower = (uint)(nominal[channel] * 0.9);
            Add(reply, value);
            Add(reply, upper);
            Add(reply, lower);
            Add(reply, value < lower ? RangeErrorBase + 2 * channel : value > upper ? RangeErrorBase + 2 * channel + 1 : 0);
        }

        /// <summary>
        /// Takes the firmware images from the current folder (the one the Service Application's
        /// user selected); the newest image's time becomes the main firmware's date.
        /// </summary>
        private void UpgradeFirmware()
        {
            string folder = Environment.CurrentDirectory;
            string[] images = Directory.GetFiles(folder);
            if (images.Length == 0)
            {
                throw Refusal(FlashError);
            }
            DateTime newest = DateTime.MinValue;
            foreach (string image in images)
            {
                DateTime written = File.GetLastWriteTime(image);
                newest = written > newest ? written : newest;
            }
            mainFirmwareDate = newest.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Console.WriteLine("Firmware upgraded from " + images.Length + " image(s) in " + folder);
        }

        private static int Word(byte[] request, int offset)
        {
            if (offset + 4 > request.Length)
            {
                throw Refusal(MessageLength);
            }
            return BitConverter.ToInt32(request, offset);
        }

        private static void Add(List<byte> reply, long value)
        {
            reply.AddRange(BitConverter.GetBytes((uint)value));
        }

        private static byte[] ErasedFlash()
        {
            byte[] block = new byte[256];
            for (int i = 0; i < block.Length; i++)
            {
                block[i] = 0xFF;
            }
            return block;
        }

        private static COMException Refusal(int error)
        {
            return new COMException("The instrument refused the command: error " + error, unchecked((int)0x80040000) | error);
        }
    }
}
