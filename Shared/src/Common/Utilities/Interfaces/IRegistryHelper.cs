using System.Collections.Generic;
using Microsoft.Win32;

namespace Shared.Common.Utilities.Interfaces
{
    public interface IRegistryHelper
    {
        /// <summary>
        /// ParseRegistryCheckValues turns a ';'-separated list into pairs of key name and value
        /// name.
        /// </summary>
        List<KeyValuePair<string, string>> ParseRegistryCheckValues(string registryKey);

        object GetValue(string keyName, string valueName, object defaultValue);

        void SetValue(string keyName, string valueName, object value, RegistryValueKind registryValueKind);
    }
}
