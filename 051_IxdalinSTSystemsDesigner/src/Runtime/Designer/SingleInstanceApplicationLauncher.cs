/*
 * Lets the first process run the designer while later processes hand a file argument to it through
 * a named pipe. The first process builds the bootstrapper, starts a pool thread that listens on
 * the pipe, runs the bootstrapper and then blocks in the WPF message loop. A later process
 * connects as a pipe client and writes one line. The listener marshals each received line onto the
 * UI thread and passes it to Bootstrapper.ActivateApplication.
 */
namespace Ixdalin.ST.SystemsDesigner.Runtime.Designer
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Class for handling the notifying and receiving of arguments as messages among the main instance and other active
    /// instances
    /// </summary>
    public class SingleInstanceApplicationLauncher
    {
        private Bootstrapper _applicationBootstrapper;
        private IErrorRegistry _errorRegistry;
        private const string PipeName = "IxdalinSystemsDesignerPipe";
        /// <summary>
        /// The caller creates and disposes the mutex, and this class only releases it; ReleaseMutex
        /// has to run on the thread that acquired it, which is the thread calling
        /// RunSingleInstance.
        /// </summary>
        private readonly Mutex _mutex;

        public SingleInstanceApplicationLauncher(Mutex mutex)
        {
            _mutex = mutex;
        }

        public void CloseApplication()
        {
            _applicationBootstrapper.CloseApplication();
        }

        public void RunSingleInstance(string[] args)
        {
            _applicationBootstrapper = new Bootstrapper();
            _errorRegistry = _applicationBootstrapper.Build();
            // A line that arrives before the Application below exists finds Application.Current
            // null and is dropped by DispatchToApplication.
            StartNamedPipeServer();

            var appInstance = new Application();
            appInstance.Properties["Bootstrapper"] = _applicationBootstrapper;

            _applicationBootstrapper.Run(args, appInstance);

            // Blocks until the WPF application shuts down, and only then is the mutex released.
            appInstance.Run();
            _mutex.ReleaseMutex();
        }

        public void NotifyFirstInstance(string[] args)
        {
            try
            {
                using (var client = new NamedPipeClientStream(".", PipeName, PipeDirection.Out))
                {
                    // If no server accepts within 5000 ms this throws TimeoutException, which is
                    // handled below.
                    client.Connect(5000); // Timeout after 5 seconds

                    using (var writer = new StreamWriter(client))
                    {
                        // Send only the first non-flag argument
                        var firstArg = args.FirstOrDefault(arg => !arg.StartsWith("-"));
                        // Example: args of "-x" and "a.proj" send a.proj; if args is empty or
                        // every argument starts with "-", nothing is written and the server reads
                        // null.
                        if (!string.IsNullOrWhiteSpace(firstArg))
                        {
                            writer.WriteLine(firstArg);
                            writer.Flush();
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                _errorRegistry?.Log?.Error("could not connect to the first instance in time.");
            }
            catch (Exception ex)
            {
                _errorRegistry?.Log?.Error($"named Pipe Client Error: {ex}");
            }
        }

        private void StartNamedPipeServer()
        {
            // Runs on a pool thread for the life of the process. Each pass creates a new server
            // instance, accepts one client, reads one line and disposes the instance before
            // waiting again. Any exception ends the loop and is logged.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    while (true)
                    {
                        using (var pipeServer = new NamedPipeServerStream(PipeName, PipeDirection.In))
                        {
                            pipeServer.WaitForConnection();

                            using (var reader = new StreamReader(pipeServer))
                            {
                                var message = reader.ReadLine(); // Read only one argument
                                if (!string.IsNullOrWhiteSpace(message))
                                {
                                    DispatchToApplication(message);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _errorRegistry.Log.Error($"named Pipe Client Error: {ex}");
                }
            });
        }

        private static void DispatchToApplication(string message)
        {
            var app = Application.Current;
            // Invoke runs the activation synchronously on the UI thread, where the culture change
            // in ActivateApplication must happen, and the pipe thread waits for it before
            // accepting the next client.
            app?.Dispatcher.Invoke(() =>
            {
                if (app.Properties["Bootstrapper"] is Bootstrapper bootstrapper)
                {
                    bootstrapper.ActivateApplication(new[] { message });
                }
            });
        }
    }
}
