/*
 * Starts a Python child process that serves a fresh temporary folder on a free loopback port. It
 * waits until that port accepts connections, then makes the process the default web proxy. Dispose
 * kills the process and deletes the folder with its contents. Recorder keeps every callback so
 * tests can assert on them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using ZenroTor.Interface1;

namespace ZenroTor.Tests
{
    /// <summary>
    /// Starts stubs/standin.py over a temporary folder and points every web request at it.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process _process;

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "zenrotor-" + Guid.NewGuid().ToString("N"));

        public StandIn()
        {
            Directory.CreateDirectory(Folder);
            // Port 0 lets the system choose a free port. The listener is stopped so the script can
            // bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string top = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output directory until a directory containing
            // stubs/standin.py is found.
            while (!File.Exists(Path.Combine(top, "stubs", "standin.py")))
            {
                top = Path.GetDirectoryName(top.TrimEnd(Path.DirectorySeparatorChar));
            }
            _process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"",
                Path.Combine(top, "stubs", "standin.py"), port, Folder)) { UseShellExecute = false });
            // Retries every 100 ms. Once tries reaches 300 (about 30 seconds), the filter no
            // longer matches and the SocketException fails fixture construction.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException) when (tries < 300)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            // The proxy is set only after the port answers, so the first test does not race the
            // startup.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            _process.Kill();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandIn>
    {
    }

    /// <summary>
    /// Records what the library posts back to its host.
    /// </summary>
    public class Recorder : IDownLoadMessageCallback
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<long> Progress = new List<long>();
        /// <summary>
        /// -1 and null mean nothing has been posted yet.
        /// </summary>
        public long FileSize = -1;
        public bool? Completed;

        public void PostMessageString(string message) { Messages.Add(message); }

        public void PostFileSize(long lFileSize) { FileSize = lFileSize; }

        public void PostCurrentLength(long lStepLength) { Progress.Add(lStepLength); }

        public void PostDownLoadCompleted(bool isCompleted) { Completed = isCompleted; }
    }
}
