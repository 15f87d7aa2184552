using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AppComm.Tests
{
    /// <summary>
    /// stubs/CommServices started in this process on a free port of 127.0.0.1, with the data file
    /// it ships with: a fresh server holds fresh state. Its certificate is the file that
    /// SSL_CERT_FILE names, which the test command makes the process trust.
    /// </summary>
    public class CommServer
    {
        private CommServer(string url)
        {
            Url = url;
        }

        /// <summary>
        /// The services base URL, as the connection settings take it.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// What the server holds now.
        /// </summary>
        public CommServices.CommData Data { get; private set; }

        /// <summary>
        /// The data file may be changed first: the shipped one is passed to it as JSON.
        /// </summary>
        public static CommServer Start(Action<System.Text.Json.Nodes.JsonNode> changeData = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var certificate = Environment.GetEnvironmentVariable("SSL_CERT_FILE") ?? throw new InvalidOperationException("SSL_CERT_FILE must name the stand-in's certificate file.");
            var data = System.IO.Path.Combine(AppContext.BaseDirectory, "commservices.json");
            if (changeData != null)
            {
                var json = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(data));
                changeData(json);
                data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "commservices-" + Guid.NewGuid().ToString("N") + ".json");
                System.IO.File.WriteAllText(data, json.ToJsonString());
            }
            var args = new[] { "--urls", "https://127.0.0.1:" + port, "--cert", certificate, "--data", data };
            new Thread(() => typeof(CommServices.CommData).Assembly.EntryPoint.Invoke(null, new object[] { args })) { IsBackground = true }.Start();
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return new CommServer("https://127.0.0.1:" + port + "/") { Data = CommServices.CommData.Current };
                }
                catch (SocketException) when (attempt < 200)
                {
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Points the device's local storage (the cache) at a new empty folder.
        /// </summary>
        public static void UseNewStorage()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "appcomm-tests", Guid.NewGuid().ToString("N")));
        }
    }
}
