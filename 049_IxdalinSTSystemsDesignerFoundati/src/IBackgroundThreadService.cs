using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface to Background task builder
    /// </summary>
    public interface IBackgroundThreadService : IDisposable
    {
        /// <summary>
        /// Enqueues an operation for the background task
        /// </summary>
        /// <param name="operation">delegate to be executed in Background thread</param>
        void EnqueueOperation(BackgroundTask operation);
    }
}
