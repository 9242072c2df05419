using System;
using System.Windows.Forms;
using Microsoft.Win32;
using NLog;

namespace Peltetec.FTIR.Common.CommonLib
{
    public static class Toolbox
    {
        private static readonly Logger Logger = LogManager.GetLogger("Toolbox");

        /// <summary>
        /// The node's ancestor (or the node itself) at the given tree level; null for a null node.
        /// </summary>
        public static TreeNode TreeView_GetNodeAtLevel(TreeNode node, int level)
        {
            while (node != null && node.Level > level) node = node.Parent;
            return node;
        }

        /// <summary>
        /// Enables the other controls of the check box's group while it is checked.
        /// </summary>
        public static void CheckedGroup_EnableDisable(CheckBox checkBox)
        {
            foreach (Control control in checkBox.Parent.Controls)
            {
                if (control != checkBox) control.Enabled = checkBox.Checked;
            }
        }

        /// <summary>
        /// Writes a string value under HKEY_CURRENT_USER, creating the key; a failure is logged and
        /// gives false.
        /// </summary>
        public static bool HKCU_SafeWriteStr(string subKey, string valueName, string value)
        {
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(subKey))
                {
                    key.SetValue(valueName, value, RegistryValueKind.String);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Could not write HKCU\\" + subKey + "\\" + valueName, ex);
                return false;
            }
        }
    }
}
