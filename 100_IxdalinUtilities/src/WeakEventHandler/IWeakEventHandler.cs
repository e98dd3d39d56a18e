using System;

namespace Ixdalin.Utilities.WeakEventHandler
{
    /// <summary>
    /// Handler is the delegate attached to the event source. Target is the subscriber, or null once
    /// it has been collected; Method is the subscriber's handler method.
    /// </summary>
    internal interface IWeakEventHandler<TEventArgs> : ICleanableWeakEventHandler where TEventArgs : EventArgs
    {
        EventHandler<TEventArgs> Handler { get; }

        object Target { get; }

        System.Reflection.MethodInfo Method { get; }
    }
}
