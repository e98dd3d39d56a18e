using System;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Holds the consumed power data for different power lines.
    /// </summary>
    public class PowerSchemeCurrentData
    {
        #region Fields

        /// <summary>
        /// Built from PowerSchemeCurrent.Zero, so all three lines refer to that one shared
        /// instance.
        /// </summary>
        private static readonly PowerSchemeCurrentData _zero =
            new PowerSchemeCurrentData(PowerSchemeCurrent.Zero, PowerSchemeCurrent.Zero, PowerSchemeCurrent.Zero);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Creates instance of PowerSchemecurrentData.
        /// </summary>
        /// <param name="primaryLine">Primary line power.</param>
        /// <param name="auxLine">Auxiliary line power.</param>
        public PowerSchemeCurrentData(PowerSchemeCurrent primaryLine, PowerSchemeCurrent auxLine)
            : this(primaryLine, auxLine, PowerSchemeCurrent.Zero)
        {
        }

        /// <summary>
        /// Creates instance of PowerSchemecurrentData.
        /// </summary>
        /// <param name="primaryLine">Primary line power.</param>
        /// <param name="auxLine">Auxiliary line power.</param>
        /// <param name="rail">Rail power.</param>
        public PowerSchemeCurrentData(PowerSchemeCurrent primaryLine, PowerSchemeCurrent auxLine, PowerSchemeCurrent rail)
        {
            // The two-line constructor arrives here with Rail set to PowerSchemeCurrent.Zero.
            // Lines are stored as given, not copied, and must not be null, since the operators,
            // ==, MaxAlarmCurrentConsumption and GetHashCode read them.
            PrimaryLine = primaryLine;
            AuxLine = auxLine;
            Rail = rail;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the instance of zero power.
        /// </summary>
        public static PowerSchemeCurrentData Zero
        {
            get { return _zero; }
        }

        /// <summary>
        /// Gets the power consumption of primary line.
        /// </summary>
        public PowerSchemeCurrent PrimaryLine { get; private set; }

        /// <summary>
        /// Gets the power consumption of auxiliary line.
        /// </summary>
        public PowerSchemeCurrent AuxLine { get; private set; }

        /// <summary>
        /// Gets the power consumption of rail power.
        /// </summary>
        public PowerSchemeCurrent Rail { get; private set; }

        /// <summary>
        /// Gets the maximum alarm current drawn from the line power. It will check its alarm value for only Primary and Auxilary line power.
        /// </summary>
        public decimal MaxAlarmCurrentConsumption
        {
            get
            {
                // Rail is left out and only the two line alarms are compared, e.g. primary 1.5 and
                // aux 0.8 give 1.5 whatever the rail draws.
                return Math.Max(PrimaryLine.Alarm, AuxLine.Alarm);
            }
        }

        #endregion Properties

        #region Operators

        /// <summary>
        /// Adds to specified power consumption values.
        /// </summary>
        /// <param name="c1">First power consumption values.</param>
        /// <param name="c2">Second power consumption values.</param>
        /// <returns>A sum of the two power consumption values.</returns>
        public static PowerSchemeCurrentData operator +(PowerSchemeCurrentData c1, PowerSchemeCurrentData c2)
        {
            // Each line adds only to its counterpart, so primary, aux and rail values never mix.
            return new PowerSchemeCurrentData(c1.PrimaryLine + c2.PrimaryLine, c1.AuxLine + c2.AuxLine,c1.Rail+c2.Rail);
        }

        /// <summary>
        /// Substracts specified power consumption values.
        /// </summary>
        /// <param name="c1">First power consumption values.</param>
        /// <param name="c2">Second power consumption values.</param>
        /// <returns>A difference of the two power consumption values.</returns>
        public static PowerSchemeCurrentData operator -(PowerSchemeCurrentData c1, PowerSchemeCurrentData c2)
        {
            // Lines subtract separately and may go negative.
            return new PowerSchemeCurrentData(c1.PrimaryLine - c2.PrimaryLine, c1.AuxLine - c2.AuxLine,c1.Rail-c2.Rail);
        }

        /// <summary>
        /// Compares for a equality of a power consumption values.
        /// </summary>
        /// <param name="c1">First power consumption value.</param>
        /// <param name="c2">Second power consumption value.</param>
        /// <returns>True if the power consumption values are equal; false otherwise.</returns>
        public static bool operator ==(PowerSchemeCurrentData c1, PowerSchemeCurrentData c2)
        {
            // Null checks come first because the comparison below reads members of both operands.
            // Two nulls are equal; one null against a value is not.
            if (c1 is null)
            {
                return c2 is null;
            }

            if (c2 is null)
            {
                return false;
            }

            // Each line is compared with PowerSchemeCurrent's ==, details included, so none of the
            // lines may be null.
            return c1.AuxLine == c2.AuxLine && c1.PrimaryLine == c2.PrimaryLine && c1.Rail==c2.Rail;
        }

        /// <summary>
        /// Compares for inqualitiy of the power consumption values.
        /// </summary>
        /// <param name="c1">First power consumption value.</param>
        /// <param name="c2">Second power consumption value.</param>
        /// <returns>True if the power consumption values are not equal; false otherwise.</returns>
        public static bool operator !=(PowerSchemeCurrentData c1, PowerSchemeCurrentData c2)
        {
            return !(c1 == c2);
        }
        #endregion Operators

        #region Methods
        /// <summary>
        /// Compares for equality of power consumption values.
        /// </summary>
        /// <param name="obj">Power consumption values.</param>
        /// <returns>True if power consumption values are equal to the specified one.</returns>
        public override bool Equals(object obj)
        {
            // A null obj reaches the null handling in == and gives false.
            return this == (PowerSchemeCurrentData)obj;
        }

        /// <summary>
        /// Gets the hash code of the object.
        /// </summary>
        /// <returns>A hash code calculated over the object properties.</returns>
        public override int GetHashCode()
        {
            // Summing the line hashes keeps equal values on equal hashes, e.g. line hashes 2, 1
            // and 0 give 3.
            return PrimaryLine.GetHashCode() + AuxLine.GetHashCode()+Rail.GetHashCode();
        }

        /// <summary>
        /// Gets the string representation of the object.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            return $"(P:{PrimaryLine}; Aux:{AuxLine})";
        }

        #endregion Methods
    }
}
