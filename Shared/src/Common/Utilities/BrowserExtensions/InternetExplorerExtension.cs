using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Shared.Common.Utilities.BrowserExtensions
{
    /// <summary>
    /// Internet Explorer lists its extensions and browser helper objects as registry subkeys named
    /// after their ids.
    /// </summary>
    public class InternetExplorerExtension : IExtension
    {
        private const string _extensionsKey = @"SOFTWARE\Microsoft\Internet Explorer\Extensions";
        private const string _browserHelperObjectsKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";

        public static InternetExplorerExtension Instance { get; } = new InternetExplorerExtension();

        public List<UsersExtensionInfo> ExtensionList { get; private set; }

        private InternetExplorerExtension()
        {
            LoadExtensionList();
        }

        public void LoadExtensionList()
        {
            // Machine-wide and per-user extensions come first, then machine-wide helper objects.
            // Ids are not deduplicated across the three.
            ExtensionList = GetSubKeyNames(Registry.LocalMachine, _extensionsKey)
                .Concat(GetSubKeyNames(Registry.CurrentUser, _extensionsKey))
                .Concat(GetSubKeyNames(Registry.LocalMachine, _browserHelperObjectsKey))
                .Select(id => new UsersExtensionInfo { ExtId = id })
                .ToList();
        }

        /// <summary>
        /// A key that does not exist yields an empty array, so a missing branch adds nothing.
        /// </summary>
        private static string[] GetSubKeyNames(RegistryKey root, string keyName)
        {
            using (var key = root.OpenSubKey(keyName))
            {
                return key?.GetSubKeyNames() ?? new string[0];
            }
        }
    }
}
