// Stands in for GetFpaSize.exe, the camera vendor's helper that asks the FPA camera its size and
// writes the answer to HKLM Software\Elviro\Resolutions\FPA Size (ErrorCode, SizeX, SizeY,
// SerialNumber, TemperatureMilliDegK), where LancerFpaConfig reads it. There is no camera: the size
// comes from the setting LANCER_CONTROL_FPA_SIZE ("128" or "128x64"; 128 when unset), the one the
// Lancer Control stand-in reads.
using System;
using interop.LancerControlLib;
using Microsoft.Win32;

namespace GetFpaSize
{
    internal static class Program
    {
        // The error codes LancerFpaConfig explains: 0 success, 3 the camera interface gave no answer,
        // 4 the registry could not be written.
        private const int Success = 0;
        private const int CouldNotTalkToCameraInterface = 3;
        private const int CouldNotWriteToRegistry = 4;

        private static int Main()
        {
            int sizeX, sizeY;
            var errorCode = FpaSizeSetting.TryRead(out sizeX, out sizeY)
                ? Success
                : CouldNotTalkToCameraInterface;
            // The helper is a 32-bit program on Windows, whose key a 64-bit reader finds under Wow6432Node.
            var keyName = (IntPtr.Size == 8 ? @"Software\Wow6432Node\Elviro\Resolutions" : @"Software\Elviro\Resolutions") + @"\FPA Size";
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(keyName))
                {
                    key.SetValue("ErrorCode", errorCode);
                    key.SetValue("SizeX", sizeX);
                    key.SetValue("SizeY", sizeY);
                    key.SetValue("SerialNumber", 0);
                    key.SetValue("TemperatureMilliDegK", 0);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("GetFpaSize: " + ex.Message);
                return CouldNotWriteToRegistry;
            }
            return errorCode;
        }
    }
}
