using System;
using System.IO;
using DynActsBLL;
using Microsoft.Win32;
using Shared.Common.Utilities;
using Xunit;

namespace Tests
{
    public class MachineTests
    {
        private const string UserChoiceKey = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";

        /// <summary>
        /// The stub searcher reads wmi.json from this folder; each write replaces the whole
        /// repository.
        /// </summary>
        private static void WriteWmi(string json)
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wmi.json"), json);
        }

        [Fact]
        public void DefaultBrowserComesFromUserChoiceElseFromTheHttpOpenCommand()
        {
            // With the machine key gone, the version can come only from the current-user
            // svcVersion.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Internet Explorer", false);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer", "svcVersion", "11.0.9");
            Registry.SetValue(@"HKEY_CURRENT_USER\" + UserChoiceKey, "Progid", "IE.HTTP");
            var browserHelper = new BrowserHelper();

            var browserData = browserHelper.GetBrowserData();
            Assert.Equal("Internet Explorer", browserData.DefaultBrowser.Family);
            Assert.Equal("11.0.9", browserData.DefaultBrowser.Version);
            // The default browser is the very object reported as the host browser.
            Assert.Same(browserData.DefaultBrowser, browserData.CurrentHostBrowser);

            // Any suffix after "ChromeHTML" still maps to Google Chrome.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + UserChoiceKey, "Progid", "ChromeHTML.ABC");
            Assert.Equal("Google Chrome", browserHelper.GetDefaultBrowserName());

            // Without UserChoice the name comes from the program in the http open command:
            // "Firefox.exe" gives "Firefox".
            Registry.CurrentUser.DeleteSubKeyTree(UserChoiceKey, false);
            Registry.SetValue(@"HKEY_CLASSES_ROOT\HTTP\shell\open\command", "", "\"C:\\Apps\\Firefox.exe\" -- \"%1\"");
            Assert.Equal("Firefox", browserHelper.GetDefaultBrowserName());
        }

        [Fact]
        public void ExtensionsAreFoundWhereEachBrowserKeepsThem()
        {
            // Chrome keeps one folder per extension id. The lookup below differs in case, so the
            // match must ignore case.
            var chrome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Google", "Chrome", "User Data", "Default", "Extensions", "chromeextensionid");
            var firefox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Mozilla", "Firefox", "Profiles", "test.default", "extensions");
            Directory.CreateDirectory(chrome);
            Directory.CreateDirectory(firefox);
            // Firefox keeps an .xpi file; the id is matched without that extension.
            File.WriteAllText(Path.Combine(firefox, "firefox@extension.xpi"), "");
            // Internet Explorer keeps a registry subkey per extension, here matched in lower case.
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Extensions\{IE-EXTENSION}").Close();
            var scanner = new ExtensionScanner();

            Assert.True(scanner.IsExtensionInstalled("ChromeExtensionId", true));
            Assert.True(scanner.IsExtensionInstalled("firefox@extension"));
            Assert.True(scanner.IsExtensionInstalled("{ie-extension}"));
            Assert.False(scanner.IsExtensionInstalled("missing"));
        }

        [Fact]
        public void FreeDiskSpaceIsThatOfTheSystemDriveInMegabytes()
        {
            // Integer division gives whole megabytes; the 64 MB slack covers disk use between the
            // two reads.
            var freeMegabytes = new DriveInfo("/").AvailableFreeSpace / 1024 / 1024;

            Assert.InRange(new HardwareHelper().GetFreeDiskSpaceInWindowDrive(), freeMegabytes - 64, freeMegabytes + 64);
        }

        [Fact]
        public void AntivirusProductsAreListedFromWmiAndAnUnknownNamespaceGivesNone()
        {
            // The second product has no productState and must still be listed, in file order.
            WriteWmi(@"{""root\\SecurityCenter"": {""AntivirusProduct"": [
                {""displayName"": ""Shield"", ""companyName"": ""Acme"", ""productState"": 266240},
                {""displayName"": ""Guard"", ""companyName"": ""Beta""}]}}");

            var products = new AntivirusHelper().GetAntiViruses();
            Assert.Equal(new[] { "Shield", "Guard" }, products.ConvertAll(p => p.ProductName));
            Assert.Equal(new[] { "Acme", "Beta" }, products.ConvertAll(p => p.CompanyName));

            // Without root\SecurityCenter the stub throws, and the helper gives an empty list
            // rather than passing the exception on.
            WriteWmi(@"{""root\\CIMV2"": {}}");
            Assert.Empty(new AntivirusHelper().GetAntiViruses());
        }

        [Fact]
        public void VirtualizationIsSupportedWithHyperVRunningElseByTheProcessor()
        {
            // A running vmcompute service is enough on its own.
            WriteWmi(@"{""root\\CIMV2"": {""Win32_Service"": [{""name"": ""vmcompute"", ""State"": ""Running""}]}}");
            Assert.True(VirtualizationHelper.IsVirtualizationSupported());

            WriteWmi(@"{""root\\CIMV2"": {""Win32_Service"": [{""name"": ""vmcompute"", ""State"": ""Stopped""}]}}");
            // Once the service is stopped, the answer falls back to the processor, which this test
            // takes as /dev/kvm being present.
            Assert.Equal(File.Exists("/dev/kvm"), VirtualizationHelper.IsVirtualizationSupported());
        }

        [Fact]
        public void IniValuesAreWrittenAndReadBack()
        {
            var path = Path.Combine(Path.GetTempPath(), "ini-test.ini");
            // File.Delete does not throw when the file is absent.
            File.Delete(path);
            var iniFile = new IniFile(path);

            iniFile.IniWriteValue("Offer", "Name", "first");
            iniFile.IniWriteValue("Other", "Name", "other");
            iniFile.IniWriteValue("Offer", "Name", "second");
            iniFile.IniWriteValue("Offer", "Id", "7");

            Assert.Equal("second", iniFile.IniReadValue("Offer", "Name"));
            Assert.Equal("7", iniFile.IniReadValue("Offer", "Id"));
            Assert.Equal("other", iniFile.IniReadValue("Other", "Name"));
            // A missing key reads as an empty string, not null.
            Assert.Equal("", iniFile.IniReadValue("Offer", "Missing"));
            // Rewriting a key replaces it in place. Sections keep first-write order, with "\n"
            // endings and no blank lines.
            Assert.Equal("[Offer]\nName=second\nId=7\n[Other]\nName=other\n", File.ReadAllText(path));
        }
    }
}
