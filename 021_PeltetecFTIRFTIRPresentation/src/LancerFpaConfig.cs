/*
 * Reads the focal plane array's size, serial number and temperature when constructed, and exposes
 * them as read-only properties. The constructor first writes placeholder values to a registry key,
 * then runs a helper executable and waits for it to exit, then reads that key back into an
 * FpaConfigInfo. That order matters: the helper is expected to overwrite the key, and the
 * placeholder error code 1 is left behind when it does not. A nonzero error code, or a value that
 * fails to convert, brings up a message box and is logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using NLog;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.FTIRPresentation.Properties;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class LancerFpaConfig
    {
        private readonly Logger _logger = LogManager.GetLogger("ImagingEnhancement");

        //  used to store the config info from the registry
        private readonly FpaConfigInfo _fpaConfig = new FpaConfigInfo();

        /// <summary>
        /// Indexed by the error code read from the registry: index 0 means success, and codes 1 to
        /// 4 pick the matching resource text.
        /// </summary>
        private readonly string[] _getFpaErrorCodes =
        {
            "SUCCESS", Resources.LancerFpaConfig_Err_ApplicationDidNotCompleteExecution,
            Resources.LancerFpaConfig_Err_CameraDllNotInstalled,
            Resources.LancerFpaConfig_Err_CouldNotTalkToCameraInterface,
            Resources.LancerFpaConfig_Err_CouldNotWriteToRegistry
        };

        /// <summary>
        /// The clear, run, load order makes any result left by an earlier run invisible; if the
        /// helper writes nothing, the load sees error code 1 and zero sizes.
        /// </summary>
        public LancerFpaConfig()
        {
            ClearFpaConfigInfoInRegistry();
            RunGetFpaSizeApplication();
            LoadFpaConfigInfoFromRegistry(_fpaConfig);
        }

        /// <summary>
        /// Blocks until the helper process exits. A missing executable is only logged, so the later
        /// load reports the placeholder error. A failure to start the process is logged as fatal
        /// and rethrown out of the constructor.
        /// </summary>
        private void RunGetFpaSizeApplication()
        {
            string getFpaSizePath = RunDirectories.PeltetecResolutionsInterfaceDir() + "\\GetFpaSize.exe";

            if (File.Exists(getFpaSizePath))
            {
                try
                {
                    var proc = new Process {StartInfo = {FileName = getFpaSizePath}};
                    proc.Start();
                    proc.WaitForExit();
                }
                catch (Exception ex)
                {
                    _logger.FatalException("Error running process: " + getFpaSizePath, ex);
                    throw;
                }
            }
            else
            {
                _logger.Error("Unable to find " + getFpaSizePath);
            }
        }

        public int IntFpaCameraPixelsX
        {
            get { return _fpaConfig.FpaSizeX; }
        }

        public int IntFpaCameraPixelsY
        {
            get { return _fpaConfig.FpaSizeY; }
        }

        /// <summary>
        /// The empty format string gives the plain integer text, so 640 becomes "640".
        /// </summary>
        public string FpaCameraPixelsX
        {
            get { return IntFpaCameraPixelsX.ToString(""); }
        }

        public string FpaCameraPixelsY
        {
            get { return IntFpaCameraPixelsY.ToString(""); }
        }

        public string SerialNumber
        {
            get { return _fpaConfig.SerialNumber; }
        }

        public string FpaTemperatureDegK
        {
            get { return _fpaConfig.FpaTemperatureDegK; }
        }

        /// <summary>
        /// Sets ErrorCode to 1 and zeroes the four data values so that a stale result cannot pass
        /// as a new one. CreateSubKey on LocalMachine needs write access; any exception is logged
        /// and construction carries on.
        /// </summary>
        private void ClearFpaConfigInfoInRegistry()
        {
            try
            {
                using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(ResolutionsRegistryLocation() + "\\FPA Size"))
                {
                    if (regKey != null)
                    {
                        regKey.SetValue("ErrorCode", 1);
                        regKey.SetValue("SizeX", 0);
                        regKey.SetValue("SizeY", 0);
                        regKey.SetValue("SerialNumber", 0);
                        regKey.SetValue("TemperatureMilliDegK", 0);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.ErrorException(Resources.LancerFpaConfig_Err_UnableToClearFpaConfigInfo, ex);
            }
        }

        /// <summary>
        /// Zero returns at once. Any other code shows the caption and the mapped text in a message
        /// box and logs the same text; codes past the end of the table show as "Unknown Error
        /// Code:" followed by the number.
        /// </summary>
        private void CheckGetFpaErrorCode(int errorCode)
        {
            if (errorCode != 0) // error occured
            {   
                var stringBuilder = new StringBuilder();

                stringBuilder.AppendLine(Resources.LancerFpaConfig_GetFpaSizeErrorCaption);

                if (errorCode < _getFpaErrorCodes.Length)
                {
                    stringBuilder.AppendLine(_getFpaErrorCodes[errorCode]);
                }
                else
                {
                    stringBuilder.AppendFormat("Unknown Error Code:{0}\n", errorCode);
                }

                MessageBox.Show(stringBuilder.ToString(), Resources.LancerFpaConfig_GetFpaSizeErrorCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                //Show error message on screen

                _logger.Error(Resources.LancerFpaConfig_GetFpaSizeErrorCaption + ":" + stringBuilder);
            }
        }

        /// <summary>
        /// The error code is reported first, but the four values are read even after an error is
        /// shown, so zeros from the placeholder step can still be loaded. Any conversion exception
        /// clears all fields, logs the error and shows a message box. A missing key clears the
        /// fields without any message, leaving the serial as "----" and the temperature as "0.00".
        /// </summary>
        private void LoadFpaConfigInfoFromRegistry(FpaConfigInfo fpaConfigInfo)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(ResolutionsRegistryLocation() + "\\FPA Size"))
            {
                if (regKey != null)
                {
                    try
                    {
                        var errorCode = Convert.ToInt32(regKey.GetValue("ErrorCode"));
                        CheckGetFpaErrorCode(errorCode);
                        fpaConfigInfo.FpaSizeX = Convert.ToInt32(regKey.GetValue("SizeX"));
                        fpaConfigInfo.FpaSizeY = Convert.ToInt32(regKey.GetValue("SizeY"));
                        fpaConfigInfo.RawSerialNumber = Convert.ToInt32(regKey.GetValue("SerialNumber"));
                        fpaConfigInfo.RawFpaTemperatureMilliDegK = Convert.ToInt32(regKey.GetValue("TemperatureMilliDegK"));
                    }
                    catch (Exception ex)
                    {
                        fpaConfigInfo.Clear();
                        _logger.ErrorException(Resources.LancerFpaConfig_Err_UnableToLoadFpaConfigInfo, ex);

                        MessageBox.Show(Resources.LancerFpaConfig_Err_UnableToLoadFpaConfigInfo,
                                        Resources.LancerFpaConfig_GetFpaSizeErrorCaption,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    fpaConfigInfo.Clear();
                }
            }
        }

        private static string ResolutionsRegistryLocation()
        {
            // An 8-byte IntPtr means a 64-bit process, so the explicit Wow6432Node path is used to
            // reach the same key a 32-bit process sees under Software.
            if (IntPtr.Size == 8)
                // 64-bit process 
                return @"Software\Wow6432Node\Elviro\Resolutions";
            else
                return @"Software\Elviro\Resolutions";
        }
    }
}
