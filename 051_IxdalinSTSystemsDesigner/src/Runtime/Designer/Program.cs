namespace Ixdalin.ST.SystemsDesigner.Runtime.Designer
{
    using System;
    using System.Threading;

    /// <summary>
    /// Class for running the Systems Designer as the single instance
    /// </summary>
    class Program
    {
        private const string AppGuid = "a1b2c3d4-e5f6-7890-1234-567890abcdef";

        [STAThread]
        public static void Main(string[] args)
        {
            // The named mutex is machine-wide; whichever process creates it first owns it and runs
            // the application.
            using (var mutex = new Mutex(true, AppGuid, out bool isFirstInstance))
            {
                var applicationLauncher = new SingleInstanceApplicationLauncher(mutex);
                if (isFirstInstance)
                {
                    applicationLauncher.RunSingleInstance(args);
                }
                else
                {
                    applicationLauncher.NotifyFirstInstance(args);
                    // Exits without starting any UI once the argument has been sent or the attempt
                    // has failed.
                    Environment.Exit(0); // Exit the secondary instance after sending args
                }
            }
        }
    }
}
