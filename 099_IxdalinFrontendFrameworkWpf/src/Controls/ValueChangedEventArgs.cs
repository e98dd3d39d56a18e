namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
	using System.Windows;

	/// <summary>
    /// Represents a ValueModificator's event data args encapsulating an old and a new value.
    /// </summary>
    public class ValueChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueChangedEventArgs" /> class.
        /// </summary>
        /// <param name="routedEvent">The routed event that is being raised.</param>
        /// <param name="source">The View object that is raising the event.</param>
        /// <param name="oldValue">The old value before the event has been raised.</param>
        /// <param name="newValue">The new value after the event has been raised.</param>
        public ValueChangedEventArgs(RoutedEvent routedEvent, object source, double oldValue, double newValue)
            : base(routedEvent, source)
        {
            // Stored as double, although ValueModificator raises this event with int values. Every
            // int widens to double exactly, so handlers can compare the values without any
            // rounding concerns.
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>
        /// Gets the old value before the event has been raised.
        /// </summary>
        public double OldValue { get; private set; }

        /// <summary>
        /// Gets the new value after the event has been raised.
        /// </summary>
        public double NewValue { get; private set; }
    }
}
