using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Serves Files by path on a free loopback port; any other path gets 404 with the body "missing".
    /// </summary>
    internal sealed class TestServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        public string Url { get; }

        public TestServer()
        {
            // Port 0 makes the OS pick a free loopback port; the probe socket is stopped right
            // away so HttpListener can bind that same port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)socket.LocalEndpoint).Port}/";
            socket.Stop();

            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    // Dispose closes the listener, which makes GetContext throw; returning here is
                    // how the serving loop ends.
                    try { context = _listener.GetContext(); }
                    catch (Exception) { return; }

                    byte[] body;
                    // Keys carry no leading slash, so "/a/b.txt" looks up "a/b.txt".
                    if (!Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out body))
                    {
                        context.Response.StatusCode = 404;
                        body = System.Text.Encoding.UTF8.GetBytes("missing");
                    }
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
