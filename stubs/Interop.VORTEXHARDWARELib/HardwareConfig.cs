// Stand-in for the instrument electronics' COM library (VORTEXHARDWARELib), which can't be had
// here: a plain class, so `new HardwareConfigClass()` works without COM. The installed hardware,
// the readings and the serial number come from a settings file that the environment variable
// VORTEX_HARDWARE_SETTINGS names, read afresh on every call; lines are `Name = value`, `#` starts
// a comment:
//   Item = <SpectrometerHardwareType>, <WireLocation>, <UniqueId>   one line per installed item
//   <INSTRUMENT_STATUS field> = <number>                             overrides a nominal reading
//   EnumeratedStatus = ENUM_OK | ENUM_WARNING | ENUM_FAULT           overall status (ENUM_OK)
//   SerialNumber = <text>                                            (VORTEX0001)
//   Filter = <description>                                           electronic filters (NONE)
// Without the variable no hardware is installed and every reading is nominal. Commands are accepted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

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
            object readings = new INSTRUMENT_STATUS
            {
                MIR_Current = 1.5, MIR_PowerLevel = 5,
                Pos_12Volts = 12, Pos_100Volts = 100, Pos_15Volts = 15, Neg_15Volts = -15,
                Laser_MA_SourceCurrent = 20, MonoGainA = 1, MonoGainB = 1, MonoGainR = 1,
                CooledDetectorPresent = 1, MDEGC_TemperatureSense = 25, ThermoElectricCooling = 0.5,
                Pos_15Volts_OK = 1, Neg_15Volts_OK = 1, Pos_12Volts_OK = 1, Pos_100Volts_OK = 1,
                MIR_Current_Ok = 1, Laser_MA_SourceCurrent_OK = 1, MDEGC_TemperatureSense_OK = 1,
                ThermoElectricCooling_OK = 1, GasFlow_OK = 1
            };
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
