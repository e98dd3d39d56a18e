using System;
using System.Threading;

using Microsoft.Extensions.Hosting;

namespace Ixdalin.MessageBroker.Integration.Services
{
    /// <summary>
    /// The host application lifetime.
    /// </summary>
    public sealed class HostApplicationLifetime : IHostApplicationLifetime, IDisposable
    {
        // The cancellation token source (started).
        private readonly CancellationTokenSource _ctsStarted;

        // The cancellation token source (stopping).
        private readonly CancellationTokenSource _ctsStopping;
        
        // The cancellation token source (stopped).
        private readonly CancellationTokenSource _ctsStopped;

        /// <summary>
        /// Initializes a new instance of the <see cref="HostApplicationLifetime"/> class.
        /// </summary>
        public HostApplicationLifetime()
        {
            _ctsStarted = new CancellationTokenSource();
            _ctsStopping = new CancellationTokenSource();
            _ctsStopped = new CancellationTokenSource();
        }

        /// <summary>
        /// Gets the application started cancellation token.
        /// </summary>
        /// <value>The application started cancellation token.</value>
        public CancellationToken ApplicationStarted => _ctsStarted.Token;

        /// <summary>
        /// Gets the application stopping cancellation token.
        /// </summary>
        /// <value>The application stopping cancellation token.</value>
        public CancellationToken ApplicationStopping => _ctsStopping.Token;

        /// <summary>
        /// Gets the application stopped cancellation token.
        /// </summary>
        /// <value>The application stopped cancellation token.</value>
        public CancellationToken ApplicationStopped => _ctsStopped.Token;

        /// <summary>
        /// Starts the application.
        /// </summary>
        public void StartApplication()
        {
            // Cancelling the started source runs every callback registered on ApplicationStarted,
            // including the one that connects the runtime receive endpoints; a second call does
            // nothing more.
            _ctsStarted.Cancel();
        }

        /// <summary>
        /// Stops the application.
        /// </summary>
        public void StopApplication()
        {
            // Stopping is cancelled before stopped, so stopping callbacks always run before
            // stopped callbacks, and both run synchronously in this call.
            _ctsStopping.Cancel();
            _ctsStopped.Cancel();
        }

        /// <summary>
        /// Disposes resources allocated by this instance of <see cref="HostApplicationLifetime"/>.
        /// </summary>
        public void Dispose()
        {
            // After disposal the token properties and the start and stop methods throw
            // ObjectDisposedException, so dispose only after stopping.
            _ctsStarted.Dispose();
            _ctsStopping.Dispose();
            _ctsStopped.Dispose();
        }
    }
}
