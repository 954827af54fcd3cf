// The libraries' example: reports what this machine's antivirus, browsers, extensions, disk,
// memory, virtualization and INI files look like through the helpers of Shared and DynActsBLL.
// Usage: MachineReport.exe [extension id ...]
using System;
using System.IO;
using DynActsBLL;
using Shared.Common.Utilities;

namespace MachineReport
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Each helper is called once, in report order. A throw from any one ends the report.
            foreach (var antiVirus in new AntivirusHelper().GetAntiViruses())
            {
                Console.WriteLine("Antivirus: {0}, company: {1}, state: {2}", antiVirus.ProductName, antiVirus.CompanyName, antiVirus.State);
            }

            var browserData = new BrowserHelper().GetBrowserData();
            Console.WriteLine("Default browser: {0} {1}", browserData.DefaultBrowser.Family, browserData.DefaultBrowser.Version);
            Console.WriteLine("Current host browser: {0} {1}", browserData.CurrentHostBrowser.Family, browserData.CurrentHostBrowser.Version);

            var extensionScanner = new ExtensionScanner();
            // Each command-line argument is checked as an extension id. With no arguments this
            // section prints nothing.
            foreach (var extensionId in args)
            {
                Console.WriteLine("Extension {0} installed: {1}", extensionId, extensionScanner.IsExtensionInstalled(extensionId));
            }

            var hardwareHelper = new HardwareHelper();
            Console.WriteLine("Free disk: {0} MB", hardwareHelper.GetFreeDiskSpaceInWindowDrive());
            Console.WriteLine("Free memory: {0} MB", hardwareHelper.GetTotalPhysicalMemory());
            Console.WriteLine("Virtualization supported: {0}", VirtualizationHelper.IsVirtualizationSupported());

            // Writes the machine name and reads it back from the same INI file in the temp folder,
            // so the printed value shows the round trip.
            var iniFile = new IniFile(Path.Combine(Path.GetTempPath(), "MachineReport.ini"));
            iniFile.IniWriteValue("Report", "MachineName", Environment.MachineName);
            Console.WriteLine("INI {0}: MachineName = {1}", iniFile.path, iniFile.IniReadValue("Report", "MachineName"));
        }
    }
}
