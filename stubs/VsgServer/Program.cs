// Starts the VCS Streaming Gateway stand-in (VsgListener.cs) on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;

namespace VsgServer
{
    public static class Program
    {
        /// <summary>
        /// VsgServer [--port 8443] [--user service] [--password secret] [--devices devices.txt beside the program]:
        /// serves until Enter is pressed, or until killed when there is no console input.
        /// </summary>
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>
            {
                { "--port", "8443" }, { "--user", "service" }, { "--password", "secret" },
                { "--devices", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt") },
            };
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }

            using (var vsg = new VsgListener(options["--user"], options["--password"], int.Parse(options["--port"])))
            {
                vsg.LoadDevices(File.ReadAllLines(options["--devices"]));
                Console.WriteLine("VSG stand-in on 127.0.0.1:{0} (user {1}), cameras: {2}", vsg.Port, options["--user"], string.Join(", ", vsg.CameraNames.Values));
                if (Console.ReadLine() == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }

            return 0;
        }
    }
}
