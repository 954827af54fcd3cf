/*
 * Downloads a URL to a file and blocks the caller until the download ends. A caller-chosen token
 * is handed back to optional completion, progress and error callbacks. DownloadFile starts an
 * asynchronous download on CustomWebClient and waits on an event, which the completion handler
 * sets after calling the matching callback. Progress events are forwarded as they arrive, and
 * callbacks that were not supplied are skipped.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using Shared.Common.Utilities.Interfaces;

namespace Shared.Common.Utilities
{
    public class FileDownloader<T> : IFileDownloader<T>
    {
        /// <summary>
        /// Passed back unchanged to every callback, so one handler can tell downloads apart.
        /// </summary>
        private T _userToken;
        private Action<T> _downloadFileCompleted;
        private Action<T, Exception> _downloadError;
        /// <summary>
        /// Arguments are token, percent, total bytes and bytes received.
        /// </summary>
        private Action<T, int, long, long> _downloadProgressChanged;
        private ManualResetEvent _waitForDownloadFileCompleted;

        #region Public Properties

        public string Url { get; set; }

        public string FilePath { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// This constructor leaves the token at default(T) and sets no callbacks.
        /// </summary>
        public FileDownloader(string url, string filePath)
        {
            this.Url = url;
            this.FilePath = filePath;
        }

        public FileDownloader(T userToken, string url, string filePath)
        {
            this.Url = url;
            this.FilePath = filePath;
            _userToken = userToken;
        }

        public FileDownloader(T userToken, string url, string filePath,
            Action<T> downloadFileCompleted,
            Action<T, int, long, long> downloadProgressChanged) : this(userToken, url, filePath)
        {
            this.Url = url;
            this.FilePath = filePath;
            _userToken = userToken;
            _downloadFileCompleted = downloadFileCompleted;
            _downloadProgressChanged = downloadProgressChanged;
        }

        public FileDownloader(T userToken, string url, string filePath,
            Action<T> downloadFileCompleted,
            Action<T, int, long, long> downloadProgressChanged,
            Action<T, Exception> downloadError) : this(userToken, url, filePath, downloadFileCompleted, downloadProgressChanged)
        {
            this.Url = url;
            this.FilePath = filePath;
            _userToken = userToken;
            _downloadFileCompleted = downloadFileCompleted;
            _downloadProgressChanged = downloadProgressChanged;
            _downloadError = downloadError;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Creates the target folder first. The result is 0 however the download ends, so errors
        /// reach the caller only through the error callback.
        /// </summary>
        public int DownloadFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.FilePath));

            // A new event for each download, so that a reused instance waits for this download, not an
            // earlier signal; it is released when the download ends.
            using (_waitForDownloadFileCompleted = new ManualResetEvent(false))
            using (CustomWebClient client = new CustomWebClient())
            {
                Uri url = new Uri(Url);

                client.DownloadProgressChanged += Client_downloadProgressChanged;
                client.DownloadFileCompleted += Client_downloadFileCompleted;
                client.DownloadFileAsync(url, this.FilePath);

                // Blocks until Client_downloadFileCompleted calls Set.
                _waitForDownloadFileCompleted.WaitOne();
            }

            return 0;
        }

        #endregion

        /// <summary>
        /// Only one of the error and completed callbacks runs. The event is set afterwards in both
        /// cases, so the waiting DownloadFile returns even when no callbacks were given.
        /// </summary>
        private void Client_downloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (_downloadError != null)
                {
                    _downloadError.Invoke(_userToken, e.Error);
                }
            }
            else if (_downloadFileCompleted != null)
            {
                _downloadFileCompleted.Invoke(_userToken);
            }
            _waitForDownloadFileCompleted.Set();
        }

        private void Client_downloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (_downloadProgressChanged != null)
            {
                // Total bytes are passed before bytes received, matching the callback's argument
                // order.
                _downloadProgressChanged.Invoke(_userToken, e.ProgressPercentage, e.TotalBytesToReceive, e.BytesReceived);
            }
        }
    }
}
