namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// T matches the userToken type of IFileDownloaderBuilder.
    /// </summary>
    public interface IFileDownloader<T>
    {
        string Url { get; set; }

        string FilePath { get; set; }

        int DownloadFile();
    }
}
