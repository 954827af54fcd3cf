using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Shared.Common.Utilities.BrowserExtensions
{
    /// <summary>
    /// Firefox keeps each extension as an id.xpi file (or an id folder) in the extensions folder
    /// of every profile.
    /// </summary>
    public class FireFoxExtension : IExtension
    {
        public static FireFoxExtension Instance { get; } = new FireFoxExtension();

        public List<UsersExtensionInfo> ExtensionList { get; private set; }

        private FireFoxExtension()
        {
            LoadExtensionList();
        }

        public void LoadExtensionList()
        {
            var profiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox", "Profiles");

            // A missing Profiles folder yields an empty list rather than throwing.
            ExtensionList = (Directory.Exists(profiles) ? Directory.GetDirectories(profiles) : new string[0])
                .Select(profile => Path.Combine(profile, "extensions"))
                .Where(Directory.Exists)
                .SelectMany(Directory.GetFileSystemEntries)
                .Select(entry => new UsersExtensionInfo { ExtId = Path.GetFileName(entry).EndsWith(".xpi") ? Path.GetFileNameWithoutExtension(entry) : Path.GetFileName(entry) })
                .ToList();
        }
    }
}
