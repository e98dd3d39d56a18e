/*
 * Mutex operations behind an interface: wait, release and dispose.
 */
using System;

namespace Ixdalin.Utilities.Facades
{
    public interface IMutex : IDisposable
    {
        bool WaitOne();

        void ReleaseMutex();
    }
}
