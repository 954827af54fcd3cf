using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Shared.Common.Utilities.Interfaces;

namespace Shared.Common.Utilities
{
    public class RegistryHelper : IRegistryHelper
    {
        /// <summary>
        /// Splits entries on ';'. Each "HKEY_...\key\path|valueName" becomes a pair of the full key
        /// name and the value name.
        /// </summary>
        public List<KeyValuePair<string, string>> ParseRegistryCheckValues(string registryKey)
        {
            return registryKey.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(entry => entry.Split('|'))
                .Select(parts => new KeyValuePair<string, string>(parts[0], parts.Length > 1 ? parts[1] : null))
                .ToList();
        }

        public object GetValue(string keyName, string valueName, object defaultValue)
        {
            return Registry.GetValue(keyName, valueName, defaultValue);
        }

        public void SetValue(string keyName, string valueName, object value, RegistryValueKind registryValueKind)
        {
            Registry.SetValue(keyName, valueName, value, registryValueKind);
        }
    }
}
