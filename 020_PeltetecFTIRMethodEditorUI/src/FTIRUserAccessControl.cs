using System;
using Microsoft.Win32;
using Peltetec.FTIRPresentation.CommonLib;

namespace Peltetec.FTIR.MethodEditorUI
{
    /// <summary>
    /// What the current user may do in the Method Editor. An administrator withdraws the Advanced
    /// pages by setting HKLM\Software\Peltetec\Peltetec Resolutions\UIData "AdvancedMethodEditor" to 0;
    /// without that value every user has them.
    /// </summary>
    public static class FTIRUserAccessControl
    {
        public const string AdvancedMethodEditorValue = "AdvancedMethodEditor";

        public static bool CanUseAdvancedMethodEditor()
        {
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(MEGlobalConstants._UIDataRegKey))
                {
                    var value = key == null ? null : key.GetValue(AdvancedMethodEditorValue);
                    return value == null || Convert.ToInt32(value) != 0;
                }
            }
            catch (Exception)
            {
                // A value that cannot be read or is not a number withdraws the Advanced pages.
                return false;
            }
        }
    }
}
