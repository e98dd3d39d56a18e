using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater.Tests
{
    /// <summary>
    /// Local stand-in of the update server on 127.0.0.1: answers /api/installer/info and
    /// /api/installer/update for the one application it knows, 404 for any other.
    /// </summary>
    internal sealed class UpdateServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        public UpdateServerStandIn(string application, UpdateFileDTO update)
        {
            Application = application;
            Update = update;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
            probe.Stop();
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public string BaseUrl { get; }

        public string Application { get; }

        public UpdateFileDTO Update { get; set; }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }

                object answer = null;
                if (context.Request.QueryString["Application"] == Application)
                {
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/api/installer/info":
                            answer = Update?.Info;
                            break;
                        case "/api/installer/update":
                            answer = Update;
                            break;
                    }
                }

                context.Response.StatusCode = answer == null ? 404 : 200;
                if (answer != null)
                {
                    var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }

                context.Response.Close();
            }
        }
    }
}
