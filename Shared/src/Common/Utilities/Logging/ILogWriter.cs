using System;

namespace Shared.Common.Utilities.Logging
{
    /// <summary>
    /// ErrorFormat takes string.Format arguments. LogWriter sends every call to one file.
    /// </summary>
    public interface ILogWriter
    {
        void Info(string message);

        void Error(string message);

        void Error(Exception exception);

        void ErrorFormat(string format, params object[] args);
    }
}
