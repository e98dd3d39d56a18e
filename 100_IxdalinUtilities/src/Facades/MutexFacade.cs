/*
 * Forwards IMutex calls directly to a wrapped System.Threading.Mutex. The facade owns that mutex,
 * so disposing the facade disposes the mutex.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Ixdalin.Utilities.Facades
{
    [ExcludeFromCodeCoverage]
    internal class MutexFacade : IMutex
    {
        private readonly Mutex mutex;

        private bool disposedValue;

        public MutexFacade(Mutex mutex)
        {
            this.mutex = mutex;
        }

        public void ReleaseMutex()
        {
            mutex.ReleaseMutex();
        }

        public bool WaitOne()
        {
            return mutex.WaitOne();
        }

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue turns repeated Dispose calls into no-ops. The mutex is disposed only
            // on the disposing path, because this class has no finalizer.
            if (!disposedValue)
            {
                if (disposing)
                {
                    mutex.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
