/*
 * Exercises the service application's command layer against an instrument whose answers come from
 * a settings file. Setup writes that file into a fresh temporary folder, names it through
 * HardwareConfigClass.SettingsVariable and connects a cDoCmds; teardown closes the connection,
 * clears the variable and deletes the folder. Each test then sends commands through cDoCmds and
 * checks that the answers reflect either the file or values written earlier in the same test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;
using NUnit.Framework;
using OBE6_CmdResponse;
using OneWire;
using Peltetec.FTIR.AccessoryRecognition;

namespace ServiceApplication.Tests
{
    /// <summary>
    /// The Service Application's jobs, through 026 and 027 on the electronics' stand-in.
    /// </summary>
    [TestFixture]
    public class ServiceApplicationTests
    {
        private string folder;
        private cDoCmds doCmds;

        [SetUp]
        public void SetUp()
        {
            // A GUID makes each test's folder new, so nothing written by an earlier test is seen.
            folder = Path.Combine(Path.GetTempPath(), "ServiceApplication.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string settings = Path.Combine(folder, "vortex-hardware.txt");
            // Two hardware items, a +12 V reading of 14, step-scan capability and a serial number;
            // the tests read these back.
            File.WriteAllLines(settings, new[]
            {
                "Item = SpectroHardware_Detector, HIS_WIRE_INT_DET1, 2001",
                "Item = SpectroHardware_Accessory, HIS_WIRE_SAMP_COMP, 5001",
                "Pos_12Volts = 14",
                "StepScanCapable = 1",
                "SerialNumber = SN-0042"
            });
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, settings);
            doCmds = new cDoCmds();
            // The connection must succeed before any command is sent.
            Assert.IsTrue(doCmds.AttemptToConnectToInstrument());
        }

        [TearDown]
        public void TearDown()
        {
            doCmds.CloseUSB();
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, null);
            Directory.Delete(folder, true);
        }

        [Test]
        public void DownloadShowsTheUpdateFormWhileTheInstrumentTakesTheFirmware()
        {
            string firmware = Path.Combine(folder, "firmware");
            Directory.CreateDirectory(firmware);
            File.WriteAllText(Path.Combine(firmware, "main.bin"), "image");
            // A known write time, which the instrument later reports as the main firmware's
            // date-time.
            File.SetLastWriteTime(Path.Combine(firmware, "main.bin"), new DateTime(2020, 5, 6, 7, 8, 9));
            MainForm form = Program.CreateMainForm(doCmds);
            form.Show();
            var visible = new List<bool>();
            // Records each show and hide of the update form, so one download adds true then false.
            form.UpdateForm.VisibleChanged += delegate { visible.Add(form.UpdateForm.Visible); };
            string previous = Environment.CurrentDirectory;
            try
            {
                // What selecting the folder does.
                Environment.CurrentDirectory = firmware;
                form.BtnDownloadEnable = true;
                // A second download on the same form runs as the first did.
                for (int download = 1; download <= 2; download++)
                {
                    form.DownloadButton.PerformClick();
                    // Waits up to 20 seconds per download, pumping messages, until that download's
                    // show and hide are both recorded.
                    DateTime deadline = DateTime.Now.AddSeconds(20);
                    while (visible.Count < 2 * download && DateTime.Now < deadline)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                }
            }
            finally
            {
                // Restored in finally so later tests do not run inside the firmware folder.
                Environment.CurrentDirectory = previous;
                form.Close();
            }
            CollectionAssert.AreEqual(new[] { true, false, true, false }, visible);
            sInstrumentInfo info;
            Assert.AreEqual(0, doCmds.DoCommandGetInstrumentInfo(out info));
            // Reported as yyyy-MM-dd HH:mm:ss, taken from the file's write time.
            Assert.AreEqual("2020-05-06 07:08:09", info.MainFirmwareDateTime);
        }

        [Test]
        public void CommandsAreAnsweredFromWhatWasSentOrStored()
        {
            sInstrumentInfo info;
            Assert.AreEqual(0, doCmds.DoCommandGetInstrumentInfo(out info));
            Assert.AreEqual("SN-0042", info.SerialNumber);
            // Writing the serial to FLASH changes what instrument info reports afterwards.
            Assert.AreEqual(0, doCmds.DoWriteSerialNumberToFLASH("SN-0077"));
            doCmds.DoCommandGetInstrumentInfo(out info);
            Assert.AreEqual("SN-0077", info.SerialNumber);

            bool stepScan;
            Assert.AreEqual(0, doCmds.DoCmdGetStepScanCapability(out stepScan));
            Assert.IsTrue(stepScan);

            uint minutes;
            // Only the fourth value is flagged, so only the MIR source meter is stored, as 44; the
            // unflagged instrument meter stays 0.
            Assert.AreEqual(0, doCmds.DoCmdWriteTimeMetersToInstrument(new uint[] { 11, 22, 33, 44, 55 }, new[] { false, false, false, true, false }));
            doCmds.DoCmdGetATimeMeterFromInstrument(eTIME_METER_TYPE.eMIRSource, out minutes);
            Assert.AreEqual(44, minutes);
            doCmds.DoCmdGetATimeMeterFromInstrument(eTIME_METER_TYPE.eInstrument, out minutes);
            Assert.AreEqual(0, minutes);

            uint error;
            // The FLASH parameter block round-trips raw bytes unchanged.
            Assert.AreEqual(0, doCmds.DoCmdWriteRawDataToFLASHParameterBlock(new byte[] { 1, 2, 3 }));
            CollectionAssert.AreEqual(new byte[] { 1, 2, 3 }, doCmds.DoCmdReadRawDataFromFLASHParameterBlock(out error));

            uint items;
            Assert.AreEqual(0, doCmds.DoCmdGetNumberHWItems(out items));
            // Two, one for each Item line in the settings file.
            Assert.AreEqual(2, items);

            sDIAG_ANALOG_CHANNEL adc;
            Assert.AreEqual(0, doCmds.GetADCChannelInfo(teHWDiagAnalogChannel.ePOS_12V_SENSE, out adc));
            // The file's 14 reads as 14000, and the range check marks it as too high.
            Assert.AreEqual(14000, adc.Value);
            Assert.AreEqual(ErrorLabels.ERROR_STATUS_POS_12V_VOLTAGE_TOO_HIGH, adc.RangeError);
        }

        [Test]
        public void AccessoryImageFromTheCatalogueIsProgrammed()
        {
            // The catalogue as the accessory list writes it.
            string catalogue = Path.Combine(folder, "AccessoryList.xml");
            AccessoryList list = new AccessoryList();
            // The list is emptied first so the catalogue holds only the two entries added here.
            while (list.Count > 0)
            {
                list.RemoveAt(0);
            }
            list.Add(new Accessory { UniqueId = 1001, ComponentType = AccessoryType.Source, EnglishName = "Mid-IR Source" });
            list.Add(new Accessory { UniqueId = 5001, ComponentType = AccessoryType.SampleCompartmentAccessory, EnglishName = "Diamond ATR" });
            list.Save(catalogue);

            cOneWireXMLList accessories = new cOneWireXMLList();
            Assert.IsTrue(accessories.GetAccessoryXMLFile(catalogue));
            Assert.AreEqual("5001", accessories.GetUniqueIDForEnglishName("Diamond ATR"));
            // Only the sample-compartment accessory is given an ID; the source gets null.
            Assert.IsNull(accessories.GetUniqueIDForEnglishName("Mid-IR Source"));

            OneWireDataBlock block = new OneWireDataBlock();
            block.Initialise();
            block.CurrentChannel = eOneWireChannel.Sample;
            block.szUniqueID = accessories.GetUniqueIDForEnglishName("Diamond ATR");
            block.MajorVersion = 1;
            // Programs the image on the Sample channel.
            Assert.AreEqual(0, doCmds.DoCmdRawProgramOneWireDevice(block.CurrentChannel, block.GetRawData()));

            uint error;
            OBE_RSP_ManageHWItems items = new OBE_RSP_ManageHWItems(doCmds.DoCmdReadRawHWItems(out error));
            // The second item, from the settings file's accessory line, now carries the programmed
            // image and its ID.
            items.SetCurrentDevice = 1;
            Assert.AreEqual(HW_DEVICE_TYPES.DevDetector5, items.HWDeviceTypes);
            Assert.AreEqual(5001, items.UniqueID);
            CollectionAssert.AreEqual(block.GetRawData(), items.DeviceData);
        }

        [Test]
        public void UnknownCommandAndInvalidMeterAreRefused()
        {
            byte[] reply;
            // Command 0x6099 with no payload; the reply's ID is the request's with 0x0800 added,
            // which gives 0x6899.
            doCmds.InstSendAndReceiveMessage(new byte[] { 0x99, 0x60, 0, 0, 0, 0 }, out reply);
            OBEResponse response = new OBEResponse(reply);
            Assert.AreEqual(0x6899, response.CommandId);
            Assert.AreEqual((uint)ErrorLabels.ERROR_UNKNOWN_COMMAND, response.CompletionCode);

            // The write loops over every value given, so a sixth (the end slot) reaches the instrument.
            uint result = doCmds.DoCmdWriteTimeMetersToInstrument(new uint[6], new[] { false, false, false, false, false, true });
            Assert.AreEqual((uint)ErrorLabels.ERR_FLASH_INVALID_TIME_METER_SLOT, result);
            // The failure is also kept as the last error text.
            StringAssert.Contains("ERR_FLASH_INVALID_TIME_METER_SLOT[7011]", doCmds.GetLastErrorString);
        }
    }
}
