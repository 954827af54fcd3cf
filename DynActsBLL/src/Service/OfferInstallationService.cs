using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Shared.Common.Utilities;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace OfferServiceBLL.Service
{
    /// <summary>
    /// Installs accepted offers in the background. Each install is a Func begun with BeginInvoke;
    /// its IAsyncResult is kept under the offer id, and FuncHelper reads its result.
    /// </summary>
    public class OfferInstallationService
    {
        private readonly ILogWriter _logWriter = new LogWriter();

        public static OfferInstallationService Instance { get; } = new OfferInstallationService();

        /// <summary>
        /// Offer id to its install task.
        /// </summary>
        public Dictionary<string, IAsyncResult> GetOfferTasks { get; } = new Dictionary<string, IAsyncResult>();

        /// <summary>
        /// Offer id to how many milliseconds the install waits for the installer to exit.
        /// </summary>
        public Dictionary<string, int> WaitForCompletion { get; } = new Dictionary<string, int>();

        public void InstallOffer(IOfferInstallData offer)
        {
            Func<IOfferInstallData, bool> install = Install;
            GetOfferTasks[offer.OfferId] = install.BeginInvoke(offer, null, null);
        }

        /// <summary>
        /// Downloads the installer into a folder of the offer under the temp folder and starts it
        /// with the offer's command line. False when the download failed.
        /// </summary>
        private bool Install(IOfferInstallData offer)
        {
            var filePath = Path.Combine(Path.GetTempPath(), offer.OfferId, Path.GetFileName(new Uri(offer.OfferDownloadUrl).LocalPath));
            var downloaded = false;

            new FileDownloaderBuilder<IOfferInstallData>().Build(offer, offer.OfferDownloadUrl, filePath,
                o =>
                {
                    o.DownloadFileSize = new FileInfo(filePath).Length;
                    downloaded = true;
                },
                (o, percentage, totalBytes, bytesReceived) =>
                {
                    o.DownloadProgressPercentage = percentage;
                    o.DownloadTotalBytesToReceive = totalBytes;
                    o.DownloadBytesReceived = bytesReceived;
                },
                (o, exception) => _logWriter.Error(exception)).DownloadFile();

            if (!downloaded)
                return false;

            using (var process = Process.Start(filePath, offer.OfferCommandLine))
            {
                int wait;
                if (WaitForCompletion.TryGetValue(offer.OfferId, out wait))
                {
                    process?.WaitForExit(wait);
                }
            }

            _logWriter.Info("Offer : " + offer.OfferId + " is installed");
            return true;
        }
    }
}
