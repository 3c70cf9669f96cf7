/*
 * Starts a site through the start script at the repository root on a free loopback port. The
 * script runs in its own session via setsid. The constructor waits until the site answers, and
 * Dispose sends SIGTERM to the whole process group.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Sites.Tests
{
    /// <summary>A site started through the root start script on a free loopback port.</summary>
    public class Site : IDisposable
    {
        public static readonly string Root = FindRoot();
        readonly Process process;
        public string Url { get; }

        public Site(string siteDir)
        {
            // Port 0 lets the OS pick a free port, and the listener is stopped at once so that the
            // site can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            process = Process.Start(new ProcessStartInfo("setsid", "bash start " + siteDir + " " + port)
            {
                WorkingDirectory = Root,
                UseShellExecute = false
            });
            // Polls up to 120 times at 500 ms intervals, about a minute. Any reply below 500, such
            // as a 404, counts as started; refused connections and 5xx replies are retried.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    using (var client = new WebClient()) client.DownloadString(Url);
                    return;
                }
                catch (WebException e) when (e.Response is HttpWebResponse r && (int)r.StatusCode < 500)
                {
                    return;
                }
                catch (WebException)
                {
                }
                Thread.Sleep(500);
            }
            throw new TimeoutException("site " + siteDir + " did not start");
        }

        public void Dispose()
        {
            Process.Start("kill", "-TERM -- -" + process.Id).WaitForExit();
            process.WaitForExit(10000);
        }

        /// <summary>
        /// Walks up from the test binaries' folder to the first directory that contains the start
        /// script.
        /// </summary>
        static string FindRoot()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}
