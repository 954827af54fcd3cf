/*
 * Reports available memory and the free space on the Windows system drive, both in megabytes. On
 * failure each method logs the error and returns 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;

namespace Shared.Common.Utilities
{
    public class HardwareHelper : IHardwareHelper
    {
        private static readonly ILogWriter _logWriter = new LogWriter();

        /// <summary>
        /// Returns the Available MBytes performance counter reading, which is the memory currently
        /// available, in megabytes.
        /// </summary>
        public long GetTotalPhysicalMemory()
        {
            try
            {
                using (var availableMemoryCounter = new PerformanceCounter("Memory", "Available MBytes"))
                {
                    var availableMegabytes = default(long);

                    // If the counter text does not parse as a whole number, the result stays 0.
                    long.TryParse(availableMemoryCounter.NextValue().ToString(), out availableMegabytes);

                    return availableMegabytes;
                }
            }
            catch (Exception ex)
            {
                _logWriter.Error(string.Format("Cannot get Total Physical Memory. Error: {0}", ex));
            }

            return 0;
        }

        /// <summary>
        /// Picks the drive whose root matches the root of %SystemRoot%, falling back to the first
        /// fixed drive. If %SystemRoot% is unset, it stays unexpanded, its root is empty, and only
        /// the fallback can match.
        /// </summary>
        public long GetFreeDiskSpaceInWindowDrive()
        {
            try
            {
                var path = Environment.ExpandEnvironmentVariables("%SystemRoot%");
                var systemDriveName = Path.GetPathRoot(path);
                var drives = DriveInfo.GetDrives();

                var systemDrive = drives.FirstOrDefault(w => string.Compare(w.RootDirectory.Name, systemDriveName, StringComparison.OrdinalIgnoreCase) == 0) ??
                                  drives.FirstOrDefault(w => w.DriveType == DriveType.Fixed);

                if (systemDrive != null)
                {
                    // Converts bytes to megabytes by integer division: 5,368,709,120 bytes gives
                    // 5120.
                    return systemDrive.AvailableFreeSpace / 1024 / 1024;
                }
            }
            catch (Exception ex)
            {
                _logWriter.Error(string.Format("Cannot get Total Physical Memory. Error: {0}", ex));
            }

            return 0;
        }
    }
}
