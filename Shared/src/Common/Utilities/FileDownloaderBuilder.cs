/*
 * Creates a new FileDownloader on each call, with each overload passing its arguments straight to
 * the constructor that takes the same parameters.
 */
using System;
using Shared.Common.Utilities.Interfaces;

namespace Shared.Common.Utilities
{
    public class FileDownloaderBuilder<T> : IFileDownloaderBuilder<T>
    {
        /// <summary>
        /// No token and no callbacks, so the download runs without reporting anything.
        /// </summary>
        public IFileDownloader<T> Build(string url, string filePath)
        {
            return new FileDownloader<T>(url, filePath);
        }

        public IFileDownloader<T> Build(T userToken, string url, string filePath)
        {
            return new FileDownloader<T>(userToken, url, filePath);
        }

        public IFileDownloader<T> Build(T userToken, string url, string filePath, Action<T> downloadFileCompleted, Action<T, int, long, long> downloadProgressChanged)
        {
            return new FileDownloader<T>(userToken, url, filePath, downloadFileCompleted, downloadProgressChanged);            
        }

        /// <summary>
        /// The only overload that sets an error callback; with the others, download errors are not
        /// reported.
        /// </summary>
        public IFileDownloader<T> Build(T userToken, string url, string filePath, Action<T> downloadFileCompleted, Action<T, int, long, long> downloadProgressChanged, Action<T,Exception> downloadError)
        {
            return new FileDownloader<T>(userToken, url, filePath, downloadFileCompleted, downloadProgressChanged, downloadError);
        }
    }
}
