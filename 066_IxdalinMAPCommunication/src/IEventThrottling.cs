/*
 * Contract for throttling events: a block size, and a disposable scope taken per sender and event
 * count.
 */
using System;

namespace Ixdalin.MAP.Communication
{
    public interface IEventThrottling
    {
        int SizeOfEventBlock { get; }
        IDisposable Throttle(object sender, int eventCount);
    }
}
