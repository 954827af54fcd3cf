using System;
using System.IO;

namespace Shared.Common.Utilities.Logging
{
    /// <summary>
    /// Appends one timestamped line per call to a log file in the temp folder named after the
    /// running program.
    /// </summary>
    public class LogWriter : ILogWriter
    {
        /// <summary>
        /// Static, so every LogWriter in the process shares one lock and one file.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Named after the running program: Setup.exe logs to Setup.log in the temp folder.
        /// </summary>
        private static readonly string _logFile = Path.Combine(Path.GetTempPath(),
            Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName) + ".log");

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        public void Error(Exception exception)
        {
            Write("ERROR", exception.ToString());
        }

        public void ErrorFormat(string format, params object[] args)
        {
            // A format that needs more arguments than given throws here, before anything is
            // written.
            Write("ERROR", string.Format(format, args));
        }

        private static void Write(string level, string message)
        {
            lock (_lock)
            {
                // The file is opened and closed on each call. The lock orders writes within this
                // process only.
                File.AppendAllText(_logFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}{Environment.NewLine}");
            }
        }
    }
}
