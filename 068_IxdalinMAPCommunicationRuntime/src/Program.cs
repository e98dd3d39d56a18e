namespace Ixdalin.MAP.Communication.Runtime
{
    using System;
    using System.Threading;

    /// <summary>
    /// Console host of the communication server: starts it (remoting and logging from the app's
    /// config file, Ixdalin.MAP.Communication.Runtime.exe.config) and runs until Enter is pressed,
    /// or, with no console input, until the process is ended.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            CommunicationServer server = new CommunicationServer();
            server.Start();
            Console.WriteLine("Communication server started; press Enter to stop.");
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            server.Stop();
        }
    }
}
