using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Shared.Common.Utilities;
using Shared.DataContracts.OfferServiceBLL.Context;
using Xunit;

namespace Tests
{
    public class SetupTests
    {
        /// <summary>
        /// Feeds the answers as console input and returns all console output.
        /// </summary>
        private static string RunSetup(string answers)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetIn(new StringReader(answers));
            Console.SetOut(output);
            try
            {
                new UT008.PartnerSetup(new string[0]).Run();
            }
            finally
            {
                // Restored in finally so a failing run does not leave later test output
                // redirected.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void SetupInstallsTheAcceptedOfferRecordsBothAndShowsNeitherAgain()
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The setup installs offers under $HOME/ut008-offers.
            var offersFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "ut008-offers");
            var history = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IXVOTIA", "OfferInfo.json");
            // The registry key, folder, history file and singleton data are all cleared, so the
            // first run shows both offers.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\UT008", false);
            if (Directory.Exists(offersFolder))
                Directory.Delete(offersFolder, true);
            if (File.Exists(history))
                File.Delete(history);
            NotificationBundleService.Instance.NotificationInfo = new NotificationData();

            using (var server = new TestServer())
            {
                server.Files["offers.json"] = Encoding.UTF8.GetBytes(
                    File.ReadAllText(Path.Combine(baseDirectory, "offers.json")).Replace("http://127.0.0.1:8008/", server.Url));
                server.Files["OfferInstaller.exe"] = File.ReadAllBytes(Path.Combine(baseDirectory, "OfferInstaller.exe"));
                // bundle.json beside the program points the setup at the served offers.json.
                File.WriteAllText(Path.Combine(baseDirectory, "bundle.json"),
                    "{\"BundleId\":\"UT008\",\"AppTitle\":\"Test Setup\",\"Extras\":{\"bundleServerUrl\":\"" + server.Url + "offers.json\"}}");

                // "y" accepts the first offer and "n" declines the second.
                var output = RunSetup("y\nn\n");

                Assert.Contains("Test Setup", output);
                Assert.Contains("Sample Player installed", output);
                Assert.True(File.Exists(Path.Combine(offersFolder, "SamplePlayer.exe")));
                Assert.False(File.Exists(Path.Combine(offersFolder, "SampleCleaner.exe")));
                var offers = NotificationBundleService.Instance.NotificationInfo.OffersShown;
                Assert.Equal(new[] { "offer-1:True", "offer-2:False" }, offers.Select(o => o.OfferId + ":" + o.IsAccepted).OrderBy(o => o));
                Assert.Contains("offer-2", File.ReadAllText(history));
                var shown = (int)Registry.GetValue(@"HKEY_CURRENT_USER\Software\UT008\Offers\offer-1", "LastShown", null);
                // LastShown holds seconds as GetTotalSeconds does; 120 s covers the download and
                // install.
                Assert.InRange(shown, new DateTimeConverter().GetTotalSeconds(DateTime.Now) - 120, new DateTimeConverter().GetTotalSeconds(DateTime.Now));

                // Both offers are now recorded as shown, so even accepting everything installs
                // nothing.
                Assert.DoesNotContain("Install", RunSetup("y\ny\n"));
            }
        }
    }
}
