/*
 * Checks the byte-level rules the service jobs depend on: the One-Wire CRC and the data block's
 * packing of unique ID and version, the layout of OBE6 command frames, the parsing and checks of
 * responses, and the error text. Each test builds its bytes by hand, so the expected offsets are
 * the frame and image layouts themselves.
 */
using System;
using NUnit.Framework;
using OBE6_CmdResponse;
using OneWire;

namespace ServiceApplication.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the One-Wire image's CRC, BCD unique ID and version byte, the
    /// OBE6 frames and the error text.
    /// </summary>
    [TestFixture]
    public class RuleTests
    {
        [Test]
        public void CrcSkipsByteZeroAndCoversTheRest()
        {
            // Byte 0 is the CRC slot, so changing it leaves the CRC as it was, while changing the
            // last byte alters it.
            byte[] data = { 0x00, (byte)'1', (byte)'2', (byte)'3', (byte)'4', (byte)'5', (byte)'6', (byte)'7', (byte)'8' };
            OneWireCRC crc = new OneWireCRC();
            Assert.AreEqual(0x25, crc.GenerateOneWireCRC(data, 9));
            data[0] = 0x77;
            Assert.AreEqual(0x25, crc.GenerateOneWireCRC(data, 9));
            data[8] = (byte)'9';
            Assert.AreNotEqual(0x25, crc.GenerateOneWireCRC(data, 9));
        }

        [Test]
        public void UniqueIdIsNibbleSwappedBcdAndVersionIsOneByte()
        {
            OneWireDataBlock block = new OneWireDataBlock();
            block.Initialise();
            block.UniqueID = 12345678;
            block.MajorVersion = 2;
            block.MinorVersion = 3;
            byte[] image = block.GetRawData();
            // 12345678 is stored low digits first with each byte's nibbles swapped, so 78 gives
            // 0x87, down to 12 giving 0x21; version 2.3 packs major into the low nibble and minor
            // into the high one, giving 0x32.
            CollectionAssert.AreEqual(new byte[] { 0x87, 0x65, 0x43, 0x21, 0x32 }, new[] { image[27], image[28], image[29], image[30], image[31] });
            Assert.AreEqual(0x18, image[0]);

            // Reading back, 0x510 is bytes 0x10 and 0x05, which swap to 01 and 50 and read as
            // 5001; 0x54 gives major 4 and minor 5.
            block.rawUniqueID = 0x00000510;
            block.rawVersion = 0x54;
            Assert.AreEqual(5001, block.UniqueID);
            Assert.AreEqual(4, block.MajorVersion);
            Assert.AreEqual(5, block.MinorVersion);
            // Byte 0 of the image holds the CRC of the 32-byte image.
            Assert.AreEqual(new OneWireCRC().GenerateOneWireCRC(image, 32), image[0]);
        }

        [Test]
        public void CommandFramesCarryIdLengthAndPayload()
        {
            OBE_CMD_GetInstrumentSettings settings = new OBE_CMD_GetInstrumentSettings();
            settings.AddParameter(PARAM_ID.PARAM_TIME_METER_MINUTES, 3);
            // Command ID 0x6005 low byte first, then a 32-bit payload length of 8, then the
            // parameter's ID and value as 32-bit words.
            CollectionAssert.AreEqual(new byte[] { 0x05, 0x60, 8, 0, 0, 0, 62, 0, 0, 0, 3, 0, 0, 0 }, settings.GetRawCommandBytes());

            OBE_CMD_ProgramOneWireEEPROM program = new OBE_CMD_ProgramOneWireEEPROM();
            program.SelectedOneWireChannel = eOneWireChannel.External2;
            program.SetRawData(new byte[] { 0xAB }, 31);
            byte[] frame = program.GetRawCommandBytes();
            // 46 is a 6-byte header plus 40 bytes of payload.
            Assert.AreEqual(46, frame.Length);
            Assert.AreEqual(40, BitConverter.ToUInt32(frame, 2));
            Assert.AreEqual((byte)eOneWireChannel.External2, frame[6]);
            // Channel at 6 and image length at 10: one byte written at offset 31 makes the length
            // 32, and that byte lands at 14 + 31 = 45.
            Assert.AreEqual(32, frame[10]);
            Assert.AreEqual(0xAB, frame[45]);

            OBE_CMD_StoreSerialNumberToFLASH serial = new OBE_CMD_StoreSerialNumberToFLASH();
            serial.SerialNumber = new string('S', 40);
            frame = serial.GetRawCommandBytes();
            // Not all 40 characters fit: the frame is 38 bytes and its last byte is zero.
            Assert.AreEqual(38, frame.Length);
            Assert.AreEqual(0, frame[37]);
        }

        [Test]
        public void ResponsesAreParsedFromTheirHeaderAndPayload()
        {
            byte[] reply = { 0x14, 0x68, 2, 0, 0, 0, 0x89, 0x13, 0, 0, 7, 8 };
            OBE_RSP_GetAll_FLASHParams flash = new OBE_RSP_GetAll_FLASHParams(reply);
            // Header: ID 0x6814 low byte first, payload length 2, then a 32-bit completion code,
            // then the payload.
            Assert.AreEqual(0x6814, flash.CommandId);
            Assert.AreEqual((uint)ErrorLabels.ERROR_MESSAGE_LENGTH, flash.CompletionCode);
            CollectionAssert.AreEqual(new byte[] { 7, 8 }, flash.GetFLASHRawDataBlob());

            reply[2] = 3;
            // A length of 3 with only 2 payload bytes is refused, and 9 bytes are too short for
            // the 10-byte header.
            Assert.Throws<Exception>(delegate { new OBEResponse(reply); });
            Assert.Throws<ArgumentException>(delegate { new OBEResponse(new byte[9]); });

            // Two hardware item records after the sub-command and count: the first present with
            // data, the second absent.
            byte[] items = new byte[10 + 8 + 2 * 120];
            items[2] = (byte)(items.Length - 10);
            // The device count sits at 14, after the 10-byte header and 4 bytes of sub-command;
            // the first record starts at 18, with its present flag there, the unique ID at 22 and
            // the type at 30.
            items[14] = 2;
            items[18] = 1;
            items[22] = 0x39;
            items[30] = (byte)HW_DEVICE_TYPES.DevBeamSplitter;
            items[10 + 124] = 0xFF;
            OBE_RSP_ManageHWItems list = new OBE_RSP_ManageHWItems(items);
            Assert.AreEqual(2, list.NumberOfDevices);
            Assert.IsTrue(list.Present);
            Assert.AreEqual(0x39, list.UniqueID);
            Assert.AreEqual(HW_DEVICE_TYPES.DevBeamSplitter, list.HWDeviceTypes);
            // The second record starts at 138, where the present flag was left 0.
            list.SetCurrentDevice = 1;
            Assert.IsFalse(list.Present);
        }

        [Test]
        public void ErrorTextNamesTheCodeUnlessSuccess()
        {
            cDoCmds doCmds = new cDoCmds();
            // A failure gives the message, a newline and the label's name with its code in
            // brackets; success gives the message alone.
            Assert.AreEqual("Reading:\nError = (USB_GET_TIME_METERS_FAILED[4003])", doCmds.GetErrorString("Reading", ErrorLabels.USB_GET_TIME_METERS_FAILED, false));
            Assert.AreEqual("Reading", doCmds.GetErrorString("Reading", ErrorLabels.SUCCESS, false));
        }
    }
}
