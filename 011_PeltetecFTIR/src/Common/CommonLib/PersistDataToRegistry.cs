using System.Collections.Generic;
using Microsoft.Win32;

namespace Peltetec.FTIR.Common.CommonLib
{
    /// <summary>
    /// String values under one HKEY_CURRENT_USER key: writes are held until Flush.
    /// </summary>
    public class PersistDataToRegistry
    {
        private readonly string _subKey;
        private readonly Dictionary<string, string> _pending = new Dictionary<string, string>();

        public PersistDataToRegistry(string subKey)
        {
            _subKey = subKey;
        }

        /// <summary>
        /// The value written last (flushed or not), else the stored one, else the default.
        /// </summary>
        public string ReadStr(string valueName, string defaultValue)
        {
            string value;
            if (_pending.TryGetValue(valueName, out value)) return value;
            using (var key = Registry.CurrentUser.OpenSubKey(_subKey))
            {
                return key == null ? defaultValue : (key.GetValue(valueName, defaultValue) as string ?? defaultValue);
            }
        }

        public void WriteStr(string valueName, string value)
        {
            _pending[valueName] = value;
        }

        public void Flush()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(_subKey))
            {
                foreach (var pending in _pending) key.SetValue(pending.Key, pending.Value, RegistryValueKind.String);
            }
            _pending.Clear();
        }
    }
}
