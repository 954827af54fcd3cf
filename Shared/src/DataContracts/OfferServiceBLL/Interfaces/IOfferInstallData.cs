namespace Shared.DataContracts.OfferServiceBLL.Interfaces
{
    /// <summary>
    /// Only the four download fields are settable. The offer fields are read-only.
    /// </summary>
    public interface IOfferInstallData
    {
        string OfferId { get; }

        string OfferDownloadUrl { get; }

        string OfferCommandLine { get; }

        int DownloadProgressPercentage { get; set; }

        long DownloadFileSize { get; set; }

        long DownloadTotalBytesToReceive { get; set; }

        long DownloadBytesReceived { get; set; }
    }
}
