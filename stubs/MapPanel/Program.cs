// Stand-in for a MAP panel (a device): command-line start of PanelServer.
using System;
using System.Threading;

namespace MapPanel
{
    public static class Program
    {
        /// <summary>
        /// MapPanel [rtPort [dbPort [userID:passcode]]] — defaults 6792, 6794, 000001:123456.
        /// </summary>
        public static void Main(string[] args)
        {
            int rtPort = args.Length > 0 ? int.Parse(args[0]) : 6792;
            int dbPort = args.Length > 1 ? int.Parse(args[1]) : 6794;
            string[] login = (args.Length > 2 ? args[2] : "000001:123456").Split(':');

            using (PanelServer server = new PanelServer(rtPort, dbPort, login[0], login[1]))
            {
                Console.WriteLine("Panel stand-in on 127.0.0.1: real-time port {0}, user database port {1}, user {2}",
                    server.RealTimePort, server.UserDatabasePort, login[0]);
                foreach (string siid in server.Panel.Siids())
                    Console.WriteLine("  " + siid);
                Console.WriteLine("Press Enter to stop.");
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
