/*
 * Stores a focal plane array's pixel dimensions, raw serial number and raw temperature, and
 * formats the two raw values as display strings; Clear resets everything to zero.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public class FpaConfigInfo
    {
        public int FpaSizeX { get; set; }

        public int FpaSizeY { get; set; }

        public string SerialNumber
        {
            get
            {
                var serialNumber = "----";

                // A raw value of zero or below shows as "----"; otherwise 123456 splits into 12
                // and 3456, giving "12-3456", and 50007 gives "05-0007".
                if (RawSerialNumber > 0)
                {
                    var part1 = RawSerialNumber/10000;
                    var part2 = RawSerialNumber%10000;

                    serialNumber = part1.ToString("D02") + "-" + part2.ToString("D04");
                }

                return serialNumber;
            }
        }

        public int RawSerialNumber { private get; set; }

        public string FpaTemperatureDegK
        {
            // Converts milli-kelvin to kelvin with two decimals, so 77500 shows as "77.50".
            get { return (RawFpaTemperatureMilliDegK/1000.0).ToString("F02"); }
        }

        public int RawFpaTemperatureMilliDegK { private get; set; }


        public void Clear()
        {
            FpaSizeX = 0;
            FpaSizeY = 0;
            RawSerialNumber = 0;
            RawFpaTemperatureMilliDegK = 0;
        }
    }
}
