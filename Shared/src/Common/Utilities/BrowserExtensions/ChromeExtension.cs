using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Shared.Common.Utilities.BrowserExtensions
{
    /// <summary>
    /// Chrome keeps each extension in a folder named after its id, under the Extensions folder of
    /// every profile.
    /// </summary>
    public class ChromeExtension : IExtension
    {
        /// <summary>
        /// Built once on first access. The list stays as loaded until LoadExtensionList runs again.
        /// </summary>
        public static ChromeExtension Instance { get; } = new ChromeExtension();

        public List<UsersExtensionInfo> ExtensionList { get; private set; }

        private ChromeExtension()
        {
            LoadExtensionList();
        }

        public void LoadExtensionList()
        {
            var userData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Google", "Chrome", "User Data");

            // A missing User Data folder, or a profile without Extensions, adds nothing. An id
            // present in two profiles appears twice.
            ExtensionList = (Directory.Exists(userData) ? Directory.GetDirectories(userData) : new string[0])
                .Select(profile => Path.Combine(profile, "Extensions"))
                .Where(Directory.Exists)
                .SelectMany(Directory.GetDirectories)
                .Select(folder => new UsersExtensionInfo { ExtId = Path.GetFileName(folder) })
                .ToList();
        }
    }
}
