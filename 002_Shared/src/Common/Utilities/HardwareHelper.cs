using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;
using DriveInfo = System.IO.DriveInfo;

namespace Shared.Common.Utilities
{
    public class HardwareHelper : IHardwareHelper
    {
        private static readonly ILogWriter _logWriter = new LogWriter();

        /// <summary>
        /// Reads the "Available MBytes" counter, which is free memory in megabytes. A fractional
        /// reading fails long.TryParse and yields 0, as does any error.
        /// </summary>
        public long GetTotalPhysicalMemory()
        {
            try
            {
                using (var totalAvailableMemorry = new PerformanceCounter("Memory", "Available MBytes"))
                {
                    var totalAvailableBytes = default(long);

                    long.TryParse(totalAvailableMemorry.NextValue().ToString(), out totalAvailableBytes);

                    return totalAvailableBytes;
                }
            }
            catch (Exception ex)
            {
                _logWriter.Error(string.Format("Cannot get Total Physical Memory. Error: {0}", ex));
            }

            return 0;
        }

        /// <summary>
        /// Free space in MB on the drive holding %SystemRoot%, else on the first fixed drive; 0 if
        /// there is none or on error. Example: 10,737,418,240 bytes gives 10240.
        /// </summary>
        public long GetFreeDiskSpaceInWindowDrive()
        {
            try
            {
                var path = System.Environment.ExpandEnvironmentVariables("%SystemRoot%");
                var systemDriveName = Path.GetPathRoot(path);
                var drives = DriveInfo.GetDrives();

                var systemDirve = drives.FirstOrDefault(w => string.Compare(w.RootDirectory.Name, systemDriveName, StringComparison.OrdinalIgnoreCase) == 0) ??
                                  drives.FirstOrDefault(w => w.DriveType == DriveType.Fixed);

                if (systemDirve != null)
                {
                    return systemDirve.AvailableFreeSpace / 1024 / 1024;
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
