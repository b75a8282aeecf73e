// Stand-in of the game's map server, which cannot be had here: serves the files of one folder at
// their URL paths on 127.0.0.1, whatever host the URL names, so that HTTP_PROXY pointed at it
// answers the fixed addresses in the code. It serves only what the folder holds.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace MapServerStandIn
{
    public sealed class MapServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder;

        /// <summary>The address to put in HTTP_PROXY.</summary>
        public string ProxyUrl { get; }

        public MapServer(string folder)
        {
            this.folder = folder;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            ProxyUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string path = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
                if (File.Exists(path))
                {
                    byte[] body = File.ReadAllBytes(path);
                    context.Response.ContentLength64 = body.Length;
                    await context.Response.OutputStream.WriteAsync(body);
                }
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
