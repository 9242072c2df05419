// Stand-in for the instrument electronics' COM library (VORTEXHARDWARELib), which can't be had
// here: a plain class, so `new HardwareConfigClass()` works without COM. The installed hardware,
// the readings and the serial number come from a settings file that the environment variable
// VORTEX_HARDWARE_SETTINGS names, read afresh on every call; lines are `Name = value`, `#` starts
// a comment:
//   Item = <SpectrometerHardwareType>, <WireLocation>, <UniqueId>   one line per installed item
//   <INSTRUMENT_STATUS field> = <number>                             overrides a reading
//   EnumeratedStatus = ENUM_OK | ENUM_WARNING | ENUM_FAULT           overall status (ENUM_OK)
//   SerialNumber = <text>                                            (VORTEX0001)
//   Filter = <description>                                           electronic filters (NONE)
// Without the variable no hardware is installed and every reading is nominal.
// The monochromator is kept in the object, as the device keeps it while a program runs: mono gains
// A, B, R (start 1), piezo stacks (start 0, mid scale), their flash copies and the dynamic
// alignment servo (starts on). GetStatus reports them, a field named in the settings file winning.
// ReadMonos takes a scan's time and gives signals that grow with the gain and fall off as a piezo
// leaves its aligned position; DoAutoAlign steps the piezos towards those positions, raising its
// progress events, and writes its log to autoalign.txt and autoalignhistory.txt under
// %ProgramData%\Peltetec\FTIR Spectrometer. Other commands are accepted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace Interop.VORTEXHARDWARELib
{
    public interface IHardwareConfig
    {
        void GetNumberOfHardwareItems(ref int numberOfItems);
        void GetHardwareItems(HardwareItem[] items, ref int bufferSize);
        void GetEnumeratedStatus(ref ENUM_STATUS status);
        void GetStatus(ref INSTRUMENT_STATUS status);
        void GetVersioNumbers(ref VERSION_NUMBERS versionNumbers);
        void VortexHardwareCmd(VORTEXHARDWARECMDS command);
        void GetFilterList(string speed, string udr, SCANNING_MODE mode, ref uint arraySize, ref uint defaultIndex, Filter[] filters);
    }

    public partial class HardwareConfigClass : IHardwareConfig
    {
        public const string SettingsVariable = "VORTEX_HARDWARE_SETTINGS";

        /// <summary>
        /// The piezo positions (A, B, R) at which each signal peaks.
        /// </summary>
        private static readonly int[] AlignedPiezos = { 24, -16, 8 };

        private const int ScanMilliseconds = 100;
        private readonly object device = new object();
        private readonly int[] gains = { 1, 1, 1 };
        private readonly int[] piezos = { 0, 0, 0 };
        private readonly int[] flashGains = { 1, 1, 1 };
        private readonly int[] flashPiezos = { 0, 0, 0 };
        private bool dynamicAlignment = true;

        public event AutoAlignEventHandler AutoAlignLaserSignalEvent;
        public event AutoAlignEventHandler AutoAlignCourseEvent;
        public event AutoAlignEventHandler AutoAlignOptimizeEvent;
        public event AutoAlignEventHandler AutoAlignIREvent;

        public void DeviceOpen()
        {
        }

        public void DeviceClose()
        {
        }

        public void GetNumberOfHardwareItems(ref int numberOfItems)
        {
            numberOfItems = Values("Item").Count;
        }

        /// <summary>
        /// Fills at most bufferSize items and sets bufferSize to the number written.
        /// </summary>
        public void GetHardwareItems(HardwareItem[] items, ref int bufferSize)
        {
            List<string> installed = Values("Item");
            int count = Math.Min(installed.Count, Math.Min(bufferSize, items.Length));
            for (int i = 0; i < count; i++)
            {
                string[] parts = installed[i].Split(',');
                items[i].Type = (SpectrometerHardwareType)Enum.Parse(typeof(SpectrometerHardwareType), parts[0].Trim());
                items[i].HardwareLocation = (WireLocation)Enum.Parse(typeof(WireLocation), parts[1].Trim());
                items[i].UniqueId = uint.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);
            }
            bufferSize = count;
        }

        public void GetEnumeratedStatus(ref ENUM_STATUS status)
        {
            string value = Value("EnumeratedStatus", "ENUM_OK");
            status = (ENUM_STATUS)Enum.Parse(typeof(ENUM_STATUS), value);
        }

        public void GetStatus(ref INSTRUMENT_STATUS status)
        {
            object readings;
            lock (device)
            {
                readings = new INSTRUMENT_STATUS
                {
                    MIR_Current = 1.5, MIR_PowerLevel = 5,
                    Pos_12Volts = 12, Pos_100Volts = 100, Pos_15Volts = 15, Neg_15Volts = -15,
                    Laser_MA_SourceCurrent = 20, MonoGainA = gains[0], MonoGainB = gains[1], MonoGainR = gains[2],
                    CooledDetectorPresent = 1, MDEGC_TemperatureSense = 25, ThermoElectricCooling = 0.5,
                    Pos_15Volts_OK = 1, Neg_15Volts_OK = 1, Pos_12Volts_OK = 1, Pos_100Volts_OK = 1,
                    MIR_Current_Ok = 1, Laser_MA_SourceCurrent_OK = 1, MDEGC_TemperatureSense_OK = 1,
                    ThermoElectricCooling_OK = 1, GasFlow_OK = 1,
                    DynamicAlignmentEnabled = dynamicAlignment ? 1 : 0,
                    PiezoA = piezos[0], PiezoB = piezos[1], PiezoR = piezos[2],
                    PiezoAVoltage = PiezoVoltage(piezos[0]), PiezoBVoltage = PiezoVoltage(piezos[1]), PiezoRVoltage = PiezoVoltage(piezos[2]),
                    MonoActualGainA = gains[0] / 10.0, MonoActualGainB = gains[1] / 10.0, MonoActualGainR = gains[2] / 10.0,
                    FlashMonoGainA = flashGains[0], FlashMonoGainB = flashGains[1], FlashMonoGainR = flashGains[2],
                    FlashPiezoA = flashPiezos[0], FlashPiezoB = flashPiezos[1], FlashPiezoR = flashPiezos[2],
                    PhaseAngle_A = (piezos[0] - AlignedPiezos[0]) * 0.5, PhaseAngle_B = (piezos[1] - AlignedPiezos[1]) * 0.5
                };
            }
            foreach (KeyValuePair<string, string> setting in ReadSettings())
            {
                var field = typeof(INSTRUMENT_STATUS).GetField(setting.Key);
                if (field != null)
                {
                    field.SetValue(readings, Convert.ChangeType(setting.Value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            status = (INSTRUMENT_STATUS)readings;
        }

        public void GetVersioNumbers(ref VERSION_NUMBERS versionNumbers)
        {
            string serial = Value("SerialNumber", "VORTEX0001");
            versionNumbers.SerialNumberValue = new short[serial.Length];
            for (int i = 0; i < serial.Length; i++)
            {
                versionNumbers.SerialNumberValue[i] = (short)serial[i];
            }
        }

        public void VortexHardwareCmd(VORTEXHARDWARECMDS command)
        {
            if (command == VORTEXHARDWARECMDS.VORTEXHARDWARE_CMD_SoftwareUpgrade) UpgradeFirmware();
            lock (device)
            {
                switch (command)
                {
                    case VORTEXHARDWARECMDS.VHC_SAVEMONOGAINSTOFLASH:
                        gains.CopyTo(flashGains, 0);
                        break;
                    case VORTEXHARDWARECMDS.VHC_RECALLMONOGAINSFROMFLASH:
                        flashGains.CopyTo(gains, 0);
                        break;
                    case VORTEXHARDWARECMDS.VHC_SAVEPIEZOSTOFLASH:
                        piezos.CopyTo(flashPiezos, 0);
                        break;
                    case VORTEXHARDWARECMDS.VHC_RECALLPIEZOSFROMFLASH:
                        flashPiezos.CopyTo(piezos, 0);
                        break;
                    case VORTEXHARDWARECMDS.VORTEXHARDWARECMDS_POWER_OFF:
                        dynamicAlignment = false;
                        break;
                    case VORTEXHARDWARECMDS.VORTEXHARDWARECMDS_ENABLE_HIGH_POWERLOOP:
                        dynamicAlignment = true;
                        break;
                }
            }
        }

        /// <summary>
        /// The gain the slider shows: channel A's, as GetStatus reports it.
        /// </summary>
        public void GetMonoGain(ref uint gain)
        {
            INSTRUMENT_STATUS status = new INSTRUMENT_STATUS();
            GetStatus(ref status);
            gain = (uint)status.MonoGainA;
        }

        public void SetAllMonoGains(uint gain)
        {
            SetMonoGains(gain, gain, gain);
        }

        public void SetMonoGains(uint gainA, uint gainB, uint gainR)
        {
            lock (device)
            {
                gains[0] = (int)gainA;
                gains[1] = (int)gainB;
                gains[2] = (int)gainR;
            }
        }

        /// <summary>
        /// Sets the three gains to their mean.
        /// </summary>
        public void SetMonoGainsEqual()
        {
            lock (device)
            {
                int mean = (gains[0] + gains[1] + gains[2] + 1) / 3;
                gains[0] = gains[1] = gains[2] = mean;
            }
        }

        /// <summary>
        /// Moves the piezo stacks to mid scale.
        /// </summary>
        public void SetDefaultPiezos()
        {
            SetPiezos(0, 0, 0);
        }

        public void SetPiezos(int piezoA, int piezoB, int piezoR)
        {
            lock (device)
            {
                piezos[0] = piezoA;
                piezos[1] = piezoB;
                piezos[2] = piezoR;
            }
        }

        /// <summary>
        /// One scan: each signal is 4 per unit of gain at its aligned piezo position and falls off
        /// as the piezo leaves it.
        /// </summary>
        public void ReadMonos(ref MONO_SCANS monoScans)
        {
            Thread.Sleep(ScanMilliseconds);
            INSTRUMENT_STATUS status = new INSTRUMENT_STATUS();
            GetStatus(ref status);
            monoScans.MonoA = status.MonoGainA * 4 * Response(status.PiezoA, 0);
            monoScans.MonoB = status.MonoGainB * 4 * Response(status.PiezoB, 1);
            monoScans.MonoR = status.MonoGainR * 4 * Response(status.PiezoR, 2);
        }

        /// <summary>
        /// Laser align: signal level, then coarse steps of 8 and fine steps of 1. IR align: steps of 2.
        /// Full auto does both. At each step every piezo moves to whichever of here and one step
        /// either side gives the strongest signal.
        /// </summary>
        public void DoAutoAlign(ALIGNMODE mode)
        {
            var log = new StringBuilder();
            log.AppendLine("Auto align " + mode + " started " + DateTime.Now.ToString(CultureInfo.InvariantCulture));
            if (mode != ALIGNMODE.ALIGNMODE_IR)
            {
                Step(AutoAlignLaserSignalEvent, "Laser signal level", 0, 1, log);
                Step(AutoAlignCourseEvent, "Laser course alignment", 8, 4, log);
                Step(AutoAlignOptimizeEvent, "Laser fine alignment", 1, 4, log);
            }
            if (mode != ALIGNMODE.ALIGNMODE_LASER)
            {
                Step(AutoAlignIREvent, "IR alignment", 2, 6, log);
            }
            log.AppendLine("Auto align done");
            string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Peltetec"), "FTIR Spectrometer");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "autoalign.txt"), log.ToString());
            File.AppendAllText(Path.Combine(folder, "autoalignhistory.txt"), log.ToString());
        }

        private void Step(AutoAlignEventHandler progress, string name, int step, int count, StringBuilder log)
        {
            for (int i = 1; i <= count; i++)
            {
                if (progress != null)
                {
                    progress(i.ToString(CultureInfo.InvariantCulture), count.ToString(CultureInfo.InvariantCulture));
                }
                Thread.Sleep(ScanMilliseconds);
                lock (device)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        int best = piezos[c];
                        foreach (int tried in new[] { piezos[c] - step, piezos[c] + step })
                        {
                            if (tried >= -128 && tried <= 127 && Response(tried, c) > Response(best, c))
                            {
                                best = tried;
                            }
                        }
                        piezos[c] = best;
                    }
                    log.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} of {2}: piezos A {3} B {4} R {5}",
                        name, i, count, piezos[0], piezos[1], piezos[2]));
                }
            }
        }

        private static double Response(int piezo, int channel)
        {
            double offset = (piezo - AlignedPiezos[channel]) / 48.0;
            return Math.Exp(-offset * offset);
        }

        private static double PiezoVoltage(int piezo)
        {
            return 75 + piezo * 75 / 128.0;
        }

        /// <summary>
        /// The same filters at every speed and UDR; the first one is the default.
        /// </summary>
        public void GetFilterList(string speed, string udr, SCANNING_MODE mode, ref uint arraySize, ref uint defaultIndex, Filter[] filters)
        {
            List<string> descriptions = Values("Filter");
            if (descriptions.Count == 0)
            {
                descriptions.Add("NONE");
            }
            int count = Math.Min(descriptions.Count, Math.Min((int)arraySize, filters.Length));
            for (int i = 0; i < count; i++)
            {
                filters[i].FilterDescription = descriptions[i];
            }
            arraySize = (uint)count;
            defaultIndex = 0;
        }

        private static string Value(string name, string nominal)
        {
            List<string> values = Values(name);
            return values.Count > 0 ? values[values.Count - 1] : nominal;
        }

        private static List<string> Values(string name)
        {
            var values = new List<string>();
            foreach (KeyValuePair<string, string> setting in ReadSettings())
            {
                if (setting.Key == name)
                {
                    values.Add(setting.Value);
                }
            }
            return values;
        }

        private static List<KeyValuePair<string, string>> ReadSettings()
        {
            var settings = new List<KeyValuePair<string, string>>();
            string file = Environment.GetEnvironmentVariable(SettingsVariable);
            if (string.IsNullOrEmpty(file))
            {
                return settings;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('=');
                if (!line.TrimStart().StartsWith("#") && equals > 0)
                {
                    settings.Add(new KeyValuePair<string, string>(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim()));
                }
            }
            return settings;
        }
    }
}
