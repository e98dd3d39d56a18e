namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Three extra peak values that travel with a PowerSchemeCurrent and are combined field by
    /// field whenever the owning currents are added, subtracted, scaled or compared.
    /// </summary>
    public class PowerSchemeCurrentDetails
    {
        public PowerSchemeCurrentDetails(decimal temporaryInrush,decimal peakAlarm, decimal maxAlarm)
        {
            TemporaryInrush = temporaryInrush;
            PeakAlarm = peakAlarm;
            MaxAlarm = maxAlarm;
        }

        public decimal TemporaryInrush { get; set; }

        public decimal PeakAlarm { get; set; }

        public decimal MaxAlarm { get; set; }

        /// <summary>
        /// Each field adds separately, e.g. peak alarms 0.2 and 0.3 give 0.5. A new instance is
        /// returned and neither operand changes.
        /// </summary>
        public static PowerSchemeCurrentDetails operator +(PowerSchemeCurrentDetails c1, PowerSchemeCurrentDetails c2)
        {
            return new PowerSchemeCurrentDetails(c1.TemporaryInrush+ c2.TemporaryInrush,c1.PeakAlarm + c2.PeakAlarm,c1.MaxAlarm+c2.MaxAlarm);
        }

        public static PowerSchemeCurrentDetails operator -(PowerSchemeCurrentDetails c1, PowerSchemeCurrentDetails c2)
        {
            return new PowerSchemeCurrentDetails(c1.TemporaryInrush - c2.TemporaryInrush, c1.PeakAlarm - c2.PeakAlarm, c1.MaxAlarm - c2.MaxAlarm);
        }

        /// <summary>
        /// All three fields scale by one factor, e.g. MaxAlarm 0.15 * 4 gives 0.60.
        /// </summary>
        public static PowerSchemeCurrentDetails operator *(PowerSchemeCurrentDetails c1, decimal multiplier)
        {
            return new PowerSchemeCurrentDetails(c1.TemporaryInrush * multiplier, c1.PeakAlarm * multiplier, c1.MaxAlarm * multiplier);
        }

        /// <summary>
        /// Divides current value with a specified value.
        /// </summary>
        /// <param name="c1">Current values.</param>
        /// <param name="multiplier">Multiplier.</param>
        /// <returns>Current value divided.</returns>
        public static PowerSchemeCurrentDetails operator /(PowerSchemeCurrentDetails c1, decimal multiplier)
        {
            // A zero divisor throws DivideByZeroException.
            return new PowerSchemeCurrentDetails(c1.TemporaryInrush / multiplier, c1.PeakAlarm / multiplier, c1.MaxAlarm / multiplier);
        }

        /// <summary>
        /// Compares for a equality of current values.
        /// </summary>
        /// <param name="c1">First current value.</param>
        /// <param name="c2">Second current value.</param>
        /// <returns>True if the current values are equal; false otherwise.</returns>
        public static bool operator ==(PowerSchemeCurrentDetails c1, PowerSchemeCurrentDetails c2)
        {
            // Both operands are dereferenced directly, so neither may be null.
            return
                (c1.TemporaryInrush == c2.TemporaryInrush) &&
                (c1.PeakAlarm == c2.PeakAlarm) &&
                (c1.MaxAlarm == c2.MaxAlarm);
        }

        /// <summary>
        /// Compares for inqualitiy of the current values.
        /// </summary>
        /// <param name="c1">First current value.</param>
        /// <param name="c2">Second current value.</param>
        /// <returns>True if the current values are not equal; false otherwise.</returns>
        public static bool operator !=(PowerSchemeCurrentDetails c1, PowerSchemeCurrentDetails c2)
        {
            return !(c1 == c2);
        }

        /// <summary>
        /// Gets the string representation of the object.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            return $"({TemporaryInrush}; {PeakAlarm}; {MaxAlarm})";
        }
    }
}
