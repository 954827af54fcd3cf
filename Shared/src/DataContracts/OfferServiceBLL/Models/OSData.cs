using System;
using Microsoft.Win32;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
    /// <summary>
    /// The running operating system. ProductName comes from the registry, else from the OS
    /// version string.
    /// </summary>
    public class OSData
    {
        public static OSData Current { get; } = new OSData();

        public string ProductName { get; } =
            Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null) as string
            ?? Environment.OSVersion.VersionString;
    }
}
