/*
 * Copies the Winnov video codec camera settings that ResPro stored in the current user's registry
 * to the key the codec reads for the running process. Copy reads nine DWORD values from the
 * ResPro.exe0 key into a WinovConfiguration. Only if that read succeeds does it write the same
 * nine values under a key built from this process name. Expected failures are logged and shown in
 * an error message box rather than thrown, so Copy normally returns whether or not anything was
 * written.
 */
#region Using directives

using System;
using System.Data;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using NLog;

using Peltetec.FTIR.Common.Resources;

#endregion
namespace Peltetec.FTIR.Common
{
  public class ResproWinovConfiguration
  {  
        //
        //  Copy the current camera setting from the ResPro registry to the process registry.
        //
        public void Copy()
        {
          // A null result means the ResPro key was missing, or one of its values was absent or not
          // a DWORD; the user has already been told why, so nothing is written.
          WinovConfiguration resproSettings = ReadResproWinovConfiguration();
          if (resproSettings != null)
          {
              WriteResproWinovConfigToCurrentAppConfig(resproSettings);
          }        
        }

        //
        //  Note: FWither package uses an MFC EXE (3D) to build a separate EXE (2D). 
        //        We need to make sure the process name has no extension in it.  This is
        //        the process name where winov changes tmp key are written to.
        //
        private static void WriteResproWinovConfigToCurrentAppConfig(WinovConfiguration winovConfig)
        {
            // For a process named Tool the path is Software\Winnov\Videum\Tool.exe0 under
            // HKEY_CURRENT_USER, the same per-process pattern the read side uses for ResPro.exe0.
            string resproWinovConfigPath = "Software\\Winnov\\Videum\\"+GetTheProcessName()+".exe0";

            // CreateSubKey opens the key if it exists and creates it otherwise, so the values can
            // be written the first time this process runs.
            RegistryKey winovConfigKey = Registry.CurrentUser.CreateSubKey(resproWinovConfigPath);
            if (winovConfigKey == null)
            {
                Logger.Debug(Strings.CalWizard_Err_NoCalibrationCameraConfiguration);

                MessageBox.Show(Strings.CalWizard_Err_NoCalibrationCameraConfiguration + Strings.Period + Strings.CalWizard_Prompt_NoCameraConfiguration + Strings.OneSpace,
                                Strings.CalWizard_Title,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            // Values are written one at a time: if one SetValue fails, the ones before it stay in
            // the registry and the rest are skipped.
            try
            {
                // Each value is written as a DWORD, the only kind AssignKeyValueToInteger accepts
                // when it reads settings back.
                winovConfigKey.SetValue("Compression", winovConfig.Compression, RegistryValueKind.DWord);
                winovConfigKey.SetValue("Grayscale", winovConfig.Grayscale, RegistryValueKind.DWord);
                winovConfigKey.SetValue("Height", winovConfig.Height, RegistryValueKind.DWord);
                winovConfigKey.SetValue("HFlip", winovConfig.HFlip, RegistryValueKind.DWord);
                winovConfigKey.SetValue("MicrosoftYUY2", winovConfig.MicrosoftYuy2, RegistryValueKind.DWord);
                winovConfigKey.SetValue("Quality", winovConfig.Quality, RegistryValueKind.DWord);
                winovConfigKey.SetValue("Source", winovConfig.Source, RegistryValueKind.DWord);
                winovConfigKey.SetValue("VFlip", winovConfig.VFlip, RegistryValueKind.DWord);
                winovConfigKey.SetValue("Width", winovConfig.Width, RegistryValueKind.DWord);

                Logger.Info(Strings.CalWizard_Info_CameraConfigurationCopyOK);

            }
            catch (Exception exception)
            {
                // Any exception from the writes is reported here and not rethrown, so Copy gives
                // its caller no sign of the failure.
                Logger.DebugException(Strings.CalWizard_Err_UnableToWriteCameraConfiguration, exception);
                MessageBox.Show(Strings.CalWizard_Err_UnableToWriteCameraConfiguration + Strings.OneSpace +
                    exception.Message,Strings.CalWizard_Title,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            finally
            {
                //  Save the registry file back to disk
                winovConfigKey.Close();
            }   
        }

        /// <summary>
        /// Returns all nine settings, or null when the ResPro key is missing or any value fails the
        /// DWORD check in AssignKeyValueToInteger.
        /// </summary>
        private WinovConfiguration ReadResproWinovConfiguration()
        {
            WinovConfiguration resproSettings = null;
            string resproWinovConfigPath = "Software\\Winnov\\Videum\\ResPro.exe0";

            // OpenSubKey without a writable flag opens the key read-only and returns null when it
            // does not exist.
            RegistryKey winovConfigKey = Registry.CurrentUser.OpenSubKey(resproWinovConfigPath);
            if (winovConfigKey == null)
            {
                Logger.Debug(Strings.CalWizard_Err_NoResproCameraConfiguration);
                MessageBox.Show(Strings.CalWizard_Err_NoResproCameraConfiguration + Strings.Period + Strings.CalWizard_Prompt_NoCameraConfiguration + Strings.OneSpace,
                                Strings.CalWizard_Title,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    // If any AssignKeyValueToInteger call throws, the object initializer never
                    // completes, so resproSettings stays null instead of holding a partly filled
                    // configuration.
                    resproSettings = new WinovConfiguration
                                         {
                                             Compression = AssignKeyValueToInteger(winovConfigKey, "Compression"),
                                             Grayscale = AssignKeyValueToInteger(winovConfigKey, "Grayscale"),
                                             Height = AssignKeyValueToInteger(winovConfigKey, "Height"),
                                             HFlip = AssignKeyValueToInteger(winovConfigKey, "HFlip"),
                                             MicrosoftYuy2 = AssignKeyValueToInteger(winovConfigKey, "MicrosoftYUY2"),                                             
                                             Quality = AssignKeyValueToInteger(winovConfigKey, "Quality"),
                                             Source = AssignKeyValueToInteger(winovConfigKey, "Source"),
                                             VFlip = AssignKeyValueToInteger(winovConfigKey, "VFlip"),
                                             Width = AssignKeyValueToInteger(winovConfigKey, "Width"), 
                                         };
                    Logger.Info(Strings.CalWizard_Info_ResproCameraConfigurationReadOK);
                }
                catch (DataException ex)
                {
                    // Only DataException, as thrown by AssignKeyValueToInteger, is handled; any
                    // other exception passes to the caller after the finally block closes the key.
                    Logger.Debug(ex.Message);
                    MessageBox.Show(ex.Message,
                                    Strings.CalWizard_Title,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
                finally
                {
                    winovConfigKey.Close();
                }
            }

            return resproSettings;
        }
        
        /// <summary>
        /// Returns the named value as an int only when it exists and its registry kind is DWORD; a
        /// missing value, or a string or QWORD value, throws DataException so the caller abandons
        /// the whole read.
        /// </summary>
        private static int AssignKeyValueToInteger(RegistryKey key, string valueName)
        {
            if (key.GetValue(valueName) != null && RegistryValueKind.DWord == key.GetValueKind(valueName))
            {
                return Convert.ToInt32(key.GetValue(valueName));
            }
            throw new DataException(Strings.CalWizard_Ex_WinoveRegtypeUnknown);
        }


        //  
        //  Winov codec looks for a registry folder under the current user for every application.
        //  For dual-process application, the we need to get the main process name and make
        //  sure it has no extension.
        //
        private static string GetTheProcessName()
        {
            // Keeps only the text before the first dot: a process name of Tool.2D gives Tool, and
            // a name with no dot is returned unchanged.
            return Process.GetCurrentProcess().ProcessName.Split('.')[0];
        }

        /// <summary>
        /// One logger named after the class, shared by the static write and name helpers and the
        /// instance read.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetLogger("ResproWinovConfiguration");
    }
}
