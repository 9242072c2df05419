using System;
using OBE6_CmdResponse;
using OneWire;

namespace ServiceExample
{
    /// <summary>
    /// Shows the Service Application's library classes on the instrument: reads the time meters
    /// into cTimeMeters and writes one back, reads the hardware items, and builds the One-Wire
    /// image of the sample compartment's accessory, named from the catalogue, and programs it.
    /// Argument: the catalogue (else AccessoryList.xml in the Resolutions folder).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            cDoCmds doCmds = new cDoCmds();
            if (!doCmds.AttemptToConnectToInstrument())
            {
                Console.WriteLine(doCmds.GetLastErrorString);
                return 1;
            }

            // Time meters: read each, then add an hour to the laser's and write that one back.
            cTimeMeters meters = new cTimeMeters();
            uint minutes;
            for (eTIME_METER_TYPE type = eTIME_METER_TYPE.eInstrument; type < eTIME_METER_TYPE.eMaxType; type++)
            {
                doCmds.DoCmdGetATimeMeterFromInstrument(type, out minutes);
                meters.SetMeterTime(type, minutes);
            }
            meters.ResetMeterChangedFlags();
            meters.SetMeterTime(eTIME_METER_TYPE.eMonoLaser, meters.GetMeterTime(eTIME_METER_TYPE.eMonoLaser) + 60);
            uint[] values = new uint[(int)eTIME_METER_TYPE.eMaxType];
            bool[] changed = new bool[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = meters.GetMeterTime(i);
                changed[i] = meters.HasMeterChanged(i);
            }
            doCmds.DoCmdWriteTimeMetersToInstrument(values, changed);
            for (eTIME_METER_TYPE type = eTIME_METER_TYPE.eInstrument; type < eTIME_METER_TYPE.eMaxType; type++)
            {
                doCmds.DoCmdGetATimeMeterFromInstrument(type, out minutes);
                sWeeksDaysHours time = new sWeeksDaysHours();
                time.TotalMinutes = minutes;
                Console.WriteLine("{0}: {1} min = {2} weeks {3} days {4} hours", meters.GetMeterLabel(type), minutes, time.Weeks, time.Days, time.Hours);
            }

            // The hardware items; the accessory in the sample compartment is a One-Wire device.
            uint error;
            OBE_RSP_ManageHWItems items = new OBE_RSP_ManageHWItems(doCmds.DoCmdReadRawHWItems(out error));
            uint sampleId = 0;
            for (uint i = 0; i < items.NumberOfDevices; i++)
            {
                items.SetCurrentDevice = i;
                Console.WriteLine("{0}: present {1}, unique ID {2}, {3} data bytes", items.HWDeviceTypes, items.Present, items.UniqueID, items.DeviceDataLength);
                if (items.HWDeviceTypes == (HW_DEVICE_TYPES)eOneWireChannel.Sample)
                {
                    sampleId = items.UniqueID;
                }
            }

            // Its One-Wire image, named from the catalogue, programmed into the sample channel.
            string catalogue = args.Length > 0 ? args[0] : new cDefaultPaths().ResolutionsFolder + "\\AccessoryList.xml";
            cOneWireXMLList accessories = new cOneWireXMLList();
            if (!accessories.GetAccessoryXMLFile(catalogue))
            {
                Console.WriteLine(accessories.LastError);
                return 1;
            }
            OneWireDataBlock block = new OneWireDataBlock();
            block.Initialise();
            block.CurrentChannel = eOneWireChannel.Sample;
            block.UniqueID = sampleId;
            block.EnglishName = accessories.GetEnglishNameForUniqueID(block.szUniqueID);
            block.MajorVersion = 1;
            block.MinorVersion = 0;
            block.DumpChannelInfo();
            block.DumpChannelArray();
            error |= doCmds.DoCmdRawProgramOneWireDevice(block.CurrentChannel, block.GetRawData());
            doCmds.CloseUSB();
            return error == 0 ? 0 : 1;
        }
    }
}
