// Stand-in for the Systems Designer registration (licence) server: console host of RegistrationServer (always refuses).
using System;

namespace RegistrationServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 0;
            using (var server = new RegistrationServer(port))
            {
                Console.WriteLine("Registration server stand-in (always refuses) on " + server.Url + " - press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
