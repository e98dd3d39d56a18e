using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using MapPanel;

namespace Ixdalin.MAP.OPC.Server.Tests
{
    /// <summary>
    /// The stand-in OPC framework host (stubs/OpcServerFramework) running the MAP OPC server plug-in in a process of
    /// its own, with a start-parameters file made from the shipped one, pointed at a stand-in panel on a free port.
    /// </summary>
    internal sealed class OpcHost : IDisposable
    {
        private readonly string directory;
        private readonly Process process;
        private readonly List<string> lines = new List<string>();

        public OpcHost(PanelServer panel, IDictionary<string, string> settings, string panelAddress = "127.0.0.1")
        {
            string bin = Path.GetDirectoryName(new Uri(typeof(OpcHost).Assembly.CodeBase).LocalPath);
            directory = Path.Combine(Path.GetTempPath(), "mapopc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);

            var doc = new XmlDocument();
            doc.Load(Path.Combine(bin, "StartParameters.xml"));
            var panelNode = (XmlElement)doc.SelectSingleNode("mapopc/panels/panel");
            panelNode.SetAttribute("realtimeport", panel.RealTimePort.ToString());
            panelNode.SetAttribute("userdatabaseport", panel.UserDatabasePort.ToString());
            panelNode.SetAttribute("ipaddress", panelAddress);
            var settingsNode = doc.SelectSingleNode("mapopc/settings");
            foreach (var setting in settings)
            {
                var node = doc.CreateElement("setting");
                node.SetAttribute("name", setting.Key);
                node.SetAttribute("value", setting.Value);
                settingsNode.AppendChild(node);
            }
            string startParameters = Path.Combine(directory, "StartParameters.xml");
            doc.Save(startParameters);

            // the host's configuration names the start-parameters file, so the host runs from a folder of its own
            string exe = Path.Combine(directory, "OpcServerFramework.exe");
            File.Copy(Path.Combine(bin, "OpcServerFramework.exe"), exe);
            var config = new XmlDocument();
            config.Load(Path.Combine(bin, "OpcServerFramework.exe.config"));
            ((XmlElement)config.SelectSingleNode("configuration/appSettings/add[@key='startParameters']")).SetAttribute("value", startParameters);
            config.Save(exe + ".config");

            string plugIn = Path.Combine(bin, "Ixdalin.MAP.OPC.Server.dll");
            bool mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + plugIn + "\"")
            {
                WorkingDirectory = directory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            process = Process.Start(start);
            process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data == null)
                    return;
                lock (lines)
                {
                    lines.Add(e.Data);
                    Monitor.PulseAll(lines);
                }
            };
            process.BeginOutputReadLine();
        }

        public List<string> Lines
        {
            get { lock (lines) return lines.ToList(); }
        }

        /// <summary>Waits for an output line after the first <paramref name="from"/> lines that matches.</summary>
        public string WaitFor(Func<string, bool> match, int from = 0, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            lock (lines)
            {
                while (true)
                {
                    string line = lines.Skip(from).FirstOrDefault(match);
                    if (line != null)
                        return line;
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                        throw new TimeoutException("no such line; output:\n" + string.Join("\n", lines.Where(l => !l.Contains(" DEBUG "))));
                    Monitor.Wait(lines, left);
                }
            }
        }

        public string WaitFor(string text, int from = 0, int seconds = 30)
        {
            return WaitFor(line => line == text, from, seconds);
        }

        /// <summary>Sends an input line; returns the output count before it.</summary>
        public int Send(string line)
        {
            int count = Lines.Count;
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
            return count;
        }

        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                {
                    Send("quit");
                    if (!process.WaitForExit(10000))
                        process.Kill();
                }
            }
            finally
            {
                process.Dispose();
                Directory.Delete(directory, true);
            }
        }
    }
}
