using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GarroRa.Forms;
using GarroRa.Models;
using SyroRex.WebViews;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// The stand-in project API server (built with the solution and copied beside the tests) on a free 127.0.0.1
    /// port with a temporary data folder, and NYCCPApp.Program's setup against it.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly int _port;
        private readonly string _iconPath = global::GarroRa.Utils.PathUtils.GetIconFilePath();
        private readonly bool _iconMade;
        private Process _process;

        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "nyccp-" + Guid.NewGuid().ToString("N"));

        public string Token { get; private set; }

        public StandInServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // the program's local cache (data/ beside it, keyed by file and node ids only) starts empty with each new data
            // folder; the catalogues (mb_data) are kept under their version, which names their content
            var cache = Path.Combine(System.Windows.Forms.Application.StartupPath, "data");
            foreach (var dir in (Directory.Exists(cache) ? Directory.GetDirectories(cache) : new string[0]).Where(m => Path.GetFileName(m) != "mb_data"))
            {
                Directory.Delete(dir, true);
            }
            Start();
            // the main window's icon is read from beside the program (here the test host)
            if (!File.Exists(_iconPath))
            {
                using (var stream = File.Create(_iconPath))
                {
                    SystemIcons.Application.Save(stream);
                }
                _iconMade = true;
            }
        }

        public void Start()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectApiServer.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            var arguments = $"{_port} \"{DataFolder}\"";
            _process = Process.Start(new ProcessStartInfo(onMono ? "mono" : exe, onMono ? $"\"{exe}\" {arguments}" : arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.StartsWith("TOKEN "))
            {
            }
            Token = line?.Substring(6);
        }

        public void Stop()
        {
            _process.Kill();
            _process.WaitForExit();
        }

        /// <summary>The start's setup, its settings pointing at this server; returns the main form, not shown.</summary>
        public MainForm SetupProgram(out OpenProjectModel openData)
        {
            var settings = new Dictionary<string, string> { ["projectApiUrl"] = $"http://127.0.0.1:{_port}/api/project" };
            return Program.Setup(new[] { "open_project", "1", Token }, new IEWebViewFactory(), true,
                key => settings.TryGetValue(key, out var value) ? value : null, out openData);
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(DataFolder, true);
            if (_iconMade)
            {
                File.Delete(_iconPath);
            }
        }
    }
}
