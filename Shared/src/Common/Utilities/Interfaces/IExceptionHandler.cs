using System;
using System.Net;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// GetWebExceptionDetails splits a WebException into a nullable status code, a message, details
    /// and the response body.
    /// </summary>
    public interface IExceptionHandler
    {
        void HandleException(Exception exception, out string error);

        void HandleException(Exception exception);

        string GetExceptionDetails(Exception exception);

        void GetWebExceptionDetails(WebException webException, out int? statusCode, out string errorMessage, out string errorDetails, out string responseBody);
    }
}
