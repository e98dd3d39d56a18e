namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Represents specification of a single custom time format specifier.
    /// </summary>
    /// <typeparam name="T">Type of the time values the format specifier is used to (de-)serialize.</typeparam>
    public class TimeFormatTokenSpec<T>
    {
        /// <summary>
        /// The wrapped function to apply a single component value from a culture specific string.
        /// </summary>
        private readonly ApplyValueFunc<T> applyValueFunc;

        /// <summary>
        /// Gets the format character this format token is related to.
        /// </summary>
        public char FormatChar { get; }

        /// <summary>
        /// Gets the time component this format token is related to.
        /// </summary>
        public TimeComponentId Component { get; }

        /// <summary>
        /// The wrapped functor to increment or decrement a single time component of a given time value.
        /// </summary>
        private readonly IncrementValueFunc<T> incrementFunc;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeFormatTokenSpec{T}"/> class.
        /// </summary>
        /// <param name="formatChar">Custom date or time format character the specification refers to.</param>
        /// <param name="component">The time value component the specification applies to.</param>
        /// <param name="applyValueFunc">Functor which is used to parse an input string and apply it to a given base value resulting in a new date or time value.</param>
        /// <param name="incrementFunc">Functor which is used either to increment or decrement a given component of a date or time value by one.</param>
        public TimeFormatTokenSpec(char formatChar, TimeComponentId component, ApplyValueFunc<T> applyValueFunc, IncrementValueFunc<T> incrementFunc)
        {
            // FormatChar must be unique within a spec table, because the parser picks the first
            // spec with a matching character.
            this.FormatChar = formatChar;
            this.Component = component;
            this.applyValueFunc = applyValueFunc ?? throw new ArgumentNullException(nameof(applyValueFunc));
            this.incrementFunc = incrementFunc ?? throw new ArgumentNullException(nameof(incrementFunc));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeFormatTokenSpec{T}"/> class.
        /// </summary>
        /// <param name="formatChar">Custom date or time format character the specification refers to.</param>
        /// <remarks>This constructor is a handy short-cut to simplify internal static initialization code.</remarks>
        public TimeFormatTokenSpec(char formatChar)
            : this(formatChar, TimeComponentId.Static, (t, x, fi) => t, (t, d) => t)
        {
        }

        /// <summary>
        /// Takes a culture specific string representation of a single time component and creates a new date or time value.
        /// </summary>
        /// <param name="baseValue">The common date or time value that the given piece of information is applied to.</param>
        /// <param name="input">Culture specific string representation of the time value component.</param>
        /// <param name="formatInfo">Culture related format info against which to write and read time values.</param>
        /// <returns>New base value that contains the given time value component.</returns>
        public T ApplyValue(T baseValue, string input, DateTimeFormatInfo formatInfo)
        {
            // The format info is only used by specs that read culture text, such as month names or
            // AM/PM designators.
            return this.applyValueFunc(baseValue, input, formatInfo);
        }

        /// <summary>
        /// Creates a new date or time value by incrementing or decrementing the given component of a baseline value.
        /// </summary>
        /// <param name="baseValue">Date or time value, whose time component is changed.</param>
        /// <param name="delta">Increment or decrement delta value.</param>
        /// <returns>New date or time value with its time component incremented or decremented.</returns>
        public T Increment(T baseValue, int delta)
        {
            // The delta's sign picks the direction; range handling, such as overflow past month
            // ends or date limits, is left to the wrapped function.
            return this.incrementFunc(baseValue, delta);
        }
    }
}
