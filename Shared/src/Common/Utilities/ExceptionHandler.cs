/*
 * Turns exceptions into text for logs and callers, removing the user name from messages and stack
 * traces. Handled exceptions are logged through a logger shared by all instances.
 * GetWebExceptionDetails also pulls the HTTP status code and the response body out of a failed web
 * request.
 */
using System;
using System.IO;
using System.Net;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;

namespace Shared.Common.Utilities
{
    public class ExceptionHandler : IExceptionHandler
    {
        #region Private Fields

        private static ILogWriter _logWriter = new LogWriter();

        private static readonly IUserHelper _userHelper = new UserHelper();

        #endregion

        #region Implementation of IExceptionHandler

        public void HandleException(Exception exception, out string error)
        {
            // The text is built before the original exception is logged.
            error = GetExceptionDetails(exception);

            _logWriter.Error(exception);
        }

        public void HandleException(Exception exception)
        {
            string error;

            HandleException(exception, out error);
        }

        /// <summary>
        /// Uses the innermost exception. The output is "Type: message", a newline, the stack trace
        /// and a closing newline.
        /// </summary>
        public string GetExceptionDetails(Exception exception)
        {
            exception = exception.GetBaseException();
            string type, message, stackTrace;
            GetDetails(exception, out type, out message, out stackTrace);

            return type + ": " + message + "\n" + stackTrace + "\n";
        }

        /// <summary>
        /// Unwraps one level when the inner exception is itself a WebException. With a response, it
        /// reads the whole body and casts the response to HttpWebResponse for the status code.
        /// Without a response, the code stays null and the body stays empty. Message and details
        /// come from the inner exception if there is one, else from the WebException.
        /// </summary>
        public void GetWebExceptionDetails(WebException webException, out int? statusCode, out string errorMessage, out string errorDetails, out string responseBody)
        {
            statusCode = null;
            errorMessage = string.Empty;
            errorDetails = string.Empty;
            responseBody = string.Empty;

            var innerWebException = webException.InnerException as WebException;

            if (innerWebException != null)
            {
                webException = innerWebException;
            }

            var errorResponse = webException.Response;

            if (errorResponse != null)
            {
                var responseStream = errorResponse.GetResponseStream();

                // A response that has no stream raises InvalidOperationException here.
                using (var reader = new StreamReader(responseStream ?? throw new InvalidOperationException()))
                {
                    responseBody = reader.ReadToEnd();
                }

                statusCode = (int)((HttpWebResponse)errorResponse).StatusCode;
            }

            string type, stackTrace;
            GetDetails(webException.InnerException ?? webException, out type, out errorMessage, out stackTrace);

            // The message is returned separately, so errorDetails holds only the type and stack
            // trace.
            errorDetails = type + ": " + stackTrace;
        }

        #endregion

        private void GetDetails(Exception e, out string type, out string message, out string stackTrace)
        {
            type = e.GetType().FullName;
            message = _userHelper.RemoveUserName(e.Message);
            stackTrace = _userHelper.RemoveUserName(e.StackTrace);
        }
    }
}
