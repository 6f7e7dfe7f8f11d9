/*
 * Serves HTTP on a loopback port for tests. The constructor finds a free port, starts the listener
 * and runs Serve in the background. Serve records each incoming request and answers it from the
 * queue that Reply fills in order. Tests queue replies before the app calls in, then read
 * Requests; Dispose stops the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace ELDANOR.Tests
{
    /// <summary>
    /// A small HTTP listener on 127.0.0.1 that records each request and answers with the next
    /// queued reply.
    /// </summary>
    public sealed class Listener : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Queue<(int Status, string Body)> replies = new Queue<(int, string)>();

        public Listener()
        {
            // Binding a TCP listener to port 0 lets the system choose a free port, which is read
            // and then released for the HTTP listener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        public List<(string Method, string PathAndQuery, string Authorization, string Body)> Requests { get; } = new List<(string, string, string, string)>();

        public Listener Reply(int status, string body)
        {
            replies.Enqueue((status, body));
            return this;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener makes the pending wait throw, which ends the loop.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                // Serve runs on a pool thread while the test reads Requests, so additions are made
                // under a lock.
                lock (Requests)
                    Requests.Add((context.Request.HttpMethod, context.Request.Url.PathAndQuery, context.Request.Headers["Authorization"], body));
                // With no reply queued, the request is answered 404 with an empty body.
                var (status, reply) = replies.Count > 0 ? replies.Dequeue() : (404, "");
                context.Response.StatusCode = status;
                var bytes = System.Text.Encoding.UTF8.GetBytes(reply);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
