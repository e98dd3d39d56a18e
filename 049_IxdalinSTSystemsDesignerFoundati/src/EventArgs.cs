using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Base class to store event arguments
    /// </summary>
    /// <typeparam name="T">the type</typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="value">Value to be retrieved</param>
        public EventArgs(T value)
        {
            // Set only here; the private setter keeps the value fixed for every handler that
            // receives these arguments.
            Value = value;
        }

        /// <summary>
        /// Gets the value
        /// </summary>
        public T Value { get; private set; }
    }
}
