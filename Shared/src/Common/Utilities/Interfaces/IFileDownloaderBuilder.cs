using System;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Each overload adds to the previous one: a user token, then completion and progress
    /// callbacks, then an error callback.
    /// </summary>
    public interface IFileDownloaderBuilder<T>
    {
        IFileDownloader<T> Build(string url, string filePath);

        IFileDownloader<T> Build(T userToken, string url, string filePath);

        IFileDownloader<T> Build(T userToken, string url, string filePath, Action<T> downloadFileCompleted, Action<T, int, long, long> downloadProgressChanged);

        IFileDownloader<T> Build(T userToken, string url, string filePath, Action<T> downloadFileCompleted, Action<T, int, long, long> downloadProgressChanged, Action<T, Exception> downloadError);
    }
}
