// Part of the stand-ins for the FPA camera (Lancer Control, and GetFpaSize.exe, which compiles this
// file too): the detector size they report comes from the setting LANCER_CONTROL_FPA_SIZE.
using System;

namespace interop.LancerControlLib
{
    internal static class FpaSizeSetting
    {
        public const string Variable = "LANCER_CONTROL_FPA_SIZE";

        /// <summary>
        /// "128" gives 128 x 128, "128x64" gives 128 x 64; unset or empty gives the default 128 x 128.
        /// </summary>
        public static bool TryRead(out int sizeX, out int sizeY)
        {
            string setting = Environment.GetEnvironmentVariable(Variable);
            sizeX = sizeY = 0;
            if (string.IsNullOrWhiteSpace(setting))
            {
                sizeX = sizeY = 128;
                return true;
            }
            var parts = setting.ToLowerInvariant().Split('x');
            if (parts.Length > 2 || !int.TryParse(parts[0].Trim(), out sizeX) || sizeX <= 0)
            {
                sizeX = 0;
                return false;
            }
            if (parts.Length == 1)
            {
                sizeY = sizeX;
                return true;
            }
            if (int.TryParse(parts[1].Trim(), out sizeY) && sizeY > 0)
            {
                return true;
            }
            sizeX = sizeY = 0;
            return false;
        }
    }
}
