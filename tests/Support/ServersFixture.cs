using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace Unterschriftenmappe.Tests.Support
{
    /// <summary>
    /// The stand-in servers (stubs/Servers: FKP portal, LMS, killswitch, channel, statistics …) on a free port of this machine,
    /// with a fresh copy of their sample data; the app reaches them through UMAPPE_SERVER_URL.
    /// </summary>
    public sealed class ServersFixture : IDisposable
    {
        private readonly Process process;
        private readonly string previousUrl = Environment.GetEnvironmentVariable("UMAPPE_SERVER_URL");

        public ServersFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}/";
            Data = Path.Combine(Path.GetTempPath(), "umappe-servers-" + Guid.NewGuid().ToString("N"));
            process = Process.Start(new ProcessStartInfo("dotnet", $"Servers.dll --urls {Url.TrimEnd('/')} --data {Data}")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            using (var client = new HttpClient())
            {
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        client.GetAsync(Url).Wait();
                        break;
                    }
                    catch (AggregateException)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
            Environment.SetEnvironmentVariable("UMAPPE_SERVER_URL", Url);
        }

        public string Url { get; }

        /// <summary>The servers' working data folder (fkp/, received/, …).</summary>
        public string Data { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UMAPPE_SERVER_URL", previousUrl);
            if (!process.HasExited)
            {
                process.Kill(true);
            }
            process.Dispose();
        }
    }
}
