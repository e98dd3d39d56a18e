using System;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Holds information about the measured power consumption (current) for 
    /// different operational states.
    /// </summary>
    public class PowerSchemeCurrent
    {
        #region Fields

        /// <summary>
        /// One shared instance backs Zero, so every caller of Zero receives this same object.
        /// </summary>
        private static readonly PowerSchemeCurrent _zero =
            new PowerSchemeCurrent(0M, 0M, 0M);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates instance of PowerSchemeCurrent.
        /// </summary>
        /// <param name="standby">Standby current value.</param>
        /// <param name="alarm">Alarm current value.</param>
        /// <param name="inrush">Inrush current value.</param>
        public PowerSchemeCurrent(decimal standby, decimal alarm, decimal inrush)
        {
            // Details start at zero rather than null because the arithmetic operators and == read
            // CurrentDetails of every operand. The two-value constructor also lands here, with
            // inrush equal to standby, so its details are zero as well.
            CurrentDetails = new PowerSchemeCurrentDetails(0,0,0);
            Standby = standby;
            Alarm = alarm;
            Inrush = inrush;
        }

        /// <summary>
        /// Creates instance of PowerSchemeCurrent.
        /// </summary>
        /// <param name="standby">Standby current value.</param>
        /// <param name="alarm">Alarm current value.</param>
        public PowerSchemeCurrent(decimal standby, decimal alarm)
            : this(standby, alarm, standby)
        {
        }

        /// <summary>
        /// Creates instance of PowerSchemeCurrent.
        /// </summary>
        /// <param name="standby">Standby current value.</param>
        /// <param name="alarm">Alarm current value.</param>
        /// <param name="inrush">Inrush current value.</param>
        /// <param name="currentDetails">Current details information.</param>
        public PowerSchemeCurrent(decimal standby, decimal alarm, decimal inrush,PowerSchemeCurrentDetails currentDetails)
        {
            // currentDetails is stored as given, not copied. The operators and == dereference it,
            // so a null here makes them throw NullReferenceException.
            Standby = standby;
            Alarm = alarm;
            Inrush = inrush;
            CurrentDetails = currentDetails;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance of zero power.
        /// </summary>
        public static PowerSchemeCurrent Zero
        {
            get { return _zero; }
        }

        /// <summary>
        /// Gets the standby current value.
        /// </summary>
        public decimal Standby { get; set; }

        /// <summary>
        /// Gets the alarm current value.
        /// </summary>
        public decimal Alarm { get; set; }

        /// <summary>
        /// Gets the inrush current value.
        /// </summary>
        public decimal Inrush { get; set; }

        /// <summary>
        /// Gets the current details.
        /// </summary>
        public PowerSchemeCurrentDetails CurrentDetails { get; set; }

        #endregion Properties

        #region Operators

        /// <summary>
        /// Adds to specified current value.
        /// </summary>
        /// <param name="c1">First current value.</param>
        /// <param name="c2">Second current value.</param>
        /// <returns>A sum of the two current values.</returns>
        public static PowerSchemeCurrent operator +(PowerSchemeCurrent c1, PowerSchemeCurrent c2)
        {
            // Each state adds component-wise and the details add too, e.g. (0.5; 1.2; 0.9) + (0.1;
            // 0.3; 0.2) gives (0.6; 1.5; 1.1). A new instance is returned and neither operand
            // changes.
            return new PowerSchemeCurrent(c1.Standby + c2.Standby, c1.Alarm + c2.Alarm, c1.Inrush + c2.Inrush, c1.CurrentDetails+ c2.CurrentDetails);
        }

        /// <summary>
        /// Substracts specified current value.
        /// </summary>
        /// <param name="c1">First current value.</param>
        /// <param name="c2">Second current value.</param>
        /// <returns>A difference of the two current values.</returns>
        public static PowerSchemeCurrent operator -(PowerSchemeCurrent c1, PowerSchemeCurrent c2)
        {
            // Results can go negative, as nothing clamps them, e.g. standby 0.2 - 0.5 gives -0.3.
            return new PowerSchemeCurrent(c1.Standby - c2.Standby, c1.Alarm - c2.Alarm, c1.Inrush - c2.Inrush, c1.CurrentDetails - c2.CurrentDetails);
        }

        /// <summary>
        /// Multiples current value with a specified value.
        /// </summary>
        /// <param name="c1">Current values.</param>
        /// <param name="multiplier">Multiplier.</param>
        /// <returns>Current value multiplied.</returns>
        public static PowerSchemeCurrent operator *(PowerSchemeCurrent c1, decimal multiplier)
        {
            // Every state and every detail is scaled by the same factor, e.g. alarm 0.04 * 12
            // gives 0.48.
            return new PowerSchemeCurrent(c1.Standby * multiplier, c1.Alarm * multiplier, c1.Inrush * multiplier, c1.CurrentDetails * multiplier);
        }

        /// <summary>
        /// Divides current value with a specified value.
        /// </summary>
        /// <param name="c1">Current values.</param>
        /// <param name="multiplier">Multiplier.</param>
        /// <returns>Current value divided.</returns>
        public static PowerSchemeCurrent operator /(PowerSchemeCurrent c1, decimal multiplier)
        {
            // A zero divisor throws DivideByZeroException, since decimal division has no infinity.
            return new PowerSchemeCurrent(c1.Standby / multiplier, c1.Alarm / multiplier, c1.Inrush / multiplier, c1.CurrentDetails / multiplier);
        }
        
        /// <summary>
        /// Compares for a equality of current values.
        /// </summary>
        /// <param name="c1">First current value.</param>
        /// <param name="c2">Second current value.</param>
        /// <returns>True if the current values are equal; false otherwise.</returns>
        public static bool operator ==(PowerSchemeCurrent c1, PowerSchemeCurrent c2)
        {
            // A null operand equals only another null; otherwise their CurrentDetails are
            // dereferenced, so those may not be null. Decimal equality ignores trailing zeros, so 1.0 equals 1.00.
            if (ReferenceEquals(c1, c2))
            {
                return true;
            }
            if (ReferenceEquals(c1, null) || ReferenceEquals(c2, null))
            {
                return false;
            }
            return
                (c1.Standby == c2.Standby) &&
                (c1.Alarm == c2.Alarm) &&
                (c1.Inrush == c2.Inrush)&&
                (c1.CurrentDetails==c2.CurrentDetails);
        }

        /// <summary>
        /// Compares for inqualitiy of the current values.
        /// </summary>
        /// <param name="c1">First current value.</param>
        /// <param name="c2">Second current value.</param>
        /// <returns>True if the current values are not equal; false otherwise.</returns>
        public static bool operator !=(PowerSchemeCurrent c1, PowerSchemeCurrent c2)
        {
            return !(c1 == c2);
        }
        #endregion Operators

        #region Methods
        /// <summary>
        /// Compares for equality of current values.
        /// </summary>
        /// <param name="obj">Current value.</param>
        /// <returns>True if current value is equal to the specified one.</returns>
        public override bool Equals(object obj)
        {
            return this == (PowerSchemeCurrent)obj;
        }

        /// <summary>
        /// Gets the hash code of the object.
        /// </summary>
        /// <returns>A hash code calculated over the object properties.</returns>
        public override int GetHashCode()
        {
            // The three states are summed and truncated toward zero, e.g. 0.5 + 1.2 + 0.9 = 2.6
            // gives 2. A sum outside the int range throws OverflowException. CurrentDetails is
            // left out, which still keeps equal values on equal hashes.
            return (int)(Standby + Alarm + Inrush);
        }

        /// <summary>
        /// Gets the string representation of the object.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            // Details print through their own ToString as a nested group, e.g. (0.5; 1.2; 0.9; (0;
            // 0; 0)).
            return string.Format("({0}; {1}; {2}; {3})", this.Standby, this.Alarm, this.Inrush,this.CurrentDetails);
        }

        #endregion Methods
    }
}
