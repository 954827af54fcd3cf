using System;
using System.Net;
using Shared.Common.Utilities.Logging;

namespace Shared.Common.Utilities
{
  /// <summary>
  /// This class provides some customable features from classic WebClient.
  /// </summary>
  public class CustomWebClient : WebClient
  {
    /// <summary>
    /// Shared by all instances for error logging.
    /// </summary>
    static ILogWriter _logWriter = new LogWriter();

    /// <summary>
    /// Process "Request" object and makes some configurations on it contains AllowAutoRedirect and UserAgent
    /// </summary>
    /// <param name="request">The request takes to make some customized configuration</param>
    /// <returns>Response</returns>
    protected override WebResponse GetWebResponse(WebRequest request)
    {
      ((HttpWebRequest) request).AllowAutoRedirect = true;
      ((HttpWebRequest) request).UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";

      WebResponse response = null;

      // Errors are logged and rethrown, so callers of WebClient methods receive the real error.
      try
      {
        response = base.GetWebResponse(request);
      }
      catch (Exception ex)
      {
        _logWriter.Error("Error getting web response from " + request.RequestUri + ": " + ex);
        Console.WriteLine(ex);
        throw;
      }
      return response;
    }

    /// <summary>
    /// Set timeout to the "Request" object
    /// </summary>
    /// <param name="address"> Address to make web request </param>
    /// <returns>Web request</returns>
    protected override WebRequest GetWebRequest(Uri address)
    {
      WebRequest webRequest = base.GetWebRequest(address);
      // One hour, which is 60*60*1000 = 3,600,000 ms. It applies to synchronous requests.
      webRequest.Timeout = 60*60*1000;
      return webRequest;
    }
  }
}
