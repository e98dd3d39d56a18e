// Stand-in for the Access Management System (AMS) REST API server: see AmsServer.cs.
// Start: mono stubs/AmsServer/bin/Debug/net48/AmsServer.exe [URL [SITE.json]]
// (default http://127.0.0.1:5080/ and site.json beside the program); then lines on the console:
//   present READER CARDNO    a card is held to a reader        quit    stop
using System;
using System.IO;

namespace Stubs.AmsServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            var siteFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site.json");
            using (var server = new AmsServer(url, siteFile))
            {
                server.Start();
                Console.WriteLine("AMS stand-in listening on " + server.Url);
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 3 && words[0] == "present")
                    {
                        server.PresentCredential(words[1], words[2]);
                    }
                }
            }
        }
    }
}
